/*
 * Try-use popup shown during a fight. It reads a type and id from TryUseController and fills the
 * name, description and hint text, either for a fixed car skill or for a hero. For heroes it
 * lights the quality stars, spawns the hero model under the scene's EnemyTrans object, sets a
 * RenderTexture on the icon and enables EnemyCamera. Either button closes the popup, marks the
 * fight started and unpauses the game.
 */
using UnityEngine;

public class UITryUse : UIBase
{
	private GameObject mClose;
	
	private GameObject mOk;
	
	private GameObject mCar;
	private GameObject mHero;
	
	private UITexture mHeroIcon;
	
	private UILabel mName;
	private UILabel mDesc;
	private UILabel mDesc1;
	
	private Transform mStars;
	
	/// <summary>
	/// Read once in InitData and checked again by OnClickOk, so the type in force when the popup
	/// opened decides the post-close action.
	/// </summary>
	private int mType;
	private int mId;
	
	private Transform mEnemyTrans;
	private Transform mEnemyCamera;
	
	private GameObject mShowModel;
	
	public UITryUse()
	{
		
	}

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }
	
	private void InitUI()
	{
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mOk = transform.FindChild("content/CC/btnok").gameObject;
		mCar = transform.FindChild("content/CC/car").gameObject;
		mHero = transform.FindChild("content/CC/hero").gameObject;
		mStars = transform.FindChild("content/CC/hero/stars");
		
		mHeroIcon = transform.FindChild("content/CC/hero/Texture").GetComponent<UITexture>();
		
		mName = transform.FindChild("content/CC/name").GetComponent<UILabel>();
		mDesc = transform.FindChild("content/CC/desc").GetComponent<UILabel>();
		mDesc1 = transform.FindChild("content/CC/desc1").GetComponent<UILabel>();
		
		// EnemyTrans is a scene object found by name, not a child of this UI; the model is
		// parented under it.
		mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;
		mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");
		
		RigEventListener();
		
		
		InitData();
	}
	
	void InitData()
	{
		mType = TryUseController.getInstance().GetType();
		mId = TryUseController.getInstance().GetId();
		
		//0战车技能 1英雄技能   2英雄试用
		if(mType == 0)
		{
			mCar.SetActive(true);
			mHero.SetActive(false);
			
			// The car branch ignores mId and always shows this one skill's name and description.
			SkillData sd = ConfigManager.Instance.SkillConfigClass.GetSkillData(4005);
			mName.text = sd.name;
			mDesc.text = sd.desc;
			
			string text = TextItemManager.getInstance().GetText("try_use1");
			mDesc1.text = text;
		}else if(mType == 1)
		{
			mCar.SetActive(false);
			mHero.SetActive(true);
			
			HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mId);
			
			mName.text = hero.name;
			mDesc.text = hero.desc;
			
			string text = TextItemManager.getInstance().GetText("try_use2");
			mDesc1.text = string.Format(text,hero.name);
			
			int quality = hero.quality;
			// Stars are numbered from 1, so quality 3 turns on star1 to star3; higher stars keep
			// whatever state the prefab gave them.
			for(int i=1; i<=quality; i++)
			{
				mStars.FindChild("star"+i).gameObject.SetActive(true);
			}
			
			ShowModel(hero,quality);
		}else if(mType == 2)
		{
			mCar.SetActive(false);
			mHero.SetActive(true);
			
			HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mId);
			
			mName.text = hero.name;
			mDesc.text = hero.desc;
			
			string text = TextItemManager.getInstance().GetText("try_use3");
			mDesc1.text = string.Format(text,hero.name);
			
			int quality = hero.quality;
			for(int i=1; i<=quality; i++)
			{
				mStars.FindChild("star"+i).gameObject.SetActive(true);
			}
			
			ShowModel(hero,quality);
			
			// Only the trial type tints the model with the hero's configured HSV values, and this
			// must follow ShowModel, which sets mShowModel.
			SetHsv(mShowModel,hero.h,hero.s,hero.v);
		}
	}
	
	private void ShowModel(HeroData hero,int quality)
    {
    	string mModelPath = hero.model;

		// The icon's texture is a RenderTexture loaded from Resources rather than a picture of the
		// hero.
		Texture tt = Resources.Load("force/render/EnemyInfo", typeof(RenderTexture)) as Texture;
		mHeroIcon.mainTexture = tt;
		
        string abName = ComTool.GetABNameByPath(mModelPath);
        Object tmpRole = IResManager.Instance.GetRes(mModelPath, abName);
        // The instantiated model is centred under EnemyTrans with its damage handling and box
        // collider switched off, and EnemyRound is attached to it.
        mShowModel = GameObjectTool.Instantiate(tmpRole) as GameObject;
        mShowModel.transform.parent = mEnemyTrans;
        mShowModel.transform.localPosition = Vector3.zero;
        mShowModel.GetComponent<DamageController>().enabled = false;
        mShowModel.GetComponent<BoxCollider>().enabled = false;
        mShowModel.AddComponent<EnemyRound>().SetModel(mShowModel.transform);
        if (mModelPath.Contains("1000004"))
        {
            mShowModel.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        }
        
        Transform model4 = mShowModel.transform.FindChild("quality_4");
        Transform model5 = mShowModel.transform.FindChild("quality_5");
        Transform model6 = mShowModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
        // Quality tiers are cumulative: 4 shows quality_4, 5 also shows quality_5, and 6 also
        // shows the normal node under the spine bone. Any other quality leaves all three as the
        // prefab has them, and each part is optional.
        if(quality == 4)
        {
        	if(model4!=null)
            {
            	model4.gameObject.SetActive(true);
            }
            if(model5!=null)
            {
            	model5.gameObject.SetActive(false);
            }
        }else if(quality == 5)
        {
        	if (model4 != null)
            {
                model4.gameObject.SetActive(true);
            }
            if (model5 != null)
            {
                model5.gameObject.SetActive(true);
            }
        }else if(quality==6)
        {
        	if (model4 != null)
            {
                model4.gameObject.SetActive(true);
            }
            if (model5 != null)
            {
                model5.gameObject.SetActive(true);
            }
            if (model6 != null)
            {
                model6.gameObject.SetActive(true);
            }
        }
        
        // Moves the model and all its children to layer 9 before the icon and EnemyCamera are
        // turned on.
        IHelp.SetLayer(mShowModel.transform,9);
        mHeroIcon.gameObject.SetActive(true);
        mEnemyCamera.gameObject.SetActive(true);
    }
	
	private void SetHsv(GameObject model,float h, float s, float v)
    {
        // Without a model there is nothing to tint; the model must carry a RoleController.
        if (model == null)
        {
            return;
        }

        RoleController role = model.GetComponent<RoleController>();
        role.SetHSV(h, s, v);
    }
	
	
	
	
	private void RigEventListener()
	{
		
		UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mOk).onClick = OnClickOk;
	}
  
    /// <summary>
    /// Does the same close, resume and unpause as the close button, and calls ShowShou for the
    /// car-skill type only.
    /// </summary>
    void OnClickOk(GameObject go)
    {
        UIManager.CloseUI("force/ui/tryuse/tryuseui");
        FightManager.GetInstance().SetFightStart(true);
        IHelp.SetGamePause(false);
        
        if(mType == 0)
        {
        	FightHeroController.getInstance().ShowShou();
        }
    }
	
	private void RemoveEventListener()
	{
		UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mOk).onClick = null;
	}
	
	private void OnClickClose(GameObject go)
	{
		UIManager.CloseUI("force/ui/tryuse/tryuseui");
		FightManager.GetInstance().SetFightStart(true);
		IHelp.SetGamePause(false);
	}
	
	/// <summary>
	/// Only the spawned model is destroyed; EnemyTrans and its camera belong to the scene and are
	/// only released.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
        RemoveEventListener();
        mClose = null;
        mOk = null;
        
        if(mShowModel != null)
        {
        	GameObjectTool.Destroy(mShowModel);
        	mShowModel = null;
        }
        
        mEnemyTrans = null;
    	mEnemyCamera = null;
	}
}
