// 常量: the small constant sets that the screens compare with table fields and saved rows.

/// <summary>
/// Reward "type" of the "type,id,num" strings (charge_conf items, gifts): 1 diamonds, 2 coins,
/// 3 item, 4 hero/pet, 5 skill (blueprint, granted by no screen), 6 pet exp. The ITEM_ names are an
/// older spelling of the same codes.
/// </summary>
public enum ItemType
{
	Diamond = 1, Coin = 2, Item = 3, Hero = 4, Skill = 5, BabyExp = 6,
	ITEM_GOLD = 1, ITEM_COIN = 2, ITEM_ITEM = 3, ITEM_HERO = 4, ITEM_BABYEXP = 6,
}

/// <summary>
/// Achievement groups of task_conf (config/type value 0 to 6) and the mission tasks.
/// </summary>
public enum TaskType
{
	BABYNUM = 0, HERONUM = 1, EQUIPLEVEL = 2, HEROLEVEL = 3, BABYLEVEL = 4, USEBISHAS = 5, USERBUFFS = 6,
	MISSIONNORMAL = 7, MISSIONELITE = 8,
}

/// <summary>
/// Everyday task ids of task_conf: 3 weapon level-up, 4 hero level-up, 5 pet level-up.
/// </summary>
public static class UserEverydayType
{
	public const int EQUITADD = 3;
	public const int ROLEADD = 4;
	public const int BABYADD = 5;
}

/// <summary>
/// item_conf "type" of a piece.
/// </summary>
public enum PropItemType
{
	Piece = 4,
}

/// <summary>
/// Item ids with a use of their own: 4005 revives in a fight.
/// </summary>
public enum PROP_TYPE
{
	Resurrection = 4005,
}

/// <summary>
/// Detail kinds given to PropDetailController.SetType, as PropDetailController.DataType.
/// </summary>
public class PropController
{
	public enum TYPE
	{
		UIPROPDETAIL = 1, UIPROPDETAIL_ID = 2, UIPROPDETAILOFGOLD_ID = 3, UIPROPDETAIL_HERO = 5, UIPROPDETAIL_BABYEXP = 6,
	}
}

/// <summary>
/// Kind of an upgrade gift (UpGradeEventData.GetGiftType): 1 free level-up gift, 2 paid gift.
/// </summary>
public static class GiftType
{
	public const int GiftType_LevelUp = 1;
}

/// <summary>
/// HeroDetailController.SetType for a hero shown from a gift's list (2, 3, 4 are used as literals).
/// </summary>
public enum HeroInfoType
{
	HERO_HANDBOOK = 5,
}

/// <summary>
/// Reward type of a charge_conf item that unlocks a hero or pet.
/// </summary>
public enum UseType
{
	USE_TYPE_HERO = 4,
}

/// <summary>
/// Event_UIReFresh code after VIP is bought: 101 refreshes the lab count and the unlocked pet.
/// </summary>
public enum RefreshUIType
{
	VIPCHARGEGIFT_BTN_REFRESH = 101,
}

/// <summary>
/// Event_UIReFresh code after VIP is bought, as RefreshUIType.
/// </summary>
public enum UIReFreshtype
{
	TYPE_VIP_UI_REFRESH = 101,
}

/// <summary>
/// Anchors of screens (4 is the centre, as IController.GetAnchor).
/// </summary>
public class UIType
{
	public enum TitleEx
	{
		SUITGIFTBAG = 4,
	}
}

/// <summary>
/// EquitmentDetailController.SetType for an item given by id (DetailType.Type_4).
/// </summary>
public enum UIInfo
{
	ForeShowEquipCase = 4,
}

/// <summary>
/// NotDiamondshopController type: 1 diamond gift, 2 coin gift.
/// </summary>
public enum BuyGiftType
{
	BuyGiftType_Diamond = 1,
	BuyGiftType_Gold = 2,
}

/// <summary>
/// IHelp.GetSound(): 1 when sound is on.
/// </summary>
public enum SoundType
{
	SOUNDON = 1,
}

public enum SoundState
{
	SOUND_ON = 1,
}

/// <summary>
/// ShopController.Setflay tab: 3 is the fragment tab paid with lab points.
/// </summary>
public enum ShopJumpType
{
	fromFightEnd = 3,
}

/// <summary>
/// FightManager.SetUIBack after a lab fight: 0 stays in the main city, 5 goes back to the expedition.
/// </summary>
public static class FightBackType
{
	public const int none = 0;
	public const int success = 5;
}

/// <summary>
/// Mission type of mission rows and saved missions: 0 normal, 1 elite.
/// </summary>
public static class EMLevelMissionType
{
	public const int EM_LEVEL_MISSION_TYPE_NORMAL = 0;
	public const int EM_LEVEL_MISSION_TYPE_SUPER = 1;
}

/// <summary>
/// Pop-up effect given to UIManager.OpenUI, after IController.PopEffect (1 zoom, 2 lesser).
/// </summary>
public enum EPopEffect
{
	Slide = 3,
}

/// <summary>
/// Anchor given to UIManager.OpenUI, numbered as UIWidget.Pivot (4 centre, 6 bottom left).
/// </summary>
public enum EPosOption
{
	UT_Leftdown = 6,
}

/// <summary>
/// Star reward types of smission_conf given as "type-num": 1 diamonds, 2 coins.
/// </summary>
public enum RewardType
{
	gold = 1,
	nugget = 2,
}

/// <summary>
/// GameConfig.GetPayChannel() (Config.xml PayChannel id, 0 to 3).
/// </summary>
public static class PayChannelType
{
	public const int UC = 3;
}

/// <summary>
/// Anchor given to UIManager.OpenUI, numbered as UIWidget.Pivot (4 centre).
/// </summary>
public enum eAnchors
{
	Center = 4,
}
