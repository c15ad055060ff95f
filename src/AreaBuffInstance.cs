/*
 * Holds area buffs, ticks each one every frame in Update, and destroys a buff on Remove or when
 * this object is destroyed. Init must run before Add, since only Init creates the list.
 */
using System.Collections.Generic;
public class AreaBuffInstance : IMonoBase {
    public AreaBuffInstance() {
    }

    private System.Collections.Generic.List<IBuffBase> mList;

    public void Init() {
        mList = new System.Collections.Generic.List<IBuffBase>();
    }

    public void Add(IBuffBase buff) {
        mList.Add(buff);
    }

    public void Remove(IBuffBase buff) {
        if (mList == null) {
            return;
        }
        // A buff that is not in the list is left alone, so a second Remove of the same buff does
        // not call its OnDestroy again.
        if (mList.Contains(buff)) {
            buff.OnDestroy();
            mList.Remove(buff);

        }
    }

    #region mono

    public override void Update() {
        if (mList != null) {
            for (int i = 0; i < mList.Count; i++) {
                mList[i].OnUpdate();
            }
        }
        base.Update();
    }

    public override void OnDestroy() {
        base.OnDestroy();
        if (mList != null) {
            for (int i = 0; i < mList.Count; i++) {
                mList[i].OnDestroy();
            }
            mList.Clear();
            mList = null;
        }
    }

    #endregion
}
