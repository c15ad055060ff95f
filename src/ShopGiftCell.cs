/*
 * Shows one charge-gift entry in the shop: its icon, the ChargeData name and sale price, a poster
 * text, and a remaining-purchase counter. CreateGiftItem must set mData before Init, because
 * SetData uses mData.id to look up ChargeData. Clicking either the icon or the buy button runs
 * OnClickIcon. That method dispatches Event_ChangeGift2 with the cell index and then opens a
 * controller chosen by the gift id. Ids without a branch only dispatch the event.
 */
using UnityEngine;

public class ShopGiftCell : UIDragItem
{
    private int mIndex;
    private ChargeGiftShopData mData;
    public ChargeData ChargeData;

    private AsynTexture mIcon;
    private UILabel mNameLabel;
    private UILabel mPosterLabel;
    private GameObject mShopBtn;
    private UILabel mShopBtnLabel;
    private Transform mXiangou;
    private UILabel mXiangouLabel;


    public ShopGiftCell()
    {

    }

    public static ShopGiftCell CreateGiftItem(int _index, ChargeGiftShopData _data, DragItemData _parameter)
    {
        ShopGiftCell cell = new ShopGiftCell();
        cell.mIndex = _index;
        cell.mData = _data;
        cell.CreatDragItem(_parameter);
        return cell;
    }

    public override void Init()
    {
        base.Init();
        mIcon = eg.FindChild("pic").GetComponent<AsynTexture>();
        mNameLabel = eg.FindChild("Label1").GetComponent<UILabel>();
        mPosterLabel = eg.FindChild("Label2").GetComponent<UILabel>();
        mShopBtn = eg.FindChild("btn").gameObject;
        mShopBtnLabel = eg.FindChild("btn/Label").GetComponent<UILabel>();
        mXiangou = eg.FindChild("xiangou");
        mXiangouLabel = mXiangou.FindChild("xiangoulabel").GetComponent<UILabel>();

        SetData();
        RisEventListener();
    }

    private void SetData()
    {
        ChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(mData.id);
        mIcon.SetData(mData.icon, Vector3.one);
        mNameLabel.text = ChargeData.name;
        mPosterLabel.text = mData.poster;
        mShopBtnLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), ChargeData.sale);
        // For gift 1014, the remaining count is 3 minus the car skill count, so a count of 1
        // leaves 2. Other gifts ask GiftShopOverCount with the id as a string and the
        // astrictctshop limit, and the result is cast to int.
        if (mData.id == 1014)
        {
            ShowShopCount(3 - ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
        }
        else
        {
            ShowShopCount((int)ServiceManager.ServiceScene.GetMainRole().GiftShopOverCount(mData.id.ToString(), ChargeData.astrictctshop));
        }

    }

    /// <summary>
    /// A count above zero shows the xiangou counter and a white, clickable button. Zero or less
    /// hides the counter, turns the button black and disables its BoxCollider, so no click reaches
    /// ShopBtn.
    /// </summary>
    public void ShowShopCount(int _num)
    {
        if (_num > 0)
        {
            mXiangou.gameObject.SetActive(true);
            mXiangouLabel.text = _num.ToString();
            mShopBtn.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            mShopBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            mXiangou.gameObject.SetActive(false);
            mShopBtn.GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
            mShopBtn.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mShopBtn).onClick = ShopBtn;
        // ShowShopCount only toggles the button's collider, so the icon stays clickable whatever
        // the remaining count is.
        UIEventListener.Get(mIcon.gameObject).onClick = OnClickIcon;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mShopBtn).onClick = null;
    }

    private void ShopBtn(GameObject go)
    {
        // Buying and tapping the icon share the same flow.
        OnClickIcon(null);
    }

    private void OnClickIcon(GameObject go)
    {
        IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeGift2, mIndex);
        // Each recognised id sets the controller's Id where it has one, calls InitUi or InitUI,
        // and sends a numbered CSharpRoot event. The branch for 1051, 1052 and 1053 sends no
        // event.
        if (mData.id == 1015)
        {
            CommonChargeGiftController.GetInstance().Id = 1015;
            CommonChargeGiftController.GetInstance().InitUi();
            CSharpRoot.Instance.SendEvent("event_047");
        }
        else if (mData.id == 1029)
        {
            ManyDragonsGiftController.GetInstance().Id = 1029;
            ManyDragonsGiftController.GetInstance().InitUi();
            CSharpRoot.Instance.SendEvent("event_048");
        }
        else if (mData.id == 1030)
        {
            ManyDragonsGiftController.GetInstance().Id = 1030;
            ManyDragonsGiftController.GetInstance().InitUi();
            CSharpRoot.Instance.SendEvent("event_049");
        }
        else if (mData.id == 1014)
        {
            // Gift 1014 is capped at three. At 3 or more, the carskill_max hint is shown and
            // nothing opens, which matches the 3-minus count used in SetData.
            int m = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
            if (m >= 3)
            {
                string fen = TextItemManager.getInstance().GetText("carskill_max");
                MsgHintController.getInstance().Hint(fen);
                return;
            }
            CarSkillController.getInstance().SetPath("force/uinew/shopping/shopping");
            CarSkillController.getInstance().InitUI();
            CSharpRoot.Instance.SendEvent("event_050");
        }
        else if (mData.id == 1031)
        {
            DragonChargeController.getInstance().InitUI();
            CSharpRoot.Instance.SendEvent("event_053");
        }
		else if (mData.id == 1051 || mData.id == 1052 || mData.id == 1053)
		{
			DragonNewGiftController.GetInstance().Id = mData.id;
			DragonNewGiftController.GetInstance().InitUI();
		}
    }


    public override void OnDestroy()
    {
        // Teardown clears the button handler and both data references.
        base.OnDestroy();
        RemoveListener();
        mData = null;
        ChargeData = null;
    }
}
