/*
 * Defines the abstract card base, which keeps a root Transform, a show flag and two completion
 * callbacks. It also holds shared helpers that charge an upgrade cost from the main role's gold
 * and diamonds, open the matching shop when funds fall short, and run the level gift check for
 * each level passed. NullCardData is a lazily created shared instance whose overrides do nothing;
 * it is built with a null root.
 */
using UnityEngine;

public abstract class ICard
{
    public ICard(Transform mTran)
    {
        this.mRoot = mTran;
    }
    public abstract void SetNewCardData(object data);
    public abstract void FrushCardData();
    protected Transform mRoot;
    protected bool mIsShow = true;
    public Transform CardTrans { get { return mRoot; } }
    protected virtual void Init()
    {
        
    }
    public virtual void OnDestroy()
    {
        
    }

    protected VoidDelegate mLevelUpCallBack;
    protected VoidDelegate mStarUpCallBack;

    /// <summary>
    /// Last level whose gifts were handled. CheckLevelGift walks from preLevel+1 up to the new
    /// level and then stores it, so a level's gift check is not repeated by later calls.
    /// </summary>
    protected int preLevel;

    public virtual void SetLevelUpCallBack(VoidDelegate callback)
    {
        mLevelUpCallBack = callback;
    }
    public virtual void SetStarUpCallBack(VoidDelegate callback)
    {
        mStarUpCallBack = callback;
    }
    /// <summary>
    /// Invokes the registered callback only if one is set; subclasses override this to chain timed
    /// steps after it.
    /// </summary>
    protected virtual void LevelUpOverCallBack()
    {
        if (mLevelUpCallBack != null)
        {
            mLevelUpCallBack();
        }
    }

    protected virtual void StarUpOverCallBack()
    {
        if (mStarUpCallBack != null)
        {
            mStarUpCallBack();
        }
    }
    /// <summary>
    /// 升级付款，付款成功返回true；
    /// </summary>
    /// <returns></returns>
    protected bool PayUpgradeCost(int type, int level)
    {
        // The cost row comes from config for this type and level. data.num is taken from gold and
        // data.type from diamonds, and both must be covered or nothing is charged. Example: num
        // 100 and type 5 against 80 gold and 10 diamonds charges nothing and opens the gold shop.
        var data = ConfigManager.Instance.GameConfigClass.GetUpdateCost(type, level);
        var gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        var diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();

        if (data.num <= gold && data.type <= diamond)
        {
            ServiceManager.ServiceScene.GetMainRole().AddGold(-data.num);
            ServiceManager.ServiceScene.GetMainRole().AddDiamond(-data.type);
            return true;
        }
        // A diamond shortage is checked first, so when both currencies are short only the diamond
        // shop opens.
        if (data.type > diamond)
        {
            GoDeamonShop();
        }
        else
        {
            GoMoneyShop();
        }
        return false;
    }

    protected void GoMoneyShop()
    {
        // In mode 1 both shortages share one screen, picked by SetType: 2 here for gold, 1 in
        // GoDeamonShop for diamonds.
        if(GameConfig.GetCoinOrDiamond() == 1)
        {
            NotDiamondshopController.getInstance().SetType(2);
            NotDiamondshopController.getInstance().InitUI();
        }else{
            GoldShopController.getInstance().InitUi();
        }
    }
    protected void GoDeamonShop()
    {
        if(GameConfig.GetCoinOrDiamond() == 1)
        {
            NotDiamondshopController.getInstance().SetType(1);
            NotDiamondshopController.getInstance().InitUI();
        }else{
            DiamondShopController.getInstance().InitUi();
        }
    }
    
    protected void CheckLevelGift(int type,int newlevel)
    {
        // Example: preLevel 3 and newlevel 5 checks levels 4 and 5. If newlevel is not above
        // preLevel the loop runs zero times, but preLevel is still overwritten.
        for(int i=preLevel+1;i<=newlevel;i++)
        {
            var data = ConfigManager.Instance.GameConfigClass.GetUpdateCost(type, i);
            if(data == null)
            {
                Debug.LogError("Error! UpGrade Cost is Null , Level :"+i);
            }
            else
            {
                Debug.LogError(type);
                data.upgradeEvent.CheckLevelGift(type);
            }
        }
        preLevel = newlevel;
    }
}

public class NullCardData : ICard
{
    public NullCardData(Transform mTran)
        : base(mTran)
    {

    }

    private static ICard nullCard;
    /// <summary>
    /// Created on the first request and reused afterwards; its root is null, so CardTrans returns
    /// null.
    /// </summary>
    public static ICard GetNullUpGrade()
    {
        if(nullCard == null)
        {
            nullCard = new NullCardData(null);
        }
        return nullCard;
    }

    protected override void Init()
    {
        base.Init();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void SetNewCardData(object data)
    {
    }

    public override void FrushCardData()
    {
    }
}
