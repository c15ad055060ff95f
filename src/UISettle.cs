/*
 * Builds the post-battle settlement screen from the current level fight. It parses the
 * sub-mission's catch config into a pet roll range, an item roll range, experience entries and a
 * price. It then shows the win or lose panel in stages, using delays from CSharpEnumerator. On a
 * win it fills the star-condition rows and gold rewards. If the configured pet is still locked, it
 * slides the UI aside and shows that pet through the enemy render texture. The coin button rolls a
 * random number against the ranges, while the other button charges gold or diamonds or starts a
 * payment that PayCallBack later completes. Exit buttons reload the Main level after setting a
 * return code on FightManager, and every listener wired during setup is removed in Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISettle : UIBase
{
    public bool NeedSortOrder = true; // SettleFightController turns it off
    string mBabyCatch = string.Empty;
    /// <summary>
    /// Payment code copied from the catch config; DiamondBtn passes it to DXIGame.Pay when the cost
    /// type is 2.
    /// </summary>
    string mPayCode = string.Empty;
    /// <summary>
    /// 胜利数据
    /// </summary>
    private SettleFightData data;
    /// <summary>
    /// 胜利
    /// </summary>
    private GameObject mWinPanel;
    /// <summary>
    /// 龙吼
    /// </summary>
    private GameObject mWinEffect;
    /// <summary>
    /// 胜利界面
    /// </summary>
    private GameObject mWinUI;
   
    /// <summary>
    /// 胜利按钮再来一次
    /// </summary>
    private GameObject mBtnAgain;
    /// <summary>
    /// 胜利按钮下一关
    /// </summary>
    private GameObject mBtnNext;
    /// <summary>
    /// 宠物捕捉
    /// </summary>
    private GameObject mBabyPanel;
    
    /// <summary>
    /// 失败
    /// </summary>
    private GameObject mLosePanel;
    /// <summary>
    /// 失败特效
    /// </summary>
    private GameObject mLoseEffect;
    /// <summary>
    /// 失败界面
    /// </summary>
    private GameObject mLoseUI;
    /// <summary>
    /// 失败按钮再来一次
    /// </summary>
    private GameObject mBtnAgain1;
    /// <summary>
    /// 失败按钮返回
    /// </summary>
    private GameObject mBtnReturn;
    /// <summary>
    /// 升级奖励礼包
    /// </summary>
    private GameObject mBtnUpdate;
    /// <summary>
    /// 弑龙之钺
    /// </summary>
    private GameObject mBtnCarSkill;
    /// <summary>
    /// 龙滚波澜
    /// </summary>
    private GameObject mBtnDragon;
    /// <summary>
    /// 四蛟聚城
    /// </summary>
    private GameObject mBtnFour;
    /// <summary>
    /// 乾坤破天
    /// </summary>
    private GameObject mBtnQDAL;
    /// <summary>
    /// 弑龙之钺
    /// </summary>
    private GameObject mBtnCarSkill1;
    /// <summary>
    /// 龙滚波澜
    /// </summary>
    private GameObject mBtnDragon1;
    /// <summary>
    /// 四蛟聚城
    /// </summary>
    private GameObject mBtnFour1;
    /// <summary>
    /// 乾坤破天
    /// </summary>
    private GameObject mBtnQDAL1;

   

    /// <summary>
    /// VIP按钮
    /// </summary>
    private GameObject mBtnVip;
    /// <summary>
    /// 稀有按钮1
    /// </summary>
    private GameObject mBtnRstnbag;
    /// <summary>
    /// 稀有按钮2
    /// </summary>
    private GameObject mBtnRstnbag1;
    /// <summary>
    /// 副本战斗模式
    /// </summary>
    private FightLevelMode mFightMode;

    /// <summary>
    /// 胜利条件列表
    /// </summary>
    private List<Transform> mWinCons;

    /// <summary>
    /// 宠物
    /// </summary>
    private int mBabyid = 0;
    /// <summary>
    /// Half-open roll range for catching the pet: CoinBtn gives the pet when mBabyMin &lt;= roll
    /// &lt; mBabyMax, with the roll drawn from 0 to 9999.
    /// </summary>
    private int mBabyMin = 0;
    private int mBabyMax = 0;
    /// <summary>
    /// Item reward id and count from the kind-1 config entry; its range mItemMin..mItemMax is
    /// tested only when the pet range misses.
    /// </summary>
    private int mItemid = 0;
    private int mItemnum = 0;
    private int mItemMin = 0;
    private int mItemMax = 0;
    /// <summary>
    /// Kind-3 config entries are kept as raw strings; CoinBtn splits each one again to read the
    /// experience amount and its roll range.
    /// </summary>
    private List<string> mBabyExps;
    /// <summary>
    /// Cost kind from the config: DiamondBtn treats 0 as gold, 1 as diamonds and 2 as a real-money
    /// payment, and ShowBabyData formats the button the same way.
    /// </summary>
    private int mCatchType = 0;
    /// <summary>
    /// Price step for the coin button; an attempt costs mRandCoin times the attempt counter mIndex.
    /// </summary>
    private int mRandCoin = 0;
    /// <summary>
    /// Fixed price charged by the second catch button, in the currency that mCatchType selects.
    /// </summary>
    private int mCatchMoney = 0;
    /// <summary>
    /// 捕获宠物
    /// </summary>
    private GameObject mCoinBtn;
    /// <summary>
    /// 捕获宠物
    /// </summary>
    private GameObject mDiamondBtn;
    /// <summary>
    /// 次数
    /// </summary>
    private int mIndex;
    /// <summary>
    /// 地点
    /// </summary>
    private Transform mEnemyTrans;
    /// <summary>
    /// 镜头
    /// </summary>
    private Transform mEnemyCamera;
    /// <summary>
    /// 模型
    /// </summary>
    private GameObject mShowModel;
    /// <summary>
    /// 捕获
    /// </summary>
    private UITexture mBabyCatchTexture;
    /// <summary>
    /// 元宝
    /// </summary>
    private UILabel mCoinCost;
    /// <summary>
    /// 加载pvr
    /// </summary>
    private List<string> mPreLoadList;

    /// <summary>
    /// Order matters here: the catch config is parsed first, then InitUi caches nodes and wires
    /// listeners, then the win or lose sequence is scheduled, and last the gift buttons are hidden
    /// by config. ShowChargeBtn needs the button fields that InitUi fills.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        mPreLoadList = new List<string>();
        mBabyExps = new List<string>();
        // Precondition: the current fight mode must be a FightLevelMode. The as-cast yields null
        // for any other mode, and the next line dereferences it.
        mFightMode = FightManager.GetInstance().GetFightMode() as FightLevelMode;
        int babyCatch = mFightMode.mSubMissionData.baby_catch;
        // A zero id means there is no catch config. All catch fields then keep their zero
        // defaults, so mBabyid stays 0 and ShowWinUI never offers the catch panel.
        if (babyCatch != 0)
        {
            BabyCatchData data = ConfigManager.Instance.BabyCatchConfigClass.GetData(babyCatch);
            mPayCode = data.paycode;
            // The baby field is a '|'-separated list of '_'-separated entries, where field 1 is
            // the kind and fields 3 and 4 are the roll range. For example, 5_0_0_0_2000 sets pet
            // id 5 with range 0 to 2000. Kinds other than 0, 1 and 3 are ignored, and a later
            // entry of the same kind overwrites an earlier one.
            string[] bs = data.baby.Split('|');
            for (int i = 0; i < bs.Length; i++)
            {
                string[] ls = bs[i].Split('_');
                // Kind 0 and kind 1 entries must have at least five numeric fields, or int.Parse
                // or the array index throws during init.
                if (int.Parse(ls[1]) == 0)
                {
                    mBabyid = int.Parse(ls[0]);
                    mBabyMin = int.Parse(ls[3]);
                    mBabyMax = int.Parse(ls[4]);
                }
                else if (int.Parse(ls[1]) == 1)
                {
                    mItemid = int.Parse(ls[0]);
                    mItemnum = int.Parse(ls[2]);
                    mItemMin = int.Parse(ls[3]);
                    mItemMax = int.Parse(ls[4]);
                }
                else if (int.Parse(ls[1]) == 3)
                {
                    mBabyExps.Add(bs[i]);
                }
            }
            // The cost field has three '_' parts: catch type, coin price step and fixed price. For
            // example, 1_50_30 gives diamonds, a step of 50 and a fixed price of 30.
            string[] coinCost = data.cost.Split('_');
            mCatchType = int.Parse(coinCost[0]);
            mRandCoin = int.Parse(coinCost[1]);
            mCatchMoney = int.Parse(coinCost[2]);
            
        }
        InitUi();

        // Only one of the two panels is ever shown. Both sequences are only started here and
        // finish later through delayed callbacks.
        if (mFightMode.GetFightWin())//胜利
        {
            ShowWin();
            int chapter = FightManager.GetInstance().GetChapter();
            int section = FightManager.GetInstance().GetSection();
            SubMissionData sbd = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(chapter, section);
        }
        else
        {
            ShowLose();
        }
        // Runs while the win or lose UI is still waiting on its delays, so buttons hidden here are
        // already off when their parent UI appears.
        ShowChargeBtn();
        
    }


    /// <summary>
    /// Caches child nodes by fixed hierarchy paths, so a renamed or moved node makes .gameObject or
    /// GetComponent fail here. Win-side gift buttons live under win/ui/gifts and lose-side ones
    /// under lose/ui. The '1' suffix does not mark the same side every time: mBtnQDAL is the win
    /// button but mBtnRstnbag1 is the lose button.
    /// </summary>
    private void InitUi()
    {

        mWinPanel = transform.FindChild("content/CC/win").gameObject;
        mWinEffect = transform.FindChild("content/CC/win/effect").gameObject;
        mWinUI = transform.FindChild("content/CC/win/ui").gameObject;

        mBabyPanel = transform.FindChild("content/CC/win/baby").gameObject; 
   
        mBtnAgain = transform.FindChild("content/CC/win/ui/btnagain").gameObject;
        mBtnNext = transform.FindChild("content/CC/win/ui/btnnext").gameObject;
        mBtnVip = transform.FindChild("content/CC/win/ui/getvip/btnvip").gameObject;

        mLosePanel = transform.FindChild("content/CC/lose").gameObject;
        mLoseEffect = transform.FindChild("content/CC/lose/effect").gameObject;
        mLoseUI = transform.FindChild("content/CC/lose/ui").gameObject;

        mBtnAgain1 = transform.FindChild("content/CC/lose/ui/btnagain").gameObject;
        mBtnReturn = transform.FindChild("content/CC/lose/ui/btnreturn").gameObject;
        mBtnUpdate = transform.FindChild("content/CC/lose/ui/item_update").gameObject;
        mBtnCarSkill = transform.FindChild("content/CC/lose/ui/item_carskill").gameObject;
        mBtnCarSkill1 = transform.FindChild("content/CC/win/ui/gifts/item_carskill").gameObject;
        mBtnDragon = transform.FindChild("content/CC/lose/ui/item_dragon").gameObject;
        mBtnDragon1 = transform.FindChild("content/CC/win/ui/gifts/item_dragon").gameObject;
        mBtnFour = transform.FindChild("content/CC/lose/ui/item_four").gameObject;
        mBtnFour1 = transform.FindChild("content/CC/win/ui/gifts/item_four").gameObject;
        mBtnQDAL = transform.FindChild("content/CC/win/ui/gifts/item_qdal").gameObject;
        mBtnQDAL1 = transform.FindChild("content/CC/lose/ui/item_qdal").gameObject;
        mBtnRstnbag = transform.FindChild("content/CC/win/ui/gifts/item_rstn").gameObject;
        mBtnRstnbag1 = transform.FindChild("content/CC/lose/ui/item_rstn").gameObject;
        mCoinCost = mBabyPanel.transform.FindChild("btncoin/Coin").GetComponent<UILabel>();
        mCoinBtn = mBabyPanel.transform.FindChild("btncoin").gameObject;
        mDiamondBtn = mBabyPanel.transform.FindChild("btndiamond").gameObject;

        // EnemyTrans is looked up in the scene, not under this UI. ShowModel parents the pet model
        // to it, and its EnemyCamera child is switched on to render the model.
        mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;
        mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");
        mBabyCatchTexture = transform.FindChild("content/CC/Baby_Catch").GetComponent<UITexture>();

        int i = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        // Both rare-gift buttons are hidden here unconditionally; ShowChargeBtn has no flag that
        // turns them back on.
        mBtnRstnbag.SetActive(false);
        mBtnRstnbag1.SetActive(false);


        // Wiring happens during init so handlers exist before any panel is revealed;
        // RomveWinListener in Destroy clears the same set.
        RisWinEventListener();
    }
    /// <summary>
    /// 新手礼包
    /// </summary>
    private void ShowChargeBtn()
    {
        // Each gift pair is hidden unless its config flag is exactly 1; otherwise the prefab's
        // active state is kept. The VIP flag only hides the win-side VIP button, and ShowWinData
        // later decides that button again from the VIP level.
        if (GameConfig.GetDragonChargeSettle() != 1)
        {
            this.mBtnDragon.SetActive(false);
            this.mBtnDragon1.SetActive(false);
        }
        if (GameConfig.GetCarSkillChargeSettle() != 1)
        {
            this.mBtnCarSkill.SetActive(false);
            this.mBtnCarSkill1.SetActive(false);
        }
        if (GameConfig.GetFourDragonChargeSettle() != 1)
        {
            this.mBtnFour.SetActive(false);
            this.mBtnFour1.SetActive(false);
        }
        if (GameConfig.GetQianDiChargeSettle() != 1)
        {
            this.mBtnQDAL.SetActive(false);
            this.mBtnQDAL1.SetActive(false);
        }
        if (GameConfig.GetVipChargeSettle() != 1)
        {
            this.mBtnVip.SetActive(false);
        }
    }

    private void ShowLoseData()
    {

    }

    /// <summary>
    /// Shows the lose panel at once, starts the effect slide 1.2 s later, and reveals the lose UI
    /// 0.8 s after that.
    /// </summary>
    private void ShowLose()
    {

        mLosePanel.SetActive(true);
        FightHeroController.getInstance().SetShou();
        CSharpEnumerator.Instance.YieldReturn(1.2f, ShowLoseEffect);

    }

    /// <summary>
    /// Uses the same timing as ShowLose: the panel appears now, the effect moves at 1.2 s, and the
    /// UI appears at about 2.0 s.
    /// </summary>
    private void ShowWin()
    {
        mWinPanel.SetActive(true);
        CSharpEnumerator.Instance.YieldReturn(1.2f,ShowWinEffect);
    }

    private void ShowWinEffect()
    {
        // This runs from a delayed callback, so it stops early if the object has gone in the
        // meantime.
        if(transform==null)
        {
            return;
        }
        // Slides the effect to local (0,200,0) over 1 s. The UI reveal is scheduled at 0.8 s, so
        // the two overlap at the end of the slide.
        iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 200, 0), "easeType", "easeInOutSine"));
        CSharpEnumerator.Instance.YieldReturn(0.8f, ShowWinUI);
    }

    private void ShowLoseEffect()
    {
        if (transform == null)
        {
            return;
        }
        // Same slide as the win effect, but it stops at height 170.
        iTween.MoveTo(mLoseEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 170, 0), "easeType", "easeInOutSine"));
        CSharpEnumerator.Instance.YieldReturn(0.8f, ShowLoseUI);
    }


    /// <summary>
    /// Shows the result buttons and fills the star rows. The catch is offered only when a pet is
    /// configured, the main role has an NPC record for that id, and the record is still locked.
    /// </summary>
    private void ShowWinUI()
    {
        if (transform == null)
        {
            return;
        }
        mWinUI.SetActive(true);
        mBtnAgain.SetActive(true);
        mBtnNext.SetActive(true);
        ShowWinData();
        if (mBabyid != 0)
        {
            NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(mBabyid);
            if (npc != null)
            {
                if (npc.isLock)
                {
                    ShowBabyCatch();
                }
            }
        }
    }

    /// <summary>
    /// Shifts the win UI and effect 150 units right to make room for the catch panel, keeping the
    /// effect at height 200. The panel appears 0.8 s later; PayCallBack and the catch buttons move
    /// both back to x 0.
    /// </summary>
    private void ShowBabyCatch()
    {
        iTween.MoveTo(mWinUI, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(150, 0, 0), "easeType", "easeInOutSine"));
        iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(150, 200, 0), "easeType", "easeInOutSine"));
        CSharpEnumerator.Instance.YieldReturn(0.8f, ShowBabyUI);
    }

    /// <summary>
    /// Fills the panel right away if the model resource is already loaded. Otherwise it queues the
    /// model path and defers filling until the load-complete event arrives.
    /// </summary>
    private void ShowBabyUI()
    {
        if (transform == null)
        {
            return;
        }
        mBabyPanel.SetActive(true);
        HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);
        string path = hero.model;

        string resName = ComTool.GetABNameByPath(path);
        if (IResManager.Instance.HasRes(path))
        {
            ShowBabyData();
        }
        else
        {
            // The path is kept in mPreLoadList so that Destroy can unload exactly what this screen
            // queued.
            mPreLoadList.Add(path);
            // The listener is added before the task is queued, so there is always a handler by the
            // time the task can report completion.
            IClientEventManager.ClientDispatcher.AddEventListener("Event_UISettleLoadComplete", OnPreLoadComplete);
            IResManager.Instance.AddResTask(mPreLoadList, "Event_UISettleLoadComplete");
        }
     

    }

    /// <summary>
    /// Removes itself first so that a later event with the same name does not rebuild the panel.
    /// Destroy removes it as well, in case the load never finished.
    /// </summary>
    private void OnPreLoadComplete(object cea)
    {

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_UISettleLoadComplete", OnPreLoadComplete);
        ShowBabyData();
    }

    /// <summary>
    /// Builds and tints the model, fills the name, first-skill and stat labels, then formats the
    /// fixed-price button by cost type. FreshCoin sets the coin button last.
    /// </summary>
    private void ShowBabyData()
    {
        HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);
  

        ShowModel(hero,hero.quality);
        SetHsv(mShowModel, hero.h, hero.s, hero.v);
        mBabyPanel.transform.FindChild("name").GetComponent<UILabel>().text = hero.name;
        int skillId1 = hero.skillId1;
        // A skill id of 0 leaves the skill name and description labels as the prefab set them.
        if (skillId1 != 0)
        {
            SkillData sd = ConfigManager.Instance.SkillConfigClass.GetSkillData(skillId1);
            mBabyPanel.transform.FindChild("skillname").GetComponent<UILabel>().text = sd.name;
            mBabyPanel.transform.FindChild("skilldesc").GetComponent<UILabel>().text = sd.desc;
        }
        
        mBabyPanel.transform.FindChild("hp").GetComponent<UILabel>().text = hero.hp.ToString();
        mBabyPanel.transform.FindChild("attack").GetComponent<UILabel>().text = hero.attack.ToString();
        // The crit value is printed as-is with a percent sign, so 15 shows as 15%.
        mBabyPanel.transform.FindChild("crit").GetComponent<UILabel>().text = hero.crit + "%";
        // Types 0 and 1 swap the currency icon and show the price. Type 2 hides the icon and
        // prefixes a yuan sign to the price. Any other value leaves the button untouched.
        if (mCatchType == 0)
        {
            mBabyPanel.transform.FindChild("btndiamond/Sprite 1").GetComponent<UISprite>().spriteName = "icon_gold";
            mBabyPanel.transform.FindChild("btndiamond/Diamond").GetComponent<UILabel>().text = mCatchMoney.ToString();
            mBabyPanel.transform.FindChild("btndiamond/Sprite 1").GetComponent<UISprite>().MakePixelPerfect();
          
        }
        else if (mCatchType == 1)
        {
            mBabyPanel.transform.FindChild("btndiamond/Sprite 1").GetComponent<UISprite>().spriteName = "icon_diamond";
            mBabyPanel.transform.FindChild("btndiamond/Diamond").GetComponent<UILabel>().text = mCatchMoney.ToString();
            mBabyPanel.transform.FindChild("btndiamond/Sprite 1").GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (mCatchType == 2)
        {
            mBabyPanel.transform.FindChild("btndiamond/Sprite 1").gameObject.SetActive(false);
            mBabyPanel.transform.FindChild("btndiamond/Diamond").GetComponent<UILabel>().text = "￥" + mCatchMoney;
        }
        FreshCoin();

    }

    /// <summary>
    /// Sets the coin-button label from mIndex, the number of attempts made. At 0 with free catches
    /// left, it shows the free text. At 0 with none left, it moves mIndex to 1 so the first paid
    /// attempt costs mRandCoin. For example, a step of 50 and mIndex 3 shows 150. From 6 on, the
    /// label keeps its last value and the button sprite turns black, matching CoinBtn's limit.
    /// </summary>
    private void FreshCoin()
    {
        if (mIndex == 0)
        {
            int freenum = ServiceManager.ServiceScene.GetMainRole().GetBabyNum();
            if (freenum > 0)
            {
                mCoinCost.text = TextItemManager.getInstance().GetText("catch_free");
            }
            else
            {
                // Moving to 1 matters because CoinBtn charges mIndex times mRandCoin; leaving 0
                // would make the attempt cost nothing with no free catch left.
                mIndex++;
                mCoinCost.text = mRandCoin * mIndex + "";
            }

        }
        else
        {
            if (mIndex >= 6)
            {
                mBabyPanel.transform.FindChild("btncoin/Sprite").GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
            }
            else
            {
                mCoinCost.text = mRandCoin * mIndex + "";
            }
        }

    }

    /// <summary>
    /// Instantiates the pet model under EnemyTrans and shows it through the fight manager's enemy
    /// render texture. That texture is assigned to both the panel texture and mBabyCatchTexture, so
    /// the catch flash shows the same view.
    /// </summary>
    private void ShowModel(HeroData hero, int quality)
    {

        string modelPath = hero.model;
        RenderTexture tex = FightManager.GetInstance().GetEnemyRender();
        UITexture showTex = mBabyPanel.transform.FindChild("Texture").GetComponent<UITexture>();
        showTex.mainTexture = (Texture)tex;

        string abName = ComTool.GetABNameByPath(modelPath);
        UnityEngine.Object res = IResManager.Instance.GetRes(modelPath, abName);
        mShowModel = GameObjectTool.Instantiate(res);
   
        mShowModel.transform.parent = mEnemyTrans;
        mShowModel.transform.localPosition = Vector3.zero;
        // Damage handling and the collider are turned off on this display copy; the prefab must
        // carry both components or GetComponent returns null here.
        mShowModel.GetComponent<DamageController>().enabled = false;
        mShowModel.GetComponent<BoxCollider>().enabled = false;
        EnemyRound t = mShowModel.AddComponent<EnemyRound>();
        t.SetModel(mShowModel.transform);
        // Two model paths get hand-set scale or offset, matched by substring of the path.
        if (modelPath.Contains("1000004"))
        {
            mShowModel.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        }
        if (modelPath.Contains("2000005"))
        {
            mShowModel.transform.localPosition = new Vector3(0 ,-1,0);
        }
        IHelp.SetLayer(mShowModel.transform, 10);


        showTex.gameObject.SetActive(true);
        mEnemyCamera.gameObject.SetActive(true);
        // Turns on star1 through starN for quality N; stars above N keep their prefab state, and a
        // quality of 0 turns on none.
        for (int i = 1; i <= quality; i++)
        {
            mBabyPanel.transform.FindChild("stars/star" + i).gameObject.SetActive(true);
        }
        mBabyCatchTexture.mainTexture = (Texture)tex;

    }


    /// <summary>
    /// Does nothing for a null model; otherwise it requires a RoleController on the model root.
    /// </summary>
    private void SetHsv(GameObject model, float h, float s, float v)
    {
        if (model == null)
        {
            return;
        }
        RoleController controller = model.GetComponent<RoleController>();
        controller.SetHSV(h, s, v);
    }
    /// <summary>
    /// Clears button handlers and global listeners before base.Destroy, so that no callback reaches
    /// this screen afterwards. It then unloads what ShowBabyUI queued. Removing the load-complete
    /// listener again covers a load that never finished.
    /// </summary>
    public override void Destroy()
    {
        RomveWinListener();
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_UISettleLoadComplete", OnPreLoadComplete);

        base.Destroy();
        mFightMode = null;
        mBabyCatchTexture = null;

        mShowModel = null;
        // The list is empty when the model was already loaded, so only resources this screen
        // requested are unloaded.
        IResManager.Instance.UnLoadRes(mPreLoadList);
        mPreLoadList = null;


    }

    private void OpenNewGift(int _id)
    {
        DragonNewGiftController.GetInstance().Id = _id;
        DragonNewGiftController.GetInstance().InitUI();
    }

    /// <summary>
    /// After revealing the lose UI, and outside the green version, it opens at most one gift panel.
    /// It tries ids 1051, 1053 and 1052 in that order and opens the first one for which
    /// CheckGiftShopOverCount returns true.
    /// </summary>
    private void ShowLoseUI()
    {
        if (transform==null)
        {
            return;
        }
        mLoseUI.SetActive(true);
        mBtnAgain1.SetActive(true);
        mBtnReturn.SetActive(true);
        if (GameConfig.GetGreenVersion() != 1)
        {
            if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1051.ToString(), 1))
            {
                OpenNewGift(1051);//龙滚波澜
                return;
            }
            if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1053.ToString(), 1))
            {
                OpenNewGift(1053);//乾坤破天
                return;
            }
            if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1052.ToString(), 1))
            {
                OpenNewGift(1052);//四蛟聚城
                return;
            }
        }
        
    }






    /// <summary>
    /// 显示胜利数据
    /// </summary>
    private void ShowWinData()
    {
        // Rebuilds the list of the three rows con1..con3 on every call and fills them from the
        // fight's star checks. It also reports a daily task: type 1 when the carbon type is 0, and
        // type 2 otherwise.
        mWinCons = new List<Transform>();
        for (int i = 1; i < 4; i++)
        {
            mWinCons.Add(mWinPanel.transform.FindChild("ui/con" + i));
        }
        int cartype = FightManager.GetInstance().GetCarbonType();
        if (cartype == 0)//主线
        {
            ServiceManager.CheckUserEverydayTask(1, 1);
        }
        else
        { 
            ServiceManager.CheckUserEverydayTask(2, 1); 
        }
        Dictionary<int, StarCheck> sc = mFightMode.mStarChecks;

        // Rows are filled in the dictionary's key enumeration order. mStarChecks may hold at most
        // three entries, because only three rows exist.
        int index = 0;
        foreach (int key in sc.Keys)
        {

            StarCheck checkData = sc[key];


            string isDis = string.Empty;
            string target = string.Empty;
            // Each condition type picks a format text and the value inserted at {0}. Type 2 turns
            // a fraction into a floored percent, so 0.755 shows 75%. Type 5 passes the text as its
            // own argument. Unknown types leave both empty, which gives a blank label.
            switch (checkData.ConditionType)
            {
                case 1:
                    isDis = TextItemManager.getInstance().GetText("star_con_1");
                    target = checkData.mStarKillNum.ToString();
                    break;
                case 2:
                    isDis = TextItemManager.getInstance().GetText("star_con_2");
                    target = Mathf.FloorToInt(checkData.mStarHpNum * 100) + "%";
                    break;
                case 3:
                    isDis = TextItemManager.getInstance().GetText("star_con_3");
                    target = IHelp.GetTimeFormal(checkData.mStarTimeNum);
                    break;
                case 4:
                    isDis = TextItemManager.getInstance().GetText("star_con_4");
                    target = checkData.mStarSkillSkillNumCount.ToString();
                   
                    break;
                case 5:
                    isDis = TextItemManager.getInstance().GetText("star_con_5");
                    target = isDis;
                    break;
                default:
                    break;
            }
            string str = string.Format(isDis, target);
            mWinCons[index].FindChild("Label_con").GetComponent<UILabel>().text = str;

            //显示物品
            string award = GetAwardByIndex(checkData.StarIndex);
            // An award entry reads starIndex,itemId,count. Ids -1, -2 and -3 show fixed sprites,
            // and any other id loads that item's icon. star_get must contain an entry for every
            // star index, because an empty award has no field 1.
            string[] awards = award.Split(',');
            int itemId = int.Parse(awards[1]);
            int itemNum = int.Parse(awards[2]);
            if (itemId == -1)
            {
                mWinCons[index].FindChild("Sprite 2").gameObject.SetActive(true);
                mWinCons[index].FindChild("Label_coin").GetComponent<UILabel>().text = "+" + itemNum;
            }else if (itemId == -2)
            {
                mWinCons[index].FindChild("Sprite 3").gameObject.SetActive(true);
                mWinCons[index].FindChild("Label_coin").GetComponent<UILabel>().text = "+" + itemNum;
            }else if (itemId == -3)
            {
                mWinCons[index].FindChild("Sprite 4").gameObject.SetActive(true);
                mWinCons[index].FindChild("Label_coin").GetComponent<UILabel>().text = "+" + itemNum;
            }
            else
            {
                mWinCons[index].FindChild("Texture").gameObject.SetActive(true);
                mWinCons[index].FindChild("Label_coin").GetComponent<UILabel>().text = "+" + itemNum;
                ItemsData d = ConfigManager.Instance.ItemsConfigClass.GetItemData(itemId);
                
                mWinCons[index].FindChild("Texture").GetComponent<AsynTexture>().SetData(d.icon, Vector3.one);
            }

       
            // A failed condition gets grey labels and black icons. The yes marker is set
            // separately below, from whether the star was already collected.
            if (!checkData.Content)
            {
                SetConFail(mWinCons[index]);
            }
            else
            {
            }


            // The star key joins the mission star id and the star index with '-', so id 12 and
            // index 2 give 12-2.
            string missionStarId = mFightMode.GetMissionStarId() + "-" + checkData.StarIndex;
            bool get = ServiceManager.ServiceScene.GetMainRole().MissionStarGeted(missionStarId);
            SetConGet(mWinCons[index], get);
            index++;
        }

    
        //显示基础奖励

        mWinUI.transform.FindChild("getnormal/Label_coin").GetComponent<UILabel>().text = "+" + mFightMode.mSubMissionData.drop_gold.ToString();
        // The VIP label repeats drop_gold, the same amount as the normal label.
        int vipLv = ServiceManager.ServiceScene.GetMainRole().GetVip();
        mWinUI.transform.FindChild("getvip/Label_coin").GetComponent<UILabel>().text ="+"+ mFightMode.mSubMissionData.drop_gold;
        // At VIP level 1 or higher, the yes mark shows and the VIP button hides. Below that, the
        // button shows only when the VIP charge flag is 1; otherwise both keep their current
        // state.
        if (vipLv >= 1)
        {
            mWinUI.transform.FindChild("getvip/yes").gameObject.SetActive(true);
            mWinUI.transform.FindChild("getvip/btnvip").gameObject.SetActive(false);
        }
        else
        {
            if (GameConfig.GetVipChargeSettle() == 1)
            {
                mWinUI.transform.FindChild("getvip/yes").gameObject.SetActive(false);
                mWinUI.transform.FindChild("getvip/btnvip").gameObject.SetActive(true); 
            }
        }
    
       
    }






    
    /// <summary>
    /// 根据编号获取奖励
    /// </summary>
    /// <param name="starIndex"></param>
    /// <returns></returns>
    private string GetAwardByIndex(int starIndex)
    {

        // star_get is a list of ';'-separated entries whose first ',' field is the star index.
        // Returns the first whole matching entry, or an empty string if none matches. For example,
        // '1,-1,100;2,5,3' with index 2 returns '2,5,3'.
        SubMissionData sbd = mFightMode.mSubMissionData;
        string starget = sbd.star_get;
        string[] s1 = starget.Split(';');
        for (int i = 0; i < s1.Length; i++)
        {
            string[] s2 = s1[i].Split(',');
            if (int.Parse(s2[0]) == starIndex)
            {
                return s1[i];
            }
        }
        return string.Empty;

    }

    /// <summary>
    /// The row must contain Label_con, star, Sprite, Sprite 2, Texture, Labelhd and Label_coin.
    /// Labels are set to grey (171,171,171) and icons to black.
    /// </summary>
    private void SetConFail(Transform t)
    {
        t.FindChild("Label_con").GetComponent<UILabel>().color = new Color32(171, 171, 171, 255);
        t.FindChild("star").gameObject.SetActive(false);
        t.FindChild("Sprite").GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
        t.FindChild("Sprite 2").GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
        t.FindChild("Texture").GetComponent<UITexture>().color = new Color32(0, 0, 0, 255);

        t.FindChild("Labelhd").GetComponent<UILabel>().color = new Color32(171, 171, 171, 255);
        t.FindChild("Label_coin").GetComponent<UILabel>().color = new Color32(171, 171, 171, 255);
    }



    private void SetConGet(Transform t, bool get)
    {
        t.FindChild("yes").gameObject.SetActive(get);
    }


    /// <summary>
    /// Assigns onClick directly, so each call replaces any earlier handler instead of adding one.
    /// Both again buttons share AgainBtn. The paired gift handlers for the two sides differ at most
    /// in the event they send.
    /// </summary>
    private void RisWinEventListener()
    {
        UIEventListener.Get(mBtnAgain).onClick = AgainBtn;
        UIEventListener.Get(mBtnNext).onClick = NextBtn;
        UIEventListener.Get(mBtnAgain1).onClick = AgainBtn;
        UIEventListener.Get(mBtnReturn).onClick = ReturnBtn;
        UIEventListener.Get(mBtnUpdate).onClick = UpdateBtn;
        UIEventListener.Get(mBtnCarSkill).onClick = CarSkillBtn;
        UIEventListener.Get(mBtnDragon).onClick = DragonBtn;
        UIEventListener.Get(mBtnFour).onClick = FourBtn;//四方膜拜
        UIEventListener.Get(mBtnQDAL).onClick = QDALBtn;//乾坤破天
        UIEventListener.Get(mBtnQDAL1).onClick = QDALBtn1;
        UIEventListener.Get(mBtnRstnbag).onClick = RSTNBtn1;//紫气东来
        UIEventListener.Get(mBtnRstnbag1).onClick = RSTNBtn;
        UIEventListener.Get(mBtnCarSkill1).onClick = CarSkillBtn1;
        UIEventListener.Get(mBtnDragon1).onClick = DragonBtn1;
        UIEventListener.Get(mBtnFour1).onClick = FourBtn1;
        UIEventListener.Get(mBtnVip).onClick = VipBtn;

        UIEventListener.Get(mCoinBtn).onClick = CoinBtn;
        UIEventListener.Get(mDiamondBtn).onClick = DiamondBtn;


        // Payment results and show/hide requests arrive as global events, so these two must be
        // removed in RomveWinListener or they outlive the screen.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_ShowSettle", OnShow);

    }

    /// <summary>
    /// Mirrors RisWinEventListener exactly; a button added there needs its null assignment here
    /// too.
    /// </summary>
    private void RomveWinListener()
    {
        UIEventListener.Get(mBtnAgain).onClick = null;
        UIEventListener.Get(mBtnNext).onClick = null;
        UIEventListener.Get(mBtnAgain1).onClick = null;
        UIEventListener.Get(mBtnReturn).onClick = null;
        UIEventListener.Get(mBtnUpdate).onClick = null;
        UIEventListener.Get(mBtnCarSkill).onClick = null;
        UIEventListener.Get(mBtnDragon).onClick = null;
        UIEventListener.Get(mBtnFour).onClick = null;
        UIEventListener.Get(mBtnQDAL).onClick = null;
        UIEventListener.Get(mBtnQDAL1).onClick = null;
        UIEventListener.Get(mBtnRstnbag).onClick = null;
        UIEventListener.Get(mBtnRstnbag1).onClick = null;
        UIEventListener.Get(mBtnCarSkill1).onClick = null;
        UIEventListener.Get(mBtnDragon1).onClick = null;
        UIEventListener.Get(mBtnFour1).onClick = null;
        UIEventListener.Get(mBtnVip).onClick = null;
        UIEventListener.Get(mCoinBtn).onClick = null;
        UIEventListener.Get(mDiamondBtn).onClick = null;

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_ShowSettle", OnShow);

    }
    /// <summary>
    /// The argument must be a boxed bool. It toggles only the catch model and does nothing before
    /// ShowModel has created it.
    /// </summary>
    private void OnShow(object args)
    {
        bool b = (bool)args;
        if (mShowModel != null)
        {
            mShowModel.SetActive(b);
        }
    }
    /// <summary>
    /// Ignores payment results meant for other UIs by comparing uipath with this UI's path, the
    /// same value DiamondBtn passes to DXIGame.Pay. For ids in the Baby_1 to Baby_5 groups, it
    /// unlocks the pet and restores the layout.
    /// </summary>
    private void PayCallBack(object args)
    {
        PayCallBackEventArgs e = args as PayCallBackEventArgs;
        if (e.uipath != UIPath)
        {
            return;
        }
        string id = e.id;
        if (IAPPropID.IDContrains("Baby_1", id) || IAPPropID.IDContrains("Baby_2", id) || IAPPropID.IDContrains("Baby_3", id) || IAPPropID.IDContrains("Baby_4", id)||IAPPropID.IDContrains("Baby_5",id))
        {
            if (mBabyid == 0)
            {
                return;
            }
            NpcObject npcObject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(mBabyid);//捕获宠物

            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);

            // Order matters: the pet is unlocked and the formation flag set before InsertNpcInfo,
            // so the inserted record carries both changes.
            npcObject.isLock = false;
            CheckBabyFormation(npcObject);
            ServiceManager.InsertNpcInfo(npcObject);
            string str2 = TextItemManager.getInstance().GetText("baby_catch_info");
            string str3 = string.Format(str2, heroData.name);
            MsgHintController.getInstance().Hint(str3);
            mBabyPanel.SetActive(false);
            // Returns the win UI and effect to the positions ShowBabyCatch moved them from, and
            // shows the catch texture for 1.5 s.
            iTween.MoveTo(mWinUI, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 0, 0), "easeType", "easeInOutSine"));
            iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 200, 0), "easeType", "easeInOutSine"));
            mBabyCatchTexture.gameObject.SetActive(true);
            CSharpEnumerator.Instance.YieldReturn(1.5f, HideBaby);
            CSharpRoot.Instance.SendEvent("event_052");

        }


    }
    /// <summary>
    /// Sets isFormation to 4 on the new pet only when GetFormationBabyNpc finds none; an existing
    /// formation pet is left as it is.
    /// </summary>
    private void CheckBabyFormation(NpcObject baby)
    {
        NpcObject f = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        if (f != null)
        {
            return;
        }
        baby.isFormation = 4;
        
    }
    private void HideBaby()
    {
        if (transform == null)
        {
            return;
        }
        mBabyCatchTexture.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs one random catch attempt and refuses from the sixth attempt on. The cost is mIndex
    /// times mRandCoin, so a free attempt at mIndex 0 costs 0. Gold is deducted before the roll,
    /// whatever the outcome.
    /// </summary>
    private void CoinBtn(GameObject go)
    {
        if (mIndex >= 6)
        {
            string str = TextItemManager.getInstance().GetText("baby_catch_max");
            MsgHintController.getInstance().Hint(str);
            return;
        }
        
            int cost = mIndex * mRandCoin;
            int addCoin = ServiceManager.ServiceScene.GetMainRole().GetGold();
            // With too little gold, it opens a shop chosen by config and returns without rolling
            // or advancing mIndex.
            if (addCoin < cost)
            {
                string str = TextItemManager.getInstance().GetText("notenoughgold");
                MsgHintController.getInstance().Hint(str);
                if (GameConfig.GetCoinOrDiamond() == 1)
                {
                    NotDiamondshopController.getInstance().SetType(2);
                    NotDiamondshopController.getInstance().InitUI();
                }
                else
                {
                    GoldShopController.getInstance().InitUi();
                }
                return;
            }
            ServiceManager.ServiceScene.GetMainRole().AddGold(0 - cost);


        // The roll is 0 to 9999 inclusive. Ranges are tested pet first, then item, then experience
        // entries. With pet 0..2000 and item 2000..5000, a roll of 3100 gives the item. A roll
        // that matches no range gives nothing, but the attempt still counts.
        int randNum = UnityEngine.Random.Range(0, 10000);
        Debug.LogError(randNum);
        if (randNum >= mBabyMin && randNum < mBabyMax)//宠物
        {

            NpcObject npcObject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(mBabyid);//捕获宠物

            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);

            npcObject.isLock = false;
            CheckBabyFormation(npcObject);
            ServiceManager.InsertNpcInfo(npcObject);
            string str2 = TextItemManager.getInstance().GetText("baby_catch_info");
            string str3 = string.Format(str2, heroData.name);
            MsgHintController.getInstance().Hint(str3);
            mBabyPanel.SetActive(false);
            iTween.MoveTo(mWinUI, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 0, 0), "easeType", "easeInOutSine"));
            iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 200, 0), "easeType", "easeInOutSine"));
            mBabyCatchTexture.gameObject.SetActive(true);
            CSharpEnumerator.Instance.YieldReturn(1.5f, HideBaby);
        }
        else if (randNum >= mItemMin && randNum < mItemMax)//物品
        {
            ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItemid);
            string str2 = TextItemManager.getInstance().GetText("baby_catch_info");
            string str3 = string.Format(str2, item.name + "*" + mItemnum);
            MsgHintController.getInstance().Hint(str3);
            ServiceManager.AddItem(mItemid, mItemnum);
        }
        else//经验
        {
            // Each kind-3 entry gives the experience amount in field 2 and its range in fields 3
            // and 4; the first entry containing the roll wins.
            for (int i = 0; i < mBabyExps.Count; i++)
            {
                int exp = int.Parse(mBabyExps[i].Split('_')[2]);
                int min = int.Parse(mBabyExps[i].Split('_')[3]);
                int max = int.Parse(mBabyExps[i].Split('_')[4]);
                if (randNum >= min && randNum < max)
                {
                    string str2 = TextItemManager.getInstance().GetText("baby_catch_exp");
                    string str3 = string.Format(str2, exp);
                    MsgHintController.getInstance().Hint(str3);
                    ServiceManager.ServiceScene.GetMainRole().AddBabyExp(exp);
                    break;
                }
            }
        }
        // An attempt made at mIndex 0 is a free one, so it consumes one stored free catch and
        // syncs the new count.
        if (mIndex == 0)
        {
            int freeNum = ServiceManager.ServiceScene.GetMainRole().GetBabyNum();
            if (freeNum >= 1)
            {
                freeNum--;
                ServiceManager.ServiceScene.GetMainRole().SetBabyNum(freeNum);
                ServiceManager.UpdateUserBabyNum();
            }
        }
        // Advancing before FreshCoin makes the label show the price of the next attempt.
        mIndex++;
        FreshCoin();
        CSharpRoot.Instance.SendEvent("event_051");



    }
    /// <summary>
    /// Catches the pet outright for the fixed price. Types 0 and 1 charge gold or diamonds, unlock
    /// the pet the same way PayCallBack does, and send an extra event for some pet ids. Type 2 only
    /// starts a payment, and the unlock then happens in PayCallBack.
    /// </summary>
    private void DiamondBtn(GameObject go)
    {
        if (mCatchType == 0)
        {
            // A false result opens a shop chosen by config and returns before anything is
            // unlocked.
            bool isRight = ServiceManager.ServiceScene.GetMainRole().CostGold(mCatchMoney);
            if (!isRight)
            {
                if (GameConfig.GetCoinOrDiamond() == 1)
                {
                    NotDiamondshopController.getInstance().SetType(2);
                    NotDiamondshopController.getInstance().InitUI();
                }
                else
                {
                    GoldShopController.getInstance().InitUi();
                }
                
                return;
            }
            NpcObject npcObject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(mBabyid);//捕获宠物

            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);

            npcObject.isLock = false;
            CheckBabyFormation(npcObject);
            ServiceManager.InsertNpcInfo(npcObject);
            string str2 = TextItemManager.getInstance().GetText("baby_catch_info");
            string str3 = string.Format(str2, heroData.name);
            MsgHintController.getInstance().Hint(str3);
            mBabyPanel.SetActive(false);
            iTween.MoveTo(mWinUI, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 0, 0), "easeType", "easeInOutSine"));
            iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 200, 0), "easeType", "easeInOutSine"));
            mBabyCatchTexture.gameObject.SetActive(true);
            CSharpEnumerator.Instance.YieldReturn(1.5f, HideBaby);
            CSharpRoot.Instance.SendEvent("event_052");
            // Sends a per-pet event only for the listed npc ids; any other id sends none.
            switch (npcObject.npcId)
            {
                case 2000004://熊大

                    CSharpRoot.Instance.SendEvent("event_005");
                    break;
                case 2000008://懵小宝

                    CSharpRoot.Instance.SendEvent("event_006");
                    break;
                case 2000009://小怪

                    CSharpRoot.Instance.SendEvent("event_007");
                    break;
                case 2000011://老虎星

                    CSharpRoot.Instance.SendEvent("event_008");
                    break;
                case 2000012://混沌雷影

                    CSharpRoot.Instance.SendEvent("event_011");
                    break;
                case 2000013://麒影

                    CSharpRoot.Instance.SendEvent("event_009");
                    break;
                case 2000014://霹雳飞天

                    CSharpRoot.Instance.SendEvent("event_010");
                    break;

            }

        }
        else if (mCatchType == 1)
        {
            
            bool isRight = ServiceManager.ServiceScene.GetMainRole().CostDiamond(mCatchMoney);
            if (!isRight)
            {
                if (GameConfig.GetCoinOrDiamond() == 1)
                {
                    NotDiamondshopController.getInstance().SetType(1);
                    NotDiamondshopController.getInstance().InitUI();
                }
                else
                {
                    DiamondShopController.getInstance().InitUi();
                }
               
                return;
            }
            NpcObject npcObject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(mBabyid);//捕获宠物

            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBabyid);

            npcObject.isLock = false;
            CheckBabyFormation(npcObject);
            ServiceManager.InsertNpcInfo(npcObject);
            string str2 = TextItemManager.getInstance().GetText("baby_catch_info");
            string str3 = string.Format(str2, heroData.name);
            MsgHintController.getInstance().Hint(str3);
            mBabyPanel.SetActive(false);
            iTween.MoveTo(mWinUI, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 0, 0), "easeType", "easeInOutSine"));
            iTween.MoveTo(mWinEffect, iTween.Hash("time", 1f, "islocal", true, "position", new Vector3(0, 200, 0), "easeType", "easeInOutSine"));
            mBabyCatchTexture.gameObject.SetActive(true);
            CSharpEnumerator.Instance.YieldReturn(1.5f, HideBaby);
            CSharpRoot.Instance.SendEvent("event_052");
            // Uses the same per-pet event mapping as the gold branch.
            switch (npcObject.npcId)
            {
                case 2000004://熊大

                    CSharpRoot.Instance.SendEvent("event_005");
                    break;
                case 2000008://懵小宝

                    CSharpRoot.Instance.SendEvent("event_006");
                    break;
                case 2000009://小怪

                    CSharpRoot.Instance.SendEvent("event_007");
                    break;
                case 2000011://老虎星

                    CSharpRoot.Instance.SendEvent("event_008");
                    break;
                case 2000012://混沌雷影

                    CSharpRoot.Instance.SendEvent("event_011");
                    break;
                case 2000013://麒影

                    CSharpRoot.Instance.SendEvent("event_009");
                    break;
                case 2000014://霹雳飞天

                    CSharpRoot.Instance.SendEvent("event_010");
                    break;

            }
        
        }
        else if (mCatchType == 2)
        {
            // Passing UIPath lets PayCallBack recognise the result of this payment.
            DXIGame.Pay(mPayCode, UIPath);
        }
    }
    /// <summary>
    /// Sets return code 2 on FightManager and loads Main; UpdateBtn does the same and also sends an
    /// event.
    /// </summary>
    private void VipBtn(GameObject go)
    {
        FightManager.GetInstance().SetUIBack(2);
        SwitchLevel.LoadLevel("Main");
    }
    private void UpdateBtn(GameObject go)
    {
        FightManager.GetInstance().SetUIBack(2);
        SwitchLevel.LoadLevel("Main");
        CSharpRoot.Instance.SendEvent("event_040");
    }

    /// <summary>
    /// When GetCarSkill is 3 or more, it shows a hint and stops. Otherwise it opens the car-skill
    /// panel with this UI's path.
    /// </summary>
    private void CarSkillBtn(GameObject go)
    {
        int carNum = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        if (carNum >= 3)
        {
            string str = TextItemManager.getInstance().GetText("carskill_max");
            MsgHintController.getInstance().Hint(str);
            return;
        }
        CarSkillController.getInstance().SetPath(UIPath);
        CarSkillController.getInstance().InitUI();

        CSharpRoot.Instance.SendEvent("event_043");
    }
    private void CarSkillBtn1(GameObject go)
    {
        int carNum = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        if (carNum >= 3)
        {
            string str = TextItemManager.getInstance().GetText("carskill_max");
            MsgHintController.getInstance().Hint(str);
            return;
        }
        CarSkillController.getInstance().SetPath(UIPath);
        CarSkillController.getInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_045");
    }
    /// <summary>
    /// Opens gift 1051; DragonBtn1 opens the same gift but sends a different event.
    /// </summary>
    private void DragonBtn(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1051;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_041");
    }
    private void DragonBtn1(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1051;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_044");
    }
    private void FourBtn(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1052;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_042");
    }


    private void FourBtn1(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1052;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_046");
    }

    private void QDALBtn(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1053;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_053");
    }

    private void QDALBtn1(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1053;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_053");
    }


    private void RSTNBtn1(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1055;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_055");
    }
    

    private void RSTNBtn(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1055;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_055");
    }


    private void ReturnToMain(GameObject go)
    {
        FightManager.GetInstance().SetPve(true);
        SwitchLevel.LoadLevel("Main");

    }
    /// <summary>
    /// 返回关卡界面
    /// </summary>
    /// <param name="go"></param>
    private void AgainBtn(GameObject go)
    {
        // Hands the current chapter, section and chapter type, plus a fourth argument of 0, to the
        // mission controller, then sets return code 4 and loads Main.
        int chapter = FightManager.GetInstance().GetChapter();
        int section = FightManager.GetInstance().GetSection();
        int carbonType = FightManager.GetInstance().mGetChapterType();
        CarbonMissionController.getInstance().SetClickCarbonInfo(chapter, section, carbonType, 0);
        FightManager.GetInstance().SetUIBack(4);
        SwitchLevel.LoadLevel("Main");
    }
    /// <summary>
    /// 完成，返回主界面，开启下一关
    /// </summary>
    /// <param name="go"></param>
    private void NextBtn(GameObject go)
    {
        // Sets return code 3 before loading Main, unlike the 4 used by AgainBtn.
        FightManager.GetInstance().SetUIBack(3);
        SwitchLevel.LoadLevel("Main");
    }

    /// <summary>
    /// 返回主界面，关卡界面
    /// </summary>
    /// <param name="go"></param>
    private void ReturnBtn(GameObject go)
    {
        // Loads Main without setting a return code, unlike the other exit buttons.
        SwitchLevel.LoadLevel("Main");
    }
}
