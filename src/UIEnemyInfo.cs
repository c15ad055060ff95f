/*
 * Shows an enemy's details during a fight. On init it finds its labels and buttons and fills them
 * from the NPC config, using the id held by EnemyInfoController. It shows the model through a
 * render texture and pauses the fight. The Continue button resumes the fight and closes the panel,
 * and Destroy drops the button handler and all references.
 */
using UnityEngine;

public class UIEnemyInfo : UIBase
{
	UITexture mTexture;
	UILabel mNameLabel;
	
	UILabel mInfoLabel;
	UILabel mSkillLabel;
	UILabel mTypeLabel;
	UILabel mTraitLabel;

    GameObject mMask;
    
	GameObject mBtnDetai;
	GameObject mBtnContune;
	
	int mNpcid;
	
	bool isDeatil;
	
	public UIEnemyInfo()
    {
		
	}

    public override void OnInit()
    {
		base.OnInit();
        InitUI();
    }
    private void InitUI()
    {
		mTexture = transform.FindChild("content/CC/content/pic").GetComponent<UITexture>();
		
		mNameLabel = transform.FindChild("content/CC/content/name").GetComponent<UILabel>();
		
		mInfoLabel = transform.FindChild("content/CC/content/info").GetComponent<UILabel>();
		mBtnDetai = transform.FindChild("content/CC/content/btn").gameObject;
		mBtnContune = transform.FindChild("content/CC/content/prop/btn2").gameObject;
		
		mSkillLabel = transform.FindChild("content/CC/content/prop/skill").GetComponent<UILabel>();
		mTypeLabel = transform.FindChild("content/CC/content/prop/type").GetComponent<UILabel>();
		mTraitLabel = transform.FindChild("content/CC/content/prop/trait").GetComponent<UILabel>();
		// Adds 100 to whatever sorting order the panel already has, so it is relative to the
		// prefab's value.
		transform.GetComponent<UIPanel>().sortingOrder += 100;
        mMask = transform.FindChild("mask").gameObject;
		// SetData must run after the lookups above, since it writes into those labels and the
		// texture.
		SetData();
		
		RigEventListener();
		
        
    }
	
    public void SetData()
    {
		mNpcid = EnemyInfoController.getInstance().GetNpcData();

		NpcData data = ConfigManager.Instance.NpcConfigClass.GetNpcData(mNpcid);
		
		mNameLabel.text = data.name;
		
		mInfoLabel.text = data.desc;
		mTypeLabel.text = data.type;
		mTraitLabel.text = data.trait;
		mSkillLabel.text = data.skillname;
		
		// The render texture is loaded from Resources and assigned to the UI texture; InitModel
		// then receives that texture's game object to set up the model shown in it.
		RenderTexture render = Resources.Load( "force/render/EnemyInfo" , typeof(RenderTexture) ) as RenderTexture;
		
		mTexture.mainTexture = render;
		
		EnemyInfoController.getInstance().InitModel(mTexture.gameObject);
		
		// This pause pairs with GameResume in OnClickContinue.
		FightManager.GetInstance().GamePause();
		
		transform.FindChild("content/CC/content").GetComponent<UiTweenGroup>().enabled = true;
    }
	void HidePanel()
	{
		
		// Closes only when isDeatil is false and the panel has a UIRoot.
		if(!isDeatil && this.UIRoot != null)
		{
			UIManager.CloseUI("force/ui/newenemyinfo/enemyinfo");
		}
		
	}
	void RigEventListener()
	{
		UIEventListener.Get(mBtnContune).onClick = OnClickContinue;
	}
	void RemoveEventListener()
	{
		UIEventListener.Get(mBtnContune).onClick = null;
	}
	
	void OnClickDetail(GameObject go)
	{
		
	}
	
	void OnClickContinue(GameObject go)
	{
		FightManager.GetInstance().GameResume();
		UIManager.CloseUI("force/ui/newenemyinfo/enemyinfo");
	}
	
	public override void Destroy()
    {
		RemoveEventListener();
		
		if(mTexture != null)
		{
			mTexture.mainTexture = null;
		}
		
		mTexture = null;
		
		mNameLabel = null;
		mInfoLabel = null;
		mBtnDetai = null;
		mBtnContune = null;
		
		mSkillLabel = null;
		mTypeLabel = null;
		mTraitLabel = null;
		
		base.Destroy();
    }
}
