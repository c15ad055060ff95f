/*
 * Shows a single charge gift offer, either a diamond gift or a gold gift, chosen by the type
 * NotDiamondshopController reports when the window initialises. Init fills the title, icon,
 * description and price from one charge config entry and parses its item string into the reward
 * amount. The buy button starts a payment tagged with this window's UI path; the pay callback
 * filters on that path and, for a matching product id, credits the reward half a second later and
 * closes the window. Destroy unhooks the click handlers and the pay event.
 */
using System;
using UnityEngine;

public class UINotDiamondshop : UIBase
{
    /// <summary>
    /// Reward amount parsed from the charge entry's item string; confirm adds this many diamonds or
    /// gold.
    /// </summary>
    private int mINum;

    private UILabel mTitlename;
    private UISprite mIcon;
    private UILabel mPoster;
    private UILabel mChargeNum;
    private GameObject mBtn;
    private GameObject mCloseBtn;

    private ChargeData mChanrgeData;
    private CarbonReward mGift;
    private string m_Str;
    private int mType = 1;        //  1 领取钻石gift  2 领取金币gift

    public UINotDiamondshop()
    {
		
    }

    #region 初始化
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    void Init()
    {
		mTitlename = transform.FindChild("content/CC/content/tbg/biaotoufont").GetComponent<UILabel>();
		mIcon = transform.FindChild("content/CC/content/one/icon").GetComponent<UISprite>();
        mChargeNum = transform.FindChild("content/CC/content/btn/label").GetComponent<UILabel>();
		
		mPoster = transform.FindChild("content/CC/content/bbg/Label").GetComponent<UILabel>();
		mBtn = transform.FindChild("content/CC/content/btn").gameObject;
		mCloseBtn = transform.FindChild("content/CC/content/closebtn").gameObject;

        mChanrgeData = new ChargeData();
        mGift = new CarbonReward();

        // Any type other than the diamond type falls through to the gold gift data.
        mType = NotDiamondshopController.getInstance().GetType();
        if (mType == (int)BuyGiftType.BuyGiftType_Diamond)
        {
            SetDiamondData();
        }
        else
        {
            SetGoldDiamondData();
        }

        RisEventListener();
    }

    void SetDiamondData()
    {
        // Charge entry 1009 holds the diamond gift; its items field must hold at least three
        // comma-separated integers or Parse or indexing throws.
        int id = 1009;
        mChanrgeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(id);
		mTitlename.text = TextItemManager.getInstance().GetText("diamondgiftname");
		mIcon.spriteName = "Diamonds4";

        string itemStr = mChanrgeData.items;
        // Items are "type,id,num", e.g. "1,2,50" gives type 1, id 2 and a reward of 50.
        string[] items = itemStr.Split(',');
        mGift.type = int.Parse(items[0]);
        mGift.id = int.Parse(items[1]);
        mGift.num = int.Parse(items[2]);
        mINum = mGift.num;

        m_Str = mChanrgeData.poster;
        // The config text holds a literal backslash followed by n; it is turned into a real line
        // break for the label.
        m_Str = m_Str.Replace("\\n", "\n");
        mPoster.text = m_Str;
        mChargeNum.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mChanrgeData.sale);
    }

    void SetGoldDiamondData()
    {
        // Charge entry 1004 holds the gold gift and is parsed the same way as the diamond entry.
        int id = 1004;
        mChanrgeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(id);
        mTitlename.text = TextItemManager.getInstance().GetText("goldgiftname");
        mIcon.spriteName = "Gold4";
      
        string itemStr = mChanrgeData.items;
        string[] items = itemStr.Split(',');
        mGift.type = int.Parse(items[0]);
        mGift.id = int.Parse(items[1]);
        mGift.num = int.Parse(items[2]);
        mINum = mGift.num;

        m_Str = mChanrgeData.poster;
        m_Str = m_Str.Replace("\\n", "\n");
        mPoster.text = m_Str;
        mChargeNum.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mChanrgeData.sale);
    }

    void RisEventListener() {
        UIEventListener.Get(mBtn.gameObject).onClick = ShopBtn;
		UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;

        // The pay event is global, so every open listener receives it; OnPayCallBack filters by UI
        // path.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void RemoveListener() {
        UIEventListener.Get(mBtn.gameObject).onClick = null;
        UIEventListener.Get(mCloseBtn.gameObject).onClick = null;

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void OnPayCallBack(System.Object obj)
    {
        PayCallBackEventArgs args = obj as PayCallBackEventArgs;
        // Callbacks for payments started from other windows are ignored by comparing their UI path
        // with this window's.
        if (args.uipath != UIPath) return;
        string payid = args.id;

        // The success sound plays for any callback that reaches this point, before the product id
        // is checked.
        PlayBuySuccessedSound();
        if (IAPPropID.IDContrains("Gold_300", payid))
        {
            // Crediting is delayed by 0.5 seconds through CSharpEnumerator rather than done
            // immediately.
            CSharpEnumerator.Instance.YieldReturn(0.5F, confirm);
        }
        else if (IAPPropID.IDContrains("Coin_300000", payid))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5F, confirm);
        }
        else
        {
            Debug.Log("error:mType=" + mType);
            Debug.Log("error:id=" + payid);
        }
    }

    void ShopBtn(GameObject go)
    {
        // The product id sent to payment follows mType; OnPayCallBack matches the same two ids.
        if (mType == (int)BuyGiftType.BuyGiftType_Diamond)
        {
            DXIGame.Pay("Gold_300", UIPath);
        }
        else if (mType == (int)BuyGiftType.BuyGiftType_Gold)
        {
            DXIGame.Pay("Coin_300000", UIPath);
        }
        else
        {
            Debug.Log("error");
        }
    }

    void confirm() {
        if (mType == (int)BuyGiftType.BuyGiftType_Diamond)
        {
            // Diamond type adds the parsed amount as diamonds, any other type as gold, then the
            // window closes itself.
            ServiceManager.ServiceScene.GetMainRole().AddDiamond(mINum);
        }
        else {
            ServiceManager.ServiceScene.GetMainRole().AddGold(mINum);
        }
        CloseBtn(null);
    }

    public void PlayBuySuccessedSound()
    {
        AudioSource mp3 = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (mp3 != null)
        {

            if (IHelp.GetSound() == (int)SoundType.SOUNDON)
            {
                mp3.PlayDelayed(0.2f);
            }
        }
    }

    void cancel() {
    }

    void CloseBtn(GameObject go)
    {
        UIManager.CloseUI("force/uinew/chargegift/notdiamondshopui");
    }
    #endregion

    #region 销毁
    public override void Destroy()
    {
        // Listeners are removed before base.Destroy, so a later Event_PayCallBack no longer
        // reaches this instance.
        RemoveListener();
        mGift = null;
        mChargeNum = null;
        mBtn = null;
        mCloseBtn = null;
        mChanrgeData = null;
        base.Destroy();
    }
    #endregion
}
