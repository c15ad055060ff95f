/*
 * Shows a paid one-step upgrade to maximum level for a hero, including the baby variants, or for a
 * piece of equipment, with the current values on the left and the maximum values on the right.
 * Init reads the pay code and the target object from MaxUpgradeController, fills both sides
 * through SetHeroInfo or SetEquipment, and sets the button and price depending on
 * GameConfig.GetWhite. The upgrade button hands off to the controller and closes the panel. A pay
 * callback reports daily task progress from m_MaxLv and m_IsBaby, which the Set methods compute,
 * and it closes the panel when the paid id matches.
 */
using UnityEngine;

public class UIMaxUpgrade : UIBase
{
	UILabel mTitleName;
	Transform mItem1;
	Transform mItem2;
	UILabel mCostLabel;
	GameObject mDiamondPic;
	GameObject mUpgrateBtn;
	GameObject mCloseBtn;
	NpcObject mHeroData;
	ItemObject mEquipData;
	
	int mCurrentLv;
	bool isUpGrade;

	/// <summary>
	/// Number of levels the upgrade grants. SetHeroInfo or SetEquipment computes it and
	/// OnPayCallBack reports it.
	/// </summary>
	int m_MaxLv;
	/// <summary>
	/// True when the hero's config marks it as a baby. It selects task 5 instead of 4 in
	/// OnPayCallBack.
	/// </summary>
	bool m_IsBaby;
	string payCode;
	public UIMaxUpgrade()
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
		mItem1 = transform.FindChild("content/CC/content/L");
		mItem2 = transform.FindChild("content/CC/content/R");
		mCostLabel = transform.FindChild("content/CC/content/cost/num").GetComponent<UILabel>();;
		mDiamondPic = transform.FindChild("content/CC/content/cost/pic").gameObject;
		mUpgrateBtn = transform.FindChild("content/CC/content/btn").gameObject;
		mCloseBtn = transform.FindChild("content/CC/content/closebtn").gameObject;
		mTitleName = transform.FindChild("content/CC/content/title").GetComponent<UILabel>();;
		// The pay code decides what kind of object this panel shows. A code other than the ones
		// checked below fills neither side.
		payCode = MaxUpgradeController.getInstance().GetPayCode();
		// Sets the button caption for GetWhite 0 or 1. When the value is not 1, the caption is
		// replaced again at the end of Init.
		if (GameConfig.GetWhite() == 0)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format3");
		}
		else if (GameConfig.GetWhite() == 1)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format2");
		}
		if (payCode =="Hero_Max" || payCode == "Baby_Max1" || payCode== "Baby_Max2"|| payCode == "Baby_Max3"|| payCode == "Baby_Max4"|| payCode == "Baby_Max5" || payCode == "Baby_Max6")
		{	
			// SetHeroInfo writes the raw sale price into mCostLabel, and the branch below
			// overwrites it. Hero_Max formats the price with packagecharge; the baby codes show a
			// bare number beside the diamond icon.
			mHeroData = MaxUpgradeController.getInstance().GetNpcdata();
			SetHeroInfo(mHeroData);
			if (payCode == "Hero_Max")
			{
				mTitleName.text = TextItemManager.getInstance().GetText("heroMax");	
				mDiamondPic.SetActive(false);
				GiftCostData mdata = ConfigManager.Instance.CostConfigClass.GetData(payCode);
				double saleprice = mdata.sale;
				string title = TextItemManager.getInstance().GetText("packagecharge");
				title = string.Format(title,saleprice);
				mCostLabel.text = title.ToString();
			}else{
				mTitleName.text = TextItemManager.getInstance().GetText("levelMax");	
				mDiamondPic.SetActive(true);
				GiftCostData mdata = ConfigManager.Instance.CostConfigClass.GetData(payCode);
				double saleprice = mdata.sale;
				mCostLabel.text = saleprice.ToString();
			}
		}
		else if (payCode == "Equip_Max")
		{	
			// SetEquipment sets the cost label itself, so only the title is set here.
			mEquipData = MaxUpgradeController.getInstance().GetItemObject();
			SetEquipment( mEquipData);
			mTitleName.text = TextItemManager.getInstance().GetText("equipMax");
		}
		RisEventListener();
		// Unless GetWhite is 1, the price row is hidden and the button shows the levelup caption,
		// so the captions chosen above only remain when it is 1.
		if (GameConfig.GetWhite() != 1)
		{
			mUpgrateBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("levelup");
			transform.FindChild("content/CC/content/cost").gameObject.SetActive(false);
		}
	}
	private void SetHeroInfo(NpcObject data)
	{
		// Returns before touching any child when the panel has no UI root, which leaves m_MaxLv
		// and m_IsBaby at their previous values.
		if (UIRoot == null)
		{
			return;
		}
		HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
		AsynTexture lIcon = mItem1.FindChild("pic").GetComponent<AsynTexture>();
		AsynTexture rIcon = mItem2.FindChild("pic").GetComponent<AsynTexture>();
		
		UILabel lLv = mItem1.FindChild("level").GetComponent<UILabel>();

		UILabel lNum = mItem1.FindChild("power/num").GetComponent<UILabel>();
		
		UILabel rNum = mItem2.FindChild("power/num").GetComponent<UILabel>();

		UILabel rBuff = mItem2.FindChild("buff").GetComponent<UILabel>();
		
		UISprite  lPowerPic = mItem1.FindChild("power/pic").GetComponent<UISprite>();
		UISprite  rPowerPic = mItem2.FindChild("power/pic").GetComponent<UISprite>();
		
		lIcon.SetData(herodata.icon, Vector3.one);
		rIcon.SetData(herodata.icon, Vector3.one);
		lPowerPic.spriteName = "pic_power";
		rPowerPic.spriteName = "pic_power";
		lPowerPic.MakePixelPerfect();
		rPowerPic.MakePixelPerfect();
		lLv.text = string.Format(TextItemManager.getInstance().GetText("levelformal1"),data.level);
		
		// The left side shows the current fight power and the right side the power at maximum, as
		// computed by the NpcObject.
		lNum.text = data.GetNpcFightPower() + "";
		
		rNum.text = data.GetNpcFightPowerMax() + "";
		
		GiftCostData mdata = ConfigManager.Instance.CostConfigClass.GetData(payCode);
		double saleprice = mdata.sale;
		mCostLabel.text = saleprice + "";
		// Levels remaining: for example, level 45 with levelmax 60 gives 15.
		m_MaxLv = herodata.levelmax - data.level;
		m_IsBaby = false;
		// Baby heroes hide the buff line, while other heroes show the max buff amount from config.
		if(herodata.isbaby==1)
		{
			m_IsBaby = true;
			rBuff.gameObject.SetActive(false);
		}
		else
		{
			string text = TextItemManager.getInstance().GetText("weaponmaxbuff_type2");
			rBuff.text = string.Format(text, herodata.maxbuffnum);
		}
	}
	
	private void SetEquipment(ItemObject data)
	{
		if (UIRoot == null)
		{
			return;
		}
		EquitmentData herodata = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(data.itemid);
		AsynTexture lIcon = mItem1.FindChild("pic").GetComponent<AsynTexture>();
		AsynTexture rIcon = mItem2.FindChild("pic").GetComponent<AsynTexture>();
		
		UILabel lLv = mItem1.FindChild("level").GetComponent<UILabel>();
		UILabel lNum = mItem1.FindChild("power/num").GetComponent<UILabel>();
		UILabel rNum = mItem2.FindChild("power/num").GetComponent<UILabel>();
		UILabel rBuff = mItem2.FindChild("buff").GetComponent<UILabel>();
		
		UISprite  lPowerPic = mItem1.FindChild("power/pic").GetComponent<UISprite>();
		UISprite  rPowerPic = mItem2.FindChild("power/pic").GetComponent<UISprite>();
		lPowerPic.spriteName = "pic_attack";
		rPowerPic.spriteName = "pic_attack";
		lPowerPic.MakePixelPerfect();
		rPowerPic.MakePixelPerfect();
		lIcon.SetData(herodata.icon, Vector3.one);
		rIcon.SetData(herodata.icon, Vector3.one);
		// addlevel is zero-based, so the level shown is one higher. Example: addlevel 2 gives
		// level 3; with base 100, increment 10 and levelmax 10, the left value is 100 + 10 × 2 =
		// 120 and the right value is 100 + 10 × 9 = 190.
		mCurrentLv = data.addlevel + 1;
		lLv.text = string.Format(TextItemManager.getInstance().GetText("levelformal1"),mCurrentLv);
		
		GiftCostData mdata = ConfigManager.Instance.CostConfigClass.GetData(payCode);
		double saleprice = mdata.sale;
		string title = TextItemManager.getInstance().GetText("packagecharge");
		title = string.Format(title,saleprice);
		mCostLabel.text = title;
		
		// Both values use only the first entry of baseprops and inc_props and grow by one
		// increment for each level above 1.
		int lnum = herodata.baseprops[0].PropValue + herodata.inc_props[0].PropValue * (mCurrentLv - 1);
		int rnum = herodata.baseprops[0].PropValue + herodata.inc_props[0].PropValue * (herodata.levelmax -1);
		
		lNum.text = lnum + "";
		
		rNum.text = rnum + "";
		string text = TextItemManager.getInstance().GetText("weaponmaxbuff_type1");
		rBuff.text = string.Format(text, herodata.maxeffectnum);
		// For equipment m_MaxLv is the number of levels gained (10 - 3 = 7 in the example
		// above). This is what OnPayCallBack reports for Equip_Max.
		m_MaxLv = herodata.levelmax - mCurrentLv;
	}
	
	/// <summary>
	/// Registers the event listener.
	/// </summary>
	private void RisEventListener()
	{
		// This is paired with the removal in RemoveListener, which Destroy calls so the dispatcher
		// stops invoking this panel.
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
		// Task progress is reported for every pay callback received while the panel is open,
		// before the paid id is compared. The task is 3 for equipment, 2 for Hero_Max, 5 for baby
		// heroes and 4 otherwise, each reported with the level gain in m_MaxLv.
		if (payCode == "Equip_Max")
		{
			ServiceManager.CheckUserEverydayTask(3, m_MaxLv);
		}
		else if (payCode == "Hero_Max")
		{
			ServiceManager.CheckUserEverydayTask(2, m_MaxLv);
		}
		else
		{
			if (m_IsBaby)
			{
				ServiceManager.CheckUserEverydayTask(5, m_MaxLv);
			}
			else
			{
				ServiceManager.CheckUserEverydayTask(4, m_MaxLv);
			}
		}

		// obj is expected to be a PayCallBackEventArgs. The panel closes only when its id matches
		// this panel's pay code.
		PayCallBackEventArgs args = obj as PayCallBackEventArgs;
		string payid = args.id;
		if (IAPPropID.IDContrains(payCode, payid))
		{
			UIManager.CloseUI("force/uinew/growupui/upgrade");
		}
	}
	
	/// <summary>
	/// Upgrades the button.
	/// </summary>
	/// <param name="go">Go.</param>
	private void UpgradeBtn(GameObject go)
	{
		// Passes the click to the controller, then closes through CloseBtn, which also calls
		// ClickClose and unpauses the game.
		MaxUpgradeController.getInstance().mOnClick();
		CloseBtn(null);
	}
	
	private void CloseBtn(GameObject go)
	{
		MaxUpgradeController.getInstance().ClickClose();
		UIManager.CloseUI("force/uinew/growupui/upgrade");
		IHelp.SetGamePause(false);
	}
	
	public override void Destroy()
	{
		// Listeners are removed first, while the button references are still set.
		RemoveListener();
		mItem1 = null;
		mItem2 = null;
		mCostLabel = null;
		mUpgrateBtn = null;
		mCloseBtn = null;
		base.Destroy();
	}

}
