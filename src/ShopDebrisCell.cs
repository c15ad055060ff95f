/*
 * Shows one shop entry that assigns a decoration to a hero in exchange for lab points.
 * CreateDebrisItem stores the index and DecoData before CreatDragItem, because Init reads data to
 * fill the icon, name and description and then calls CheckState. CheckState looks up the hero by
 * data.heroindex and picks one of three states: locked, already decorated, or purchasable. Only in
 * the purchasable state does it compare the player's lab points with data.cost to set mIsTrue,
 * which ShopBtn checks before spending anything.
 */
using UnityEngine;

public class ShopDebrisCell : UIDragItem
{
    private int mIndex;

    public DecoData data;

    private AsynTexture mIcon;
    private UISprite mKuang;
    private UILabel mNameLabel;
    private UILabel mNumLabel;
    private UILabel mNumLabel2;
    private GameObject mShopBtn;

    private bool mIsTrue;
    private int decoNum;

    private NpcObject mHeroData;

    public ShopDebrisCell()
    {

    }

    public static ShopDebrisCell CreateDebrisItem(int _index, DecoData _data, DragItemData _parameter)
    {
        ShopDebrisCell cell = new ShopDebrisCell();
        cell.mIndex = _index;
        cell.data = _data;
        cell.CreatDragItem(_parameter);
        return cell;
    }

    public override void Init()
    {
        base.Init();
        mIcon = eg.FindChild("pic").GetComponent<AsynTexture>();
        mKuang = eg.FindChild("kuang").GetComponent<UISprite>();
        mNameLabel = eg.FindChild("Label1").GetComponent<UILabel>();
        mNumLabel = eg.FindChild("Label2").GetComponent<UILabel>();
        mNumLabel2 = eg.FindChild("Label3").GetComponent<UILabel>();
        mShopBtn = eg.FindChild("btn").gameObject;
        SetData();
        RisEventListener();
    }

    private void SetData()
    {
        mIcon.SetData(data.icon, Vector3.one);
        mNameLabel.text = data.name;
        mNumLabel2.text = data.desc;
        CheckState();
    }

    /// <summary>
    /// A locked hero takes priority over an assigned decoid, and points are compared only when
    /// neither holds. The first two states hide the button without touching mIsTrue, so that flag
    /// keeps whatever value it last had.
    /// </summary>
    public void CheckState()
    {
        mHeroData = ConfigManager.Instance.HeroConfigClass.GetHeroDataByIndex(data.heroindex);
        string mNumText = string.Empty;
        if (mHeroData.isLock)
        {
            mNumText = TextItemManager.getInstance().GetText("debrislock");
            mShopBtn.SetActive(false);
            mNumLabel.color = Color.red;
        }
        else if (mHeroData.decoid != 0)
        {
            mNumText = TextItemManager.getInstance().GetText("debrisunlock");
            mShopBtn.SetActive(false);
            mNumLabel.color = Color.green;
        }
        else
        {
            decoNum = ServiceManager.ServiceScene.GetMainRole().GetLabPoint();
            // The debriscount text is filled with the current points and the cost. For example, 40
            // points and a cost of 50 fill it with 40 and 50, and CheckCost then turns the button
            // black and clears mIsTrue.
            mNumText = string.Format(TextItemManager.getInstance().GetText("debriscount"), decoNum, data.cost);
            CheckCost();
        }
        mNumLabel.text = mNumText;
    }

    private void CheckCost()
    {
        // Equality counts as affordable: 50 points against a cost of 50 enables the purchase.
        if (decoNum >= data.cost)
        {
            ChargeBtnOn();
        }
        else
        {
            ChargeBtnOff();
        }
    }

    private void ChargeBtnOff()
    {
        // The dimmed button is still clickable; ShopBtn reads mIsTrue to refuse the purchase and
        // show the shop_deco_lack hint instead.
        mIsTrue = false;
        mShopBtn.GetComponent<UISprite>().color = Color.black;
    }

    private void ChargeBtnOn()
    {
        mIsTrue = true;
        mShopBtn.GetComponent<UISprite>().color = Color.white;
    }



    private void RisEventListener()
    {
        UIEventListener.Get(mShopBtn).onClick = ShopBtn;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mShopBtn).onClick = null;
    }

    private void ShopBtn(GameObject go)
    {
        if (mIsTrue)
        {
            // Subtracts the cost, records data.id as the hero's decoration, and then dispatches
            // Event_ChangeDebris carrying the hero index. This cell does not re-run CheckState
            // itself.
            ServiceManager.ServiceScene.GetMainRole().AddLabPoint(-data.cost);
            ServiceManager.ServiceScene.GetMainRole().SetUnLoackHeroDecoid(mHeroData, data.id);
            IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeDebris, data.heroindex);
            string m = TextItemManager.getInstance().GetText("shop_deco_get");
            m = string.Format(m, data.name);
            MsgHintController.getInstance().Hint(m);
        }
        else
        {
            string m = TextItemManager.getInstance().GetText("shop_deco_lack");
            MsgHintController.getInstance().Hint(m);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // After base teardown, this removes the button's click handler and drops the DecoData
        // reference.
        RemoveListener();
        data = null;
    }
}
