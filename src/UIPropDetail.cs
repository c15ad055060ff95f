/*
 * Shows a detail popup for one game entity: an item, coin, gold, occupation, hero, baby experience
 * or skill. Init reads the entity type and its data from PropDetailController, looks up the name
 * and description in the matching config or text entry, colours the name by quality, and wires the
 * mask as the close button. Destroy unhooks that click.
 */
using UnityEngine;

public class UIPropDetail : UIBase {

    UILabel mName;
    UILabel mInfo;
    public GameObject mCloseBtn;

    public UIPropDetail() {
    }
    #region 初始化
    public override void OnInit() {
        base.OnInit();
        Init();
    }

    void Init() {
        // Sort order and depth 1000 put the popup above panels with lower values.
        transform.GetComponent<UIPanel>().sortingOrder = 1000;
        transform.GetComponent<UIPanel>().depth = 1000;

        mName = transform.FindChild("content/CC/name").GetComponent<UILabel>();
        mInfo = transform.FindChild("content/CC/info").GetComponent<UILabel>();
        mCloseBtn = transform.FindChild("mask").gameObject;

        // GetData is unboxed to int in every branch, as an id for config lookups or as an amount
        // for coin, gold and baby experience.
        int type = PropDetailController.getInstance().GetType();
        string name = string.Empty;
        string desc = string.Empty;
        // An unknown type leaves both name and description empty.
        if (type == (int)PropDetailController.DataType.Item) {
            int id = (int)PropDetailController.getInstance().GetData();
            ItemsData itemsData = ConfigManager.Instance.ItemsConfigClass.GetItemData(id);
            mName.color = LHelp.GetNameColorByQuality(itemsData.quality);
            name = itemsData.name;
            desc = itemsData.desc;
        } else if (type == (int)PropDetailController.DataType.Coin) {
            int num = (int)PropDetailController.getInstance().GetData();
            name = string.Format(TextItemManager.getInstance().GetText("coin_formation"), num);
            // Coin uses quality 5 colour, gold and baby experience use quality 6, and skills use 5
            // regardless of the skill's data.
            mName.color = LHelp.GetNameColorByQuality(5);
            desc = TextItemManager.getInstance().GetText("coin_infomation");
        } else if (type == (int)PropDetailController.DataType.Gold) {
            int num = (int)PropDetailController.getInstance().GetData();
            name = string.Format(TextItemManager.getInstance().GetText("gold_formation"), num);
            mName.color = LHelp.GetNameColorByQuality(6);
            desc = TextItemManager.getInstance().GetText("gold_infomation");
        } else if (type == (int)PropDetailController.DataType.Occ) {
            int id = (int)PropDetailController.getInstance().GetData();
            OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(id);
            // Occupations leave the name colour as it was.
            name = occData.name;
            desc = occData.desc;
        } else if (type == (int)PropDetailController.DataType.Hero) {
            int id = (int)PropDetailController.getInstance().GetData();
            HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(id);
            mName.color = LHelp.GetNameColorByQuality(hero.quality);
            name = hero.name;
            desc = hero.desc;
        } else if (type == (int)PropDetailController.DataType.BabyExp) {
            int exp = (int)PropDetailController.getInstance().GetData();
            name = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), exp);
            mName.color = LHelp.GetNameColorByQuality(6);
            desc = TextItemManager.getInstance().GetText("babyexp_infomation");
        } else if (type == (int)PropDetailController.DataType.Skill) {
            int id = (int)PropDetailController.getInstance().GetData();
            SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(id);
            name = data.name;
            mName.color = LHelp.GetNameColorByQuality(5);
            desc = data.desc;
        }
        mName.text = name;
        mInfo.text = desc;

        RisEventListener();
    }

    void RisEventListener() {

        // Clicking anywhere on the mask closes the popup.
        UIEventListener.Get(mCloseBtn).onClick = CloseBtn;
    }
    void RemoveListener() {

        UIEventListener.Get(mCloseBtn).onClick = null;
    }

    void CloseBtn(GameObject gO) {
        UIManager.CloseUI("force/uinew/detailui/itemdetailui");
    }

    #endregion

    #region 销毁
    public override void Destroy() {

        RemoveListener();

        mName = null;
        mInfo = null;
        mCloseBtn = null;
        base.Destroy();
    }
    #endregion
}
