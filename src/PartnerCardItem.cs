/*
 * Fills an occupation card for the team formation list from an occupation id: the config supplies
 * name, star count and portrait, and the button sets the main role's occupation and broadcasts
 * SetHeroPosition with the slot of the formation controller's previous item. OnDestroy detaches
 * the button handler when isSpawn is set.
 */
using UnityEngine;
using System.Collections;

public class PartnerCardItem : UIDragItem
{
    public int Occid;
    GameObject mFormationBtn;
    Transform mStarTrans;
    UILabel mName;

    public static PartnerCardItem CreatItem(int _id , DragItemData _parameter)
    {
        PartnerCardItem item = new PartnerCardItem();
        // The id is assigned before CreatDragItem, since Init reads Occid.
        item.Occid = _id;
        item.CreatDragItem(_parameter);
        return item;
    }

    public override void Init()
    {
        base.Init();

        mStarTrans = eg.FindChild("stars");
        mName = eg.FindChild("name").GetComponent<UILabel>();
        mFormationBtn = eg.FindChild("btn").gameObject;
        OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(Occid);
        // A missing config entry is logged with its id.
        if(occData == null)
        {
            Debug.LogError(Occid);
        }
        int quality = occData.quality;
        mName.text = occData.name;

        // Stars 1 to 6 are shown up to quality: quality 3 shows 1 to 3 and hides 4 to 6.
        for (int i = 1; i <= 6; i++)
        {
            if (quality >= i)
            {
                mStarTrans.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                mStarTrans.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }

        eg.FindChild("pic").GetComponent<AsynTexture>().SetData(occData.modelicon, Vector3.one);
        RisEventListener();
    }

    void RisEventListener()
    {
        UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
    }

    void RemoveListener()
    {
        UIEventListener.Get(mFormationBtn).onClick = null;
    }

    void ShowFormationInfo(GameObject go)
    {
    }

    void FormationEvent(GameObject go)
    {
        FormationItem item = TeamFormationController.getInstance().GetPreItem();
        int index = item.Position;
        ServiceManager.ServiceScene.GetMainRole().SetOcc(Occid);
        // Payload is [slot index, occupation id]; the second element is an int here, where
        // HeroCardItem sends an NpcObject.
        ArrayList list = new ArrayList();
        list.Add(index);
        list.Add(Occid);
        Debug.LogError(Occid);
        TeamFormationController.getInstance().DispatchEvent("SetHeroPosition", list);
    }

    public override void OnDestroy()
    {
        // Handler and references are cleared only when isSpawn is set, before base cleanup.
        if (isSpawn)
        {
            RemoveListener();
            mFormationBtn = null;
            mStarTrans = null;
            mName = null;
        }
        base.OnDestroy();
    }
}
