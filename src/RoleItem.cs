/*
 * Displays one selectable role entry in a draggable list and reports clicks as Event_ChangeRole.
 * CreatItem records the NPC data and index before building the drag item. Init resolves the icon
 * parts, shows the hero's name and picture with a lock overlay, and registers the click handler.
 * Selection is tracked in isShow and animated through the icon's tweener.
 */
using System;
using UnityEngine;

public class RoleItem : UIDragItem
{
    private UISprite mBg;
    private GameObject mTag;

    public bool isShow;
    public int Index;
    public NpcObject npcdata;

    public static RoleItem CreatItem(NpcObject data, int index, DragItemData _parameter)
    {
        RoleItem item = new RoleItem();
        // Init reads this record through SetData, so it has to be set first.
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
        // A locked role shows the lock and hides the name. An unlocked one does the reverse.
        if (npcdata.isLock)
        {
            eg.FindChild("icon/lock").gameObject.SetActive(true);
            eg.FindChild("icon/name").gameObject.SetActive(false);
        }
        else
        {
            eg.FindChild("icon/lock").gameObject.SetActive(false);
            eg.FindChild("icon/name").gameObject.SetActive(true);
            
        }

        eg.FindChild("icon/name").GetComponent<UILabel>().text = data.name;
        eg.FindChild("icon/pic").GetComponent<AsynTexture>().SetData(data.icon, Vector3.one);
    }

    public void UnLock()
    {
        // UnLock mirrors the unlocked branch of SetData without updating npcdata.
        eg.FindChild("icon/lock").gameObject.SetActive(false);
        eg.FindChild("icon/name").gameObject.SetActive(true);
    }

    public void SetChose()
    {
        isShow = true;
        mTag.SetActive(true);
        // Enabling first lets PlayForward run even if the tweener was left disabled.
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
    /// 点击选择角色
    /// </summary>
    /// <param name="go"></param>
    private void ClickItemEvent(GameObject go)
    {
        // This guard keeps a re-click on the chosen role from dispatching again.
        if (isShow)
        {
            return;
        }
        // A FormatException is thrown if the object's name is not an integer. The Index field is
        // not consulted here.
        int index = int.Parse(eg.name);
        IClientEventManager.ClientDispatcher.DispatchEvent(HeroDetailController.Event_ChangeRole, index);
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
        // Setting onClick to null drops every handler on the listener, not just ClickItemEvent.
        UIEventListener.Get(eg.gameObject).onClick = null;
    }

    public override void OnDestroy()
    {
        // Cleanup of the handler and cached fields happens only for spawned items. The base
        // teardown follows either way.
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
