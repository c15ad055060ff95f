/*
 * UIDefine maps each screen, popup and icon to a slash-separated path string, and PowerRateDefine
 * holds two float weights for attack and HP. Paths sit under either the ui or the uinew folder,
 * and several constants share one path.
 */
using UnityEngine;

/// <summary>
/// Each value is a full path with no file extension. These are compile-time constants, so changing
/// one needs a rebuild of every assembly that uses it.
/// </summary>
public static class UIDefine
{
    /// <summary>
    /// The main city path is under uinew, while login and team formation stay under ui; the folder
    /// is part of the value, so moving an asset means editing its constant.
    /// </summary>
    public const string UI_MainCity = "force/uinew/maincity/uimaincity";
    public const string UI_Login = "force/ui/loginui/loginui";
    public const string UI_TeamFomation = "force/ui/teamfrmation/teamfomationui";
    public const string UI_Compose = "force/ui/composeui/composeui";
    public const string UI_Adjustments = "force/ui/adjustmentsui/adjustmentsui";
    public const string UI_RandomName = "force/ui/randomnameui/randomnameui";
    public const string UI_Backpack = "force/ui/backpackui/backpackui";
    /// <summary>
    /// The hero and equipment growth screens and the equipment panel share ui/growupui, while the
    /// upgrade and star screens further down live under uinew/growupui.
    /// </summary>
    public const string UI_HeroInfo = "force/ui/growupui/herogrowupui";
    public const string UI_Equipmentinfo = "force/ui/growupui/equipgrowupui";
    public const string UI_Equipmentpanel = "force/ui/growupui/equipmentpanel";
    public const string UI_ChooseGem = "force/ui/backpackui/choosegemui";
    public const string UI_Signin = "force/uinew/signin/signinui";
    public const string UI_GoldShop = "force/uinew/goldshopui/goldshopui";
    public const string UI_DiamondShop = "force/uinew/diamondshopui/diamondshopui";
    public const string UI_Vip = "force/ui/vipui/vipui";
    public const string UI_Tasks = "force/uinew/tasksui/tasksui";
    public const string UI_TasksRewarddetail = "force/uinew/tasksui/rewarddetailui";
    public const string UI_UserGuide = "force/uinew/userguide/userguideui";
    public const string UI_Shopping = "force/uinew/shopping/shopping";
    public const string UI_IntegralShoping = "force/ui/integralshopping/integralshopping";
    /// <summary>
    /// UI_IntegralRank points into the dungeon folder, not into integralshopping like the constant
    /// above it.
    /// </summary>
    public const string UI_IntegralRank = "force/uinew/dungeon/labrankui";
    public const string UI_GiftShopping = "force/ui/giftshopping/giftshopping";
    public const string UI_Detailinfo = "force/ui/shopping/detailinfo";
    public const string UI_guardlab = "force/ui/guardlabui/guardlabui";
    public const string UI_FightUI = "force/ui/fightherosui/fightui";
    public const string UI_BossUI = "force/uinew/bossui/bossui";
    public const string UI_PauseUI = "force/ui/fightherosui/pauseui";
    public const string UI_FightSkillUI = "force/ui/fightherosui/fightskillui";
    public const string UI_Story = "force/ui/storyui/storyui";
    /// <summary>
    /// UI_Relive and UI_Relive2 are separate files in the same folder, differing only by the
    /// trailing 2.
    /// </summary>
    public const string UI_Relive = "force/ui/fightherosui/reliveui";
    public const string UI_Relive2 = "force/ui/fightherosui/reliveui2";
    public const string UI_FightAward = "force/ui/fightherosui/fightawardui";
    public const string UI_NovicePackage = "force/ui/chargeui/novicepackage";
    public const string UI_NotDiamondShop = "force/uinew/chargegift/notdiamondshopui";
    public const string UI_EndNovicePackage = "force/ui/chargeui/endnovicepackage";
    public const string UI_OnlineAward = "force/ui/chargeui/onlineawardui";
    public const string UI_CarSkill = "force/ui/chargeui/carskillui";
    public const string UI_UpGradeReward = "force/ui/growupui/upgradereward";
    /// <summary>
    /// This constant starts with Ui_ rather than UI_, and its path differs from UI_UpGradeReward
    /// because it lies under uinew/chargegift.
    /// </summary>
    public const string Ui_UpGradeRewardNew = "force/uinew/chargegift/upgradereward";
    public const string UI_SuitgiftBag = "force/ui/suitgiftbagui/suitgiftbagui";
    public const string UI_CarbonMissionPanel = "force/ui/gamelevelui/missiondetailsui";
    public const string UI_Carbon = "force/ui/gamelevelui/gamelevelsui";
    public const string UI_CarbonLabel = "force/uinew/dungeon/gamelabelui";
    public const string UI_SettleFight = "force/ui/settlementui/newsettlementui";
    public const string UI_SettleLabel = "force/ui/settlementui/settlementlabui";
    public const string UI_EnemyInfo = "force/ui/newenemyinfo/enemyinfo";
    public const string UI_BuyUI = "force/ui/msgboxui/buyui";
    /// <summary>
    /// UI_MsgBoxUI and UI_BuyHint share uinew/msgboxui, while UI_BuyUI is in ui/msgboxui.
    /// </summary>
    public const string UI_MsgBoxUI = "force/uinew/msgboxui/msgboxui";
    public const string UI_Lottery = "force/ui/lotteryui/lotteryui";
    public const string UI_LotteryPreView = "force/ui/lotteryui/lotterycardsui";
    public const string UI_EquipmentDetail = "force/ui/detailui/equipmentdetailui";
    public const string UI_HeroDetail = "force/uinew/herodetail/herodetail";
    public const string UI_PartnerDetail = "force/ui/detailui/parnterdetailui";
    public const string UI_PropDetail = "force/uinew/detailui/itemdetailui";
    /// <summary>
    /// These three point at item icons rather than screens; the last one names its file by a
    /// number.
    /// </summary>
    public const string UI_CoinPicPath = "force/icons/item/coin";
    public const string UI_GoldPicPath = "force/icons/item/gold";
    public const string UI_BabyExpPicPath = "force/icons/item/4006";
    /// <summary>
    /// All five tips constants hold the same string, so a lookup keyed by path sees them as one
    /// entry.
    /// </summary>
    public const string UI_TipsHero = "force/ui/tipsui/herotipsui";
    public const string UI_TipsEquip = "force/ui/tipsui/herotipsui";
    public const string UI_TipsProp = "force/ui/tipsui/herotipsui";
    public const string UI_TipsGem = "force/ui/tipsui/herotipsui";
    public const string UI_TipsPiece = "force/ui/tipsui/herotipsui";
    public const string UI_FightEquip = "force/ui/fightherosui/fightequipment";
    public const string UI_TryUse = "force/ui/tryuse/tryuseui";
    public const string UI_Notice = "force/uinew/noticeui/noticeui";
    public const string UI_Exchange = "force/ui/exchangeui/exchangeui";
    public const string UI_Dungeon = "force/uinew/dungeon/dungeonui2";
    public const string UI_CommonChargeGift = "force/uinew/chargegift/commonchargegift";
    public const string UI_VipChargeGift = "force/uinew/chargegift/vipchargegift";
    public const string UI_Starreward = "force/uinew/dungeon/starrewardui";
    public const string UI_ManyDragonsGift = "force/uinew/chargegift/manydragonsgift";
    public const string UI_MaxUpgrade = "force/uinew/growupui/upgrade";
    public const string UI_UpStar = "force/uinew/growupui/upstar";
    public const string UI_DragonCharge = "force/uinew/chargegift/gift1ui";
    public const string UI_SeldedexCharge = "force/uinew/chargegift/gift2ui";
    public const string UI_DragonNewGift = "force/uinew/chargegift/dragonnewgift";
    public const string UI_BabyHangup = "force/uinew/babyhangup/babyhangup";
    public const string UI_GainHint = "force/uinew/gainhint/gainhintui";
    public const string UI_BuyHint = "force/uinew/msgboxui/buyhintboxui";
}

/// <summary>
/// Attack_Rate is ten times Hp_Rate. Multiplying an int by either one gives a float, so 50 attack
/// times Attack_Rate is 500f.
/// </summary>
public static class PowerRateDefine
{
    public const float Attack_Rate = 10f;
    public const float Hp_Rate = 1f;
}
