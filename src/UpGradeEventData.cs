/*
 * Defines the events attached to upgrade rows. Each one decides in CheckLevelGift whether to open
 * the upgrade reward panel through the UpGradeRewardController singleton. The null variant does
 * nothing. The free hero and equipment variants open the panel only for a level above the main
 * role's recorded award level, then record that level. The pay variant opens it according to
 * per-type charge switches in GameConfig. The base class holds the level, tag kind and gift id set
 * at construction and exposes them through read-only properties.
 */
using UnityEngine;

public class NullUpGradeEventData : UpGradeEventData {

    private static  NullUpGradeEventData nullUpGrade = null;
    public NullUpGradeEventData(int _level, int _type, int _giftid) : base(_level,_type,_giftid)
    {

    }

    public static UpGradeEventData GetNullUpGrade()
    {
        // Created once and then reused, so every row without a tag shares this instance.
        if(nullUpGrade == null)
        {
            nullUpGrade = new NullUpGradeEventData(0, 0, 0);
            nullUpGrade.level = 0;
            nullUpGrade.giftid = 0;
            nullUpGrade.level = 0;
        }
        return nullUpGrade;
    }

    public override void CheckLevelGift(int _eventType)
    {
        
    }
}

public class FreeHeroUpGradeEvent : UpGradeEventData
{
    public FreeHeroUpGradeEvent(int _level, int _type, int _giftid) : base(_level, _type, _giftid)
    {

    }

    public static FreeHeroUpGradeEvent CreatFreeHeroUpGradeEvent(int _level, int _type, int _giftid)
    {
        return new FreeHeroUpGradeEvent(_level, _type, _giftid);
    }

    public override void CheckLevelGift(int _eventType)
    {
        Debug.LogError("FreeHeroUpGradeEvent:" + _eventType);
        // E.g. with a recorded hero award level of 10, an event for level 12 opens the panel and
        // records 12. After that, an event for level 11 or 12 no longer opens it.
        if(CheckGetDiaGift())
        {
            // The controller receives this event before InitUI runs.
            UpGradeRewardController.getInstance().SetOpentype(this);
            UpGradeRewardController.getInstance().InitUI();
            ServiceManager.ServiceScene.GetMainRole().UpdateHeroAwardLevel(this.level);
        }
        
    }

    private bool CheckGetDiaGift()
    {
        return this.level > ServiceManager.ServiceScene.GetMainRole().GetHeroAwardLevel();
    }
}

public class FreeEquitUpGradeEvent : UpGradeEventData
{
    public FreeEquitUpGradeEvent(int _level, int _type, int _giftid) : base(_level, _type, _giftid)
    {

    }

    public static FreeEquitUpGradeEvent CreatFreeEquitUpGradeEvent(int _level, int _type, int _giftid)
    {
        return new FreeEquitUpGradeEvent(_level, _type, _giftid);
    }

    public override void CheckLevelGift(int _eventType)
    {
        Debug.LogError("FreeEquitUpGradeEvent:" + _eventType);
        if (CheckGetDiaGift())
        {
            UpGradeRewardController.getInstance().SetOpentype(this);
            UpGradeRewardController.getInstance().InitUI();
            ServiceManager.ServiceScene.GetMainRole().UpdateEquipAwardLevel(this.level);
        }

    }

    private bool CheckGetDiaGift()
    {
        Debug.Log("reard level :" + ServiceManager.ServiceScene.GetMainRole().GetEquipAwardLevel());
        return this.level > ServiceManager.ServiceScene.GetMainRole().GetEquipAwardLevel();
    }
}

public class PayUpGradEvent : UpGradeEventData
{
    public PayUpGradEvent(int _level, int _type, int _giftid) : base(_level, _type, _giftid)
    {

    }

    public static PayUpGradEvent CreatPayUpGradEvent(int _level, int _type, int _giftid)
    {
        return new PayUpGradEvent(_level, _type, _giftid);
    }

    public override void CheckLevelGift(int _eventType)
    {
        // _eventType is the caller's category, not this.type. The panel opens only when the
        // matching switch is 1 and greenVersion is not 1, and any other category never opens it.
        // No award level is recorded, so the panel can open again on later upgrades.
        bool openUpGradePanel = false;
        int greenVersion = GameConfig.GetGreenVersion();
        if (_eventType == (int)UpGradType.Type_Hero)
        {
            if (GameConfig.GetHeroUpdateCharge() == 1 && greenVersion != 1)
            {
                openUpGradePanel = true;
            }
        }
        else if (_eventType == (int)UpGradType.Type_Equip)
        {
            if (GameConfig.GetEquipUpdateCharge() == 1 && greenVersion != 1)
            {
                openUpGradePanel = true;
            }
        }
        else if (_eventType == (int)UpGradType.Type_Baby)
        {
            if (GameConfig.GetBabyUpdateCharge() == 1 && greenVersion != 1)
            {
                openUpGradePanel = true;
            }
        }
        
        if(openUpGradePanel)
        {
            UpGradeRewardController.getInstance().SetOpentype(this);
            UpGradeRewardController.getInstance().InitUI();
        }
    }
}

public class UpGradeEventData {

    /// <summary>
    /// type holds the tag kind and giftid the gift number, as GameConfigVO.Config passes them.
    /// </summary>
    protected int type;
    protected int giftid;
    protected int level;
    
    public UpGradeEventData(int _level,int _type,int _giftid)
    {
        type = _type;
        giftid = _giftid;
        level = _level;
    }

    public int GetGiftType {
        get { return type; }
    }

    public int GetGiftId {
        get { return giftid; }
    }

    public int GetLevel {
        get { return level; }
    }

    /// <summary>
    /// The base class does nothing here, and each subclass overrides it.
    /// </summary>
    public virtual void CheckLevelGift(int _eventType)
    {

    }
    
    
    
}
