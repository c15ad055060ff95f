using UnityEngine;
using System.Collections.Generic;
using System;
#region 主城
/// <summary>
/// 主城
/// </summary>
public class UIMainCity : UIBase
{
    //按钮
    private GameObject mShop;//商店
    private GameObject mGoldShop;//金币商店
    private GameObject mDiamondShop;//钻石商店
    private GameObject mHeroInfo;//主角
    private GameObject mBabyInfo;//宠物
    private GameObject mMissionInfo;//任务
    private GameObject mFightBtn;//关卡
    private GameObject mExchange;//兑换
    private GameObject mHeroPanel;//面板
    private UILabel mGoldLabel;//金币
    private UILabel mDiamonLabel;//钻石
    private UILabel mUserNameLabel;//昵称
    private UISprite mVipSprite;//Vip
    private UILabel mUserFightLabel;//人物我身上的战力
    private AsynTexture mUserIcon;//头像
    private UILabel mNpcNameLabel;//武将名字
    private UILabel mUserLevelLabel;//等级
    private Transform mBuffBg;
    private UILabel mBuffLabel;//buff
    private UISprite[] mStars;
    private GameObject mHeroUpBtn;//武将升级按钮
    private UISprite mHeroUpSprite;//武将升级按钮Icon
    private UILabel mHeroUpName;//武将升级按钮Name
    private UISprite mHeroUpPic;//武将升级按钮钱币图
    private UILabel mHeroUpLabel;//武将升级按钮钱币
    private GameObject mEquipUpBtn;//武器升级按钮按钮
    private UISprite mEquipUpSprite;//武器升级按钮按钮Icon
    private UILabel mEquipUpName;//武器升级按钮按钮Name
    private UISprite mEquipUpPic;//武器升级按钮按钮钱币图
    private UILabel mEquipUpLabel;//武器升级按钮按钮钱币
    private GameObject mMaxUpBtn;//极限升级按钮
    private UISprite mMaxUpSprite;//极限升级按钮Icon
    private UILabel mMaxUpName;//极限升级按钮Name
    private UILabel mMaxUpLabel;//需要钻石

    private Transform mAlreadyMax;//满级面板
    private GameObject mShopHeroBtn;//购买武将
    private UILabel mShopHeroLabel;//购买武将
    private UISprite mShopHeroSprite;//购买武将
    private UILabel mShopHeroLabelNum;//购买武将
    private GameObject mLeftBtn;//左箭头
    private GameObject mRightBtn;//右箭头
    private List<NpcObject> mNpcObjDataList;
    private NpcObject mNpcObjData;//当前的武将数据
    private HeroData mHeroData;//武将配置表数据
    private ItemObject mPreWeapon;//当前的武器
    private EquitmentData mEquipData;//武器配置表数据
    private GameObject mEffect1;
    private GameObject mEffect2;

    private GameObject mAdjustments;

    //充值按钮
    private GameObject mNoviceBtn;//新手礼包
    private UILabel mNoviceLabel;
    private GameObject mDragonBtn;//超值礼包
    private UILabel mDragonLabel;
    private GameObject mFourDragon;//四神礼包
    private UILabel mFourDragonLabel;
    private GameObject mQiandiBtn;//钱笛礼包
    private UILabel mQiandiLabel;
    private GameObject mSkillBtn;//战车技能
    private UILabel mSkillLabel;
    private GameObject mActivateVipBtn;//冲vip
    private UILabel mActivateVipLabel;
    private GameObject mSigninBtn;//签到
    private GameObject mwstngiftBtn;//礼包
    private int mHeroMaxLevel;//记录之前的主角等级
    private int mEquipMaxLevel;//记录之前的武器等级

    private int CurrentId;//当前为第几个横版武将

    private bool isChange;

    private bool isShowHeroMax;//判断英雄升级极限升级窗口
    private bool isShowEquipMax;//判断装备升级极限升级窗口

    //新增按键
    GameObject mBabyHangupBtn;     //宠物托管按钮
    GameObject mFightLabBtn;       //装备盒子按钮

    private PosRoleData posdata;
    private bool isShowUp;
    private bool isShowEvo;
    private bool isShowWeaponUp;
    private bool isLevel;
    private int UIIndex = 1;
    private bool Focuse = true;

