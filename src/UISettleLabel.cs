/*
 * Shows a post-fight result screen. On init it looks up the UI nodes and fills in time, round,
 * remaining count and points from the fight data and the main role. It then plays a timed
 * three-step reveal: the win effect, then the exp and gold rewards, then the buttons.
 * SettleLabelMono is registered with SceneScriptManager, and its Update calls the delegate
 * UISettleLabel gives it, which drives the reveal each frame. Destroy removes that delegate and
 * unregisters it. The buttons reload the Main level or open the shop and rank screens.
 * UISettleMono is a separate driver that calls the callback stored by Init on each Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISettleLabel : UIBase
{
    SettleLabelData data;

    GameObject mPanel;
    UILabel mTimeLabel;
    UILabel mRoundLabel;
    UILabel mExpLabel;
    UILabel mGoldLabel;
    GameObject mWinEffect;
    Transform mGetExp;
    Transform mGetGold;
    Transform mCount;
    Transform mPoints;
    GameObject mBtnPanel;
    GameObject mBtnAgain;
    GameObject mBtnMain;
    GameObject mBtnShop;
    GameObject mBtnRank;

    List<NpcObject> mFormationNpcs;

    SettleLabelMono mLabMono;

    /// <summary>
    /// Seconds elapsed since the current step began; it is reset to 0 whenever the step changes.
    /// </summary>
    float time;
    /// <summary>
    /// Wait time in seconds for each reveal step, keyed by step number; filled in ShowData.
    /// </summary>
    Dictionary<int, float> mFrame;
    /// <summary>
    /// A value of -1 matches no branch in SetDisPlayStep, so nothing animates until ShowData sets
    /// it to 1.
    /// </summary>
    int step = -1;

    bool mShowLabel;
    bool mShowUpgrad;
    bool mShowCoin;
    bool mShowPoint;
    bool mShowBtn;

    public UISettleLabel() : base() { }

    public override void OnInit()
    {
        base.OnInit();

        InitUi();
    }

    void InitUi()
    {
        mPanel = transform.FindChild("content/CC/panel").gameObject;
        mWinEffect = transform.FindChild("content/CC/effect").gameObject;

        mTimeLabel = mPanel.transform.FindChild("time_panel/num").GetComponent<UILabel>();
        mRoundLabel = mPanel.transform.FindChild("round_panel/num").GetComponent<UILabel>();

        mGetExp = mPanel.transform.FindChild("reward_panel/exp");
        mGetGold = mPanel.transform.FindChild("reward_panel/gold");

        mExpLabel = mGetExp.transform.FindChild("num").GetComponent<UILabel>();
        mGoldLabel = mGetGold.transform.FindChild("num").GetComponent<UILabel>();

        mBtnPanel = transform.FindChild("content/CC/panel/btn_panel").gameObject;

        mBtnAgain = mBtnPanel.transform.FindChild("again_btn").gameObject;
        mBtnMain = mBtnPanel.transform.FindChild("next_btn").gameObject;

        mBtnShop = transform.FindChild("content/CC/panel/gift_panel/shop").gameObject;
        mBtnRank = transform.FindChild("content/CC/panel/gift_panel/rank").gameObject;

        mCount = mBtnPanel.transform.FindChild("times");
        mPoints = transform.FindChild("content/RT/point");

        // mLabMono is registered here, but it does nothing until RisEventListener hands it
        // OnUpdate.
        mLabMono = new SettleLabelMono();
        mLabMono.ClassName = "mLabMono";
        SceneScriptManager.Reg(mLabMono);

        mWinEffect.SetActive(false);
        mGetExp.gameObject.SetActive(false);
        mGetGold.gameObject.SetActive(false);
        mBtnPanel.SetActive(false);

        // Data must be loaded before ShowData, which reads UserTime, Round and later Point and
        // Gold.
        data = SettleLabelController.getInstance().GetFightData();

        ShowData();

        RisEventListener();
    }

    void ShowData()
    {
        string timeText = IHelp.GetTimeFormal(data.UserTime);

        mTimeLabel.text = timeText;
        mRoundLabel.text = data.Round.ToString();

        int count = ServiceManager.ServiceScene.GetMainRole().GetLabLeftCount();
        UILabel countLabel = mCount.FindChild("num").GetComponent<UILabel>();
        countLabel.color = Color.white;
        countLabel.text = count.ToString();

        mPoints.FindChild("num").GetComponent<UILabel>().text = ServiceManager.ServiceScene.GetMainRole().GetLabPoint().ToString();

        // For example, step 1 moves on once time passes 0.8 seconds, step 2 after 0.7 and step 3
        // after 0.6.
        mFrame = new Dictionary<int, float>();
        step = 1;
        mFrame.Add(1, 0.8f);
        mFrame.Add(2, 0.7f);
        mFrame.Add(3, 0.6f);
    } 

    public void OnUpdate()
    {
        SetDisPlayStep();
    }

    public void SetDisPlayStep()
    {
        // Each step does its one-time display on the first call, then waits on later frames until
        // time exceeds mFrame[step] before advancing.
        if (step == 1)      /***************启动动画***************/
        {
            if (!mShowLabel)
            {
                mShowLabel = true;
                mWinEffect.SetActive(true);
            }
            else if (time > mFrame[step])
            {
                step++;
                time = 0;
                mShowLabel = true;
            }
        }
        else if (step == 2) /***************显示金币,经验***************/
        {
            // Both flags are set in the same frame, so the wait in the else branch starts being
            // checked from the next frame.
            if (!mShowCoin || !mShowPoint)
            {
                if (!mShowCoin)
                {
                    mShowCoin = true;
                    if (!mGetExp.gameObject.activeSelf)
                    {
                        mGetExp.gameObject.SetActive(true);
                    }
                    mExpLabel.text = data.Point.ToString();
                }

                if (!mShowPoint)
                {
                    mShowPoint = true;
                    if (!mGetGold.gameObject.activeSelf)
                    {
                        mGetGold.gameObject.SetActive(true);
                    }
                    mGoldLabel.text = data.Gold.ToString();
                }
            }
            else if (time > mFrame[step])
            {
                step++;
                time = 0;
                // Clearing the flags on leaving step 2 resets its state, but step never returns to
                // 2.
                mShowCoin = false;
                mShowPoint = false;
            }
        }
        else if (step == 3) /***************显示按钮***************/
        {
            if (!mShowBtn)
            {
                mShowBtn = true;
                mBtnPanel.SetActive(true);
            }
            else if (time > mFrame[step])
            {
                // Setting step to -1 ends the sequence; later frames enter no branch and only keep
                // adding to time.
                step = -1;
                time = 0;
                mShowBtn = false;
            }
        }

        // Time advances after the checks, so a step's own first frame is counted toward its wait.
        time += Time.deltaTime;
    }

    void RisEventListener()
    {
        mLabMono.SetDelegate(OnUpdate);

        UIEventListener.Get(mBtnAgain).onClick = AgainBtn;
        UIEventListener.Get(mBtnMain).onClick = NextBtn;

        UIEventListener.Get(mBtnShop).onClick = GoShopBtn;
        UIEventListener.Get(mBtnRank).onClick = GoRankBtn;
    }

    void RomveListener()
    {
        // DelDelegate clears the delegate whatever is passed, so OnUpdate stops running.
        mLabMono.DelDelegate(OnUpdate);

        UIEventListener.Get(mBtnAgain).onClick = null;
        UIEventListener.Get(mBtnMain).onClick = null;

        UIEventListener.Get(mBtnShop).onClick = null;
        UIEventListener.Get(mBtnRank).onClick = null;
    }

    void AgainBtn(GameObject go)
    {
        int count = ServiceManager.ServiceScene.GetMainRole().GetLabLeftCount();
        // With a remaining count of zero or less, a hint is shown and the screen stays open.
        if (count <= 0)
        {
            string text = TextItemManager.getInstance().GetText("guidelab_counthavenone");
            MsgHintController.getInstance().ShopHint(text);
        }
        else
        {
            // The again and next buttons differ only in the back type given to FightManager before
            // Main is loaded.
            FightManager.GetInstance().SetUIBack(FightBackType.success);
            SwitchLevel.LoadLevel("Main");
        }
    }
    void NextBtn(GameObject go)
    {
        FightManager.GetInstance().SetUIBack(FightBackType.none);
        SwitchLevel.LoadLevel("Main");
    }

    void GoShopBtn(GameObject go)
    {
        ShopController.getInstance().Setflay((int)ShopJumpType.fromFightEnd);
        ShopController.getInstance().InitUI();
    }

    void GoRankBtn(GameObject go)
    {
        int highRoundCount = ServiceManager.ServiceScene.GetMainRole().GetPassNum();
        int costfullTime = ServiceManager.ServiceScene.GetMainRole().GetPassTime();
        IntegralRankController.getInstance().SetRank(highRoundCount, costfullTime);
        IntegralRankController.getInstance().InitUI();
    }

    public override void Destroy()
    {
        // This must run while mLabMono is still set, because RomveListener calls DelDelegate on
        // it.
        RomveListener();

        SceneScriptManager.UnReg(mLabMono);
        mLabMono = null;

        data = null;

        mPanel = null;
        mTimeLabel = null;
        mRoundLabel = null;
        mExpLabel = null;
        mWinEffect = null;

        mFormationNpcs = null;

        base.Destroy();
    }
}

public class SettleLabelMono : IMonoBase
{
    public VoidDelegate mUpdateDelegate;
    public SettleLabelMono() : base() { }

    public override void Start()
    {
        base.Start();
    }

    public void SetDelegate(VoidDelegate callback)
    {
        this.mUpdateDelegate = callback;
    }

    public void DelDelegate(VoidDelegate callback)
    {
        // The argument is ignored; any delegate stored earlier is cleared.
        this.mUpdateDelegate = null;
    }

    public override void Update()
    {
        base.Update();
        // The null check makes Update do nothing before SetDelegate is called or after
        // DelDelegate.
        if (mUpdateDelegate != null)
        {
            mUpdateDelegate();
        }
    }
}

public class UISettleMono : IMonoBase
{
    public VoidDelegate mCallBack;
    public UISettleMono()
        : base()
    {
    }
    public void Init(VoidDelegate callBack)
    {
        this.mCallBack = callBack;
    }
    public override void Update()
    {
        // The stored callback is invoked on every frame with no check, so Init must be called
        // before the first Update.
        mCallBack();
    }

    public override void OnDestroy()
    {
        // The callback is dropped on destroy so this object no longer holds the delegate.
        mCallBack = null;
    }
}
