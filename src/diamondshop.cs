/*
 * Represents one purchasable diamond pack in the diamond shop row. CreateDiamond stores the money
 * config id and builds the drag item from the given placement data; Init then fills the pack's
 * amount, icon and price from the money config and flags packs 213 and 214 as recommended. The buy
 * button starts a payment tagged with the diamond shop's UI path, and every pack listens to the
 * pay callback, crediting diamonds only when the returned product id matches its own.
 */
using System;
using UnityEngine;


public class diamondshop : UIDragItem
{
    private int data;
    private UILabel mTopNum;
    private GameObject mRecom;
    private UISprite mIcon;
    private GameObject mBtn;
    private UILabel mLPrice;
    private MoneyData moneydata;
    private Transform mEffect;
    private int mPrice;
    private int mFirst;
    private int mSec;

    public diamondshop() {

    }

    public static diamondshop CreateDiamond(int _data, DragItemData _Parameter)
    {
        diamondshop pDiamond = new diamondshop();
        // data is set first; Init reads it to look up the money entry.
        pDiamond.data = _data;
        pDiamond.CreatDragItem(_Parameter);
        return pDiamond;
    }

    public override void Init()
    {
        base.Init();
        mTopNum = eg.FindChild("num").GetComponent<UILabel>();
        mIcon = eg.FindChild("icon").GetComponent<UISprite>();
        mRecom = eg.FindChild("bg/bg5").gameObject;
        mBtn = eg.FindChild("on/btn").gameObject;
        mLPrice = eg.FindChild("on/btn/label").GetComponent<UILabel>();
        mEffect = eg.FindChild("effect");

        moneydata = ConfigManager.Instance.MoneyConfigClass.GetMoneyData(data);
        string numd = TextItemManager.getInstance().GetText("numdiamond");
        mTopNum.text = string.Format(numd, moneydata.num);
        mRecom.SetActive(false);
        mEffect.gameObject.SetActive(false);

        mIcon.spriteName = moneydata.icon;
        mIcon.MakePixelPerfect();
        mPrice = moneydata.rmb;
        mLPrice.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mPrice);
        // Only money ids 213 and 214 show the highlight effect and the recommendation marker; all
        // others keep both hidden.
        if (moneydata.id == 213 || moneydata.id == 214) {
            mEffect.gameObject.SetActive(true);
            mRecom.SetActive(true);
        }
        RiseventListener();
    }

    void RiseventListener()
    {
		UIEventListener.Get(mBtn).onClick = ShopBtn;

        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void RemoveListener()
    {
		UIEventListener.Get(mBtn).onClick = null;

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void OnPayCallBack(System.Object obj)
    {
        PayCallBackEventArgs args = obj as PayCallBackEventArgs;
        // Only payments started from the diamond shop path are considered here.
        if (args.uipath != "force/uinew/diamondshopui/diamondshopui") return;
        string payid = args.id;
        Debug.LogError(moneydata.payid + "   " + payid);
        // Each pack receives the same callback, so the product id check makes only the pack whose
        // payid matches credit the purchase.
        if (IAPPropID.IDContrains(moneydata.payid, payid))
        {
            Debug.LogError("id:" + payid);
            Confirm();
        }
    }

    private void ShopBtn(GameObject go)
    {
        DXIGame.Pay(moneydata.payid, "force/uinew/diamondshopui/diamondshopui");
    }

    private void Confirm() {
        // Adds the pack's configured diamond amount to the main role and plays the purchase sound
        // through DiamondShopController.
        ServiceManager.ServiceScene.GetMainRole().AddDiamond(moneydata.num);
        DiamondShopController.getInstance().PlayBuySuccessedSound();
    }

    private void Cancel() {
        
    }

    public override void OnDestroy() {
        base.OnDestroy();
        // Removing the listener stops a destroyed pack from crediting later purchases.
        RemoveListener();
    }
}
