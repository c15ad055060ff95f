/*
 * Shows a purchase prompt built from the cost config entry whose key the BuyHintBoxController
 * holds, filling the localized "buyHint" template with that entry's name and sale value. Continue
 * passes the key to the controller's BuyOk callback and then closes the box. Close clears that
 * callback instead, and Destroy also clears it after unhooking the buttons.
 */
using UnityEngine;

public class UIBuyhintBox : UIBase
{
    // Fields
    private GameObject mClose;
    private GameObject mOK;
    private UILabel mText;
    private string key;

    // Methods
    public UIBuyhintBox()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        this.RemoveListener();
        BuyHintBoxController.getInstance().BuyOk = null;
    }

    private void CloseBtnClick(GameObject go)
    {
        UIManager.CloseUI("force/uinew/msgboxui/buyhintboxui");
        BuyHintBoxController.getInstance().BuyOk = null;
    }

    private void InitUI()
    {
        this.mClose = base.transform.FindChild("content/CC/btnclose").gameObject;
        this.mOK = base.transform.FindChild("content/CC/btncontinue").gameObject;
        this.mText = base.transform.FindChild("content/CC/content/Label").GetComponent<UILabel>();
        this.key = BuyHintBoxController.getInstance().Key;
        GiftCostData data = ConfigManager.Instance.CostConfigClass.GetData(this.key);
        string str = data.name;
        string str2 = data.sale.ToString();
        string text = TextItemManager.getInstance().GetText("buyHint");
        // The template gets the name as argument 0 and the sale value as argument 1.
        this.mText.text = string.Format(text, str, str2);
        this.RisEvenListener();
    }

    public override void OnInit()
    {
        base.OnInit();
        this.InitUI();
    }

    private void OkBtnClick(GameObject go)
    {
        // The callback runs before CloseUI, using the key read when the box was set up.
        BuyHintBoxController.getInstance().BuyOk(this.key);
        UIManager.CloseUI("force/uinew/msgboxui/buyhintboxui");
    }

    private void RemoveListener()
    {
        UIEventListener.Get(this.mOK).onClick = null;
        UIEventListener.Get(this.mClose).onClick = null;
    }

    private void RisEvenListener()
    {
        UIEventListener.Get(this.mOK).onClick = new UIEventListener.VoidDelegate(this.OkBtnClick);
        UIEventListener.Get(this.mClose).onClick = new UIEventListener.VoidDelegate(this.CloseBtnClick);
    }
}
