/*
 * A lazily created singleton that starts fight skills and spawns effects that are removed after a
 * delay. PlayBehavior looks up the skill data, picks a SkillMonoType class by data.type,
 * initialises it with the given model and registers it with SceneScriptManager, setting isSkill.
 * DestroyBehavior and the two Clear methods unregister an instance and reset the flag. The effect
 * methods clone a prefab, parent and place it, then wrap it in a DelayEffectMono that is added to
 * the EffectDelayInstance registered in Init. That means Init must run before any effect is
 * played, and Unload unregisters the delay instance again.
 */
using UnityEngine;
using System.Collections.Generic;

//同时存在一个 主角技能实例 和 baby 技能实例
public class SencePartCreats
{
    public int index;

    public Vector3 LockPos;

    //创建站位(基本作废)
    public Dictionary<int, Transform> mCreatPos;
}

public class FightSkillManager
{
    private static FightSkillManager _self = null;

    public static FightSkillManager GetInstance()
    {
        if (_self != null)
            return _self;
        _self = new FightSkillManager();
        return _self;
    }

    /// <summary>
    /// isSkill is a single shared flag, so ending any skill clears it, even while another instance
    /// may still be registered.
    /// </summary>
    public bool GetSkillState()
    {
        return isSkill;
    }
    
    //----------------------------------------------
    //          技能实例部分 BEGIN
    //----------------------------------------------

    private bool isSkill = false;

    /// <summary>
    /// Created in Init and dropped in Unload. AddDelayEffect and RemoveDelayEffect rely on it, so
    /// they belong between those two calls.
    /// </summary>
    private EffectDelayInstance mEffectDelayInstance;

    //Skill persistent path
    private SkillMonoType100 mSkillMono100;

    //Skill Normal
    private SkillMonoType200 mSkillMono;

    public void Init()
    {
        //关卡内特效延时插件
        mEffectDelayInstance = new EffectDelayInstance();
        // Every registered instance gets a ClassName. The name-based DestroyBehavior(string) and
        // HasBehavior pass a name straight to SceneScriptManager.
        mEffectDelayInstance.ClassName = "EffectDelayInstance";
        mEffectDelayInstance.Init();
        SceneScriptManager.Reg(mEffectDelayInstance);
    }

    public void AddDelayEffect(DelayEffectMono delayMono)
    {
        mEffectDelayInstance.Add(delayMono);
    }

    public void RemoveDelayEffect(DelayEffectMono delayMono)
    {
        mEffectDelayInstance.Remove(delayMono);
    }


    //Delete SkillBehavior
    public void DestroyBehavior(IMonoBase mono)
    {
        // The flag is cleared before unregistering. Nothing else is released here, unlike in
        // ClearSkillMono.
        isSkill = false;
        SceneScriptManager.UnReg(mono);
    }

    public void DestroyBehavior(string name)
    {
        isSkill = false;
        SceneScriptManager.UnReg(name);
    }

    public bool HasBehavior(string name)
    {
        return SceneScriptManager.HasIMonoBase(name);
    }

