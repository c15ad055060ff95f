/*
 * Runs one cast of a skill. Init takes the skill's config row and the casting fight model. It
 * caches the caster's type, its position at cast time and the skill's frame timing table, and
 * splits the shaketype string into a queue of camera shakes. Each unpaused Update advances a shake
 * timer and fires the front queued shake once its start time is reached, so shakes fire in list
 * order. Subclasses build on this: GetHpFrame reads hurt timings, GetOtherCamps and GetMyCamps
 * pick target lists from FightManager, and InSkillRange tests a target against a box in front of
 * the caster.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
public class ISkillMono : IMonoBase
{
    protected int mRoleType = 1;

    protected SkillData mSkillData;

    protected IFightModel mAttackModel;

    /// <summary>
    /// Captured once in Init and not refreshed as the caster moves, so damage dealt later in the
    /// skill still uses the cast-time position.
    /// </summary>
    protected Vector3 mAttackModelPosion;

    /// <summary>
    /// Subclasses read key 0 as the number of seconds to stay in their first state.
    /// </summary>
    protected Dictionary<int, float> mFrameDic;

    protected int mSkillId = -1;

    /// <summary>
    /// Pending shakes, each in the form start_strength_speed_name. They are consumed from the
    /// front, one per frame at most.
    /// </summary>
    private List<string> mShakeParam;

    private float mShakeTime;

    public override void Start()
    {
        base.Start();
    }

    public virtual void Init(SkillData skillData, IFightModel model)
    {
        this.mSkillData = skillData;
        this.mAttackModel = model;
        this.mFrameDic = skillData.frame;
        this.mRoleType = this.mAttackModel.type;
        this.mAttackModelPosion = this.mAttackModel.GetPosition();
        this.mShakeParam = new List<string>();
        string shaketype = this.mSkillData.shaketype;
        // An empty shaketype leaves the queue empty, so Update fires no shake. For example,
        // "0.2_1_2_shake1;0.5_1_1_shake3" queues two entries.
        if (shaketype != string.Empty)
        {
            string[] array = shaketype.Split(new char[]
            {
                ';'
            });
            for (int i = 0; i < array.Length; i++)
            {
                this.mShakeParam.Add(array[i]);
            }
        }
    }

    /// <summary>
    /// Builds a new list on every call so the caller can remove entries as they fire. An empty
    /// hurtframe gives one empty entry, because string.Split behaves that way.
    /// </summary>
    public virtual List<string> GetHpFrame()
    {
        string hurtframe = this.mSkillData.hurtframe;
        string[] array = hurtframe.Split(new char[]
        {
            ';'
        });
        List<string> list = new List<string>();
        for (int i = 0; i < array.Length; i++)
        {
            list.Add(array[i]);
        }
        return list;
    }

    /// <summary>
    /// Camp 0 gets the list GetEnemyModels returns. Any other camp gets a new list holding the main
    /// role and the baby, each only if it is not null.
    /// </summary>
    public virtual List<IFightModel> GetOtherCamps(int camp)
    {
        if (camp == 0)
        {
            return FightManager.GetInstance().GetEnemyModels();
        }
        List<IFightModel> list = new List<IFightModel>();
        if (FightManager.GetInstance().GetMainRole() != null)
        {
            list.Add(FightManager.GetInstance().GetMainRole());
        }
        if (FightManager.GetInstance().GetBaby() != null)
        {
            list.Add(FightManager.GetInstance().GetBaby());
        }
        return list;
    }

    /// <summary>
    /// The mirror of GetOtherCamps: camp 1 gets the enemy list, and any other camp gets the main
    /// role and baby.
    /// </summary>
    public virtual List<IFightModel> GetMyCamps(int camp)
    {
        if (camp == 1)
        {
            return FightManager.GetInstance().GetEnemyModels();
        }
        List<IFightModel> list = new List<IFightModel>();
        if (FightManager.GetInstance().GetMainRole() != null)
        {
            list.Add(FightManager.GetInstance().GetMainRole());
        }
        if (FightManager.GetInstance().GetBaby() != null)
        {
            list.Add(FightManager.GetInstance().GetBaby());
        }
        return list;
    }

    public virtual bool InSkillRange(float forward, float x1, float x2, float z, Transform owner, Transform target)
    {
        bool result = false;
        bool flag = false;
        bool flag2 = false;
        if (owner == null || target == null)
        {
            return false;
        }
        // The x offset is multiplied by the caster's forward.x, so it becomes positive in front of
        // a caster facing along x. The z offset is used as is, and y is ignored.
        Vector3 vector = new Vector3((target.position - owner.position).x * owner.forward.x, 0f, (target.position - owner.position).z);
        vector.x -= forward;
        if (Mathf.Abs(vector.z) <= z)
        {
            flag2 = true;
        }
        // x1 is an inclusive upper bound and x2 an exclusive lower bound. For example, owner at
        // x=0 facing +x, target at x=3 and z=0.5, with forward=1, x1=3, x2=0, z=1: vector.x=2 and
        // |0.5|<=1, so the result is true. If the owner faces -x, vector.x=-4 and the result is
        // false.
        if (vector.x <= x1 && vector.x > x2)
        {
            flag = true;
        }
        if (flag && flag2)
        {
            result = true;
        }
        return result;
    }

    public override void Update()
    {
        // While paused, neither the base update nor the shake timer advances.
        if (IHelp.GetGamePause())
        {
            return;
        }
        base.Update();
        this.mShakeTime += Time.deltaTime;
        if (this.mShakeParam.Count > 0)
        {
            string[] array = this.mShakeParam[0].Split(new char[]
            {
                '_'
            });
            // InvariantCulture makes "0.5" parse the same in every locale. The fields are start
            // time, strength, speed and the name of the shake.
            float num = float.Parse(array[0], CultureInfo.InvariantCulture);
            float num2 = float.Parse(array[1], CultureInfo.InvariantCulture);
            float speed = float.Parse(array[2], CultureInfo.InvariantCulture);
            string text = array[3];
            // The name shake3 is always played as its looping variant.
            if (text == "shake3")
            {
                text = "shake3_loop";
            }
            // The timer counts from cast start, so each entry's time is absolute rather than a gap
            // after the previous shake.
            if (this.mShakeTime >= num)
            {
                this.mShakeParam.RemoveAt(0);
                CameraController.Instance.Shake(text, num2, speed, 0f);
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        this.mSkillData = null;
        this.mAttackModel = null;
    }
}
