/*
 * Builds a popup that lists the rewards of one task treasure entry and lets the player inspect
 * each reward. On init the window reads an id from RewarddetailController and fetches that entry's
 * award string from the task config. It parses the string into CarbonReward records and creates
 * one RewardDetailCell per record from a template object, placing the cells by how many there are.
 * Each cell picks its icon, frame, label and stars from its reward type, and a click on the icon
 * opens PropDetailController. Destroy removes the close listener and tears down every cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIRewarddetail : UIBase
{
    private UIScrollView m_ScrollView;
    private GameObject m_CloseBtn;
    private UILabel m_Title;
    private Transform m_ItemList;
    private GameObject m_Item;
    /// <summary>
    /// Becomes true once the cells are built, so a later FoundItemList call refreshes the existing
    /// cells instead of adding duplicates.
    /// </summary>
    private bool m_BItemList;
    private List<RewardDetailCell> m_ListCommonChargeGift;
    private int m_Id;
    private int m_Count;
    private string m_StrItem;
    /// <summary>
    /// Raw ';'-separated award entries; its length sets m_Count, and GetData makes exactly one
    /// record per entry, so the two stay the same size.
    /// </summary>
    private string[] m_Arrs;
    private List<CarbonReward> m_ListGiftData;
    #region override func

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }
    #endregion
    /// <summary>
    /// Order matters: GetData must run before m_Arrs.Length is read, and the cell list must exist
    /// before FoundItemList adds to it.
    /// </summary>
    private void Init()
    {
        m_ScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        SetSortOrder(m_ScrollView.panel);
        m_CloseBtn = transform.FindChild("bg").gameObject;
        m_Title = transform.FindChild("content/CC/content/bg/tbg/biaotoufont").GetComponent<UILabel>();
        m_ItemList = transform.FindChild("content/CC/content/ItemList");
        m_Item = transform.FindChild("content/CC/content/one").gameObject;
        // The id has to be set on the controller before this window opens, because it is read only
        // here.
        m_Id = RewarddetailController.GetInstance().Id;
        GetData(m_Id);
        m_Title.text = ConfigManager.Instance.TaskConfigClass.GetTaskTreasureName(m_Id);
        m_ListCommonChargeGift = new List<RewardDetailCell>();
        m_Count = m_Arrs.Length;
        FoundItemList(m_Count);
        ChoosePosScale(m_Count);
        RiseventListener();
    }

    //解析数据
    private void GetData(int _id)
    {
        // Each entry is "type,id,num"; for example "3,1001,5;2,0,100" yields {type 3, id 1001, num
        // 5} and {type 2, id 0, num 100}. An entry with fewer than three fields throws
        // IndexOutOfRangeException, and a non-integer field or a trailing ';' makes int.Parse
        // throw.
        m_ListGiftData = new List<CarbonReward>();
        m_StrItem = ConfigManager.Instance.TaskConfigClass.GetTaskTreasureAward(_id);
        m_Arrs = m_StrItem.Split(';');
        foreach (string str in m_Arrs)
        {
            CarbonReward re = new CarbonReward();
            string[] parts = str.Split(',');
            re.type = int.Parse(parts[0]);
            re.id = int.Parse(parts[1]);
            re.num = int.Parse(parts[2]);
            m_ListGiftData.Add(re);
        }
    }
    /// <summary>
    /// 有几个奖励
    /// </summary>
    void FoundItemList(int _count)
    {
        // On a repeat call the count is ignored and the cells already built just refresh their
        // display.
        if (m_BItemList)
        {
            for (int i = 0; i < m_ListCommonChargeGift.Count; i++)
                m_ListCommonChargeGift[i].GetShowItem();
            return;
        }
        m_BItemList = true;
        for (int i = 0; i < _count; i++)
        {
            // Layout by count: 1 puts the cell at the origin, 2 puts cells at x 0 and 140, and 3
            // puts them at x 0, 105 and 210. Any other count leaves every cell at the origin,
            // stacked.
            Vector3 tPos = new Vector3();
            switch (_count)
            {
                case 1:
                    tPos = Vector3.zero;
                    break;
                case 2:
                    tPos = new Vector3(i * 140, 0, 0);
                    break;
                case 3:
                    tPos = new Vector3(i * 105, 0, 0);
                    break;
            }
            RewardDetailCell tCell = null;
            DragItemData tParameter = new DragItemData();

            tParameter.position = tPos;
            tParameter.parent = m_ItemList;
            tParameter.scale = Vector3.one;
            tParameter.root = m_Item;
            // Cell i is built from reward i, so the cell list and m_ListGiftData keep the same
            // order.
            tParameter.index = i;
            tCell = RewardDetailCell.CreateCommonChargeGift(m_ListGiftData[i], tParameter);
            m_ListCommonChargeGift.Add(tCell);
        }
    }

    void ChoosePosScale(int _count)
    {
        // This shifts the container rather than the cells: with two cells at x 0 and 140 it moves
        // to x 41. Counts of 1 and 3 reset it to zero, and other counts leave it where it is.
        switch (_count)
        {
            case 1:
                m_ItemList.transform.localPosition = Vector3.zero;
                break;
            case 2:
                m_ItemList.transform.localPosition = new Vector3(41, 0, 0);
                break;
            case 3:
                m_ItemList.transform.localPosition = Vector3.zero;
                break;
        }
    }

    void RiseventListener()
    {
        // A click on the "bg" object closes the window.
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
    }

    void RemoveListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = null;
    }
    void OnClickClose(GameObject obj)
    {
        UIManager.CloseUI("force/uinew/tasksui/rewarddetailui");
    }
    void ConfirmAdd()
    {
        // Each reward is granted by type: 2 adds coin, 1 adds gold, 6 adds baby exp to the main
        // role, 3 adds num of item id, and 4 adds NPC id. A type not listed keeps the previous
        // Msgstr but still queues a hint.
        string Msgstr = string.Empty;
        for (int i = 0; i < m_Count; i++)
        {
            CarbonReward re = m_ListGiftData[i];
            if (re.type == 2)
            {
                ServiceManager.AddCoin(re.num);
                Msgstr = string.Format(TextItemManager.getInstance().GetText("coin_formation"), re.num);
            }
            else if (re.type == 1)
            {
                ServiceManager.AddGold(re.num);
                Msgstr = string.Format(TextItemManager.getInstance().GetText("gold_formation"), re.num);
            }
            else if (re.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(re.num);
                Msgstr = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), re.num);
            }
            else if (re.type == 3)
            {
                ServiceManager.AddItem(re.id, re.num);
                ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(re.id);
                Msgstr = itemdata.name;
            }
            else if (re.type == 4)
            {
                ServiceManager.AddNPC(re.id);
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(re.id);
                Msgstr = data.name;
            }
            string MSG_Content = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            MSG_Content = string.Format(MSG_Content, Msgstr);
            // Hints are spaced 0.4 s apart, so three rewards show at 0, 0.4 and 0.8 s; the window
            // closes right after they are queued.
            MsgHintController.getInstance().DelayHint(MSG_Content, 0.4f * i);
        }
        OnClickClose(null);
    }

    /// <summary>
    /// 购买成功音效
    /// </summary>
    public void PlayBuySuccessedSound()
    {
        // If the AudioSource is missing, or the sound setting is anything other than 1, nothing
        // plays.
        AudioSource sound = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (sound != null && IHelp.GetSound() == 1)
        {
            sound.PlayDelayed(0.2f);
        }
    }
    #region override func

    /// <summary>
    /// Cells are torn down and their slots set to null, but the list keeps its length. The reward
    /// data is cleared and set to null, so any later GetData-dependent call such as ConfirmAdd
    /// would fail.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();

        RemoveListener();
        for (int i = 0; i < m_ListCommonChargeGift.Count; i++)
        {
            m_ListCommonChargeGift[i].OnDestroy();
            m_ListCommonChargeGift[i] = null;
        }
        m_ListGiftData.Clear();
        m_ListGiftData = null;
        m_ScrollView = null;
    }
    #endregion
}

/// <summary>
/// One reward slot built from the window's template object; the reward record decides everything it
/// shows and what a click opens.
/// </summary>
public class RewardDetailCell : UIDragItem
{
    private CarbonReward m_Data;
    private UISprite m_Kuang;
    private AsynTexture m_Icon;
    private UILabel m_Name;
    private GameObject m_Star;
    private GameObject m_Effect;
    private Transform m_Suipian;

    /// <summary>
    /// In the shown code, m_Data is assigned only here, and Init's SetData reads it.
    /// </summary>
    public static RewardDetailCell CreateCommonChargeGift(CarbonReward _data,DragItemData _Parameter)
    {
        RewardDetailCell tCell = new RewardDetailCell();
        tCell.m_Data = _data;
        tCell.CreatDragItem(_Parameter);
        return tCell;
    }
    #region override func

    /// <summary>
    /// The child lookups must come before SetData, which reads every one of them.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_Kuang = eg.FindChild("kuang").GetComponent<UISprite>();
        m_Icon = eg.FindChild("icon").GetComponent<AsynTexture>();
        m_Name = eg.FindChild("num").GetComponent<UILabel>();
        m_Star = eg.FindChild("star").gameObject;
        m_Effect = eg.FindChild("effect").gameObject;
        m_Suipian = eg.FindChild("Sprite");
        SetData();
        m_Icon.GetComponent<UITexture>().MakePixelPerfect();
        RisEventListener();
    }

    void RisEventListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = ClickIcon;
    }
    void RemoveListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = null;
    }
    /// <summary>
    /// Reward type maps to a detail type: 2→2 and 1→3 pass the amount, 3→1 passes the item config
    /// id, 4→5 passes the hero config id, and 6→6 passes the amount. Any other type does nothing.
    /// </summary>
    void ClickIcon(GameObject obj)
    {
        if (m_Data.type == 2)
        {
            PropDetailController.getInstance().SetType(2);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
            
        }
        else if (m_Data.type == 1)
        {
            PropDetailController.getInstance().SetType(3);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (m_Data.type == 3)
        {
            ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            PropDetailController.getInstance().SetType(1);
            PropDetailController.getInstance().SetData(data.id);
            PropDetailController.getInstance().InitUi();
        }
        else if (m_Data.type == 4)
        {
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
            PropDetailController.getInstance().SetType(5);
            PropDetailController.getInstance().SetData(data.id);
            PropDetailController.getInstance().InitUi();
        }
        else if (m_Data.type == 6)
        {
            PropDetailController.getInstance().SetType(6);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }
    }
    //根据类型读表
    void SetData()
    {
        // Coin, gold and baby exp (types 2, 1 and 6) use fixed icons, show the frame, and hide
        // stars and the "Sprite" marker. Only coin is labelled "x"+num; the other two put
        // localized text in front of the amount.
        if (m_Data.type == 2)
        {
            m_Icon.SetData("force/icons/item/coin", Vector3.one);
            m_Suipian.gameObject.SetActive(false);
            m_Kuang.gameObject.SetActive(true);
            m_Star.SetActive(false);
            m_Name.text = "x" + m_Data.num;
        }
        else if (m_Data.type == 1)
        {
            m_Icon.SetData("force/icons/item/gold", Vector3.one);
            m_Suipian.gameObject.SetActive(false);
            m_Kuang.gameObject.SetActive(true);
            m_Star.SetActive(false);
            m_Name.text = TextItemManager.getInstance().GetText("diamond") + m_Data.num;
        }
        else if (m_Data.type == 6)
        {
            m_Icon.SetData("force/icons/item/4006", Vector3.one);
            m_Suipian.gameObject.SetActive(false);
            m_Kuang.gameObject.SetActive(true);
            m_Star.SetActive(false);
            m_Name.text = TextItemManager.getInstance().GetText("babyexp") + m_Data.num;
        }
        else if (m_Data.type == 3)
        {
            ItemsData itmeD = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            m_Icon.SetData(itmeD.icon , Vector3.one);
            // A kuang value other than "0", "1" or "2" leaves the frame and marker as the template
            // had them.
            if (itmeD.kuang == "0")
            {
                 m_Suipian.gameObject.SetActive(false);
                 m_Kuang.gameObject.SetActive(false);
            }
            else if (itmeD.kuang == "1")
            {
                m_Kuang.spriteName = "iconbg_blue";
                m_Suipian.gameObject.SetActive(false);
                m_Kuang.gameObject.SetActive(true);
            }
            else if (itmeD.kuang == "2")
            {
                m_Kuang.spriteName = "bg_skill";
                m_Suipian.gameObject.SetActive(false);
                m_Kuang.gameObject.SetActive(true);
            }
            // An item whose config type is 4 overrides the frame choice: the "Sprite" marker is
            // shown and the frame hidden.
            if (itmeD.type == 4)
            {
                Debug.Log(m_Data.id);
                m_Suipian.gameObject.SetActive(true);
                m_Kuang.gameObject.SetActive(false);
            }
            m_Name.text = "x" + m_Data.num;

            if (itmeD.type == 2)
            {
                // Children "0" up to quality-1 are switched on, and none are switched off, so the
                // template's own state covers the rest. The row moves left 10 units per missing
                // star; for quality 4, stars 0–3 show and x drops by 20. A quality above 6 makes
                // the shift positive and moves the row right.
                int numStar = itmeD.quality;
                for (int i = 0; i < 6; i++)
                {
                    if (numStar > i)
                    {
                        m_Star.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                    }
                }
                Vector3 v = m_Star.transform.localPosition;
                v.x -= ((6 - numStar) * 10);
                m_Star.transform.localPosition = v;
                m_Star.SetActive(true);
            }
            else
            {
                m_Star.SetActive(false);
            }
        }
        else if (m_Data.type == 4)
        {
            // Heroes use the same star logic, but the frame and "Sprite" marker are left as the
            // template had them.
            HeroData heroD = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
            m_Icon.SetData(heroD.icon, Vector3.one);
            m_Name.text = heroD.name;
            int numStar = heroD.quality;
            for (int i = 0; i < 6; i++)
            {
                if (numStar > i)
                {
                    m_Star.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                }
            }
            Vector3 v = m_Star.transform.localPosition;
            v.x -= ((6 - numStar) * 10);
            m_Star.transform.localPosition = v;
            m_Star.SetActive(true);
        }
       
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Clearing the click handler keeps the icon from calling ClickIcon after m_Data is set to
        // null.
        RemoveListener();
        

        m_Data = null;
    }
    #endregion
}
