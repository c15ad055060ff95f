/*
 * Shows a message box whose button layout and text come from MsgBoxController. InitUI finds the
 * buttons, picks which set is visible from the controller's button type, wires the buttons and
 * sets the label text. Every confirming button reports ClickOK and every dismissing button reports
 * ClickClose, each after the box has been closed.
 */
using UnityEngine;

public class UIMsgBox : UIBase
{
    // Fields
    private GameObject mBtnTra;
    private GameObject mBtnYes;
    private GameObject mBtnNo;
    private int mFlag;
    private bool isShowBtntra;
    private GameObject mClose;
    private GameObject mContinue;
    private UILabel mText;

    // Methods
    public UIMsgBox()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        this.RemoveEventListener();
        this.mClose = null;
        this.mContinue = null;
        this.mText = null;
    }

    private void InitUI()
    {
        this.mBtnTra = base.transform.FindChild("content/CC/btntre").gameObject;
        this.mBtnYes = this.mBtnTra.transform.FindChild("btnyes").gameObject;
        this.mBtnNo = this.mBtnTra.transform.FindChild("btnno").gameObject;
        this.mClose = base.transform.FindChild("content/CC/btnclose").gameObject;
        this.mContinue = base.transform.FindChild("content/CC/btncontinue").gameObject;
        this.mText = base.transform.FindChild("content/CC/txt").GetComponent<UILabel>();
        // Type 2 shows the yes/no pair under btntre, and any other value shows the continue and
        // close buttons instead. Listeners are attached to all four buttons either way, hidden
        // ones included.
        if (MsgBoxController.getInstance().GetBtnTraType() == 2)
        {
            this.mBtnTra.SetActive(true);
            this.mContinue.SetActive(false);
            this.mClose.SetActive(false);
        }
        else
        {
            this.mBtnTra.SetActive(false);
            this.mContinue.SetActive(true);
            this.mClose.SetActive(true);
        }
        this.RigEventListener();
        string content = MsgBoxController.getInstance().GetContent();
        this.mText.text = content;
    }

    public override void OnInit()
    {
        base.OnInit();
        this.InitUI();
    }

    private void OnClickClose(GameObject go)
    {
        // The close is requested before the controller hears of the click, so the controller's
        // handler runs after that request.
        UIManager.CloseUI("force/uinew/msgboxui/msgboxui");
        MsgBoxController.getInstance().ClickClose();
    }

    private void OnClickContinue(GameObject go)
    {
        UIManager.CloseUI("force/uinew/msgboxui/msgboxui");
        MsgBoxController.getInstance().ClickOK();
    }

    private void RemoveEventListener()
    {
        UIEventListener.Get(this.mBtnYes).onClick = null;
        UIEventListener.Get(this.mBtnNo).onClick = null;
        UIEventListener.Get(this.mClose).onClick = null;
        UIEventListener.Get(this.mContinue).onClick = null;
    }

    private void RigEventListener()
    {
        // Yes shares the continue handler and no shares the close handler, so both layouts report
        // the same two outcomes.
        UIEventListener.Get(this.mBtnYes).onClick = new UIEventListener.VoidDelegate(this.OnClickContinue);
        UIEventListener.Get(this.mBtnNo).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
        UIEventListener.Get(this.mClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
        UIEventListener.Get(this.mContinue).onClick = new UIEventListener.VoidDelegate(this.OnClickContinue);
    }
}
