/*
 * Shows a post-fight charge offer and grants its rewards after a matching payment succeeds. InitUI
 * looks up the charge entry chosen by FightAwardController and splits its item string into reward
 * entries. It also fills the diamond slots and formats the price label. OK starts a "Win_Charge"
 * payment tagged with this UI's path. The pay callback, registered for the panel's lifetime,
 * grants the stored coins, diamonds and items, then closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFightAward : UIBase
{
	private GameObject mClose;
	private GameObject mOk;
	private float mSale;
	private UILabel mLabelMoney;
	private UILabel mLabelBuy;
	private int mCoin;
	private int mGold;
	/// <summary>
	/// Whole type-3 reward entries, kept unparsed until payment succeeds.
	/// </summary>
	private List<string> mItems;
	/// <summary>
	/// Reward slots item1 to item6, in order; entry i of the reward string fills slot i.
	/// </summary>
	private List<Transform> mItemsList;

	public UIFightAward ()
	{

	}

	public override void OnInit ()
	{
		base.OnInit ();
		InitUI ();

	}

	private void InitUI ()
	{
		mClose = transform.FindChild ("content/CC/btnclose").gameObject;
		mOk = transform.FindChild ("content/CC/btnok").gameObject;
		mLabelMoney = transform.FindChild ("content/CC/LabelMoney").GetComponent<UILabel> ();
		mLabelBuy = transform.FindChild ("content/CC/btnok/close/LabelMoney 2").GetComponent<UILabel> ();
		RigEventListener ();

		mItems = new List<string> ();
		mItemsList = new List<Transform> ();
		for (int i = 1; i < 7; i++) {
			var Itemobj = transform.FindChild ("content/CC/item" + i);
			mItemsList.Add (Itemobj);
		}


		int chargeId = FightAwardController.getInstance ().GetId ();

		ChargeData data = ConfigManager.Instance.ChargeConfigClass.GetChargeData (chargeId);
		string item_re = data.items;
		// Entries are separated by ';' and their fields by ','. The first field is the type and
		// the third is the amount.
		string[] item_temp = item_re.Split(';');
		for(int i=0;i<item_temp.Length;i++)
		{
			string[] item_temp1 = item_temp[i].Split(',');
			// Example: "1,0,20;2,0,100" adds 20 to mGold, shows slot 0 as Diamonds2 with the label
			// "20", and adds 100 to mCoin.
			if(int.Parse(item_temp1[0])==2)
				mCoin+=int.Parse(item_temp1[2]);
			else if(int.Parse(item_temp1[0])==3)
				mItems.Add(item_temp[i]);
			
			if(int.Parse(item_temp1[0])==1){
				
				mGold+=int.Parse(item_temp1[2]);
				string propname="Diamonds1";
				// Diamond icon by amount: up to 15 gives Diamonds1, 16 to 30 gives Diamonds2, and
				// above 30 gives Diamonds3.
				if(int.Parse(item_temp1[2])<=15)
				{
					propname="Diamonds1";
				}
				else if(int.Parse(item_temp1[2])>15&&int.Parse(item_temp1[2])<=30)
				{
					propname="Diamonds2";
				}
				else 
				{
					propname="Diamonds3";
				}
				mItemsList[i].FindChild ("Texture 1").GetComponent<UISprite> ().spriteName =propname;
				mItemsList[i].FindChild ("Label").GetComponent<UILabel> ().text =item_temp1[2];
				mItemsList[i].FindChild ("effect").gameObject.SetActive (true);
				
				
			}

		}	
		mSale = data.sale;

		var text = TextItemManager.getInstance().GetText("relive_charge");
		mLabelMoney.text = string.Format (text,mSale.ToString());
		// Only green version 2 changes the buy text and shrinks the price label to 0.6.
		switch (GameConfig.GetGreenVersion ()) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			mLabelBuy.text = TextItemManager.getInstance().GetText("buy_format3");
			mLabelMoney.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			break;
		}
		// When the white setting is not 1, the buy text is replaced and the price label is hidden,
		// whatever happened in the switch above.
		if(GameConfig.GetWhite()!=1){
			
			mLabelBuy.text = TextItemManager.getInstance().GetText("buy_format3");
			mLabelMoney.gameObject.SetActive (false);
		}
	}

	private void RigEventListener ()
	{
		UIEventListener.Get (mClose).onClick = OnClickClose;
		UIEventListener.Get (mOk).onClick = OnClickOk;
		IClientEventManager.ClientDispatcher.AddEventListener ("Event_PayCallBack", OnPayCallBack);
	}

	private void RemoveEventListener ()
	{
		UIEventListener.Get (mClose).onClick = null;
		UIEventListener.Get (mOk).onClick = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener ("Event_PayCallBack", OnPayCallBack);
	}

	private void OnClickClose (GameObject go)
	{
		UIManager.CloseUI ("force/ui/fightherosui/fightawardui");
		CSharpRoot.Instance.SendEvent ("event_003");
	}

	private void OnPayCallBack (object obj)
	{
		PayCallBackEventArgs args = obj as PayCallBackEventArgs;
		string id = args.id;
		// Pay callbacks are broadcast, so those started from other UI paths are ignored here.
		if (args.uipath != this.UIPath)
			return;
		if (IAPPropID.IDContrains ("Win_Charge", id)) {
			// mCoin goes to AddGold and mGold to AddDiamond.
			ServiceManager.ServiceScene.GetMainRole ().AddGold (mCoin);
			ServiceManager.ServiceScene.GetMainRole ().AddDiamond (mGold);

			if (mItems != null) {
				for (int i = 0; i < mItems.Count; i++) {
					string[] per = mItems [i].Split (',');
					// The second field of a stored type-3 entry is the item id and the third is
					// the count.
					ServiceManager.AddItem (int.Parse (per [1]), int.Parse (per [2]));
				}
			}
			UIManager.CloseUI ("force/ui/fightherosui/fightawardui");
		}
	}

	private void OnClickOk (GameObject go)
	{

		// Passing UIPath lets OnPayCallBack recognise its own payment result.
		DXIGame.Pay ("Win_Charge", this.UIPath);
		CSharpRoot.Instance.SendEvent ("event_004");
	}

	public override void Destroy ()
	{
		base.Destroy ();
		RemoveEventListener ();
		mClose = null;
		mOk = null;
	}
}
