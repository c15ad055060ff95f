/*
 * Represents one gold pack in the gold shop. CreateGold stores the pack's config id and clones a
 * drag item, and Init fills in the amount, icon and price from the money config and hooks the buy
 * button and the pay-result listener. A click starts a payment tagged with the gold shop path.
 * When a result arrives for that path with a matching product id, the pack's gold is added to the
 * main role and the purchase sound plays.
 */
using UnityEngine;

public class goldshop : UIDragItem
{	

    private int data;

    private UILabel mTopNum;

    private GameObject mRecom;

    private UISprite mIcon;

    private GameObject mBtn;

    private UILabel mLPrice;

    private MoneyData moneydata;

    private int mPrice;

    private int mFirst;

    private int mSec;

    Transform mEffect;

    public static goldshop CreateGold(int _data, DragItemData _root)
    {
        goldshop re = new goldshop();
        re.data = _data;
        re.CreatDragItem(_root);
        return re;
    }
    public override void Init()
    {
        base.Init();
        mTopNum= eg.FindChild("num").GetComponent<UILabel>();
        mRecom = eg.FindChild("bg/bg5").gameObject;
        mIcon = eg.FindChild("icon").GetComponent<UISprite>();
        mLPrice = eg.FindChild("on/btn/label").GetComponent<UILabel>();
        mBtn = eg.FindChild("on/btn").gameObject;
        mEffect = eg.FindChild("effect");
        // Looks up the pack by the id stored in CreateGold; the amount, icon, price and pay id all
        // come from this row.
        moneydata = ConfigManager.Instance.MoneyConfigClass.GetMoneyData(data);
        string numText = TextItemManager.getInstance().GetText("numgold");
        mTopNum.text = string.Format(numText, moneydata.num);
        mRecom.SetActive(false);
        // Only the packs with ids 113 and 114 get the recommended badge and the highlight effect.
        if (moneydata.id == 113 || moneydata.id == 114)
        {
            mRecom.SetActive(true);
            mEffect.gameObject.SetActive(true);
        }
        mIcon.spriteName = moneydata.icon;
        mIcon.MakePixelPerfect();
        mPrice = moneydata.diamond;
        mLPrice.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mPrice);
        RiseventListener();
    }
    private void RiseventListener()
    {
        UIEventListener.Get(mBtn.gameObject).onClick = ShopBtn;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }
    private void RemoveListener()
    {
        UIEventListener.Get(mBtn.gameObject).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }
    void OnPayCallBack(object obj)
    {
        PayCallBackEventArgs  eo = obj as PayCallBackEventArgs;
        // Every pack listens for the same event, so the path filter drops results meant for other
        // windows and the product id check picks this pack.
        if (eo.uipath != "force/uinew/goldshopui/goldshopui")
        {
            return;
        }
        string strPropId = eo.id;
        if (IAPPropID.IDContrains(moneydata.payid, strPropId))
        {
            Confirm();
        }

    }

    private void ShopBtn(GameObject go)
    {
        // The path passed here comes back in the pay result, and OnPayCallBack compares it before
        // granting gold.
        DXIGame.Pay(moneydata.payid, "force/uinew/goldshopui/goldshopui");
    }
    private void Confirm()
    {
        ServiceManager.ServiceScene.GetMainRole().AddGold(this.moneydata.num);
        GoldShopController.getInstance().PlayBuySuccessedSound();
    }
    private void DiamondShop()
    {
        if(GameConfig.GetCoinOrDiamond() == 1)
        {
            NotDiamondshopController.getInstance().SetType(1);
            NotDiamondshopController.getInstance().InitUI();
        }else{
            DiamondShopController.getInstance().InitUi();
        }
    }
    private void Cancel()
    {
        
    }

    public override void OnDestroy()
    {
        // Clears the buy handler and the dispatcher listener, so a destroyed pack no longer grants
        // gold.
        base.OnDestroy();
        RemoveListener();
        mBtn = null;
        
    }
}
