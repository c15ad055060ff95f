/*
 * Shows a purchase prompt for one integral-shop item whose id and type are read from
 * IntegralMsgBuyController when the UI initializes. Only type 0 is handled. It fills in the name,
 * icon, owned count and unit price from the integral shop entry, shown with the xingyuan sprite.
 * The quantity buttons keep a count of at least 1, rewrite the total, and colour it red when the
 * main role's GetLabPoint value is below it. Confirm sends the id and quantity to the ok callback,
 * close calls the close callback, and both then close the UI at the same resource path.
 */
using UnityEngine;
/// <summary>
/// 提示购买
/// </summary>
public class UIIntegralBuyBox : UIBase {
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
	int mPurch;
	/// <summary>
	/// Quantity to buy. It never drops below 1 and has no upper cap; the shown total is mPurch *
	/// mNum.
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
		mId = IntegralMsgBuyController.getInstance ().GetId ();
		// Any type other than 0 leaves the name, icon, price and owned count unset, so only the
		// quantity label shows.
		mType = IntegralMsgBuyController.getInstance ().GetType ();
		if (mType == 0) {
			ShowItem(); 
		} 
	}
	
	void ShowItem()
	{
		IntegralShopsData data = ConfigManager.Instance.IntegralShopClass.getShopsData (mId);
		ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData (mId);
		mPurchPic.spriteName = "xingyuan";
		// The integral price read from the shop entry is the unit price. The item table is used
		// only for the icon and name.
		mPurch = data.integral;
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
		// Lowers the quantity by 10 and clamps it at 1, so 4 becomes -6 and then 1.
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
		int hasDiamond = ServiceManager.ServiceScene.GetMainRole ().GetLabPoint ();
		// A unit price of 30 and a quantity of 2 need 60 points. Red is only a display state, and
		// confirm still works.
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
			// Passes the id and the current quantity. With no callback set, confirm only closes
			// the box.
			mOkCallBack(mId,mNum);
		}
		UIManager.CloseUI("force/ui/msgboxui/buyui");
	}
	
	public override void Destroy ()
	{
		base.Destroy ();
		// Detaches the six click handlers after the base teardown and drops the stored references.
		// mPurchPic and the numeric fields keep their values.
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
