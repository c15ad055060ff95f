/*
 * Plain data records for item table rows: a shared base with prop and equipment subclasses that
 * add their own fields, a stat triple used in equipment's base and increment lists, and a debris
 * shop entry that pairs an item id with a cost.
 */
using System.Collections.Generic;

public class ItemsData
{
    public int id;
    public string icon;
    public string cardmode;
    public int type;
    public int subtype;
    public string desc;
    public int quality;
    public string name;
    public int maxnum;
    public int sale;
    public string kuang;
    // Item table "type": 2 equipment (shown with stars), 4 piece
    public enum ClassType { TASK = 2, SOUL = 4 }
}

public class PropData : ItemsData
{
    public int value;
    public int cansale;
    public int limittime;
}

public class EquitmentData : ItemsData
{
    public int value;
    public int exp;
    public int levelmax;
    public int evolutionId;
    public int maxeffecttype;
    public int maxeffectnum;
    /// <summary>
    /// Each entry holds one stat as a type, a number type and a value.
    /// </summary>
    public List<EquitmentProp> baseprops;
    public List<EquitmentProp> inc_props;
}

public class EquitmentProp
{
    public int PropType;
    public int PropNumType;
    public int PropValue;
}

public class DebrisShop
{
    public int id;
    public int itemid;
    public int cost;
}
