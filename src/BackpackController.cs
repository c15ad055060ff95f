/*
 * Singleton controller that opens the backpack popup and turns equipment pieces into the hero or
 * item they compose. SetPicecCompose removes the pieces, notifies listeners through two events,
 * then creates the result and opens the matching detail screen. BackUIFrushType lists the integer
 * codes sent with the Event_UIReFresh event.
 */
using UnityEngine;


public class BackpackController : IController
{
    private BackpackController()
    { 
    }

    private static BackpackController _self = null;


    public static BackpackController getInstance()
    {
        if (_self == null)
        {
            _self = new BackpackController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override int GetPopEffect()
    {
        return 0;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/ui/backpackui/backpackui";
    }
    /// <summary>
    /// GetUIInited turns a second call into a no-op while the view is open.
    /// </summary>
    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        UIBackpack tempui = new UIBackpack();
        base.InitUI(tempui);
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    //-------------装备碎片合成相关-----------------------
    public const string EventPieceCompose = "EventPieceCompose";

    /// <summary>
    /// The recipe is looked up by the piece's itemid and must exist, because its fields are read
    /// without a check. recipe.piecenum of recipe.pieceid is taken from the main role before
    /// anything is created, and both refresh events fire before the new hero or item is added.
    /// </summary>
    public void SetPicecCompose(ItemObject piece)
    {
        PieceData recipe = ConfigManager.Instance.RecipeidConfigClass.GetData(piece.itemid);
        ServiceManager.ServiceScene.GetMainRole().DelItem(recipe.pieceid, recipe.piecenum);
        getInstance().DispatchEvent(EventPieceCompose,null);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", BackUIFrushType.Type_Piece);
        // Type 1 composes a hero: an NPC is added and the hero detail view opens in mode 2. Any
        // other type adds one item with the compose id and opens the equipment detail view in mode
        // 2.
        if (recipe.type == 1)
        {
            NpcObject composeNpc = ServiceManager.AddNPC(recipe.composeid);
            HeroDetailController.getInstance().SetType(2);
            HeroDetailController.getInstance().SetData(composeNpc);
            HeroDetailController.getInstance().InitUI();
        }
        else
        {
            ItemObject composeEquip = ServiceManager.AddItem(recipe.composeid, 1);
            EquitmentDetailController.getInstance().SetType(2);
            EquitmentDetailController.getInstance().SetData(composeEquip);
            EquitmentDetailController.getInstance().InitUi();
        }


    }

}
/// <summary>
/// Type_All (100) is separate from the item kinds 1 to 5 and the gain notices 10 to 14.
/// </summary>
public class BackUIFrushType
{
    /// <summary>
    /// 所有类型
    /// </summary>
    public const int Type_All = 100;

    /// <summary>
    /// 英雄类型
    /// </summary>
    public const int Type_Hero = 1;

    /// <summary>
    /// 装备类型
    /// </summary>
    public const int Type_Equip = 2;

    /// <summary>
    /// 宝石类型
    /// </summary>
    public const int Type_Gem = 3;

    /// <summary>
    /// 道具类型
    /// </summary>
    public const int Type_Porp = 4;

    /// <summary>
    /// 碎片类型
    /// </summary>
    public const int Type_Piece = 5;

    /// <summary>
    /// 获取金钱
    /// </summary>
    public const int Type_GetCoin = 10;

    /// <summary>
    /// 获取钻石
    /// </summary>
    public const int Type_GetGold = 11;

    /// <summary>
    /// 获取VIP点数
    /// </summary>
    public const int Type_GetVip = 12;

    /// <summary>
    /// 获取到英雄
    /// </summary>
    public const int Type_GetHero = 13;

    /// <summary>
    /// 获取到装备
    /// </summary>
    public const int Type_GetEquip = 14;
}
