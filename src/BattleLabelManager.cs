/*
 * Pools floating number labels for battle and ticks the ones on screen. Init must run once on the
 * lazily created singleton before Update or GetNumLabel, because it registers with
 * SceneScriptManager, takes the UI camera as parent and creates both lists. GetNumLabel takes a
 * pooled or newly loaded label, sets it up and adds it to mShowList. RecycleLabel removes it again
 * and either returns a number label to the pool or destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLabelManager : IMonoBase
{
    /// <summary>
    /// RecycleNum still pools a label when the pool holds exactly 20, so the pool can reach 21
    /// before further labels are destroyed.
    /// </summary>
    public const int LabelNum = 20;//标签对象缓存个数
    Transform _container;

    public BattleLabelManager()
    {

    }

    private List<NumLabel> mNumList;
    private List<EffectLabel> mShowList;
    private static BattleLabelManager _self;
    public static BattleLabelManager Instance
    {
        get
        {
            // The constructor does not call Init, so the first caller of Instance must still call
            // Init.
            if (_self == null) _self = new BattleLabelManager();
            return _self;
        }
    }

    public void Init()
    {
        ClassName = "BattleLabelManager";
        SceneScriptManager.Reg(this);
        _container = IHelp.GetUICamera().transform;
        mShowList = new List<EffectLabel>();
        mNumList = new List<NumLabel>();
    }
    public override void Update()
    {
        if (mShowList.Count == 0) return;
        // The loop runs backwards so a label removed from mShowList during its own OnUpdate does
        // not make the next one be skipped. Labels whose Alive is false stay listed but are not
        // ticked.
        for (int i = mShowList.Count - 1; i >= 0; i--)
        {
            if (mShowList[i].Alive) mShowList[i].OnUpdate();
        }
        base.Update();
    }

    public void GetNumLabel(int type, int num, Vector3 position)
    {
        if (num == 0) return;
        NumLabel _label = GetNumLabelList();
        _label.SetState(type, num, position);
        _label.Alive = true;
        mShowList.Add(_label);
    }
    public void RecycleLabel(EffectLabel label)
    {
        // Only baseType 1 labels go back to the pool. Other labels are just dropped from
        // mShowList, and their objects are left as they are.
        if (label.baseType == 1)
        {
            RecycleNum(label as NumLabel);
        }
        mShowList.Remove(label);
    }

    void RecycleNum(NumLabel label)
    {
        if (mNumList.Count > LabelNum)
        {
            label.Destroy();
            label = null;
        }
        else
        {
            label.LabelModel.transform.parent = _container;
            label.LabelModel.transform.localPosition = Vector3.zero;
            label.LabelModel.SetActive(false);
            mNumList.Add(label);
        }
    }

    public NumLabel GetNumLabelList()
    {
        NumLabel label;
        // Pooled labels are taken from the front, so the longest-idle one is reused first. A new
        // label is parented under the UI camera and left inactive, and it is not added to any list
        // until the caller sets it up.
        if (mNumList.Count != 0)
        {
            label = mNumList[0];
            mNumList.RemoveAt(0);
            return label;
        }
        Object obj = IResManager.Instance.GetRes("force/ui/battlelabel/numlabel", "numlabel");
        GameObject model = GameObjectTool.Instantiate(obj) as GameObject;
        
        label = new NumLabel(model);
        label.LabelModel.transform.parent = _container;
        label.LabelModel.transform.localScale = Vector3.one;
        label.LabelModel.transform.localPosition = Vector3.one; //加大深度 不然显示不出来
        label.LabelModel.gameObject.SetActive(false);
        return label;
    }
}