    public UIMainCity()
    {
    }

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    /**主城界面*/
    private void InitUI()
    {
        //按钮
        mGoldShop = transform.FindChild("content/CT/content/item_gold/btn").gameObject;
        mDiamondShop = transform.FindChild("content/CT/content/item_diamond/btn").gameObject;
        mGoldLabel = transform.FindChild("content/CT/content/item_gold/num").GetComponent<UILabel>();
        mDiamonLabel = transform.FindChild("content/CT/content/item_diamond/num").GetComponent<UILabel>();
        //新手
        mNoviceBtn = transform.FindChild("content/RC/content/item_novice").gameObject;
        mNoviceLabel = transform.FindChild("content/RC/content/item_novice/label").GetComponent<UILabel>();
        mDragonBtn = transform.FindChild("content/RC/content/item_dragon").gameObject;
        mDragonLabel = transform.FindChild("content/RC/content/item_dragon/label").GetComponent<UILabel>();
        mFourDragon = transform.FindChild("content/RC/content/item_fourdragon").gameObject;//四神
        mFourDragonLabel = transform.FindChild("content/RC/content/item_fourdragon/label").GetComponent<UILabel>();
        mQiandiBtn = transform.FindChild("content/RC/content/item_qiandi").gameObject;//钱笛
        mQiandiLabel = transform.FindChild("content/RC/content/item_qiandi/label").GetComponent<UILabel>();
        mSkillBtn = transform.FindChild("content/RC/content/item_jineng").gameObject;
        mSkillLabel = transform.FindChild("content/RC/content/item_jineng/label").GetComponent<UILabel>();
        mActivateVipBtn = transform.FindChild("content/LT/content/item_activatevip").gameObject;
        mActivateVipLabel = transform.FindChild("content/LT/content/item_activatevip/label").GetComponent<UILabel>();
        mHeroInfo = transform.FindChild("content/LC/content/item_role").gameObject;
        mBabyInfo = transform.FindChild("content/LC/content/item_baby").gameObject;
        mSigninBtn = transform.FindChild("content/LC/content/item_signin").gameObject;
        mMissionInfo = transform.FindChild("content/LC/content/item_mission").gameObject;
        mShop = transform.FindChild("content/LC/content/item_shop").gameObject;
        mFightBtn = transform.FindChild("content/RB/content/item_fight").gameObject;
        //新增礼包
        mwstngiftBtn = transform.FindChild("content/RC/content/item_wstngift").gameObject;
        mwstngiftBtn.SetActive(false);

        //左上
        mUserNameLabel = transform.FindChild("content/CT/content/item_hero/name").GetComponent<UILabel>();
        mUserFightLabel = transform.FindChild("content/CT/content/item_hero/Label").GetComponent<UILabel>();
        //中间
        mNpcNameLabel = transform.FindChild("content/CC/content/fightpower/Label2").GetComponent<UILabel>();
        mUserLevelLabel = transform.FindChild("content/CC/content/fightpower/Label1").GetComponent<UILabel>();
        mUserIcon = transform.FindChild("content/CT/content/item_hero/rolepic").GetComponent<AsynTexture>();
        mHeroPanel = transform.FindChild("content/CC/content/hero").gameObject;
        //右上
        mAdjustments = transform.FindChild("content/RT/content/item_setting/setup").gameObject;
        mEffect1 = transform.FindChild("content/CC/content/effect").gameObject;

        mHeroPanel.GetComponent<UITexture>().mainTexture = Resources.Load("force/render/EnemyRender", typeof(Texture)) as Texture;
        //右下
        mExchange = transform.FindChild("content/LT/content/item_duihuan").gameObject;
        //战力
        mBuffBg = transform.FindChild("content/CB/content/buff/bg");
        mBuffLabel = transform.FindChild("content/CB/content/buff/label").GetComponent<UILabel>();
        mStars = new UISprite[6];
        for (int i = 0; i < 6; i++)
        {
            mStars[i] = transform.FindChild("content/CC/content/fightpower/starton/" + i).GetComponent<UISprite>();
        }
        mHeroUpBtn = transform.FindChild("content/CB/content/item_heroup").gameObject;
        mHeroUpSprite = transform.FindChild("content/CB/content/item_heroup/sprite").GetComponent<UISprite>();
        mHeroUpName = transform.FindChild("content/CB/content/item_heroup/label1").GetComponent<UILabel>();
        mHeroUpPic = transform.FindChild("content/CB/content/item_heroup/pic").GetComponent<UISprite>();
        mHeroUpLabel = transform.FindChild("content/CB/content/item_heroup/label2").GetComponent<UILabel>();
        mEquipUpBtn = transform.FindChild("content/CB/content/item_equipup").gameObject;
        mEquipUpSprite = transform.FindChild("content/CB/content/item_equipup/sprite").GetComponent<UISprite>();
        mEquipUpName = transform.FindChild("content/CB/content/item_equipup/label1").GetComponent<UILabel>();
        mEquipUpPic = transform.FindChild("content/CB/content/item_equipup/pic").GetComponent<UISprite>();
        mEquipUpLabel = transform.FindChild("content/CB/content/item_equipup/label2").GetComponent<UILabel>();
        mMaxUpBtn = transform.FindChild("content/CB/content/item_maxup").gameObject;
        mMaxUpSprite = transform.FindChild("content/CB/content/item_maxup/sprite").GetComponent<UISprite>();
        mMaxUpName = transform.FindChild("content/CB/content/item_maxup/label1").GetComponent<UILabel>();
        mMaxUpLabel = transform.FindChild("content/CB/content/item_maxup/label2").GetComponent<UILabel>();
        mAlreadyMax = transform.FindChild("content/CB/content/item_max");
        mShopHeroBtn = transform.FindChild("content/CB/content/item_shop").gameObject;
        mShopHeroLabel = transform.FindChild("content/CB/content/item_shop/label").GetComponent<UILabel>();
        mShopHeroSprite = transform.FindChild("content/CB/content/item_shop/sprite").GetComponent<UISprite>();
        mShopHeroLabelNum = transform.FindChild("content/CB/content/item_shop/num").GetComponent<UILabel>();
        mLeftBtn = transform.FindChild("content/CC/content/leftbtn").gameObject;
        mRightBtn = transform.FindChild("content/CC/content/rightbtn").gameObject;
        //初始化数据
        mUserNameLabel.text = ServiceManager.ServiceScene.GetMainRole().name;
        //处理vip
        mActivateVipLabel.text = TextItemManager.getInstance().GetText("Active");

        mBabyHangupBtn = transform.FindChild("content/LC/content/item_babyhangup").gameObject;
        mFightLabBtn = transform.FindChild("content/LC/content/item_challenge").gameObject; ;

        if (ServiceManager.ServiceScene.GetMainRole().GetVip() == 0)
        {
            mUserNameLabel.gradientTop = new Color32(255, 255, 255, 255);
            mUserNameLabel.gradientBottom = new Color32(255, 255, 255, 255);

            mActivateVipLabel.gradientTop = new Color32(255, 255, 255, 255);
            mActivateVipLabel.gradientBottom = new Color32(255, 255, 255, 255); ;
        }
        else
        {
            mUserNameLabel.gradientTop = new Color32(255, 255, 186, 255);
            mUserNameLabel.gradientBottom = new Color32(255, 168, 0, 255);

            mActivateVipLabel.gradientTop = new Color32(255, 255, 186, 255);
            mActivateVipLabel.gradientBottom = new Color32(255, 168, 0, 255);
        }

        isChange = true;
        OnGetMoney(null);
        mHeroPanel.gameObject.SetActive(true);
        //处理武将数据
        mNpcObjDataList = new List<NpcObject>();
        mNpcObjDataList = ConfigManager.Instance.HeroConfigClass.GetAllHeroId(); ;
        for (int i = 0; i < mNpcObjDataList.Count; i++)
        {
            if (mNpcObjDataList[i].isFormation == 1)
            {
                CurrentId = i;
            }
        }
        mNpcObjData = mNpcObjDataList[CurrentId];
        SetCurrentData();
        CheckGame();
        //监听
        RisEventListener();
        ShowChargeBtn();
    }

    private void ShowChargeBtn()
    {
        if (GameConfig.GetNewPlayerChargeMain() != 1)
        {
            mNoviceBtn.SetActive(false);
        }
        if (GameConfig.GetDragonChargeMain() != 1)
        {
            mDragonBtn.SetActive(false);
        }
        if (GameConfig.GetCarSkillChargeMain() != 1)
        {
            mSkillBtn.SetActive(false);
        }
        if (GameConfig.GetFourDragonChargeMain() != 1)
        {
            mFourDragon.SetActive(false);
        }
        if (GameConfig.GetVipChargeMain() != 1)
        {
            mActivateVipBtn.SetActive(false);
        }
        if (GameConfig.GetQianDiChargeMain() != 1)
        {
            mQiandiBtn.SetActive(false);
        }
    }


    //进入远征界面
    private void OnClickFightLabel(GameObject go)
    {
        CarbonLabelController.getInstance().InitUI();   //远征
        CSharpRoot.Instance.SendEvent("event_021");
    }

