/*
 * Shows one mission entry in a draggable section list. CreatItem stores the mission type, chapter,
 * index and star count, then builds the drag item, and Init fills the widgets from mission config.
 * Type 0 reads MissionConfigClass; type 1 reads SMissionConfigClass and casts its data to
 * SubSMissionData. Init sets the background and hint, then the power text, then the open,
 * highlight or lock view from CheckSectionState; CheckGetDiamond and ClickItemEvent both depend on
 * the isLock value that view sets. SetSelect and SetDisSeltect toggle the selection tag and the
 * isShow flag that blocks repeated select events.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionItem :UIDragItem
{

    #region 初始化        
    private bool isShow = false;    
    private GameObject mTag;
    private int type;
    private int chapter;
    private int index;
    private int star;
    private SubMissionData mData;       
    private bool isLock = true;

    public SectionItem()
    {
       
    }

    /// <summary>
    /// The fields are set before CreatDragItem is called, so they are in place for Init, which
    /// reads all four.
    /// </summary>
    public static SectionItem CreatItem(int type,int chapter,int index,int star,DragItemData _parameter)
    {
        SectionItem item = new SectionItem();
        item.type = type;
        item.chapter = chapter;
        item.index = index;
        item.star = star;
        item.CreatDragItem(_parameter);
        return item;
    }
    
    //初始化该方法被自动调用
    public override void Init()
    {
        base.Init();
        mTag = eg.FindChild("tag").gameObject;
        AsynTexture pic = eg.FindChild("pic").GetComponent<AsynTexture>();
        UISprite bg = eg.FindChild("bg").GetComponent<UISprite>();
        Transform stars = eg.FindChild("stars");
        Transform isLockPic = eg.FindChild("lock");
        UILabel power = eg.FindChild("power").GetComponent<UILabel>();
        GameObject seletTag = eg.FindChild("ontag").gameObject;
        UILabel hintLabel = eg.FindChild("hint").GetComponent<UILabel>();   

        string text = string.Empty;
        
        // Only types 0 and 1 load mData, and the rest of Init needs it, so type has to be one of
        // these two.
        if (type == 0)
        {
            mData = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(chapter, index);
            UILabel level = eg.FindChild("level").GetComponent<UILabel>();
            text = TextItemManager.getInstance().GetText("dungeonui_level");
            // Only type 0 shows the level caption, filled with chapter then index; for example,
            // chapter 3 index 5 puts 3 and 5 into the two placeholders.
            level.text = string.Format(text, chapter, index);
        }
        else if (type == 1)
        {           
            mData = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter,index);
        }

        //boss tag
        if (mData.isBoss == 1)
        {
            bg.spriteName = "list_bg3";
            hintLabel.gameObject.SetActive(true);        
            text = TextItemManager.getInstance().GetText("dungeonui_hintBoss");          
            hintLabel.text =text;
        }
        else if (mData.isBoss == 2)
        {
            bg.spriteName = "list_bg2";           
            hintLabel.gameObject.SetActive(true);
            text = TextItemManager.getInstance().GetText("dungeonui_hintElite");       
            hintLabel.text = text;
        }
        else
        {          
            bg.spriteName = "list_bg1";         
            hintLabel.gameObject.SetActive(false);           
        }

        //power
        int mainRolePow = ServiceManager.ServiceScene.GetMainRole().GetFormationRole().GetNpcFightPower();
        // The warning text is used only when the mission's required power is above the main role's
        // formation power; equal power counts as enough.
        if (mData.fightpower > mainRolePow)
        {    text = TextItemManager.getInstance().GetText("dungeonui_mpower");       
        }
        else
        {    text = TextItemManager.getInstance().GetText("dungeonui_power");         
        }
        power.text = string.Format(text,mData.fightpower);

        //check lock or open
        isLock = true;
        int stateValue = CheckSectionState();

        if (stateValue == 1) // open
        {
            mTag.SetActive(false);
            isLock = false;
            isLockPic.gameObject.SetActive(false);
            stars.gameObject.SetActive(true);
        }
        else if (stateValue == 2) //highlight
        {
            mTag.SetActive(false);
            isLock = false;
            stars.gameObject.SetActive(false);
            isLockPic.gameObject.SetActive(false);
            seletTag.gameObject.SetActive(true);

            // A highlighted entry shows stars only when it is the last mission of the last
            // reachable chapter and already has a star.
            if (CheckSectionClear())
            {
                stars.gameObject.SetActive(true);
            }
            else
            {
                stars.gameObject.SetActive(false);
            }
        }
        else if (stateValue == 3) // lock
        {
            mTag.SetActive(false);
            isLock = true;
            isLockPic.gameObject.SetActive(true);
            stars.gameObject.SetActive(false);

            // A locked boss entry keeps its background colour; every other locked entry is
            // darkened.
            if (mData.isBoss != 1)
            {
                bg.color = Color.black;
            }
            // 判断是否为精英副本
            if (type == 1)
            {
                UILabel label = isLockPic.FindChild("label").GetComponent<UILabel>(); 
                text = TextItemManager.getInstance().GetText("dungeonui_condition");
                // Only type 1 has an unlock condition to show, read through the SubSMissionData
                // cast.
                label.text = string.Format(text, ((SubSMissionData)mData).condition);
            }
        }

        // Must run after the state block because it reads isLock.
        CheckGetDiamond();

        // A map name other than Fight01, Fight02 or Fight03 leaves the picture unset.
        if (mData.map == "Fight01")
        {
            pic.SetData(MapPicPath.Map01, Vector3.one);
        }
        else if(mData.map == "Fight02")
        {
            pic.SetData(MapPicPath.Map02, Vector3.one);
        }
        else if(mData.map == "Fight03")
        {
            pic.SetData(MapPicPath.Map03, Vector3.one);
        }
        
        // star
        LHelp.SetStarNumber(star, stars, "pic_star", "pic_star2", string.Empty);
        RisEventListener();        
    }

    public bool IsLock()
    {
        return isLock;
    }

    /// <summary>
    /// 检测关卡当前显示状态
    /// </summary>
    /// <returns>
    /// 1: 开启状态
    /// 2：高亮状态
    /// 3：锁定状态
    /// </returns>
    private int CheckSectionState()
    {
        int show = 0;
        List<int> config = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(type);
        // The first two entries are the progress chapter and section for this type, so the list
        // must hold at least two values.
        int preChapter = config[0];
        int preSection = config[1];

        if (type == 0)
        {
            // Example for type 0 with progress at chapter 2, section 3: chapter 1, or chapter 2
            // index 1 or 2, is open (1); chapter 2 index 3 is highlighted (2); chapter 2 index 4,
            // or chapter 3, is locked (3).
            if (preChapter > chapter || (preChapter == chapter && preSection > index))
            {
                show = 1;
            }
            else if (preChapter == chapter && preSection == index)
            {
                show = 2;                
            }
            else
            {
                show = 3;                
            }
        }
        else
        {
            // Type 1 ignores progress order: a met condition gives highlight when no star is
            // earned yet and open otherwise, and an unmet condition gives lock.
            if (((SubSMissionData)mData).CheckCondition())
            {
                if (star == 0)
                {
                    return 2;
                }
                show = 1;               
            }
            else
            {
                show = 3;           
            }
        }       
        return show;
    }
    
    //check diamond
    private void CheckGetDiamond()
    {
        if (type == 1)
        {
            Transform diamond = eg.FindChild("diamind");
            // With three stars the diamond is darkened and its tag shown; below three the tag is
            // hidden and the diamond is darkened only while the entry is locked.
            if (star == 3)
            {
                diamond.FindChild("pic").GetComponent<UISprite>().color = Color.black;
                diamond.FindChild("tag").gameObject.SetActive(true);
            }
            else
            {
                diamond.FindChild("tag").gameObject.SetActive(false);
                if (isLock)
                {
                    diamond.FindChild("pic").GetComponent<UISprite>().color = Color.black;
                }
            }
        }
    }
   
    /// <summary>
    /// 检测关卡是否全部完成
    /// </summary>
    private bool CheckSectionClear()
    {
        int maxChapter = 0;
        int maxMission = 0;
        if (type == 0)
        {
            maxChapter = ConfigManager.Instance.MissionConfigClass.GetMaxChapterAble();
            maxMission = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter).subs.Count;
        }
        else
        {
            maxChapter = ConfigManager.Instance.SMissionConfigClass.GetMaxChapterAble();
            maxMission = ConfigManager.Instance.SMissionConfigClass.GetMissionData(chapter).subs.Count;
        }
        // Example: if the last reachable chapter is 4 and chapter 4 has 8 sub missions, only index
        // 8 with at least one star counts as cleared.
        if (maxChapter == chapter && index == maxMission && star > 0)
        {
            return true;
        }
        return false;
    }   
    #endregion    

    #region  点击事件
    //点击item
    private void ClickItemEvent(GameObject go)
    {        
        if (isLock)
        {
            // A locked type 1 entry explains its unlock condition in a hint; a locked type 0 entry
            // gives no feedback.
            if (type == 1)
            {
                string text = TextItemManager.getInstance().GetText("dungeonui_condition2");
                text = string.Format(text,((SubSMissionData)mData).condition);
                MsgHintController.getInstance().Hint(text);
            }            
        }

        // A selected entry and a locked entry both stop here, so only a click on an unlocked,
        // unselected entry reaches the dispatch.
        if (isShow || isLock)
        {
            return;
        }

        //dispatch message
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_SeletSection", index);
    }
    //注册监听
    private void RisEventListener()
    {
        UIEventListener.Get(eg.gameObject).onClick = ClickItemEvent;
    }
    //移除监听
    private void RemoveListener()
    {
        UIEventListener.Get(eg.gameObject).onClick = null;
    }

    public int GetSectionStarNum()
    {
        return star;
    }

    #endregion
    /// <summary>
    /// 设置按钮选中状态
    /// </summary>
    public void SetSelect()
    {
        isShow = true;
        mTag.SetActive(true);
        // Selecting also pushes chapter, index and type to CarbonMissionController; deselecting
        // does not change what it holds.
        CarbonMissionController.getInstance().SetClickCarbonInfo(chapter, index, type, 0);
    }
    /// <summary>
    /// 取消按钮选中状态
    /// </summary>
    public void SetDisSeltect()
    {
        isShow = false;
        mTag.SetActive(false);
    }

    public override void OnDestroy()
    {
        // Removes the click handler, which goes through eg, before the base OnDestroy runs.
        RemoveListener();
        base.OnDestroy();
    }
}
