/*
 * Displays one selectable baby entry in a draggable list. CreatItem stores the NPC record and
 * index, then builds the drag item. Init fills the icon, name and lock overlay from the hero
 * config and hooks the click. isShow holds the selection, which SetChose and SetDisChose toggle.
 */
using System;
using UnityEngine;

public class BabyItem : UIDragItem
{
    private UISprite mBg;
    private GameObject mTag;

    public bool isShow;
    public int Index;

    public NpcObject npcdata;

    public static BabyItem CreatItem(NpcObject data, int index, DragItemData _parameter)
    {
        BabyItem item = new BabyItem();
        // npcdata must be assigned before Init runs, because SetData reads npcId and isLock from
        // it.
        item.npcdata = data;
        item.Index = index;
        item.CreatDragItem(_parameter);
        return item;
    }

    public override void Init()
    {
        base.Init();
        mBg = eg.FindChild("icon/bg").GetComponent<UISprite>();
        mTag = eg.FindChild("tag").gameObject;
        SetData();
        RisEventListener();
    }
    private void SetData()
    {
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        if (npcdata.isLock)
        {
            eg.FindChild("icon/lock").gameObject.SetActive(true);
            eg.FindChild("icon/name").gameObject.SetActive(false);
        }
        else {
            eg.FindChild("icon/lock").gameObject.SetActive(false);
            eg.FindChild("icon/name").gameObject.SetActive(true);
        }
        // The name text is filled whether or not the entry is locked; only its visibility depends
        // on isLock.
        eg.FindChild("icon/name").GetComponent<UILabel>().text = data.name;
        eg.FindChild("icon/pic").GetComponent<AsynTexture>().SetData(data.icon,Vector3.one);

    }


    public void UnLock()
    {
        // This only switches the overlays to the unlocked look; npcdata.isLock keeps its old
        // value.
        eg.FindChild("icon/lock").gameObject.SetActive(false);
        eg.FindChild("icon/name").gameObject.SetActive(true);
    }

    public void SetChose()
    {
        isShow = true;
        mTag.SetActive(true);
        // The tweener is enabled before playing forward, but SetDisChose plays in reverse without
        // touching the enabled flag.
        eg.FindChild("icon").GetComponent<UITweener>().enabled = true;
        eg.FindChild("icon").GetComponent<UITweener>().PlayForward();
    }
    public void SetDisChose()
    {
        isShow = false;
        mTag.SetActive(false);
        eg.FindChild("icon").GetComponent<UITweener>().PlayReverse();
    }
    /// <summary>
    /// 点击选择宝宝
    /// </summary>
    /// <param name="go"></param>
    private void ClickItemEvent(GameObject go)
    {
        // Clicking the entry that is already chosen raises no event.
        if (isShow)
        {
            return;
        }
        // The index sent is parsed from the object's name, not taken from Index; a non-numeric
        // name makes int.Parse throw FormatException.
        int index = int.Parse(eg.name);
        IClientEventManager.ClientDispatcher.DispatchEvent(HeroDetailController.Event_ChangeBaby, index);
    }

    /// <summary>
    /// 事件初始化
    /// </summary>
    private void RisEventListener()
    {
        UIEventListener.Get(eg.gameObject).onClick = ClickItemEvent;
    }
    private void RemoveListener()
    {
        UIEventListener.Get(eg.gameObject).onClick = null;
    }

    public override void OnDestroy()
    {
        // The listener and references are cleared only when isSpawn is true, but base.OnDestroy
        // always runs.
        if (isSpawn)
        {
            RemoveListener();
            mBg = null;
            mTag = null;
            npcdata = null;

        }
        base.OnDestroy();
    }
}