    /**设置武将星星**/
    private void SetStar(int _num)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < _num)
            {
                mStars[i].gameObject.SetActive(true);
            }
            else
            {
                mStars[i].gameObject.SetActive(false);
            }
        }
    }

    /**设置武将数据**/
    public void SetData(NpcObject _npc)
    {
        mNpcObjData = _npc;
        mHeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(_npc.npcId);
        mEquipData = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(mHeroData.weaponid);
        mPreWeapon = ServiceManager.ServiceScene.GetMainRole().GetWeaonById(mHeroData.weaponid, _npc.id);
        string labelStr = TextItemManager.getInstance().GetText("levelformal1");
        mUserLevelLabel.text = string.Format(labelStr, _npc.level);
        mNpcNameLabel.text = mHeroData.name;
        int attack = _npc.GetNpcAttack();
        int hp = _npc.GetNpcHp();
        mUserFightLabel.text = LHelp.GetHeroPower(attack, hp).ToString();
        int bufftype = mHeroData.bufftype;
        int bufnum = mHeroData.buffnum;
        if (bufftype == 1)
        {
            labelStr = TextItemManager.getInstance().GetText("herodata_buffattack");
        }
        else if (bufftype == 2)
        {
            labelStr = TextItemManager.getInstance().GetText("herodata_buffhp");
        }
        else
        {
            labelStr = string.Empty;
        }
        if (labelStr == string.Empty)
        {
            mBuffLabel.gameObject.SetActive(false);
            mBuffBg.gameObject.SetActive(false);
        }
        else
        {
            mBuffLabel.gameObject.SetActive(true);
            mBuffBg.gameObject.SetActive(true);
            mBuffLabel.text = string.Format(labelStr, bufnum);
        }
        SetStar(mHeroData.quality);
    }

    /**SetCurrentData**/
    public void SetCurrentData()
    {
        SetData(mNpcObjData);
        IsLock(false);
        if (mNpcObjData.level >= mHeroData.levelmax && (mPreWeapon.addlevel + 1) >= mEquipData.levelmax)
        {
            ChangeMaxUpBtn(false);
        }
        else
        {
            ChangeMaxUpBtn(true);
        }

        if (TryChangeHeroUpBtn())
        {
            UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(1, mNpcObjData.level);
            mHeroUpLabel.text = upCost.num.ToString();
        }
        if (TryChangeEquipUpBtn())
        {
            UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(2, mPreWeapon.addlevel + 1);
            mEquipUpLabel.text = upCost.num.ToString();
        }
    }

    /**尝试武将升级按钮状态**/
    private bool TryChangeHeroUpBtn()
    {
        if (mHeroData.levelmax > mNpcObjData.level)//如果武将还没达到等级上限
        {
            ChangeHeroUpBtn(true);
            return true;
        }
        ChangeHeroUpBtn(false);
        return false;
    }

    /**设置武将升级按钮状态**/
    private void ChangeHeroUpBtn(bool _isTrue)
    {
        if (_isTrue)
        {
            mHeroUpBtn.GetComponent<BoxCollider>().enabled = _isTrue;
            mHeroUpSprite.color = new Color(255, 255, 255, 255);
            mHeroUpName.transform.localPosition = new Vector3(0, 16, 0);
            mHeroUpPic.gameObject.SetActive(_isTrue);
            mHeroUpLabel.gameObject.SetActive(_isTrue);
        }
        else
        {
            mHeroUpBtn.GetComponent<BoxCollider>().enabled = _isTrue;
            mHeroUpSprite.color = new Color(0, 0, 0, 255);
            mHeroUpName.transform.localPosition = Vector3.zero;
            mHeroUpPic.gameObject.SetActive(_isTrue);
            mHeroUpLabel.gameObject.SetActive(_isTrue);
            if (mEquipData.levelmax > mPreWeapon.addlevel + 1)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Equip_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mHeroData.levelmax > mNpcObjData.level)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Hero_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mEquipData.levelmax <= mPreWeapon.addlevel + 1 && mHeroData.levelmax <= mNpcObjData.level)
            {
                ChangeMaxUpBtn(false);
            }
        }
    }

    /**设置该武将是否为锁定状态**/
    private void IsLock(bool isLock)
    {
        if (isLock)
        {
            mMaxUpBtn.SetActive(!isLock);
            mHeroUpBtn.SetActive(!isLock);
            mEquipUpBtn.SetActive(!isLock);
            mAlreadyMax.gameObject.SetActive(!isLock);
            mShopHeroBtn.gameObject.SetActive(isLock);
        }
        else
        {
            mShopHeroBtn.gameObject.SetActive(isLock);
        }
    }
    /**设置该武将锁定状态下的数据**/
    private void SetLockData(int _index)
    {
        PosRoleData posdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(_index);
        if (posdata.CostType == 1)
        {
            mShopHeroLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), posdata.CostNum);
            mShopHeroLabel.gameObject.SetActive(true);
            mShopHeroLabelNum.gameObject.SetActive(false);
            mShopHeroSprite.gameObject.SetActive(false);
        }
        else
        {
            mShopHeroLabelNum.text = posdata.CostNum.ToString();
            mShopHeroLabel.gameObject.SetActive(false);
            mShopHeroLabelNum.gameObject.SetActive(true);
            mShopHeroSprite.gameObject.SetActive(true);
        }
    }

    /**尝试武器升级按钮状态**/
    private bool TryChangeEquipUpBtn()
    {
        if (mEquipData.levelmax > mPreWeapon.addlevel + 1)//如果武器还没达到等级上限
        {
            ChangeEquipUpBtn(true);
            return true;
        }
        ChangeEquipUpBtn(false);
        return false;
    }

    /**设置武器升级按钮状态**/
    private void ChangeEquipUpBtn(bool _isTrue)
    {
        if (_isTrue)
        {
            mEquipUpBtn.GetComponent<BoxCollider>().enabled = _isTrue;
            mEquipUpSprite.color = new Color(255, 255, 255, 255);
            mEquipUpName.transform.localPosition = new Vector3(0, 16, 0);
            mEquipUpPic.gameObject.SetActive(_isTrue);
            mEquipUpLabel.gameObject.SetActive(_isTrue);
        }
        else
        {
            mEquipUpBtn.GetComponent<BoxCollider>().enabled = _isTrue;
            mEquipUpSprite.color = new Color(0, 0, 0, 255);
            mEquipUpName.transform.localPosition = Vector3.zero;
            mEquipUpPic.gameObject.SetActive(_isTrue);
            mEquipUpLabel.gameObject.SetActive(_isTrue);
            if (mEquipData.levelmax > mPreWeapon.addlevel + 1)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Equip_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mHeroData.levelmax > mNpcObjData.level)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Hero_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mEquipData.levelmax <= mPreWeapon.addlevel + 1 && mHeroData.levelmax <= mNpcObjData.level)
            {
                ChangeMaxUpBtn(false);
            }
        }
    }

    /**设置极限升级按钮状态**/
    private void ChangeMaxUpBtn(bool _isTrue)
    {
        if (_isTrue)
        {
            mMaxUpBtn.SetActive(_isTrue);
            mHeroUpBtn.SetActive(_isTrue);
            mEquipUpBtn.SetActive(_isTrue);

            mAlreadyMax.gameObject.SetActive(!_isTrue);
            mMaxUpBtn.GetComponent<BoxCollider>().enabled = _isTrue;

            mMaxUpSprite.color = new Color(255, 255, 255, 255);
            mMaxUpName.transform.localPosition = new Vector3(0, 16, 0);
            if (mEquipData.levelmax > mPreWeapon.addlevel + 1)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Equip_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mHeroData.levelmax > mNpcObjData.level)
            {
                double sale = ConfigManager.Instance.CostConfigClass.GetData("Hero_Max").sale;
                mMaxUpLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format"), sale);
            }
            if (mEquipData.levelmax <= mPreWeapon.addlevel + 1 && mHeroData.levelmax <= mNpcObjData.level)
            {
                ChangeMaxUpBtn(false);
            }
        }
        else
        {
            mMaxUpBtn.SetActive(_isTrue);
            mHeroUpBtn.SetActive(_isTrue);
            mEquipUpBtn.SetActive(_isTrue);
            mAlreadyMax.gameObject.SetActive(!_isTrue);
        }
    }

    /**武将升级数据重置**/
    private void HeroUpSetData()
    {
        if (!TryChangeHeroUpBtn())
            return;
        ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(mNpcObjData);
        int attack = mNpcObjData.GetNpcAttack();
        int hp = mNpcObjData.GetNpcHp();
        mUserFightLabel.text = LHelp.GetHeroPower(attack, hp).ToString();

        string LabelStr = TextItemManager.getInstance().GetText("levelformal1");
        mUserLevelLabel.text = string.Format(LabelStr, mNpcObjData.level);
        if (mHeroData.levelmax <= mNpcObjData.level)
        {
            ChangeHeroUpBtn(false);
            return;
        }
        UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(1, mNpcObjData.level);
        mHeroUpLabel.text = upCost.num.ToString();
    }

    /**武器升级数据重置**/
    private void EquipUpSetData()
    {
        if (!TryChangeEquipUpBtn())
            return;
        //设置升级信息
        ServiceManager.ServiceScene.GetMainRole().SetEquipLevelUp(mPreWeapon);
        int attack = mNpcObjData.GetNpcAttack();
        int hp = mNpcObjData.GetNpcHp();
        mUserFightLabel.text = LHelp.GetHeroPower(attack, hp).ToString();

        if (mEquipData.levelmax <= mPreWeapon.addlevel + 1)
        {
            ChangeEquipUpBtn(false);
            return;
        }

        int toAddLev = mPreWeapon.addlevel + 1;
        UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(2, toAddLev);

        mEquipUpLabel.text = upCost.num.ToString();
    }

    /** 新的方法逻辑  按照脚本的方式**/
    public void SetHeroData()
    {
        if (!mNpcObjData.isLock)
        {
            MainCityController.getInstance().ShowModelByNpcData(mNpcObjData);
            SetCurrentData();
        }
        else
        {
            MainCityController.getInstance().ShowModelByNpcData(mNpcObjData);
            SetData(mNpcObjData);
            IsLock(true);
        }
    }

    #region 按钮事件   
    /**刷新Vip**/
    private void RefreshVipBtn(object obj)
    {
        mUserNameLabel.gradientTop = new Color32(255, 255, 186, 255);
        mUserNameLabel.gradientBottom = new Color32(255, 168, 0, 255);

        mActivateVipLabel.gradientTop = new Color32(255, 255, 186, 255);
        mActivateVipLabel.gradientBottom = new Color32(255, 168, 0, 255);
    }

    //武将升级
    private void ClickHeroUpEvent(GameObject go)
    {
        if (GameConfig.GetGreenVersion() == 1)
        {
            HeroLevelUp();
        }
        else
        {
            if (GameConfig.GetHeroFirstUpdateMax() == 1)
            {
                if (isShowHeroMax)
                {
                    HeroLevelUp();
                    return;
                }
                isShowHeroMax = true;
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mNpcObjData, SuperHeroLevelUp, HeroUp);
                MaxUpgradeController.getInstance().InitUI();
            }
            else
            {
                HeroLevelUp();
            }
        }
    }

    private void HeroLevelUp()
    {
        if (CheckCost(1))
        {
            //记录日常任务：升级任务 英雄升级
            ServiceManager.CheckUserEverydayTask(UserEverydayType.ROLEADD, 1);
            string heroLvStr = string.Format(TextItemManager.getInstance().GetText("herolevelup"));
            MsgHintController.getInstance().DelayHint(heroLvStr, 0.0f);
            ShowEffectCallBack1();
            HeroUpSetData();
        }
    }

    private void HeroUp()
    {
        if (CheckCost(1))
        {
            //记录日常任务：升级任务 英雄升级
            ServiceManager.CheckUserEverydayTask(UserEverydayType.ROLEADD, 1);
            string heroLvStr = string.Format(TextItemManager.getInstance().GetText("herolevelup"));
            MsgHintController.getInstance().DelayHint(heroLvStr, 0.0f);
            ShowEffectCallBack1();
            HeroUpSetData();
        }
    }

    //主角升级武器
    private void ClickEquipUpEvent(GameObject go)
    {
        if (GameConfig.GetGreenVersion() == 1)
        {
            EquipLevelUp();

        }
        else
        {
            if (GameConfig.GetEquipFirstUpdateMax() == 1)
            {
                if (isShowEquipMax)
                {
                    EquipLevelUp();
                    return;
                }
                isShowEquipMax = true;
                MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponUp, EquipUp);
                MaxUpgradeController.getInstance().InitUI();
            }
            else
            {
                EquipLevelUp();
            }
        }

    }
    //武器直升
    private void EquipLevelUp()
    {
        if (CheckCost(2))
        {
            //记录日常任务  升级任务 装备强化
            ServiceManager.CheckUserEverydayTask(UserEverydayType.EQUITADD, 1);
            string equipLvStr = string.Format(TextItemManager.getInstance().GetText("equiplevelup"));
            MsgHintController.getInstance().DelayHint(equipLvStr, 0.0f);
            ShowEffectCallBack1();
            EquipUpSetData();
        }
    }
    //极限装备升级
    private void EquipUp()
    {
        if (CheckCost(2))
        {
            //记录日常任务：升级任务 装备强化
            ServiceManager.CheckUserEverydayTask(UserEverydayType.EQUITADD, 1);
            string heroLvStr = string.Format(TextItemManager.getInstance().GetText("equiplevelup"));
            MsgHintController.getInstance().DelayHint(heroLvStr, 0.0f);
            ShowEffectCallBack1();
            EquipUpSetData();
        }
    }

    //极限升级按钮
    private void ClickMaxUpEvent(GameObject go)
    {
        if (mNpcObjData.level < mHeroData.levelmax)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    DXIGame.Pay("Hero_Max", UIPath);
                    break;
                case 1:
                    //极限升级
                    MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mNpcObjData, SuperHeroLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                    break;
                case 2:
                    DXIGame.Pay("Hero_Max", UIPath);
                    break;
            }
        }
        else if (mPreWeapon.addlevel < mEquipData.levelmax)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    DXIGame.Pay("Equip_Max", "force/uinew/maincity/uimaincity");
                    break;
                case 1:
                    MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponUp);
                    MaxUpgradeController.getInstance().InitUI();
                    break;
                case 2:
                    DXIGame.Pay("Equip_Max", "force/uinew/maincity/uimaincity");
                    break;
            }
        }
    }

    //英雄素质强化
    private void ClickStarUpEvent(GameObject go)
    {
        if (!mNpcObjData.isStarMax())
        {
            UpStarController.getInstance().SetNpcdata(1, mNpcObjData, HeroStarExoCallBack);
            UpStarController.getInstance().InitUI();
        }
        else
        {
            string HintStr = TextItemManager.getInstance().GetText("alreadymaxstar");
            MsgHintController.getInstance().Hint(HintStr);
        }
    }

    //皮肤升级
    private void ClickSkinUpEvent(GameObject go)
    {
        string HintStr = TextItemManager.getInstance().GetText("maincity_skinwarning");
        MsgHintController.getInstance().Hint(HintStr);
    }

    /**点击左侧箭头**/
    private void ClickLeftEvent(GameObject go)
    {
        if (isChange)
        {
            isChange = false;
            int nextId = CurrentId - 1;
            if (nextId < 0)//这里减到-1  那么现在就变成最后一个了
            {
                nextId = mNpcObjDataList.Count - 1;
            }
            CurrentId = nextId;
            MainCityController.getInstance().ShowModelByNpcDataMainLeft(mNpcObjDataList[CurrentId]);
            if (!mNpcObjDataList[CurrentId].isLock)
            {
                mNpcObjData = mNpcObjDataList[CurrentId];
                SetCurrentData();
            }
            else
            {
                IsLock(true);
                SetLockData(CurrentId);
                SetData(mNpcObjDataList[CurrentId]);
            }
            CSharpEnumerator.Instance.YieldReturn(3.5f, isHeroChange);
            Debug.Log(CurrentId);
        }
    }

    /**点击右侧箭头**/
    private void ClickRightEvent(GameObject go)
    {
        if (isChange)
        {
            isChange = false;
            int nextId = CurrentId + 1;
            if (nextId > mNpcObjDataList.Count - 1)
            {
                nextId = 0;
            }
            CurrentId = nextId;
            MainCityController.getInstance().ShowModelByNpcDataMainRight(mNpcObjDataList[CurrentId]);
            if (!mNpcObjDataList[CurrentId].isLock)
            {
                mNpcObjData = mNpcObjDataList[CurrentId];
                SetCurrentData();
            }
            else
            {
                IsLock(true);
                SetLockData(CurrentId);
                SetData(mNpcObjDataList[CurrentId]);
            }
            CSharpEnumerator.Instance.YieldReturn(3.5f, isHeroChange);
            Debug.Log(CurrentId);
        }
    }

    /**点击购买武将按钮  只允许购买未解锁的武将*/
    private void ClickShopHeroEvent(GameObject go)
    {
        posdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(CurrentId);
        SeldedexChargeController.getInstance().SetPath(UIPath);

        if (CurrentId == 1)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.GetFirstHeroId(), posdata.CostNum, posdata.CostType, posdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }
        }
        else if (CurrentId == 2)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.GetFirstHeroId(), posdata.CostNum, posdata.CostType, posdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }
        }
        else if (CurrentId == 3)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.GetFirstHeroId(), posdata.CostNum, posdata.CostType, posdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }
        }
        else if (CurrentId == 4)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    DXIGame.Pay("SuperDragon", "force/uinew/maincity/uimaincity");
                    break;
                case 1:
                    DragonNewGiftController.GetInstance().Id = 1051;
                    DragonNewGiftController.GetInstance().InitUI();
                    break;
                case 2:
                    DXIGame.Pay("SuperDragon", "force/uinew/maincity/uimaincity");
                    break;
            }
        }

    }

    private void costMoneyGet()
    {
        if (posdata.CostType == 2 || posdata.CostType == 3)
        {
            if (posdata.CostType == 2)
            {
                int Diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
                if (Diamond >= posdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddDiamond(-posdata.CostNum);
                    ConfirmAdd(0);
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
                }
            }
            else if (posdata.CostType == 3)
            {
                int Gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
                if (Gold >= posdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddGold(-posdata.CostNum);
                    ConfirmAdd(0);
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
                }
            }
        }
    }

    //购买成功后的奖励
    private void ConfirmAdd(int chargeid)
    {
        ShopController.getInstance().PlayBuySuccessedSound();
        ChargeData chargedata = null;
        if (posdata.GetFirstHeroId() == 3000002)
        {
            chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1027);
        }
        else if (posdata.GetFirstHeroId() == 3000003)
        {
            chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1028);
        }
        //添加橙色武将-神龙契约
        else if (posdata.GetFirstHeroId() == 3000020)
        {
            chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1055);
        }
        else
        {
            chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(chargeid);
        }

        List<CarbonReward> list = new List<CarbonReward>();
        string rewardstr = chargedata.items;
        string[] rewardary = rewardstr.Split(';');
        foreach (string reward in rewardary)
        {
#if UNITY_EDITOR
            Debug.Log("充值奖励为：" + reward.ToString());
#endif
            CarbonReward data = new CarbonReward();
            string[] dadta = reward.Split(',');
            data.type = int.Parse(dadta[0]);
            data.id = int.Parse(dadta[1]);
            data.num = int.Parse(dadta[2]);
            list.Add(data);
        }

        string LabelStr = string.Empty;

        for (int j = 0; j < list.Count; j++)
        {
            CarbonReward propAry = list[j];

            if (propAry.type == 2)
            {

                ServiceManager.AddCoin(propAry.num);
                LabelStr = string.Format(TextItemManager.getInstance().GetText("coin_formation"), propAry.num);
            }
            else if (propAry.type == 1)
            {
                ServiceManager.AddGold(propAry.num);
                LabelStr = string.Format(TextItemManager.getInstance().GetText("gold_formation"), propAry.num);
            }
            else if (propAry.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(propAry.num);
                LabelStr = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), propAry.num);
            }
            else if (propAry.type == 3)
            {
                if (propAry.id == 4002 || propAry.id == 4003 || propAry.id == 4004)
                {
                    ServiceManager.AddItem(propAry.id, propAry.num);
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(propAry.id);
                    LabelStr = itemdata.name + "x" + propAry.num;
                }
            }
            else if (propAry.type == 4)
            {
                NpcObject npcobj = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(propAry.id);
                if (npcobj.isLock)
                {
                    npcobj.isLock = false;
                    ServiceManager.InsertNpcInfo(npcobj);
                }
                if (npcobj.isBaby == 1)
                {
                    NpcObject babynpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                    if (babynpc == null)
                    {
                        ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npcobj);
                    }
                }
                //刷新数据
                HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(propAry.id);

                LabelStr = heroData.name;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_BuyHeroSuccess", propAry.id);
            }
        }
        GainHintController.getInstance().InitUI(list);
    }

    private void isHeroChange()
    {
        isChange = true;
    }

    /**检查当前等级升级消耗**/
    private bool CheckCost(int _type)
    {
        int lev = 1;
        if (_type == 1)
        {
            lev = mNpcObjData.level;
        }
        else if (_type == 2)
        {
            lev = mPreWeapon.addlevel + 1;
        }
        UpGradeData data = ConfigManager.Instance.GameConfigClass.GetUpdateCost(_type, lev);
        return CostUpData(data);
    }

    /**检查是否扣除金币,扣除返回true,不扣除返回false**/
    public bool CostUpData(UpGradeData costdata)
    {
        if (costdata.type == 1)
        {
            bool IsTrue = ServiceManager.ServiceScene.GetMainRole().CostGold(costdata.num);
            if (!IsTrue)
            {
                LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
            }
            return IsTrue;
        }
        else if (costdata.type == 2)
        {
            bool IsTrue = ServiceManager.ServiceScene.GetMainRole().CostDiamond(costdata.num);
            if (!IsTrue)
            {
                LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
            }
            return IsTrue;
        }
        return false;
    }
    #endregion
    private void ClickBabyHangupEvent(GameObject go)
    {
        BabyHangupController.GetInstance().InitUI();
    }

    //点击新手礼包
    private void ClickNoivceEvent(GameObject go)
    {
        CommonChargeGiftController.GetInstance().Id = 1015;
        CommonChargeGiftController.GetInstance().InitUi();
        CSharpRoot.Instance.SendEvent("event_047");//充值礼包
    }
    //点击超值礼包
    private void ClickDragonEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1051;
        DragonNewGiftController.GetInstance().InitUI();
    }
    //点击四神礼包
    private void ClickFourDragonEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1052;
        DragonNewGiftController.GetInstance().InitUI();
    }
    // 点击战车技能 进入战车界面购买技能
    private void ClickSkillEvent(GameObject go)
    {
        int mMaxSkill = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        if (mMaxSkill >= 3)
        {
            string hintStr = TextItemManager.getInstance().GetText("carskill_max");
            MsgHintController.getInstance().Hint(hintStr);
            return;
        }
        CarSkillController.getInstance().SetPath(UIPath);
        CarSkillController.getInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_050");
    }
    //点击钱笛
    private void ClickQiandiEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1053;
        DragonNewGiftController.GetInstance().InitUI();
    }
    // 点击幸运军旗
    private void ClickWstnGiftEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1055;
        DragonNewGiftController.GetInstance().InitUI();
    }
    //点击激活Vip
    private void ClickActivatevipEvent(GameObject go)
    {
        VipChargeGiftController.GetInstance().InitUi();
        CSharpRoot.Instance.SendEvent("event_024");//vip
    }
    //兑换面板
    private void ClickExchangeEvent(GameObject go)
    {
        ExchangeController.getInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_025");
    }
    //金币商店
    private void ClickGoldShopEvent(GameObject go)
    {
        GoldShopController.getInstance().InitUi();
        CSharpRoot.Instance.SendEvent("event_030");
    }
    //钻石商店
    private void ClickDiamondShopEvent(GameObject go)
    {
        DiamondShopController.getInstance().InitUi();
        CSharpRoot.Instance.SendEvent("event_029");
    }
    //设置
    private void ClickSetting(GameObject go)
    {
        AdjustmentsController.getInstance().InitUi();
    }
    //英雄详情
    private void ClickRoleEvent(GameObject go)
    {
        CSharpRoot.Instance.SendEvent("event_034");
        HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
        HeroDetailController.getInstance().InitUI();
    }
    //宠物详情
    private void ClickBabyEvent(GameObject go)
    {

        CSharpRoot.Instance.SendEvent("event_035");
        HeroDetailController.getInstance().SetTypeIn(1, 2, 1);
        HeroDetailController.getInstance().InitUI();
    }
    //任务信息
    private void ClickMissionEvent(GameObject go)
    {
        TasksController.getInstance().InitUi();

    }
    //签到面板
    private void ClickSigninEvent(GameObject go)
    {
        SigninController.getInstance().InitUI();
    }

    //商店按钮
    private void ClickShopEvent(GameObject go)
    {
        if (GameConfig.GetGreenVersion() == 0)
        {
            ShopController.getInstance().Setflay(4);
            ShopController.getInstance().InitUI();
        }
        else
        {
            MainCityController.getInstance().SetShopnpcdata(mNpcObjDataList[CurrentId]);
            ShopController.getInstance().InitUI();
        }
    }

    //副本按钮
    private void ClickFightEvent(GameObject go)
    {
        DungeonController.getInstance().InitUI();
    }
    //武将超级升级提示
    private void ClickUpEvent(GameObject go)
    {
        mHeroMaxLevel = mNpcObjData.level;
        CSharpRoot.Instance.SendEvent("event_031");
        if (!isShowUp)
        {
            if (!mNpcObjData.isLevelMax())
            {
                isShowUp = true;
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mNpcObjData, SuperHeroLevelUp);
                MaxUpgradeController.getInstance().InitUI();
            }
            else
            {
                isShowUp = false;
                HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
                HeroDetailController.getInstance().InitUI();
            }
        }
        else
        {
            isShowUp = false;
            HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
            HeroDetailController.getInstance().InitUI();
        }

    }

    private void SuperHeroLevelUp()
    {
        DXIGame.Pay("Hero_Max", UIPath);
    }

    //武将素质强化
    private void ClickEvoEvent(GameObject go)
    {
        CSharpRoot.Instance.SendEvent("event_033");

        if (mNpcObjData.isStarMax())
        {
            HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else
        {
            UpStarController.getInstance().SetNpcdata(1, mNpcObjData, HeroStarExoCallBack);
            UpStarController.getInstance().InitUI();
        }
    }

    private void HeroStarExoCallBack()
    {
        HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcObjData.npcId);
        string payId = string.Empty;
        if (hdata.quality == 3)
        {
            payId = "Hero_Evo4";
        }
        else if (hdata.quality == 4)
        {
            payId = "Hero_Evo5";
        }
        else if (hdata.quality == 5)
        {
            payId = "Hero_Evo6";
        }

        DXIGame.Pay(payId, UIPath);
    }

    //显示英雄升级特效
    private void ShowEffectCallBack1()
    {
        isLevel = true;
        mEffect1.gameObject.SetActive(true);
        CSharpEnumerator.Instance.YieldReturn(0.35f, ShowEffectCallBack2);
    }
    private void ShowEffectCallBack2()
    {
        if (transform == null)
            return;

        CSharpEnumerator.Instance.YieldReturn(0.7f, ShowEffectCallBack3);
    }
    private void ShowEffectCallBack3()
    {
        if (transform == null)
            return;

        isLevel = false;
        mEffect1.gameObject.SetActive(false);
    }
    //武器超级升级提示
    private void ClickWeaponUpEvent(GameObject go)
    {
        mEquipMaxLevel = mPreWeapon.addlevel;
        CSharpRoot.Instance.SendEvent("event_032");
        if (!isShowWeaponUp)
        {
            if (!mPreWeapon.isLevelMax())
            {
                isShowWeaponUp = true;
                MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponUp);
                MaxUpgradeController.getInstance().InitUI();
            }
            else
            {
                isShowWeaponUp = false;
                HeroDetailController.getInstance().SetTypeIn(1, 1, 2);
                HeroDetailController.getInstance().InitUI();
            }
        }
        else
        {
            isShowWeaponUp = false;
            HeroDetailController.getInstance().SetTypeIn(1, 1, 2);
            HeroDetailController.getInstance().InitUI();
        }
    }

    private void SuperWeaponUp()
    {
        DXIGame.Pay("Equip_Max", UIPath);
    }

    private void OnClickSkill1Event(GameObject go)
    {
        HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcObjData.npcId);

        PropDetailController.getInstance().SetType(7);
        PropDetailController.getInstance().SetData(hdata.skillId1);
        PropDetailController.getInstance().InitUi();
    }

    private void OnClickSkill2Event(GameObject go)
    {
        HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcObjData.npcId);
        if (mNpcObjData.level < 5)
        {
            MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mNpcObjData, SuperHeroLevelUp);
            MaxUpgradeController.getInstance().InitUI();
            CSharpRoot.Instance.SendEvent("event_025");
        }
        else
        {
            PropDetailController.getInstance().SetType(7);
            PropDetailController.getInstance().SetData(hdata.skillId2);
            PropDetailController.getInstance().InitUi();
        }
    }

    private void OnClickSkill3Event(GameObject go)
    {
        if (ServiceManager.ServiceScene.GetMainRole().GetCarSkill() == 3)
        {
            PropDetailController.getInstance().SetType(7);
            PropDetailController.getInstance().SetData(4006);
            PropDetailController.getInstance().InitUi();
        }
        else
        {
            CarSkillController.getInstance().SetPath(UIPath);
            CarSkillController.getInstance().InitUI();
            CSharpRoot.Instance.SendEvent("event_026");
        }
    }

    /**检查战斗返回后要打开的界面**/
    private void CheckGame()
    {
        if (FightManager.GetInstance().GetUIBack() == 1)//返回点将
        {
            HeroDetailController.getInstance().InitUI();
        }
        if (FightManager.GetInstance().GetUIBack() == 2)//返回vip界面
        {
            VipChargeGiftController.GetInstance().InitUi();
        }
        if (FightManager.GetInstance().GetUIBack() == 3)//返回副本
        {
            int chapter = CarbonMissionController.getInstance().GetClickedChapter();
            int section = CarbonMissionController.getInstance().GetClickedSection();
            int type = FightManager.GetInstance().mGetChapterType();
            if (type == 0)
            {
                if (chapter < ConfigManager.Instance.MissionConfigClass.GetMaxChapterAble())
                {
                    NMissionData data = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter);
                    if (section >= data.subs.Count)
                    {
                        chapter += 1;
                        section = 1;
                    }
                    else
                    {
                        section += 1;
                    }
                }
                else
                {
                    NMissionData data = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter);
                    if (section < data.subs.Count)
                    {
                        section += 1;
                    }
                }
            }
            else if (type == 1)
            {
                SMissionData data = ConfigManager.Instance.SMissionConfigClass.GetMissionData(chapter);
                if (section < data.subs.Count)
                {
                    SubSMissionData firstSub = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, section + 1);
                    if (firstSub.CheckCondition())
                    {
                        section += 1;
                    }
                }
            }
            DungeonController.getInstance().SetDungeonData(2, type, chapter, section);
            DungeonController.getInstance().InitUI();
        }
        if (FightManager.GetInstance().GetUIBack() == 4)//返回精英副本
        {
            int type = CarbonMissionController.getInstance().GetChpaterType();
            int chapter = CarbonMissionController.getInstance().GetClickedChapter();
            int section = CarbonMissionController.getInstance().GetClickedSection();
            Debug.Log("4 type :" + type + " chpater :" + chapter + "section :" + section);
            DungeonController.getInstance().SetDungeonData(1, type, chapter, section);
            DungeonController.getInstance().InitUI();
        }
        if (FightManager.GetInstance().GetUIBack() == 5)//返回远征
        {
            CarbonLabelController.getInstance().InitUI();
        }
        FightManager.GetInstance().SetUIBack(0);
    }
    //监听实现
    private void OnPowerChange(object go)
    {

    }
    private void OnVipChange(object go)
    {

    }
    private void OnChangeName(object go)
    {

    }

    private void OnQuitGame(object obj)
    {
    }

    private void OnGetMoney(object ary)//人物属性数值变化 金币和钻石数值变动
    {
        int mGold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        mGoldLabel.text = IHelp.GetNumFormat(mGold);
        int mDiamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
        mDiamonLabel.text = IHelp.GetNumFormat(mDiamond);
    }

    private void OnRotateEvent(GameObject go, Vector2 delat)
    {
        MainCityController.getInstance().RotateRole(delat.x);
    }

    private int ReaderAiaAndGoldChargeData(int _id)    //得到金币钻石充值数据
    {
        ChargeData data = ConfigManager.Instance.ChargeConfigClass.GetChargeData(_id);
#if UNITY_EDITOR
        Debug.Log("充值奖励为：" + data);
#endif
        string ary = data.items;
        string[] aryDetail = ary.Split(',');
        return int.Parse(aryDetail[2]);
    }

    private void PayCallBack(object args)
    {
        PayCallBackEventArgs Args = args as PayCallBackEventArgs;
        if (Args.uipath != UIPath)
            return;
        string id = Args.id;
        if (IAPPropID.IDContrains("SuperDragon", id))
        {
            ConfirmAdd(1051);
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051.ToString());
        }
        if (IAPPropID.IDContrains("Hero_MaxEvo", id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroStarUp(mNpcObjData);
            ShowEffectCallBack1();
            SetData(mNpcObjData);
        }

        if (IAPPropID.IDContrains("Hero_Max", id))//英雄极限
		{
			HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcObjData.npcId);
			CheckLevelGift(1, mNpcObjData.level, hero.levelmax);
			string heroLvMaxStr = string.Format(TextItemManager.getInstance().GetText("heromaxlevelup"));
			MsgHintController.getInstance().DelayHint(heroLvMaxStr, 0.0f);
			ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mNpcObjData);
			ShowEffectCallBack1();
			
			ChangeHeroUpBtn(false);
			if (mEquipData.levelmax > mPreWeapon.addlevel + 1)
			{
				ChangeMaxUpBtn(true);
			}
			else
			{
				ChangeMaxUpBtn(false);
			}
            SetData(mNpcObjData);
        }

		if (IAPPropID.IDContrains("Equip_Max", id))//装备极限
		{
			EquitmentData equipData = (EquitmentData)ConfigManager.Instance.ItemsConfigClass.GetItemData(mPreWeapon.itemid);
			CheckLevelGift(2, mPreWeapon.strengthlevel+1, equipData.levelmax);
			string equipLvMaxStr = string.Format(TextItemManager.getInstance().GetText("equipmaxlevelup"));
			MsgHintController.getInstance().DelayHint(equipLvMaxStr, 0.0f);
			ServiceManager.ServiceScene.GetMainRole().SetSuperEquipLevelUp(mPreWeapon);
			ShowEffectCallBack1();
			ChangeEquipUpBtn(false);
			if (mHeroData.levelmax > mNpcObjData.level)
			{
				ChangeMaxUpBtn(true);
			}
			else
			{
				ChangeMaxUpBtn(false);
			}
            SetData(mNpcObjData);
        }
        if (IAPPropID.IDContrains("Strong_Skill", id))//战车技能
		{
			ServiceManager.ServiceScene.GetMainRole().BuyCardSkill();
			string SkillRefresh = TextItemManager.getInstance().GetText("carskill_success");
			string SkillHint = string.Format(SkillRefresh, ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
			MsgHintController.getInstance().Hint(SkillHint);
		}
		if (IAPPropID.IDContrains("Hero_1",id))//购买战法武将
		{
			NpcObject npc=mNpcObjDataList[1];
			npc.isLock=false;
			ServiceManager.InsertNpcInfo(npc);
			mNpcObjData = mNpcObjDataList[1];
			SetCurrentData();
		}
		if (IAPPropID.IDContrains("Hero_2", id))//购买预言师武将
		{
			NpcObject npc = mNpcObjDataList[2];
			npc.isLock = false;
			ServiceManager.InsertNpcInfo(npc);
			mNpcObjData = mNpcObjDataList[2];
			SetCurrentData();
		}
	}

	protected void CheckLevelGift(int type, int oldlevel, int newlevel)
	{
		for(int i=oldlevel+1;i<=newlevel;i++)
		{
			UpGradeData upGradeData = ConfigManager.Instance.GameConfigClass.GetUpdateCost(type, i);
			if (upGradeData == null)
			{
				Debug.LogError("Error! UpGrade Cost is Null , Level :" + i);
				continue;
			}
			else
			{
				upGradeData.upgradeEvent.CheckLevelGift(type);
			}
		}
	}

	public override void UIFresh(object args)
	{
		if (args == null)
			return;
		int fType = (int)args;
		//  英雄获得经验
		if (fType == 12)
		{
			if (mNpcObjData.isLock)
				return;
			SetCurrentData();
		}
	}

	/// <summary>
	/// 获得武将碎片
	/// </summary>
	/// <param name="args"></param>
	protected void GetHeroDeco(object args)
	{
		int id=(int)args;
		MainCityController.getInstance().CheckHecoDecoByIndex(id);
    }

    #region 监听 移除
    /**监听**/
    private void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PowerChange", OnPowerChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_VipChange", OnVipChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", OnGetMoney);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_ChangeName", OnChangeName);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_QuitGame", OnQuitGame);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_RefreshVipBtn", RefreshVipBtn);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener(ShopController.Event_ChangeDebris, GetHeroDeco);

        UIEventListener.Get(mExchange).onClick = ClickExchangeEvent;
        UIEventListener.Get(mHeroPanel).onDrag = OnRotateEvent;

        UIEventListener.Get(mShop).onClick = ClickShopEvent;
        UIEventListener.Get(mGoldShop).onClick = ClickGoldShopEvent;
        UIEventListener.Get(mHeroInfo).onClick = ClickRoleEvent;
        UIEventListener.Get(mBabyInfo).onClick = ClickBabyEvent;
        UIEventListener.Get(mMissionInfo).onClick = ClickMissionEvent;
        UIEventListener.Get(mFightBtn).onClick = ClickFightEvent;
        UIEventListener.Get(mDiamondShop).onClick = ClickDiamondShopEvent;

        UIEventListener.Get(mNoviceBtn).onClick = ClickNoivceEvent;                 //新手
        UIEventListener.Get(mDragonBtn).onClick = ClickDragonEvent;                 //超值
        UIEventListener.Get(mFourDragon).onClick = ClickFourDragonEvent;            //四神
        UIEventListener.Get(mActivateVipBtn).onClick = ClickActivatevipEvent;       //激活VIP
        UIEventListener.Get(mAdjustments).onClick = ClickSetting;
        UIEventListener.Get(mSigninBtn).onClick = ClickSigninEvent;

        UIEventListener.Get(mSkillBtn).onClick = ClickSkillEvent;                  //载具技能
        UIEventListener.Get(mQiandiBtn).onClick = ClickQiandiEvent;                //钱笛
        UIEventListener.Get(mwstngiftBtn).onClick = ClickWstnGiftEvent;             //礼包
        UIEventListener.Get(mHeroUpBtn).onClick = ClickHeroUpEvent;                //武将升级
        UIEventListener.Get(mEquipUpBtn).onClick = ClickEquipUpEvent;              //武器升级
        UIEventListener.Get(mMaxUpBtn).onClick = ClickMaxUpEvent;                  //极限升级
        UIEventListener.Get(mLeftBtn).onClick = ClickLeftEvent;
        UIEventListener.Get(mRightBtn).onClick = ClickRightEvent;
        UIEventListener.Get(mShopHeroBtn).onClick = ClickShopHeroEvent;

        UIEventListener.Get(mFightLabBtn).onClick = OnClickFightLabel;           //远征按钮
        UIEventListener.Get(mBabyHangupBtn).onClick = ClickBabyHangupEvent;       //宠物托管
    }
    /**移除**/
    private void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PowerChange", OnPowerChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_VipChange", OnVipChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", OnGetMoney);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_ChangeName", OnChangeName);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", OnQuitGame);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_RefreshVipBtn", RefreshVipBtn);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener(ShopController.Event_ChangeDebris, GetHeroDeco);
        UIEventListener.Get(mExchange).onClick = null;
        UIEventListener.Get(mHeroPanel).onDrag = null;

        UIEventListener.Get(mShop).onClick = null;
        UIEventListener.Get(mGoldShop).onClick = null;
        UIEventListener.Get(mHeroInfo).onClick = null;
        UIEventListener.Get(mBabyInfo).onClick = null;
        UIEventListener.Get(mMissionInfo).onClick = null;
        UIEventListener.Get(mFightBtn).onClick = null;
        UIEventListener.Get(mFightLabBtn).onClick = null;
        UIEventListener.Get(mQiandiBtn).onClick = null;
        UIEventListener.Get(mDiamondShop).onClick = null;
        UIEventListener.Get(mNoviceBtn).onClick = null;             //新手
        UIEventListener.Get(mDragonBtn).onClick = null;             //超值
        UIEventListener.Get(mFourDragon).onClick = null;            //四神
        UIEventListener.Get(mActivateVipBtn).onClick = null;        //激活VIP
        UIEventListener.Get(mAdjustments).onClick = null;
        UIEventListener.Get(mSigninBtn).onClick = null;
        UIEventListener.Get(mSkillBtn).onClick = null;

        UIEventListener.Get(mHeroUpBtn).onClick = null;
        UIEventListener.Get(mEquipUpBtn).onClick = null;
        UIEventListener.Get(mMaxUpBtn).onClick = null;

        UIEventListener.Get(mSigninBtn).onClick = null;

        UIEventListener.Get(mLeftBtn).onClick = null;
        UIEventListener.Get(mRightBtn).onClick = null;
        UIEventListener.Get(mShopHeroBtn).onClick = null;
        UIEventListener.Get(mBabyHangupBtn).onClick = null;
    }
    #endregion
    public override void Destroy()
    {


        RemoveListener();
        base.Destroy();
    }
}
#endregion
