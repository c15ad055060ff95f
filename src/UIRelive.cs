/*
 * Revive offer priced from charge entry 1021. It shows the sale price through the "relive_charge"
 * text template and the amounts of the first two reward entries. The revive button starts a
 * "Relive_Charge" purchase tagged with UIPath. The shared pay callback event is filtered by that
 * path; success resumes time, revives, grants rewards and closes. An id of "-1" is handled like
 * closing.
 */
using UnityEngine;

public class UIRelive : UIBase
{
    private GameObject mClose;
    private GameObject mRelive;
    private string mItems = null;
    private float mSale = 0;

    private UILabel mLabelMoney;
    private UILabel mLabelItem;
    private UILabel mLabelCoin;
    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }
    void InitUI()
    {
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mRelive = transform.FindChild("content/CC/btnok").gameObject;
        mLabelMoney = transform.FindChild("content/CC/LabelMoney").GetComponent<UILabel>();//代价
        mLabelCoin = transform.FindChild("content/CC/Label 1").GetComponent<UILabel>();
        mLabelItem = transform.FindChild("content/CC/Label").GetComponent<UILabel>();
        RigEventListener();

        // items holds entries of comma-separated fields split by ';'. The third field of entry 0
        // goes to the item label and of entry 1 to the coin label, so at least two three-field
        // entries are needed.
        ChargeData chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1021);
        mItems = chargedata.items;
        mSale = chargedata.sale;

        string text = TextItemManager.getInstance().GetText("relive_charge");

        // The template's first placeholder receives the sale value.
        mLabelMoney.text = string.Format(text, mSale.ToString());

        string[] items = mItems.Split(';');

        string[] coin = items[1].Split(',');
        string[] bottle = items[0].Split(',');

        mLabelCoin.text = coin[2];
        mLabelItem.text = bottle[2];

    }

    #region ButtonEvent

    void RigEventListener()
    {
        UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mRelive).onClick = OnClickRelive;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }
    void RemoveEventListener()
    {
        UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mRelive).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }
    void OnPayCallBack(object obj)
    {
        PayCallBackEventArgs callbackargs = obj as PayCallBackEventArgs;
        string id = callbackargs.id;
        // Every open pay screen receives this event, so callbacks tagged for another UI are
        // ignored.
        if (callbackargs.uipath != UIPath) { return; }
        if (IAPPropID.IDContrains("Relive_Charge", id))
        {
            Time.timeScale = 1;
            IHelp.SetGamePause(false);
            FightManager.GetInstance().Relive();
            string[] itemss = mItems.Split(';');
            for (int i = 0; i < itemss.Length; i++)
            {
                string[] item = itemss[i].Split(',');
                // The second field selects the grant: 3 calls AddItem and 2 adds gold, each using
                // the third field as the amount. Other values grant nothing.
                if (int.Parse(item[1]) == 3)
                {
                    ServiceManager.AddItem(int.Parse(item[1]), int.Parse(item[2]));
                }
                else if (int.Parse(item[1]) == 2)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddGold(int.Parse(item[2]));
                }
            }
            UIManager.CloseUI("force/ui/fightherosui/reliveui");
        }
        else if (id == "-1")
        {
            OnClickClose(null);
        }
    }

    void OnClickClose(GameObject go)
    {
        // Closes first, then reports the loss.
        UIManager.CloseUI("force/ui/fightherosui/reliveui");
        FightManager.GetInstance().FightLose();
    }

    void OnClickRelive(GameObject go)
    {
        //快捷购买

        DXIGame.Pay("Relive_Charge", UIPath);
    }
    #endregion

    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
        mClose = null;
        mRelive = null;
    }
}
