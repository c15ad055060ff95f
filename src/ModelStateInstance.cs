/*
 * Forwards Update and FixedUpdate to every registered fight model, in the order the models were
 * added. Init must run before Add. Remove, both update methods and OnDestroy skip the models when
 * the list is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelStateInstance : IMonoBase
{
    private List<IFightModel> mList;

    public void Init()
    {
        mList = new System.Collections.Generic.List<IFightModel>();
    }

    public void Add(IFightModel model)
    {
        mList.Add(model);
    }

    /// <summary>
    /// Removing a model that is not in the list does nothing.
    /// </summary>
    public void Remove(IFightModel model)
    {
        if (mList == null)
            return;
        if (mList.Contains(model))
            mList.Remove(model);
    }

    public override void Update()
    {
        if (mList != null)
        {
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].OnUpdate();
            }
        }
        base.Update();
    }

    public override void FixedUpdate()
    {
        if (mList != null)
        {
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].OnFixedUpdate();
            }
        }
        base.FixedUpdate();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (mList != null)
        {
            mList.Clear();
            mList = null;
        }
    }
}
