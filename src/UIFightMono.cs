/*
 * MonoBehaviour-style host for the fight UI; each Update ticks FightHeroController after the base
 * update.
 */
using UnityEngine;

public class UIFightMono : IMonoBase
{

    public void Init()
    {
    }



    public override void Awake()
    {
    }

    //第一帧执行
    public override void Start()
    {
        Started = true;
    }

    //每帧执行
    public override void Update()
    {
        base.Update();
        FightHeroController.getInstance().OnUpdate();
    }

    //销毁时调用
    public override void OnDestroy()
    {

    }

}
