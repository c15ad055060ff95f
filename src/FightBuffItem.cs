/*
 * Drives one buff slot in the dungeon UI. CreatItem binds a FightBuffData to a prefab root, and
 * Init then finds the child widgets, fills in the cost, icon and effect text, and hooks a click on
 * the icon. The owned count comes from the main role's items and the equipped state from
 * DungeonController. isEquip only caches CheckBuffByType, so every refresh reads it again. A click
 * either buys one unit with diamonds when none is owned or toggles equipping, then redraws the
 * slot.
 */
using UnityEngine;

public class FightBuffItem
{
    public GameObject root;
    public Transform transform;
    private AsynTexture pic;
    private GameObject tag;
    private UILabel label;
    private UILabel numlabel;
    private UISprite numbg;
    private GameObject cost;
    private UILabel costnum;
    private bool isEquip = false;
    public int State = 0;
    private FightBuffData data;
    private int mType;

    public FightBuffItem()
    {
    }
    /// <summary>
    /// data and root are set before Init runs, because Init reads data and searches for children
    /// under transform.
    /// </summary>
    public static FightBuffItem CreatItem(FightBuffData data,GameObject root)
    {
        FightBuffItem item = new FightBuffItem();
        item.data = data;
        item.root = root;
        item.transform = root.transform;
        item.Init();
        return item;
    }
    /// <summary>
    /// Inits this instance.
    /// </summary>
    private void Init()
    {
        pic = transform.FindChild("pic").GetComponent<AsynTexture>();
        tag = transform.FindChild("tag").gameObject;
        label = transform.FindChild("label").GetComponent<UILabel>();
        numlabel = transform.FindChild("num/label").GetComponent<UILabel>();

        cost = transform.FindChild("cost").gameObject;
        costnum = transform.FindChild("cost/num").GetComponent<UILabel>();
        // The price label is filled only here; later refreshes change only whether the cost widget
        // is visible.
        costnum.text = data.costnum.ToString();

        pic.SetData(data.iconpath, Vector3.one);
        CheckItemNum();
        // An effect type other than 1, 2 or 3 keeps this empty format, so the label text becomes
        // empty and the label keeps its existing gradient.
        string text = string.Empty;
        if (data.effecttype == 1)
        {
            text = TextItemManager.getInstance().GetText("dungeonui_buffattack");
            label.gradientTop = new Color32(255, 232, 254,255);
            label.gradientBottom = new Color32(215, 139, 255,255);
        }
        else if (data.effecttype == 2)
        {
            text = TextItemManager.getInstance().GetText("dungeonui_buffhp");
            label.gradientTop = new Color32(255, 171, 171,255);
            label.gradientBottom = new Color32(255,53,69,255);
        }
        else if (data.effecttype == 3)
        {
            text = TextItemManager.getInstance().GetText("dungeonui_buffpower");
            label.gradientTop = new Color32(255, 249, 196, 255);
            label.gradientBottom = new Color32(255, 144, 43, 255);
        }
        // effectnum fills the first placeholder of the localized text chosen above.
        label.text = string.Format(text, data.effectnum);
        RisEventListener();
        
    }
    /// <summary>
    /// 检测物品数量
    /// </summary>
    public void CheckItemNum()
    {
        int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(data.itemid);
        // While user guide condition 10 holds, slot index 2 counts as owning one unit and its
        // equip flag in DungeonController is cleared, so the guided step starts from an owned
        // buff.
        if (UserGuideController.getInstance().CheckGuideConditionContent(10)&& data.index==2)
        {
            num = 1;
            isEquip = false;
            DungeonController.getInstance().SetBuffEquip(data.index, 0);
        }
        numlabel.text = num.ToString();
        // With none owned, the slot shows the price, turns the count red and hides the tag without
        // touching DungeonController; otherwise the tag follows the controller.
        if (num <= 0)
        {
            cost.gameObject.SetActive(true);
            isEquip = false;
            tag.SetActive(false);
            numlabel.color = Color.red;
        }
        else
        {
            numlabel.color = Color.white;
            cost.gameObject.SetActive(false);
            SetEquip();
        }
    }
    /// <summary>
    /// Sets the equip.
    /// </summary>
    private void SetEquip()
    {
        // Reads the state back from DungeonController instead of trusting the local flag, so the
        // tag matches whatever the controller holds.
        isEquip = DungeonController.getInstance().CheckBuffByType(data.index);
        if (isEquip)
        {
            tag.gameObject.SetActive(true);
        }
        else
        {
            tag.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ons the click pic event.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnClickPicEvent(GameObject go)
    {
        int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(data.itemid);
        // Applies the same guide override as CheckItemNum, so the guided click takes the toggle
        // path instead of the purchase path.
        if (UserGuideController.getInstance().CheckGuideConditionContent(10) && data.index == 2)
        {
            num = 1;
        }
        if (num <= 0)
        {
            //检测钻石够不够
            bool ret = ServiceManager.ServiceScene.GetMainRole().CostDiamond(data.costnum);
            if (ret)
            {
                ServiceManager.AddItem(data.itemid, 1);
                DungeonController.getInstance().SetBuffEquip(data.index, 1);
                CheckItemNum();
            }
            else
            {
                LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
            }
            return;
        }
        // Toggles against the cached flag, then SetEquip reads the controller again so the flag
        // and the tag agree.
        if (isEquip)
        {
            DungeonController.getInstance().SetBuffEquip(data.index, 0);
        }
        else
        {
            DungeonController.getInstance().SetBuffEquip(data.index, 1);
        }
        SetEquip();
    }
    /// <summary>
    /// Riss the event listener.
    /// </summary>
    private void RisEventListener()
    {
        // Assigning onClick replaces any earlier handler on the icon instead of adding another
        // one.
        UIEventListener.Get(pic.gameObject).onClick=OnClickPicEvent;
    }
    /// <summary>
    /// Removes the listener.
    /// </summary>
    private void RemoveListener()
    {
        UIEventListener.Get(pic.gameObject).onClick = null;
    }

    /// <summary>
    /// Raises the destory event.
    /// </summary>
    public void OnDestory()
    {
        // RemoveListener goes through pic, so it has to run before pic is cleared; the cost
        // widgets and data are not cleared.
        RemoveListener();
        root = null;
        transform = null;
        pic = null;
        tag = null;
        label = null;
        numlabel = null;
    }
}
