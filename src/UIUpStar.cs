/*
 * Shows a paid star-up for a hero, comparing the current hero with the next form in its evolution
 * chain. Init reads the type from UpStarController and fills the comparison only for type 1,
 * through SetHeroInfo and SetBuff. The button captions depend on GameConfig.GetWhite. The upgrade
 * button only hands off to the controller, and the panel closes either from the close button or
 * when a pay callback carries one of the evolution ids.
 */
using UnityEngine;

public class UIUpStar : UIBase
{

	AsynTexture mLIcon;
	AsynTexture mRIcon;
	Transform mLStarTrans;
	Transform mRStarTrans;
	UILabel mLNum;
	UILabel mRNum;
	UILabel mLBuff;
	UILabel mRBuff;
	UILabel mCostLabel;
	GameObject mUpgrateBtn;
	GameObject mCloseBtn;
	NpcObject mHeroData;
	ItemObject mEquipData;
	bool isUpGrade;
	int Type;

	private string mPayCode = "";
	public UIUpStar()
	{
	}

	
	/// <summary>
	/// Raises the init event.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();
		Init();
	}
	
	private void Init()
	{
		
		mLIcon = transform.FindChild("content/CC/content/L/pic").GetComponent<AsynTexture>();
		mLNum = transform.FindChild("content/CC/content/L/power/num").GetComponent<UILabel>();
		mRIcon = transform.FindChild("content/CC/content/R/pic").GetComponent<AsynTexture>();
		mRNum = transform.FindChild("content/CC/content/R/power/num").GetComponent<UILabel>();
		mCostLabel = transform.FindChild("content/CC/content/cost/num").GetComponent<UILabel>();
		mUpgrateBtn = transform.FindChild("content/CC/content/btn").gameObject;
		mCloseBtn = transform.FindChild("content/CC/content/closebtn").gameObject;
		mLStarTrans = transform.FindChild("content/CC/content/L/star");
		mRStarTrans = transform.FindChild("content/CC/content/R/star");
		mLBuff = transform.FindChild("content/CC/content/L/buff").GetComponent<UILabel>();
		mRBuff = transform.FindChild("content/CC/content/R/buff").GetComponent<UILabel>();
		// Only type 1 leads to SetHeroInfo; any other type leaves the icons, numbers and buffs as
		// they are.
		Type = UpStarController.getInstance().GetType();
		if (GameConfig.GetWhite() == 0)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format3");
		}
		else if (GameConfig.GetWhite() == 1)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format2");
		}
		if (Type == 1)
		{	
			mHeroData = UpStarController.getInstance().GetNpcdata();
			SetHeroInfo(mHeroData);
		}
		RisEventListener();
		// Unless GetWhite is 1, the price row is hidden and the star_up caption replaces the one
		// chosen above.
		if (GameConfig.GetWhite() != 1)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("star_up");
			transform.FindChild("content/CC/content/cost").gameObject.SetActive(false);
		}
	}
	
	
	private void SetHeroInfo(NpcObject data)
	{
		if (UIRoot == null)
		{
			return;
		}
		HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
		PosRoleData posData = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(data.index);
		// The next form is the entry after the current evolution index in the hero's position
		// data, so the current form must not be the last entry.
		int heroNewId = posData.mIndexNpcId[herodata.evolutionindex + 1];
		HeroData nextHeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroNewId);
		
		mLIcon.SetData(herodata.icon,Vector3.one);
		mRIcon.SetData(nextHeroData.icon,Vector3.one);
		
		Debug.Log("level :" + herodata.quality + " level 2: " + nextHeroData.quality);
		// Quality sets the number of stars filled on each side.
		LHelp.SetStarNumber(herodata.quality, mLStarTrans, "pic_star","pic_star2", string.Empty);
		LHelp.SetStarNumber(nextHeroData.quality, mRStarTrans, "pic_star","pic_star2", string.Empty);
		
		int sceneLvHp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(data, 0);
		int sceneLvAttack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(data, 0);
		mLNum.text = string.Empty + LHelp.GetHeroPower(sceneLvAttack, sceneLvHp);
		
		// The right-side stats add the base and per-level differences between the two forms at the
		// hero's level. Example: hp 100 to 150 and hp_inc 10 to 15 at level 11 gives sceneLvHp +
		// 50 + 5 × 10 = sceneLvHp + 100.
		int incHp = (sceneLvHp + (nextHeroData.hp - herodata.hp + (nextHeroData.hp_inc - herodata.hp_inc) * (data.level - 1)));
		int incAttack = (sceneLvAttack + (nextHeroData.attack - herodata.attack + (nextHeroData.attack_inc - herodata.attack_inc) * (data.level - 1)));
		mRNum.text = string.Empty + LHelp.GetHeroPower(incAttack, incHp);
		
		// Quality below 5 prices the step with the Hero_Max entry and quality 5 with Hero_Evo6.
		// The chosen code is kept in mPayCode.
		GiftCostData mdata = null;
		if (herodata.quality < 5)
		{
			mdata = ConfigManager.Instance.CostConfigClass.GetData("Hero_Max");
			mPayCode = "Hero_Max";
		}
		else if (herodata.quality == 5)
		{
			mdata = ConfigManager.Instance.CostConfigClass.GetData("Hero_Evo6");
			mPayCode = "Hero_Evo6";			
		}
				
		float saleprice = (float)mdata.sale;
		string title = TextItemManager.getInstance().GetText("packagecharge");
		title = string.Format(title,saleprice);
		mCostLabel.text = title;

		SetBuff(mLBuff, herodata);
		SetBuff(mRBuff, nextHeroData);
	}

	/// <summary>
	/// A bufftype of 1 formats the attack text and 2 the hp text, each with buffnum; any other type
	/// hides the label. A label hidden here is not shown again by this method.
	/// </summary>
	private void SetBuff(UILabel label, HeroData data)
	{
		string name = string.Empty;
		int type = data.bufftype;
		int value = data.buffnum;
		if (type == 1)
		{
			
			name = TextItemManager.getInstance().GetText("herodata_buffattack");
		}
		else if (type == 2)
		{
			name = TextItemManager.getInstance().GetText("herodata_buffhp");
		}
		else
		{
			name = string.Empty;
		}
		if (name == string.Empty)
		{
			label.gameObject.SetActive(false);
		}
		else
		{
			label.text = string.Format(name, value);
		}
	}

	private void RisEventListener()
	{
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
		UIEventListener.Get(mUpgrateBtn.gameObject).onClick = UpgradeBtn;
		UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
	}
	
	/// <summary>
	/// Removes the listener.
	/// </summary>
	private void RemoveListener()
	{
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
		UIEventListener.Get(mUpgrateBtn.gameObject).onClick = null;
		UIEventListener.Get(mCloseBtn.gameObject).onClick = null;
	}
	
	/// <summary>
	/// Raises the pay call back event.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void OnPayCallBack(object obj)
	{
		PayCallBackEventArgs args = obj as PayCallBackEventArgs;
		string payid = args.id;
		// Closes only for type 1, and only when the paid id matches one of the four evolution
		// codes. Other callbacks leave the panel open.
		if ((Type == 1 && IAPPropID.IDContrains("Hero_Evo4", payid))||
			(Type == 1 && IAPPropID.IDContrains("Hero_Evo5", payid))||
			(Type == 1 && IAPPropID.IDContrains("Hero_Evo6", payid))||
		    (Type == 1 && IAPPropID.IDContrains("Hero_MaxEvo", payid)))
		{
			UIManager.CloseUI("force/uinew/growupui/upstar");
		}
	}
	
	/// <summary>
	/// Upgrades the button.
	/// </summary>
	/// <param name="go">Go.</param>
	private void UpgradeBtn(GameObject go)
	{		
		// This does not close the panel, which stays open until the pay callback or the close
		// button.
		UpStarController.getInstance().mOnClick();
	}
	
	private void CloseBtn(GameObject go)
	{
		UIManager.CloseUI("force/uinew/growupui/upstar");
		IHelp.SetGamePause(false);
	}
	
	public override void Destroy()
	{
		// Listeners are removed first, while the button references are still set.
		RemoveListener();
		mLIcon = null;
		mLNum = null;
		mRIcon = null;
		mRNum = null;
		mCostLabel = null;
		mUpgrateBtn = null;
		mCloseBtn = null;
		mLStarTrans = null;
		mRStarTrans = null;
		base.Destroy();
	}

}
