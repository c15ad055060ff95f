/*
 * Times effect objects and destroys them once their time is up. Each DelayEffectMono counts
 * seconds and asks FightSkillManager to remove it when done. EffectDelayInstance keeps the list,
 * ticks it every frame, and destroys each entry on removal or on its own destruction.
 */
using System.Collections.Generic;

public class DelayEffectMono {
    public DelayEffectMono() {
    }

    private float mTime;
    private float mMaxTime;
    private UnityEngine.GameObject mEffect;

    /// <summary>
    /// The limit is compared with seconds summed from Time.deltaTime, not with a frame count.
    /// </summary>
    public void Init(float _maxFrame, UnityEngine.GameObject effect) {
        mMaxTime = _maxFrame;
        mEffect = effect;
    }

    public void OnUpdate() {
        // After Destroy the effect is null, so an entry left in a list stops counting and never
        // asks for removal again.
        if (mEffect == null) {
            return;
        }
        mTime += UnityEngine.Time.deltaTime;
        if (mTime >= mMaxTime) {
            FightSkillManager.GetInstance().RemoveDelayEffect(this);
        }
    }

    public void Destroy() {
        if (mEffect != null) {
            GameObjectTool.Destroy(mEffect);
            mEffect = null;
        }
    }
}

public class EffectDelayInstance : IMonoBase {
    public EffectDelayInstance() {
    }

    System.Collections.Generic.List<DelayEffectMono> mList;

    public void Init() {
        mList = new System.Collections.Generic.List<DelayEffectMono>();
    }

    public override void Start() {
        base.Start();
    }

    public void Add(DelayEffectMono delayEffect) {
        mList.Add(delayEffect);
    }

    /// <summary>
    /// The entry's effect is destroyed even when the entry was not in the list.
    /// </summary>
    public void Remove(DelayEffectMono delayEffect) {
        if (mList.Contains(delayEffect)) {
            mList.Remove(delayEffect);
        }
        delayEffect.Destroy();
        delayEffect = null;
    }

    public override void Update() {
        base.Update();
        if (mList == null) {
            return;
        }
        for (int i = 0; i < mList.Count; i++) {
            mList[i].OnUpdate();
        }

    }

    public override void OnDestroy() {
        base.OnDestroy();
        if (mList == null) {
            return;
        }
        for (int i = 0; i < mList.Count; i++) {
            mList[i].Destroy();
            mList[i] = null;
        }
        mList.Clear();
        mList = null;
    }
}
