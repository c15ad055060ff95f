/*
 * A skill button in the UI. One factory stores an npc id, a position and an icon name, and the
 * other wraps an existing GameObject's transform. Init finds the button's parts under fixed child
 * paths and loads the icon when one was given. The cooldown region holds four flags with durations
 * of 1, 3, 5 and 5 seconds. Each drains the same mSkillCold sprite's fillAmount while its flag is
 * set.
 */
using UnityEngine;


public class SkillItem : UIBase
{
	
	private int mNpcId;
	private int mpos;
	/// <summary>
	/// Sets data fields only; no transform is attached.
	/// </summary>
	public static SkillItem CreateSkill(int _Npcid,int _pos,string _icon)
    {
        return new SkillItem {mNpcId = _Npcid,mpos = _pos,mIcon = _icon};
    }

    /// <summary>
    /// Only the transform is set, so mIcon stays null and Init skips loading an icon.
    /// </summary>
    public static SkillItem CreateSkill(GameObject _model)
    {
        return new SkillItem {transform = _model.transform};
    }
    private GameObject mSkill;
    private int mSkillid;
    private string mSkillPath;
    private bool mSkillLock;
    private string mIcon;
    private AsynTexture mSkillIcon;
    private UISprite mSkillCold;
    private UISprite mSkillBg;
    private UISprite mLockIcon;

    private void Init()
    {
        this.mSkill = this.transform.FindChild("Skill").gameObject;
        this.mSkillIcon = this.transform.FindChild("Btn/Btn").GetComponent<AsynTexture>();
        this.mSkillCold = this.transform.FindChild("Btn/BtnBg").GetComponent<UISprite>();
        this.mSkillBg = this.transform.FindChild("Btn/BtnKuang").GetComponent<UISprite>();
        this.mLockIcon = this.transform.FindChild("Lock/Lock").GetComponent<UISprite>();
		// The icon loads only for items created with an icon name.
		if (this.mIcon != null)
		{
			this.mSkillIcon.SetData(mIcon,Vector3.one);
		}


        this.mSkill.SetActive(true);
	}
	public void OnUpdate()
    {
    }
    #region 冷却
    private bool mIsCd1 = false;
	private bool mIsCd2 = false;
	private bool mIsCd3 = false;
	private bool mIsCd4 = false;
	private int mCd1 = 1;
	private int mCd2 = 3;
	private int mCd3 = 5;
	private int mCd4 = 5;
	/// <summary>
	/// Lowers the fill by deltaTime/mCd1 each frame. With mCd1=1, the fill goes from 1 to 0.05 or
	/// less in about 0.95 seconds, then snaps back to full and clears the flag.
	/// </summary>
	private void Cd1 ()
	{
		if (mIsCd1 == true)
		{
			mSkillCold.fillAmount -= 1f/mCd1*Time.deltaTime;
			if (mSkillCold.fillAmount <= 0.05)
			{
				mSkillCold.fillAmount = 1;
				mIsCd1 = false;
			}

		}
	}
	/// <summary>
	/// Same as Cd1 over 3 seconds, on the same sprite.
	/// </summary>
	private void Cd2 ()
	{
		if (mIsCd2 == true)
		{
		mSkillCold.fillAmount -= 1f/mCd2*Time.deltaTime;
		if (mSkillCold.fillAmount <= 0.05)
		{
			mSkillCold.fillAmount = 1;
			mIsCd2 = false;
			}
		}
	}
	/// <summary>
	/// Same as Cd1 over 5 seconds, on the same sprite.
	/// </summary>
	private void Cd3 ()
	{
		if (mIsCd3 == true)
		{
			mSkillCold.fillAmount -= 1f/mCd3*Time.deltaTime;
		if (mSkillCold.fillAmount <= 0.05)
		{
			mSkillCold.fillAmount = 1;
			mIsCd3 = false;
			}
		}
	}
	/// <summary>
	/// Same as Cd1 over 5 seconds, on the same sprite.
	/// </summary>
	private void Cd4 ()
	{
		if (mIsCd4 == true)
		{
			mSkillCold.fillAmount -= 1f/mCd4*Time.deltaTime;
		if (mSkillCold.fillAmount <= 0.05)
		{
			mSkillCold.fillAmount = 1;
			mIsCd4 = false;
			}
		}
	}

	/// <summary>
	/// Stores the position. The condition sets mIsCd1 when it is off and leaves it on when it is
	/// already on, so it is always true after the call.
	/// </summary>
	private void mAttack(int _pos)
	{
		this.mpos = _pos;
			if (_pos == 2 || mIsCd1 == false)
			{
				 mIsCd1 = true;
			}
	}
	#endregion
    
}
