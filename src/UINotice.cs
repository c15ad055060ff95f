using System.Collections.Generic;
using UnityEngine;

public class UINotice : UIBase
{
    // Fields
    private GameObject mClose;
    private GameObject mOK;
    private UILabel mLabel;
    private UILabel mLabelTitle;
    private UILabel mLabelContent;
    private UILabel mLabelCopyRight;
    private Transform mType1;
    private AsynTexture mType1Icon;
    private List<CarbonReward> mGifts;

    // Methods
    public UINotice()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        this.RemoveEventListener();
        this.mClose = null;
        this.mOK = null;
    }

    private void InitUI()
    {
        this.mClose = base.transform.FindChild("content/CC/btnclose").gameObject;
        this.mOK = base.transform.FindChild("content/CC/btnok").gameObject;
        this.mLabel = base.transform.FindChild("content/CC/btnok/close/label").GetComponent<UILabel>();
        this.mLabelTitle = base.transform.FindChild("content/CC/GameObject/LabelTitle").GetComponent<UILabel>();
        this.mLabelContent = base.transform.FindChild("content/CC/GameObject/LabelContent").GetComponent<UILabel>();
        this.mLabelCopyRight = base.transform.FindChild("content/CC/GameObject/LabelCopyRight").GetComponent<UILabel>();
        this.mType1 = base.transform.FindChild("content/CC/type1");
        string noticeTitle = GameConfig.GetNoticeTitle();
        string noticeContent = GameConfig.GetNoticeContent();
        string noticeCopyRight = GameConfig.GetNoticeCopyRight();
        if (noticeTitle == string.Empty)
        {
            noticeTitle = TextItemManager.getInstance().GetText("notice_title");
            noticeContent = TextItemManager.getInstance().GetText("notice_content");
            noticeCopyRight = TextItemManager.getInstance().GetText("notice_copyright");
        }
        if (GameConfig.GetGreenVersion() == 1)
        {
            this.mOK.gameObject.SetActive(false);
        }
        else
        {
            this.mOK.gameObject.SetActive(true);
        }
        this.mLabelTitle.text = noticeTitle;
        this.mLabelContent.text = noticeContent;
        this.mLabelCopyRight.text = noticeCopyRight;
        LHelp.GreenVersionBlackBtn(GameConfig.GetGreenVersion(), this.mLabel);
        // Repeats the visibility choice made above for each value, and case 2 also sets the OK
        // collider to a 400-unit cube. Any other value leaves OK visible as set earlier.
        switch (GameConfig.GetGreenVersion())
        {
            case 0:
            {
                this.mOK.SetActive(true);
                break;
            }
            case 1:
            {
                this.mOK.SetActive(false);
                break;
            }
            case 2:
            {
                this.mOK.SetActive(true);
                this.mOK.transform.GetComponent<BoxCollider>().size = new Vector3(400f, 400f, 400f);
                break;
            }
        }
        this.RigEventListener();
    }

    public override void OnInit()
    {
        base.OnInit();
        this.InitUI();
    }

    private void OnClickClose(GameObject go)
    {
        // In mode 2, closing first runs the OK flow. When a claim succeeds there, the notice is
        // closed and ClickOver reported, and the lines below then do both again.
        if (GameConfig.GetGreenVersion() == 2)
        {
            this.OnClickOk(null);
        }
        UIManager.CloseUI("force/uinew/noticeui/noticeui");
        NoticeController.getInstance().ClickOver();
    }

    private void OnClickOk(GameObject go)
    {
        // Checks entry 1051 with a count of 1, and the same number is then written to the gift
        // controller's Id before its UI is opened.
        if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1051.ToString(), 1))
        {
            DragonNewGiftController.GetInstance().Id = 1051;
            DragonNewGiftController.GetInstance().InitUI();
            CSharpRoot.Instance.SendEvent("event_016");
            UIManager.CloseUI("force/uinew/noticeui/noticeui");
            NoticeController.getInstance().ClickOver();
        }
        else
        {
            this.transform.FindChild("content/CC/btnok/close/close").GetComponent<UISprite>().color = Color.black;
            string text = TextItemManager.getInstance().GetText("notice_gift_hint");
            MsgHintController.getInstance().Hint(text);
        }
    }

    private void OnPayCallBack(object obj)
    {
    }

    private void RemoveEventListener()
    {
        UIEventListener.Get(this.mClose).onClick = null;
        UIEventListener.Get(this.mOK).onClick = null;
    }

    private void RigEventListener()
    {
        UIEventListener.Get(this.mClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
        UIEventListener.Get(this.mOK).onClick = new UIEventListener.VoidDelegate(this.OnClickOk);
    }
}
