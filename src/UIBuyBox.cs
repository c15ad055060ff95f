/*
 * Shows a purchase prompt for one entry chosen by MsgBuyController. InitUI reads the id and type
 * from that controller, fills in the name, icon, unit price and owned count, and wires the six
 * buttons. The plus and minus buttons change a quantity that starts at 1 and rewrite the total,
 * and CheckColor paints the total red when the main role's diamond count is below it. Confirm
 * passes the id and quantity to the ok callback, close calls the close callback, and both then
 * close the UI by its resource path.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 提示购买
/// </summary>
public class UIBuyBox : UIBase {
	GameObject mClose;
	GameObject mContinue;
	GameObject mDel10;
	GameObject mDel1;
	GameObject mAdd10;
	GameObject mAdd1;

	VoidDelegate mCloseCallBack;
	IntIntDelegate mOkCallBack;

	AsynTexture mIcon;
	UILabel mTextName;
	UILabel mTextHas;
	UILabel mTextPurch;
	UILabel mTextNum;
	UISprite mPurchPic;
	int mId;
	int mType;
	/// <summary>
	/// Unit price set by the Show method. The price label starts at this value because the quantity
	/// starts at 1.
	/// </summary>
	int mPurch;
	/// <summary>
	/// Quantity to buy. The minus buttons keep it at 1 or more, the plus buttons have no upper cap,
	/// and it is multiplied by mPurch to give the shown total.
	/// </summary>
	int mNum = 1;
	public override void OnInit ()
	{
		base.OnInit ();
		InitUI ();
	}
	
	void InitUI()
	{
		mClose = transform.FindChild ("content/CC/btnclose").gameObject;
		mContinue = transform.FindChild ("content/CC/btncontinue").gameObject;
		mDel10 = transform.FindChild ("content/CC/btndel10").gameObject;
		mDel1 = transform.FindChild ("content/CC/btndel1").gameObject;
		mAdd10 = transform.FindChild ("content/CC/btnadd10").gameObject;
		mAdd1 = transform.FindChild ("content/CC/btnadd1").gameObject;
		mIcon =  transform.FindChild ("content/CC/kuangbg/Texture").GetComponent<AsynTexture>();
		mTextName = transform.FindChild ("content/CC/txtname").GetComponent<UILabel> ();
		mTextHas = transform.FindChild ("content/CC/txthas").GetComponent<UILabel> ();
		mTextPurch = transform.FindChild ("content/CC/txtpurch").GetComponent<UILabel> ();
		mPurchPic = transform.FindChild ("content/CC/dia").GetComponent<UISprite>();
		mTextNum = transform.FindChild ("content/CC/txtnum").GetComponent<UILabel> ();
		RigEventListener ();
		mTextNum.text = "1";
		// The id and type must already be set on MsgBuyController. Type 0 shows a shop item, 1 a
		// hero and 2 an occ entry; any other value leaves the name, icon, price and owned count
		// unset.
		mId = MsgBuyController.getInstance ().GetId ();
		mType = MsgBuyController.getInstance ().GetType ();
		if (mType == 0) {
			ShowItem(); 
		} else if (mType == 1) {
			ShowHero();
		} else if (mType == 2) {
			ShowOcc();
		} 
	}

	void ShowItem()
	{
		ShopsData data = ConfigManager.Instance.ShopConfigClass.getShopsData (mId);
		ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData (mId);
		// Compares the coin price as text with "0". When it is zero, the diamond icon and the gold
		// field are used; otherwise the gold icon and the coin field. For example, coin 0 and gold
		// 50 give a diamond price of 50.
		if (data.coin + "" == "0") {
			mPurchPic.spriteName = "diamond";
			mPurch = data.gold;
		} else { 
			mPurchPic.spriteName = "gold";
			mPurch = data.coin;
		}
		mTextPurch.text = mPurch.ToString ();
		mIcon.SetData(item.icon,Vector3.one);	
		mTextName.text = item.name;

		string str = TextItemManager.getInstance().GetText("user_has");
		int hasNum = ServiceManager.ServiceScene.GetMainRole ().GetItemNum ( mId );
		// The user_has text is filled in with the owned count as its first format argument.
		string hasNumStr = string.Format(str,hasNum.ToString());
		mTextHas.text = hasNumStr;
		CheckColor();
	}

	void ShowHero()
	{
		HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData (mId);
		mPurch = data.sale;
		mTextPurch.text = mPurch.ToString ();
		mIcon.SetData(data.icon,Vector3.one);	
		mTextName.text = data.name;
		
		string str = TextItemManager.getInstance().GetText("user_has");
		List<NpcObject> list = ServiceManager.ServiceScene.GetMainRole ().GetNpcs ();
		int hasNum =0;
		// Counts owned heroes by matching npcId, so a list with ids 5, 7, 5 and mId 5 gives 2.
		for(int i =0;i < list.Count;i++)
		{
			if(list[i].npcId == mId){
				hasNum ++;
			}
		}

		string hasNumStr = string.Format(str,hasNum.ToString());
		mTextHas.text = hasNumStr;
		CheckColor();
	}

	void ShowOcc()
	{
		OccData data = ConfigManager.Instance.OccConfigClass.GetOccData (mId);
		mPurch =  data.sale;
		mTextPurch.text = mPurch.ToString ();
		mIcon.SetData(data.icon,Vector3.one);	
		mTextName.text = data.name;
		
		string str = TextItemManager.getInstance().GetText("user_has");
		List<int> list = ServiceManager.ServiceScene.GetMainRole().GetOccs() ;
		int hasNum =0;
		for(int i =0;i < list.Count;i++)
		{
			if(list[i] == mId){
				hasNum ++;
			}
		}
		
		string hasNumStr = string.Format(str,hasNum.ToString());
		mTextHas.text = hasNumStr;
		CheckColor();
	}

	public void SetContent(IntIntDelegate okCallBack,VoidDelegate closeCallBack)
	{
		mOkCallBack = okCallBack;
		mCloseCallBack = closeCallBack;
	}

	void RigEventListener()
	{
		UIEventListener.Get (mClose).onClick = OnClickClose;
		UIEventListener.Get (mContinue).onClick = OnClickContinue;
		UIEventListener.Get (mDel10).onClick = OnClickDel10;
		UIEventListener.Get (mDel1).onClick = OnClickDel1;
		UIEventListener.Get (mAdd10).onClick = OnClickAdd10;
		UIEventListener.Get (mAdd1).onClick = OnClickAdd1;
	}

	/// <summary>
	/// Stores the same two fields as SetContent.
	/// </summary>
	public void SetCallBack(IntIntDelegate okCallBack,VoidDelegate closeCallBack)
	{
		this.mOkCallBack = okCallBack;
		this.mCloseCallBack = closeCallBack;
	}

	void RemoveEventListener()
	{
		UIEventListener.Get (mClose).onClick = null;
		UIEventListener.Get (mContinue).onClick = null;
		UIEventListener.Get (mDel10).onClick = null;
		UIEventListener.Get (mDel1).onClick = null;
		UIEventListener.Get (mAdd10).onClick = null;
		UIEventListener.Get (mAdd1).onClick = null;
	}

	///////////////////////////事件点击////////////////////////////
	void OnClickDel10(GameObject go)
	{
		// Lowers the quantity by 10 and clamps it at 1, so 7 becomes -3 and then 1. The total
		// label then shows mPurch * mNum, such as 15 * 1 = 15.
		mNum -= 10;
		if(mNum < 1)
		{
			mNum = 1;
		}
		mTextNum.text = mNum.ToString ();
		mTextPurch.text =( mPurch * mNum ).ToString();
		CheckColor();
	}
	
	void OnClickDel1(GameObject go)
	{
		mNum --;
		if(mNum < 1)
		{
			mNum = 1;
		}
		mTextNum.text = mNum.ToString ();
		mTextPurch.text =( mPurch * mNum ).ToString();
		CheckColor();
	}
	
	void OnClickAdd10(GameObject go)
	{
		mNum += 10;
		mTextNum.text = mNum.ToString ();
		mTextPurch.text =( mPurch * mNum ).ToString();
		CheckColor();
	}
	
	void OnClickAdd1(GameObject go)
	{
		mNum ++;
		mTextNum.text = mNum.ToString ();
		mTextPurch.text =( mPurch * mNum ).ToString();
		CheckColor();
	}

	void CheckColor()
	{
		int hasDiamond = ServiceManager.ServiceScene.GetMainRole ().GetDiamond ();
		// A unit price of 20 and a quantity of 3 need 60 diamonds. The colour is the only effect,
		// and confirm stays clickable.
		if (hasDiamond >= mPurch * mNum) {
			mTextPurch.color = Color.white;		
		} else {
			mTextPurch.color = Color.red;		
		}
	}

	void OnClickClose(GameObject go)
	{
		if(mCloseCallBack != null)
		{
			mCloseCallBack();
		}
		UIManager.CloseUI("force/ui/msgboxui/buyui");
	}

	void OnClickContinue(GameObject go)
	{
		if(mOkCallBack != null)
		{
			// Passes the id and the clamped quantity. With no callback set, confirm only closes
			// the box.
			mOkCallBack(mId,mNum);
		}
		UIManager.CloseUI("force/ui/msgboxui/buyui");
	}
	
	public override void Destroy ()
	{
		base.Destroy ();
		// Detaches the six click handlers after the base teardown, then drops the button, label
		// and callback references. mPurchPic and the numeric fields keep their values.
		RemoveEventListener ();
		mClose = null;
		mContinue = null;
		mCloseCallBack = null;
		mOkCallBack = null;
		mIcon = null;
		mDel10 = null;
		mDel1 = null;
		mAdd10 = null;
		mAdd1 = null;
		mTextName = null;
		mTextHas = null;
		mTextPurch = null;
		mTextNum = null;
	}
}
