/*
 * Drives one selectable section entry on a chapter map. CreatItem binds a scene Transform and the
 * type, chapter, index and star values, then Init loads the section's SubMissionData, sorts it
 * into cleared, current or locked, and sets the child widgets to match. Type 0 compares the entry
 * against the main role's chapter and section progress, while type 1 relies on each entry's
 * CheckCondition. Clicking a locked entry shows a hint text, and clicking an unlocked one
 * dispatches Event_SeletSection with the index. OnDestroy detaches the click handler and drops
 * references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SectionItem2
{
    /// <summary>
    /// Read by ClickItemEvent to choose between showing a hint and dispatching the selection; Init
    /// sets it false only for states 1 and 2.
    /// </summary>
    private bool isLock = true;
    private bool isShow;
    private GameObject mTag;
    private Transform transform;
    private UISprite mPic2;
    private int type;
    private int chapter;
    private int index;
    private int star;
    private SubMissionData mData;

    Vector3 mBossLockPos = new Vector3(-6, 60, 0);
    Vector3 mBossUnLockPos = new Vector3(63, 110, 0);


    public SectionItem2()
    {

    }
    /// <summary>
    /// All fields must be assigned before Init, because Init reads type, chapter, index and star
    /// and looks up the transform's named children.
    /// </summary>
    public static SectionItem2 CreatItem(int type, int chapter, int index, int star, Transform trans)
    {
        SectionItem2 instance = new SectionItem2();
        instance.transform = trans;
        instance.type = type;
        instance.chapter = chapter;
        instance.index = index;
        instance.star = star;
        instance.Init();
        return instance;
    }

    private void Init()
    {
        this.mTag = transform.FindChild("tag").gameObject;
        UISprite mPic = transform.FindChild("pic").GetComponent<UISprite>();
        mPic2 = transform.FindChild("pic2").GetComponent<UISprite>();
        Transform mStar = transform.FindChild("stars");
        GameObject mLock = transform.FindChild("lock").gameObject;
        // This local shadows the field of the same name, but both come from the same "tag" child.
        GameObject mTag = transform.FindChild("tag").gameObject;
        UILabel lable = transform.FindChild("num").GetComponent<UILabel>();
        Transform mbossObj = transform.FindChild("boss");
        AsynTexture mAsyncTexture = mbossObj.FindChild("pic").GetComponent<AsynTexture>();
        UILabel blab = mbossObj.FindChild("tag").GetComponent<UILabel>();

        // Must run before CheckSectionState, which casts mData to SubSMissionData for type 1; for
        // a type other than 0 or 1, mData is left unset.
        GetSectionData();

        isLock = true;
        int section = CheckSectionState();
        String text = TextItemManager.getInstance().GetText("dungeonui_levelNum");
        lable.text = string.Format(text, index);
        // An isBoss of 1 marks a boss entry and 2 an elite entry; any other value is a plain
        // numbered entry. Both boss and elite entries swap the number label for the boss texture
        // and a coloured caption.
        if (mData.isBoss == 1)
        {
            mbossObj.gameObject.SetActive(true);
            lable.gameObject.SetActive(false);
            mAsyncTexture.SetData(mData.bosspath, Vector3.one);
            if (type == 0)
            {
                text = TextItemManager.getInstance().GetText("dungeonui_hintBoss");
                blab.text = text;
            }
            else
            {
                blab.text = mData.name;
            }
            mPic.gameObject.SetActive(true);
            mPic2.spriteName = "gq_boss";
            blab.gradientTop = new Color32(255, 124, 132, 255);
            blab.gradientBottom = new Color32(206, 0, 0, 255);
        }
        else if (mData.isBoss == 2)
        {
            mPic.gameObject.SetActive(false);
            mbossObj.gameObject.SetActive(true);
            lable.gameObject.SetActive(false);
            mAsyncTexture.SetData(mData.bosspath, Vector3.one);
            text = TextItemManager.getInstance().GetText("dungeonui_hintElite");
            blab.text = text;
            mPic.gameObject.SetActive(true);
            mPic2.spriteName = "gq_boss";
            blab.gradientTop = new Color32(249, 211, 86, 255);
            blab.gradientBottom = new Color32(255, 106, 58, 255);
        }
        else
        {
            mPic.gameObject.SetActive(false);
            mbossObj.gameObject.SetActive(false);
            // A locked plain entry never turns its number label on here.
            if (section != 3)
            {
                lable.gameObject.SetActive(true);
            }
        }
        // State 1 (cleared) shows the star row filled to this entry's star count.
        if (section == 1)
        {
            mStar.gameObject.SetActive(true);
            mLock.SetActive(false);
            mTag.SetActive(false);
            LHelp.SetStarNumber(star, mStar, "pic_star", "pic_star2", string.Empty);
            isLock = false;
        }
        else if (section == 2)
        {
            mLock.SetActive(false);
            mTag.SetActive(false);
            isLock = false;
            // The current section shows stars only when CheckSectionClear confirms it is the
            // cleared last section of the highest available chapter.
            if (CheckSectionClear())
            {
                mStar.gameObject.SetActive(true);
            }
            else
            {
                mStar.gameObject.SetActive(false);
            }
        }
        else if (section == 3)
        {
            mLock.SetActive(true);
            mStar.gameObject.SetActive(false);
            mTag.SetActive(false);
            // Locked entries tint both pictures black.
            mPic2.color = new Color32(0, 0, 0, 255);
            mPic.color = new Color32(0, 0, 0, 255);
            isLock = true;
        }
        // May deactivate the whole entry after the widgets are set.
        CheckSuperShow();
        RisEventListener();
    }

    void CheckSuperShow()
    {
        // For type 1 from index 2 on, an entry is hidden when the previous entry's condition
        // fails. For example, index 3 is hidden if index 2 fails CheckCondition.
        if (type == 1 && index > 1)
        {
            bool ret = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, index - 1).CheckCondition();
            if (ret == false)
            {
                transform.gameObject.SetActive(false);
            }
        }
    }

    private void GetSectionData()
    {
        if (type == 0)
        {
            SubMissionData subs = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(chapter, index);
            mData = subs;
        }
        else if (type == 1)
        {
            SubMissionData subs = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, index);
            mData = subs;
        }
    }

    public bool IsLock()
    {
        return isLock;
    }

    /// <summary>
    /// Returns 1 for cleared, 2 for current and 3 for locked. For type 0 with progress c=2, i=4:
    /// chapter 2 index 3 gives 1, index 4 gives 2 and index 5 gives 3, and any index in chapter 1
    /// gives 1.
    /// </summary>
    private int CheckSectionState()
    {
        int state = 0;
        List<int> list = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(type);
        int c = list[0];//chapter
        int i = list[1];//section
        if (type == 0)
        {
            if (c > this.chapter || (c == this.chapter && i > this.index))
            {
                state = 1;//通关
            }
            else if (c == this.chapter && i == this.index)
            {
                state = 2;//当前
            }
            else
            {
                state = 3;//未解锁
            }
        }
        else
        {
            if (((SubSMissionData)mData).CheckCondition() == true)
            {
                // A type 1 entry that meets its condition but has no stars yet counts as current
                // rather than cleared.
                if (star == 0) return 2;
                state = 1;//通关
            }
            else
            {
                state = 3;//未解锁
            }
        }
        return state;
    }
    /// <summary>
    /// Returns true only when chapter is the highest available chapter, index equals that chapter's
    /// sub count (the last section), and star is above 0. For example, with a max chapter of 3
    /// holding 10 subs, chapter 3 index 10 with 2 stars gives true.
    /// </summary>
    private bool CheckSectionClear()
    {
        int c = 0;
        int i = 0;
        if (type == 0)
        {
            c = ConfigManager.Instance.MissionConfigClass.GetMaxChapterAble();
            i = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter).subs.Count;
        }
        else
        {
            c = ConfigManager.Instance.SMissionConfigClass.GetMaxChapterAble();
            i = ConfigManager.Instance.SMissionConfigClass.GetMissionData(chapter).subs.Count;
        }
        if (c == chapter && index == i && star > 0)
        {
            return true;//通关当前章节
        }
        return false;
    }
    private void ClickItemEvent(GameObject go)
    {
        if (isLock && type == 1)
        {
            String text = TextItemManager.getInstance().GetText("dungeonui_condition2");
            text = string.Format(text, ((SubSMissionData)mData).condition);
            MsgHintController.getInstance().Hint(text);
        }
        else if (isLock && type == 0)
        {
            String text = TextItemManager.getInstance().GetText("dungeonui_condition3");
            // The type 0 hint names the preceding section. For example, chapter 2 index 5 formats
            // the text with 2 and "4".
            String x = (index - 1).ToString();
            text = string.Format(text, chapter, x);
            MsgHintController.getInstance().Hint(text);
        }
        if (isLock == true)
        {
            return;
        }
        // Only reached when unlocked; listeners receive the section index as the payload.
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_SeletSection", index);
    }


    private void RisEventListener()
    {
        // Assigning onClick replaces any handler already set on this object.
        UIEventListener.Get(transform.gameObject).onClick = ClickItemEvent;
    }
    private void RemoveListener()
    {
        UIEventListener.Get(transform.gameObject).onClick = null;
    }
    public int GetSectionStarNum()
    {
        return star;
    }
    public void SetSelect()
    {
        isShow = true;
        mTag.SetActive(true);
    }
    public void SetDisSeltect()
    {
        isShow = false;
        mTag.SetActive(false);
    }

    /// <summary>
    /// The class is not a MonoBehaviour, so Unity never calls this; the owner must call it.
    /// SetSelect and SetDisSeltect would then fail, because mTag is cleared.
    /// </summary>
    public void OnDestroy()
    {
        RemoveListener();
        mTag = null;
        transform = null;
        mData = null;
    }
}