    //skillid 根据技能基础数据中的type 选取实例类型
    //创建出技能基础数据中SkillData
    //注册SkillData对象并将技能所需的数据模型传递进技能实例
    public void PlayBehavior(int skillId, IFightModel model)
    {
        isSkill = true;
        SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(skillId);
        //技能类型0，瞬时引爆技能
        if (data.type == 0)
        {
            SkillMonoType0 mSkillMono0 = new SkillMonoType0();
            mSkillMono0.ClassName = "SkillMonoType0";
            mSkillMono0.Init(data, model);
            SceneScriptManager.Reg(mSkillMono0);
        }

        if (data.type == 1)
        {
            SkillMonoType1 mSkillMono1 = new SkillMonoType1();
            mSkillMono1.ClassName = "SkillMonoType1";
            mSkillMono1.Init(data, model);
            SceneScriptManager.Reg(mSkillMono1);
        }
        //技能类型2，开心小熊抽取技能
        else if (data.type == 2)
        {
            SkillMonoType2 mSkill = new SkillMonoType2();
            mSkill.ClassName = "SkillMonoType2";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //技能类型4，调用drag插件
        else if (data.type == 4)
        {
            SkillMonoType4 mSkill = new SkillMonoType4();
            mSkill.ClassName = "SkillMonoType4";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //技能类型5，等级抽取少量奖励
        else if (data.type == 5)
        {
            SkillMonoType5 mSkill = new SkillMonoType5();
            mSkill.ClassName = "SkillMonoType5";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //技能类型6，等级抽取大量奖励
        else if (data.type == 6)
        {
            SkillMonoType6 mSkill = new SkillMonoType6();
            mSkill.ClassName = "SkillMonoType6";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //技能类型7，配表修改技能类型6里的数据
        else if (data.type == 7)
        {
            SkillMonoType7 mSkill = new SkillMonoType7();
            mSkill.ClassName = "SkillMonoType7";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //技能类型8，hero持续技能
        else if (data.type == 8)
        {
            SkillMonoType8 mSkill = new SkillMonoType8();
            mSkill.ClassName = "SkillMonoType8";
            mSkill.Init(data, model);
            SceneScriptManager.Reg(mSkill);
        }
        //persistent path 用作主角技能
        else if (data.type == 100)
        {
            // Types 100 and 200 are also kept in fields, so ClearSkillMono100 and ClearSkillMono
            // can reach them later. SetSkillMono100 can assign the type 100 field from outside.
            mSkillMono100 = new SkillMonoType100();
            mSkillMono100.ClassName = "SkillMonoType100";
            mSkillMono100.Init(data, model);
            SceneScriptManager.Reg(mSkillMono100);
        }
        //普通技能类型 技能统一播放效果ui
        else if (data.type == 200)
        {
            mSkillMono = new SkillMonoType200();
            mSkillMono.ClassName = "SkillMonoType200";
            mSkillMono.Init(data, model);
            SceneScriptManager.Reg(mSkillMono);
        }
    }

    public void ClearSkillMono()
    {
        // Does nothing unless a type 200 skill is currently held.
        if (mSkillMono != null)
        {
            // The fly-UI callback below fires only when a type 200 skill was actually cleared.
            // Like DestroyBehavior for the other types, the ended skill clears isSkill.
            isSkill = false;
            // The order is: unregister, run OnDestroy, drop the field, and only then notify the
            // fly-UI callback.
            SceneScriptManager.UnReg(mSkillMono);
            mSkillMono.OnDestroy();
            mSkillMono = null;
            //200技能结束时 invoke 其他飞行引导ui 是否可以显示状态
            //此乃配合战斗中的引导

            if (FightManager.GetInstance().VoidDShowFlyUi != null)
                FightManager.GetInstance().VoidDShowFlyUi();
        }
    }

    public void SetSkillMono100(SkillMonoType100 _skill)
    {
        mSkillMono100 = _skill;
    }

    public void ClearSkillMono100()
    {
        if (mSkillMono100 != null)
        {
            // Like ClearSkillMono, the ended skill clears isSkill; Restore runs first, while the
            // instance is still registered.
            isSkill = false;
            mSkillMono100.Restore();
            SceneScriptManager.UnReg(mSkillMono100);
            mSkillMono100.OnDestroy();
            mSkillMono100 = null;
        }
    }

    //播放爆炸特效
    public void PlayBoomEffect(Object obj, Vector3 pos)
    {
        //提高画质可见
        if (IHelp.GetEffect() >= 2)
        {
            GameObject _obj = GameObjectTool.Instantiate(obj) as GameObject;
            _obj.transform.parent = FightManager.GetInstance().GetContainer();
            _obj.transform.position = pos;
            _obj.SetActive(true);

            //延时执行
            DelayEffectMono _delayEffect = new DelayEffectMono();
            //5s后销毁特效
            _delayEffect.Init(5, _obj);
            GetInstance().AddDelayEffect(_delayEffect);
        }
    }

    //根据传入值生成特效缩放到场景中
    public void PlayEffect(Vector3 pos, Transform parent, string path)
    {
        // Empty paths are skipped. If the resource fails to load, this overload returns silently,
        // while the overload with a delay time logs an error.
        if (IHelp.GetEffect() >= 2 && path != string.Empty)
        {
            string _ab = ComTool.GetABNameByPath(path);
            Object _obj = IResManager.Instance.GetRes(path, _ab);
            if (_obj == null)
                return;
            GameObject _effect = GameObjectTool.Instantiate(_obj) as GameObject;
            _effect.transform.parent = parent;
            // The position is local, so pos is read relative to the given parent.
            _effect.transform.localPosition = pos;
            //延时对象
            DelayEffectMono _delayEffect = new DelayEffectMono();
            //5s后销毁特效
            _delayEffect.Init(5, _effect);
            GetInstance().AddDelayEffect(_delayEffect);
        }
    }

    public void PlayEffect(Vector3 pos, Transform trans, string path, float delaytime)
    {
        if (IHelp.GetEffect() >= 2 && path != string.Empty)
        {
            string _ab = ComTool.GetABNameByPath(path);
            Object _obj = IResManager.Instance.GetRes(path, _ab);
            if (_obj == null)
            {
                Debug.LogError("skill res is losing !!!!!!! please check path :" + path);
                return;
            }
            GameObject _effect = GameObjectTool.Instantiate(_obj) as GameObject;
            // The clone goes under trans's parent and copies trans's local rotation, so it lines
            // up with trans in the same space. Its lifetime is delaytime instead of a fixed 5
            // seconds.
            _effect.transform.parent = trans.parent;
            _effect.transform.localPosition = pos;
            _effect.transform.localRotation = trans.localRotation;
            //延时对象
            DelayEffectMono _delayEffect = new DelayEffectMono();
            _delayEffect.Init(delaytime, _effect);
            GetInstance().AddDelayEffect(_delayEffect);
        }
    }

    //被击特效播放
    public void PlayBeAttackEffect(Vector3 pos)
    {
        if (IHelp.GetEffect() >= 2)
        {
            // Uses the beattack effect path, which LabelFightManger preloads, and places the
            // effect at a world position under the fight container.
            string path = FightEffectPaths.EffectBeattackPath;
            string _ab = ComTool.GetABNameByPath(path);
            Object _obj = IResManager.Instance.GetRes(path, _ab);
            GameObject _effect = GameObjectTool.Instantiate(_obj) as GameObject;
            _effect.transform.parent = FightManager.GetInstance().GetContainer();
            _effect.transform.position = pos;
            //延时对象
            DelayEffectMono _delayEffect = new DelayEffectMono();
            _delayEffect.Init(5, _effect);
            GetInstance().AddDelayEffect(_delayEffect);
        }
    }

    //攻击特效播放
    public void PlayAttackEffect(GameObject obj, Transform parent)
    {
        // Unlike the other effect methods, this one ignores the effect-level setting. The clone
        // takes obj's own local position and rotation under the new parent.
        GameObject _obj = GameObjectTool.Instantiate(obj) as GameObject;
        _obj.transform.parent = parent;
        _obj.transform.localPosition = obj.transform.localPosition;
        _obj.transform.localRotation = obj.transform.localRotation;
        _obj.SetActive(true);
        DelayEffectMono _delayEffect = new DelayEffectMono();

        _delayEffect.Init(5, _obj);
        GetInstance().AddDelayEffect(_delayEffect);
    }

    //技能实例销毁时执行
    public void Unload()
    {
        // Only the delay instance is unregistered here; skill instances are left alone.
        if (mEffectDelayInstance != null)
        {
            SceneScriptManager.UnReg(mEffectDelayInstance);
            mEffectDelayInstance = null;
        }
    }
    //----------------------------------------------
    //          技能实例部分 END
    //----------------------------------------------
}
