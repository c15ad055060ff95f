/*
 * Runs one fighting character as a state machine keyed by integer codes: callers send codes
 * through the SendCommand overloads, and each handler checks mState against the states it may not
 * interrupt, then sets mState and mCommand, edits the mCommands queue and plays a clip through
 * ClipMono. Update moves the character each frame for codes 100, 105 and 110, counts down skill
 * warnings and forces death once hp is set and drops to zero. Attack chains step through
 * mPreAttackIndex into mActionDetail.attackdatas, and public hooks such as Attack1DamageCheck,
 * Attack1ToStand and BeAttackToStand finish each stage. SetActionDetail and
 * SetCheckBeAttackDelegate must run before commands, because clip playback, attacks and movement
 * read mAnim, mActionDetail and mCheckBroad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleController : MonoBehaviour
{
	/// <summary>
	/// Current state code. The values used here are -1 idle, 100 move, 102 stop, 105 surround, 110
	/// run away, 300 attack, 304/305/306 hit, 307 stand up, 400 skill, 401 warning and 500 dead.
	/// </summary>
	private int mState = -1;
	/// <summary>
	/// Role type. SetRoleType derives the facing tag and the clip speed multiplier from it. Only
	/// type 0 buffers attack presses through mRoleAttackCommand, moves the camera during skills and
	/// plays walk sound and effects.
	/// </summary>
	private int mRoleType = 1;
    private bool mYZ;
	private int mCommand = -1;
	private int mRoleAttackCommand = -1;
	/// <summary>
	/// Lerp factor that SetCommandMove applies on each call to move mSpeed toward mSpeedMax. A
	/// negative value jumps straight to the maximum.
	/// </summary>
	private float mSpeedDegree = 0.1f;
	/// <summary>
	/// Per-frame step at 60 fps. SetSpeed stores the run speed divided by 100, so a runspeed of 50
	/// gives 0.5.
	/// </summary>
	private float mSpeedMax = 0.5f;
	/// <summary>
	/// Footprint radius, taken in Awake as half the BoxCollider's x size. It is used for the gaps
	/// between roles and for boundary clamping.
	/// </summary>
	private float mNavRodius = 0.8f;
	/// <summary>
	/// Clip speed multiplier set from the role type and from super speed. PlayAnimClip multiplies
	/// it with mAnimBuffRate2 and the requested clip speed.
	/// </summary>
	private float mAnimBuffRate = 1f;
	/// <summary>
	/// Second clip speed multiplier, set by ChangeSpeed from the attack speed factor.
	/// </summary>
	private float mAnimBuffRate2 = 1f;
    private int mMaxYZ;
    private int mCurrentYZ;
    private int mDelYZ;
    private int mTimerYZ;
	/// <summary>
	/// Direction that Update moves along while the command is 100. SetCommandMove sets it, and its
	/// y part is zeroed before each step.
	/// </summary>
	private Vector3 mMoveVec = Vector3.zero;
	/// <summary>
	/// Queue of pending command codes. Update does nothing while it is empty. Each 303 entry is one
	/// attack still owed in the current combo.
	/// </summary>
	private List<int> mCommands;
	/// <summary>
	/// Facing flag. 1 means rotated to 270 degrees (toward negative x) and 0 means rotated to 90
	/// degrees. TurnAward rotates only when the flag has to change.
	/// </summary>
	private int mForwardTag = 1;
	private ClipMono mAnim;
	private AnimationClip mClip;
	/// <summary>
	/// Speed applied in Update. It is zero whenever a command stops the role.
	/// </summary>
	private float mSpeed;
	private string mAttackSound1 = string.Empty;
	private string mAttackSound2 = string.Empty;
	private string mAttackSound3 = string.Empty;
	private string mBeAttackSound = string.Empty;
    private int mId;
    private int mCurrentHp;
    private int mHpMax;
    private bool mHpInited;
    private float mAttackDistance = 3f;
	/// <summary>
	/// SetActive on an "Effect" child of each of these transforms is what ShowWuqiEffect toggles.
	/// </summary>
	public Transform[] mWuqi;
    private int mPressedIndex;
	private IntDelegate FarAttackCallBack;
	private IntDelegate PlaySkillCallBack;
	private VoidDelegate PlayWinCallBack;
	private Transform mYan;
	/// <summary>
	/// Stops SetCommandDie from restarting the "die" clip when it runs again on later frames.
	/// </summary>
	private bool mDiePlayed;
	/// <summary>
	/// One-based position of the running attack in the combo, where 0 means no combo. The matching
	/// attackdatas entry is this value minus 1.
	/// </summary>
	private int mPreAttackIndex;
	private bool mSuperSpeed;
	/// <summary>
	/// Set when a move arrives during a type 0 attack. CheckFaceForward2 then turns toward
	/// mForward.x at the next attack instead of toward the target.
	/// </summary>
	private bool mNeedTranfotmate;
	private Vector3 mForward;
	private ActionDetailData mActionDetail;
    private GameObject mAttack1Effect;
    private GameObject mAttack2Effect;
    private GameObject mAttack3Effect;
    private GameObject mAttack4Effect;

    /// <summary>
    /// Enemy used for facing, attack lunge distance, run-away points and AI movement, through
    /// GetNestRoleTrans.
    /// </summary>
    private Transform mTargetTrans;
    /// <summary>
    /// Role whose footprint SendCommandSurround picks a random point around.
    /// </summary>
    private Transform mLeaderTrans;

    /// <summary>
    /// Skill ids and warning flags for skill slots 1 and 2, plus the countdown length in seconds,
    /// all read by SetCommandWarning.
    /// </summary>
    private int mSkillId1;
    private int mSkillId2;
    private bool mWarning1;
    private bool mWarning2;
    private float mWarningTime;

    public VoidDelegate PlaySkillStartCallBack;
    public VoidDelegate PlaySkillOverCallBack;

    /// <summary>
    /// Target point for surround (105) and for run-away or random walk (110), which Update walks
    /// toward.
    /// </summary>
    private Vector3 mSurroundPos;

    private float mNavSpeed;
    /// <summary>
    /// True while a skill warning counts down. _timeForWarningIndex holds the seconds left, and
    /// mSkillIndex holds the slot that fires when the count ends.
    /// </summary>
    private bool mWarninged;
    private float _timeForWarningIndex;
    private int mSkillIndex;

    /// <summary>
    /// Clamps a position given a radius and returns the corrected point. Movement, attack lunges
    /// and run-away points all pass through it, so it must be set before any of them run.
    /// </summary>
    private Vector3Delegate2 mCheckBroad;

    public void SetSkillCallBack(VoidDelegate s, VoidDelegate o)
    {
        PlaySkillStartCallBack = s;
        PlaySkillOverCallBack = o;
    }

    /// <summary>
    /// Stores the two skill slots. Id 0 in a slot without a warning makes SetCommandWarning do
    /// nothing for that slot.
    /// </summary>
    public void SetSkills(int id1, int id2, bool w1, bool w2, float wt)
    {
        mSkillId1 = id1;
        mSkillId2 = id2;
        mWarning1 = w1;
        mWarning2 = w2;
        mWarningTime = wt;
    }

    public void SetTarget(Transform target)
    {
        mTargetTrans = target;
    }

    public void SetLeader(Transform leader)
    {
        mLeaderTrans = leader;
    }

    public Transform GetTargetTrans()
    {
        return mTargetTrans;
    }

    public Transform GetLeaderTrans()
    {
        return mLeaderTrans;
    }

    public bool GetYZ()
    {
        return mYZ;
    }

    public void SetYZ(bool b)
    {
        mYZ = b;
    }
	
	/// <summary>
	/// The command list must exist before any command arrives. A BoxCollider, when present,
	/// replaces the default 0.8 footprint radius, so a size.x of 2 gives 1.0.
	/// </summary>
	private void Awake()
	{
        
		this.mCommands = new List<int>();
		this.mDiePlayed = false;
		// Adds the RoleAction component that SetHSV, ShowHightLight and the warning display call
		// through GetComponent.
		base.gameObject.AddComponent<RoleAction>();
		this.InitAttackEffect();
		if (base.GetComponent<BoxCollider>() != null)
		{
			this.mNavRodius = base.GetComponent<BoxCollider>().size.x * 0.5f;
		}
	}
	
	/// <summary>
	/// Caches ClipMono here, so PlayAnimClip and every command that plays a clip need this call
	/// first. The run speed goes through SetSpeed and is divided by 100.
	/// </summary>
	public void SetActionDetail(ActionDetailData data)
	{
		this.mAnim = base.GetComponent<ClipMono>();
		this.mActionDetail = data;
		this.mSpeedDegree = this.mActionDetail.runspeeddegree;
		this.SetSpeed((float)data.runspeed);
	}
	
	public ActionDetailData GetActionDetail()
	{
		return this.mActionDetail;
	}

    public float GetRoleBoard()
    {
        return mNavRodius;
    }

    /// <summary>
    /// Caches the inactive child templates attack_1 to attack_4. A missing child leaves its field
    /// null, and PlayAttackEffect then skips that attack number.
    /// </summary>
    private void InitAttackEffect()
    {
        if (base.transform.FindChild("attack_1") != null)
        {
            this.mAttack1Effect = base.transform.FindChild("attack_1").gameObject;
        }
        if (base.transform.FindChild("attack_2") != null)
        {
            this.mAttack2Effect = base.transform.FindChild("attack_2").gameObject;
        }
        if (base.transform.FindChild("attack_3") != null)
        {
            this.mAttack3Effect = base.transform.FindChild("attack_3").gameObject;
        }
        if (base.transform.FindChild("attack_4") != null)
        {
            this.mAttack4Effect = base.transform.FindChild("attack_4").gameObject;
        }
    }
	
	/// <summary>
	/// Plays the effect template for attack number 1 to 4. It reuses a pooled copy under the key
	/// "&lt;name&gt;_AttackNEffect" or clones the template under the role at zero offset, then
	/// hands the instance to RoleManager.DelayAddPool. Other numbers do nothing.
	/// </summary>
	private void PlayAttackEffect(int type)
	{
        GameObject go = null;
        string id = string.Empty;
        if (type == 1)
        {
            go = this.mAttack1Effect;
            id = base.transform.name + "_Attack1Effect";
        }
        else if (type == 2)
        {
            go = this.mAttack2Effect;
            id = base.transform.name + "_Attack2Effect";
        }
        else if (type == 3)
        {
            go = this.mAttack3Effect;
            id = base.transform.name + "_Attack3Effect";
        }
        else if (type == 4)
        {
            go = this.mAttack4Effect;
            id = base.transform.name + "_Attack4Effect";
        }
        if (go != null)
        {
            GameObject go2 = null;
            // A pooled copy already sits under this role, so its particle systems are only
            // restarted. A fresh clone starts playing when it is activated.
            if (ObjectPool.Instance.InPool(id))
            {
                go2 = ObjectPool.Instance.GetPool(id);
                PlayEffect(go2.transform);
            }
            else
            {
                // The clone's name is set to the pool key, so the InPool check can find it when
                // this attack runs again.
                go2 = GameObject.Instantiate(go) as GameObject;
                go2.SetActive(true);
                go2.transform.parent = base.transform;
                go2.transform.localPosition = Vector3.zero;
                go2.name = id;
            }
            // With tag 0 (rotated to 90 degrees), a copy tagged "flip" turns 180 degrees about y.
            // In every other case the local rotation is reset, which also clears a flip left from
            // an earlier use.
            if (this.mForwardTag == 0)
            {
                if (go2.tag == "flip")
                {
                    go2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                }
                else
                {
                    go2.transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                go2.transform.localRotation = Quaternion.identity;
            }
            RoleManager.Instance.DelayAddPool(go2);
        }
	}

    /// <summary>
    /// Walks the hierarchy depth first, children before parent, clearing and replaying every
    /// ParticleSystem so a reused effect restarts from empty.
    /// </summary>
    private void PlayEffect(Transform t)
    {
        int count = t.childCount;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                PlayEffect(t.GetChild(i));
            }
        }
        ParticleSystem ps = t.GetComponent<ParticleSystem>();
        if (ps != null)
        {
            ps.Clear();
            ps.Play();
        }
    }
	
	/// <summary>
	/// Toggles the "Effect" child under each mWuqi transform. A null array does nothing.
	/// </summary>
	public void ShowWuqiEffect(bool show)
	{
        if (this.mWuqi == null)
        {
            return;
        }
        for (int i = 0; i < this.mWuqi.Length; i++)
        {
            if (this.mWuqi[i].FindChild("Effect") != null)
            {
                this.mWuqi[i].FindChild("Effect").gameObject.SetActive(show);
            }
        }
	}
	
    /// <summary>
    /// Plays "win" and runs the callback about 3 seconds later. A second call within that time
    /// replaces the stored callback, and only the latest one runs.
    /// </summary>
    public void PlayWinAction(VoidDelegate callback)
	{
        PlayWinCallBack = callback;
		this.mAnim.Play("win");
        StartCoroutine(DelayPlayWinCallBack());
	}

    /// <summary>
    /// The callback is cleared after it runs, so each PlayWinAction triggers it at most once.
    /// </summary>
    private IEnumerator DelayPlayWinCallBack()
    {
        yield return new WaitForSeconds(3f);
        if (PlayWinCallBack != null)
        {
            PlayWinCallBack();
            PlayWinCallBack = null;
        }
    }

    public void SetHSV(float h, float s, float v)
    {
        GetComponent<RoleAction>().SetHSV(h, s, v);
    }
	
	/// <summary>
	/// Returns early when the value does not change. Only role type 2 reacts, with multiplier 1.2
	/// while on and 1 while off, and the running clip is re-sped without a restart.
	/// </summary>
	public void SetSuperSpeed(bool _bool)
	{
        if (mSuperSpeed == _bool)
        {
            return;
        }
		this.mSuperSpeed = _bool;
        if (mSuperSpeed)
        {
            if (mRoleType == 2)
            {
                mAnimBuffRate = 1.2f;
                PlayAnimClip(mAnim.clip.name, false);
            }
        }
        else
        {
            if (mRoleType == 2)
            {
                mAnimBuffRate = 1f;
                PlayAnimClip(mAnim.clip.name, false);
            }
        }
	}

    /// <summary>
    /// The run speed factor scales the configured runspeed. For example, runspeed 60 with factor
    /// 0.5 gives mSpeedMax 0.3. The attack factor becomes mAnimBuffRate2 and is applied to "run"
    /// now and to later clips.
    /// </summary>
    public void ChangeSpeed(float runSpeed, float attSpeed)
    {
        SetSpeed(this.mActionDetail.runspeed * runSpeed);
        this.mAnimBuffRate2 = attSpeed;
        PlayAnimClip("run", false);
    }
	
	/// <summary>
	/// Sets one speed on every listed clip the role has, but only when the given role type matches
	/// the current one.
	/// </summary>
	private void SetClipSpeed(float speed, int roleType)
	{
		string[] array = new string[]
		{
			"stand",
			"run",
			"skill",
			"attack1",
			"attack2",
			"attack3",
			"standup",
			"die",
			"damage1",
			"damage2",
			"damage3"
		};
		for (int i = 0; i < array.Length; i++)
		{
			if (this.mAnim.GetClip(array[i]) != null && this.mRoleType == roleType)
			{
                this.mAnim.SetSpeed(array[i], speed);
			}
		}
	}

    public void ShowHightLight()
    {
        GetComponent<RoleAction>().ShowHightLight();
    }
	
	public void SetAttackDistance(float _dis)
	{
		this.mAttackDistance = _dis;
	}
	
	/// <summary>
	/// Converts the configured speed to the per-frame step Update uses, so 50 becomes 0.5.
	/// </summary>
	public void SetSpeed(float speed)
	{
        this.mSpeedMax = speed / 100f;
	}
	
	public void SetAttackCallBack(IntDelegate _callback, IntDelegate _playSkillCallBack)
	{
        this.FarAttackCallBack = _callback;
        this.PlaySkillCallBack = _playSkillCallBack;
    }
	
	/// <summary>
	/// Once SetHp has run, zero or less hp reports 500 (dead) even before SetCommandDie has changed
	/// mState.
	/// </summary>
	public int GetState()
	{
        if (mHpInited && this.mCurrentHp <= 0)
        {
            return 500;
        }
		return this.mState;
	}
	
	public int GetRoleType()
	{
		return this.mRoleType;
	}
	
	public void SetSound(string s1, string s2, string s3, string bs)
	{
		this.mAttackSound1 = s1;
		this.mAttackSound2 = s2;
		this.mAttackSound3 = s3;
		this.mBeAttackSound = bs;
	}
	
	/// <summary>
	/// Also forwards the type to DamageController. Types 0 and 3 start facing negative x, and the
	/// others start facing positive x. Types 0, 1 and 3 get multiplier 1.25, type 2 gets 0.9, and
	/// other types keep the current multiplier.
	/// </summary>
	public void SetRoleType(int type)
	{
        this.mRoleType = type;
		base.GetComponent<DamageController>().SetRoleType(type);
		if (this.mRoleType == 0 || this.mRoleType == 3)
		{
			this.mForwardTag = 1;
		}
		else
		{
			this.mForwardTag = 0;
		}
        if (this.mRoleType == 0 || this.mRoleType == 1 || this.mRoleType == 3)
        {
            this.mAnimBuffRate = 1.25f;
        }
        else if (this.mRoleType == 2)
        {
            this.mAnimBuffRate = 0.9f;
        }
	}

    /// <summary>
    /// While presses are counted, sends attack 303 through CommandManager and waits 0.25 s between
    /// them. Once the count is zero it clears the pressed flag every frame. The loop ends only when
    /// the coroutine is stopped.
    /// </summary>
    private IEnumerator IAttackCommand()
    {
        while (true)
        {
            if (mPressedIndex > 0)
            {
                CommandManager.GetInstance().SendCommand(303);
                mPressedIndex--;
                yield return new WaitForSeconds(0.25f);
            }
            else
            {
                CommandManager.GetInstance().SetAttackPressed(false);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Returns false when the role has no clip with this name, and callers use that to fall back to
    /// another clip. The speed always becomes clipspeed × mAnimBuffRate × mAnimBuffRate2, for
    /// example 1 × 1.25 × 1 = 1.25.
    /// </summary>
    public bool PlayAnimClip(string animName, bool force, float clipspeed = 1)
    {
        AnimationClip clip = mAnim.GetClip(animName);
        if (clip != null)
        {
            // Whether or not this clip is already current, force restarts it through Play and
            // records it in mClip. Without force only the speed changes, so a running clip keeps
            // its place.
            if (mAnim.clip == clip)
            {
                if (force)
                {
                    mAnim.SetSpeed(animName, clipspeed * mAnimBuffRate * mAnimBuffRate2);
                    mClip = mAnim.GetClip(animName);
                    mAnim.Play(animName);
                }
                else
                {
                    mAnim.SetSpeed(animName, clipspeed * mAnimBuffRate * mAnimBuffRate2);
                }
            }
            else
            {
                if (force)
                {
                    mAnim.SetSpeed(animName, clipspeed * mAnimBuffRate * mAnimBuffRate2);
                    mClip = mAnim.GetClip(animName);
                    mAnim.Play(animName);
                }
                else
                {
                    mAnim.SetSpeed(animName, clipspeed * mAnimBuffRate * mAnimBuffRate2);
                }
            }
            return true;
			}
			return false;
    }
	
	/// <summary>
	/// attackindex is a zero-based attackdatas index, and 0 means the running attack. It picks a
	/// clip speed so that one stage of the attack takes the configured seconds.
	/// </summary>
	public void SetAttackAnim(int attacktype, int attackindex = 0)
	{
        if (attackindex == 0)
        {
            attackindex = this.mPreAttackIndex - 1;
        }
        // An index at or beyond the table length is ignored without a message.
        if (attackindex < this.mActionDetail.attackdatas.Count)
        {
            AttackDetailData attackDetailData = this.mActionDetail.attackdatas[attackindex];
            if (attackDetailData != null)
            {
                string attackanim_name = attackDetailData.attackanim_name;
                AttackAnimData currentAnimData = GetCurrentAnimData(attackindex);
                AnimationClip clip = mAnim.GetClip(attackanim_name);
                if (clip == null)
                {
                    Debug.LogError("Attack Anim Clip Is None :" + attackanim_name);
                    return;
                }
                // Front stage runs from the start to the damage frame. For example, at 30 fps with
                // damage frame 15 the stage is 0.5 s of clip, and a configured 0.25 s gives speed
                // 2.
                if (attacktype == AttackAnimData.AnimMode_Front)
                {
                    float time = 1.0f / clip.frameRate * currentAnimData.frame_damge;
                    float clipSpeed = time / currentAnimData.anim_front;
                    PlayAnimClip(attackanim_name, false, clipSpeed);
                }
                else if (attacktype == AttackAnimData.AnimMode_Behind)
                {
                    // Behind stage runs from the damage frame to the stand frame. A configured
                    // time of 0 keeps natural speed, because the ratio is then 1.
                    float time = 1.0f / clip.frameRate * (currentAnimData.frame_stand - currentAnimData.frame_damge);
                    float time2 = 0;
                    if (currentAnimData.anim_behind == 0)
                    {
                        time2 = time;
                    }
                    else
                    {
                        time2 = currentAnimData.anim_behind;
                    }
                    float clipSpeed = time / time2;
                    PlayAnimClip(attackanim_name, false, clipSpeed);
                }
                else if (attacktype == AttackAnimData.AnimMode_Complete)
                {
                    // Complete stage runs from the stand frame to the complete frame, stretched or
                    // squeezed to fill anim_long seconds.
                    float time = 1.0f / clip.frameRate * (currentAnimData.frame_complete - currentAnimData.frame_stand);

                    float clipSpeed = time / currentAnimData.anim_long;
                    PlayAnimClip(attackanim_name, false, clipSpeed);
                }
            }
        }
	}
	
	public int GetId()
	{
		return this.mId;
	}
	
	public void SetId(int id)
	{
		this.mId = id;
	}
	
	/// <summary>
	/// Only the first call fixes the maximum, so later calls set current hp against that first
	/// value.
	/// </summary>
	public void SetHp(int hp)
	{
        this.mCurrentHp = hp;
        if (!this.mHpInited)
        {
            this.mHpMax = hp;
            this.mHpInited = true;
        }
	}
	
	/// <summary>
	/// Current hp as a fraction of the first hp set, so 30 of 120 gives 0.25.
	/// </summary>
	public float GetHpDegree()
	{
		return (float)this.mCurrentHp / (float)this.mHpMax;
	}
	
	/// <summary>
	/// Dispatches a bare command code. Code 102 and unknown codes do nothing. Each handler decides,
	/// from mState, whether the role may be interrupted.
	/// </summary>
	public void SendCommand(int cmd)
	{
        switch (cmd)
        {
        // -1 clears the queue before SetCommandNone, which itself returns early for a dead role.
        case -1:
            this.mCommand = -1;
            this.mCommands.Clear();
            this.SetCommandNone();
            break;
        case 303:
            this.SetCommandAttack();
            break;
        case 100:
            this.SendAICommandMove();
            break;
        case 101:
            this.SetCommandStopMove();
            break;
        case 304:
            this.SetCommandBeAttack();
            break;
        case 305:
            this.SetCommandBeAttackBack();
            break;
        case 306:
            this.SetCommandBeAttackFly();
            break;
        case 102:
            break;
        case 105:
            this.SendCommandSurround();
            break;
        case 106:
            this.SendCommandStopSurround();
            break;
        case 411:
            this.SetCommandWarning1();
            break;
        case 412:
            this.SetCommandWarning2();
            break;
        case 110:
            this.SendCommandRunAway();
            break;
        case 112:
            this.SendCommandRandomWalk();
            break;
        }
	}
	
	/// <summary>
	/// Ignored while the win action plays. Outside an attack it starts one at once. During an
	/// attack (state 300) it stores one buffered press in mRoleAttackCommand, which AttackStand
	/// uses for type 0.
	/// </summary>
	public void SetAttackCommand()
	{
        if (IHelp.GetPlayWinAction())
        {
            return;
        }
        if (this.mRoleAttackCommand == -1 && this.mState != 300)
        {
            this.SetCommandAttack();
        }
        else if (this.mRoleAttackCommand == -1)
        {
            // A press that arrives while a buffer is already stored is dropped, so at most one
            // press waits.
            this.mRoleAttackCommand = 1;
        }
	}
    /// <summary>
    /// Acts only when surrounding. It returns the role to idle, standing and clears the surround
    /// point.
    /// </summary>
    public void SendCommandStopSurround()
    {
        if (mState != 105)
        {
            return;
        }
        mState = -1;
        mCommands.Clear();
        mCommand = -1;
        PlayAnimClip("stand", true);
        mSpeed = 0;
        this.mSurroundPos = Vector3.zero;
    }
    
	/// <summary>
	/// States that block this command: dead, skill, stop, attack and the four hit states.
	/// </summary>
	public void SendCommandSurround()
    {
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        if (mLeaderTrans == null)
        {
            return;
        }
        RoleController leaderRoleController = mLeaderTrans.GetComponent<RoleController>();
        float roleBoard = leaderRoleController.GetRoleBoard();
        // Picks a point inside the leader's footprint square. With the leader at x = 5 and radius
        // 0.8, x falls between 4.2 and 5.8. y is fixed at 0.
        float x = UnityEngine.Random.Range(mLeaderTrans.localPosition.x - roleBoard, mLeaderTrans.localPosition.x + roleBoard);
        float z = UnityEngine.Random.Range(mLeaderTrans.localPosition.z - roleBoard, mLeaderTrans.localPosition.z + roleBoard);
        mSurroundPos = new Vector3(x, 0, z);
        AutoForwardLeader();
        // The run clip and speed start only when no command is active, but the destination and
        // facing above are refreshed on every call.
        if (this.mCommand == -1)
        {
            this.mCommands.Add(105);
            this.PlayAnimClip("run", true);
            this.mSpeed = this.mSpeedMax;
            this.mCommand = 105;
            this.mState = 105;
        }
	}

    private Transform GetNestRoleTrans()
    {
        return GetTargetTrans();
    }

    /// <summary>
    /// Uses the same blocking states as movement. Without a target it still starts running toward
    /// the last stored mSurroundPos.
    /// </summary>
    public void SendCommandRunAway()
    {
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        if (mTargetTrans != null)
        {
            RoleController enemyRoleController = mTargetTrans.GetComponent<RoleController>();
            // Doubles the enemy's footprint radius, so the random area around the enemy spans 2 ×
            // 2.5 = 5 radii on each side.
            float enemyRoleBoard = enemyRoleController.GetRoleBoard() * 2;

            mSurroundPos = GetPosRunAway(mTargetTrans.position, enemyRoleBoard, 2.5f, false);
            AutoForwardPos(mSurroundPos);
        }

        // The run clip is played at 0.65 speed, and Update also scales movement by 0.65 for code
        // 110.
        if (this.mCommand == -1)
        {
            this.mCommands.Add(110);
            this.PlayAnimClip("run", true, 0.65f);
            this.mSpeed = this.mSpeedMax;
            this.mCommand = 110;
            this.mState = 110;
        }

    }

    /// <summary>
    /// Returns a random point on the ground plane near pos, shaped by which side of the square
    /// around pos this role sees, then clamped by mCheckBroad. inrange is not read.
    /// </summary>
    private Vector3 GetPosRunAway(Vector3 pos, float board, float size, bool inrange)
    {
        float posx = pos.x;
        float posz = pos.z;
        float mePosX = transform.position.x;
        float mePosZ = transform.position.z;
        // Corners of the square of half-size board centred on pos, expressed as offsets from this
        // role's position.
        Vector2 conner1 = new Vector2(posx - board - mePosX, posz - board - mePosZ);
        Vector2 conner2 = new Vector2(posx + board - mePosX, posz - board - mePosZ);
        Vector2 conner3 = new Vector2(posx - board - mePosX, posz + board - mePosZ);
        Vector2 conner4 = new Vector2(posx + board - mePosX, posz + board - mePosZ);
        List<Vector2> roleConner = new List<Vector2>();
        roleConner.Add(conner1);
        roleConner.Add(conner2);
        roleConner.Add(conner3);
        roleConner.Add(conner4);

        // Finds the corner pair with the widest angle between them as seen from this role, which
        // are the two corners that bound the square's outline.
        float maxAngle = 0;
        Vector2 conner5 = Vector3.zero;
        Vector2 conner6 = Vector3.zero;
        for (int i = 0; i < roleConner.Count - 1; i++)
        {
            Vector2 conner7 = roleConner[i];
            for (int j = i + 1; j < roleConner.Count; j++)
            {
                Vector2 conner8 = roleConner[j];
                float angle = Vector2.Angle(conner7, conner8);
                if (maxAngle < angle)
                {
                    maxAngle = angle;
                    conner5 = conner7;
                    conner6 = conner8;
                }
            }
        }

        // Samples a point within board × size of pos on x and z. With board 1.6 and size 2.5 that
        // is ±4 units.
        float rx = UnityEngine.Random.Range(pos.x - board * size, pos.x + board * size);
        float rz = UnityEngine.Random.Range(pos.z - board * size, pos.z + board * size);
        Vector2 give = new Vector2(rx, rz);
        // When the sample is within maxAngle of both bounding corner vectors, it is replaced by
        // one of four points built on the lines through conner5 and conner6: two keep the sample's
        // x, and two keep its z.
        if (Vector2.Angle(give, conner5) < maxAngle && Vector2.Angle(give, conner6) < maxAngle)
        {
            Vector2 give1 = new Vector2(give.x, (mePosZ - conner5.y) / (mePosX - conner5.x) * (give.x - conner5.x) + conner5.y);
            Vector2 give2 = new Vector2(give.x, (mePosZ - conner6.y) / (mePosX - conner6.x) * (give.x - conner6.x) + conner6.y);
            Vector2 give3 = new Vector2((mePosX - conner5.x) / (mePosZ - conner5.y) * (give.y - conner5.y) + conner5.x, give.y);
            Vector2 give4 = new Vector2((mePosX - conner6.x) / (mePosZ - conner6.y) * (give.y - conner6.y) + conner6.x, give.y);

            Vector2 me = new Vector2(pos.x, pos.z);
            List<Vector2> roleGive = new List<Vector2>();
            roleGive.Add(give1);
            roleGive.Add(give2);
            roleGive.Add(give3);
            roleGive.Add(give4);
            // Keeps the candidate nearest to pos. minLengh 0 marks that no candidate has been
            // taken yet, so the first one is always accepted.
            float minLengh = 0;
            foreach (Vector2 g in roleGive)
            {
                float len = Vector3.Distance(g, me);
                if (minLengh == 0)
                {
                    give = g;
                    minLengh = len;
                }
                else
                {
                    if (minLengh > len)
                    {
                        give = g;
                        minLengh = len;
                    }
                }
            }
        }
        // mCheckBroad must be set, or this call fails. The clamp uses board, which is the doubled
        // radius here.
        give = mCheckBroad(give, board);

        return new Vector3(give.x, 0, give.y);
    }

    /// <summary>
    /// Picks a random point around the role's own position within 2 × radius × 2.5 on each axis,
    /// then walks there using run-away code 110.
    /// </summary>
    public void SendCommandRandomWalk()
    {
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        float board = GetRoleBoard() * 2;
        mSurroundPos = GetPosRunAway(transform.position, board, 2.5f, false);
        AutoForwardPos(mSurroundPos);
        if (this.mCommand == -1)
        {
            this.mCommands.Add(110);
            this.PlayAnimClip("run", true, 0.65f);
            this.mSpeed = this.mSpeedMax;
            this.mCommand = 110;
            this.mState = 110;
        }

    }
    
    /// <summary>
    /// Does nothing without a target. Otherwise it moves toward the target along the flat direction
    /// between local positions.
    /// </summary>
    public void SendAICommandMove()
	{
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        Transform nestRole = GetNestRoleTrans();
        if (nestRole != null)
        {
            Vector3 dir = (nestRole.localPosition - base.transform.localPosition).normalized;
            // Because y is zeroed after normalising, a height difference leaves the vector shorter
            // than 1 and so slows the step.
            dir.y = 0;
            SetCommandMove(dir);
        }
	}

    /// <summary>
    /// Only code 400 (skill) uses the integer parameter, as the skill slot.
    /// </summary>
    public void SendCommand(int cmd, int param)
    {
        switch (cmd)
        {
        case 400:
            this.SetCommandSkill(param);
            break;
        default:
            break;
        }
    }
	
	public void SendCommand(int cmd, Vector3 vec)
    {
        switch (cmd)
        {
        case 100:
            this.SetCommandMove(vec);
            break;
        default:
            break;
        }
	}
	
	/// <summary>
	/// Resets to idle unless dead. When the role has no "stand" clip it falls back to "run". It
	/// also clears any buffered attack press.
	/// </summary>
	public void SetCommandNone()
	{
        if (mState == 500)
        {
            return;
        }
		this.mCommands.Clear();
		this.mDiePlayed = false;
        mState = -1;
		this.mCommand = -1;
        if (PlayAnimClip("stand", true))
        {
        }
        else
        {
            PlayAnimClip("run", true);
        }
		this.StopTrail();
		this.mSpeed = 0f;
		this.mRoleAttackCommand = -1;
	}

    /// <summary>
    /// Sets state 102, which blocks movement, attacks, skills and most hits until SetCommandNone,
    /// Pause or Resume resets the state.
    /// </summary>
    public void SetCommandStop()
    {
        this.mCommands.Clear();
        this.mState = 102;
        this.mCommand = -1;
        this.PlayAnimClip("stand", true);
        this.StopTrail();
        this.mSpeed = 0f;
    }

    /// <summary>
    /// Resets to idle standing with an empty queue, even from state 500, unlike SetCommandNone.
    /// </summary>
    public void SetCommandPause()
    {
        this.mCommands.Clear();
        this.mDiePlayed = false;
        mState = -1;
        this.mCommand = -1;
        this.PlayAnimClip("stand", true);
        this.StopTrail();
        this.mSpeed = 0f;
    }

    public void SetCommandResume()
    {
        this.mCommands.Clear();
        this.mDiePlayed = false;
        mState = -1;
        this.mCommand = -1;
        this.PlayAnimClip("stand", true);
        this.StopTrail();
        this.mSpeed = 0f;
    }

    public void SetNaveMeshDisable()
    {
    }

	/// <summary>
	/// A repeat call while already standing up is ignored, so the "standup" clip is not restarted.
	/// </summary>
	private void SetCommandStandUp()
	{
        bool flag = false;
        if (this.mCommand == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        mState = 307;
        this.mCommand = 307;
		this.mCommands.Clear();
		this.PlayAnimClip("standup", true);
		this.StopTrail();
		this.mSpeed = 0f;
	}
	
	/// <summary>
	/// After a type 2 role's DieComplete this returns at once. While flying from a hit (306) it
	/// also returns, and Update calls it again on later frames while hp stays at or below zero.
	/// </summary>
	public void SetCommandDie()
	{
        if (mBossDieComplete)
        {
            return;
        }
        bool flag = false;
        if (mState == 306)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        this.mCommands.Clear();
		// A role without a "die" clip goes straight to DieComplete. Otherwise the clip plays once,
		// guarded by mDiePlayed.
		if (this.mAnim.GetClip("die") != null)
		{
			if (!this.mDiePlayed)
			{
				this.mDiePlayed = true;
				this.PlayAnimClip("die", true);
			}
		}
		else
		{
			this.DieComplete();
		}
        // Dead state is set even when the death is already running, so other commands keep being
        // blocked.
        mState = 500;
        this.mCommand = 500;
		this.mSpeed = 0f;
	}
	/// <summary>
	/// Attack presses are accepted during movement and during an attack (300), but not during
	/// skill, stop, fly hit, stand up or death.
	/// </summary>
	private void SetCommandAttack()
	{
        bool flag = false;
        if (mState == 400 ||
            mState == 102 ||
            mState == 306 ||
            mState == 307 ||
            mState == 500)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }

		// Counts queued 303 entries. One more must still fit in attackdatas, so with 3 attacks a
		// fourth queued press is refused.
		int attackCount = this.GetAttackCommondCount();
        if (CheckCommondAttack(attackCount + 1))
        {
            // Cancels movement so the attack plays in place.
            if (this.mCommands.Contains(100))
            {
                this.mCommands.Remove(100);
                this.mSpeed = 0f;
            }
			
            // With no combo running, or with a combo whose queued presses are all used, this
            // starts from the first attack. Example: with 3 attacks and an empty queue, the press
            // plays attack 1 and leaves one 303 entry.
            if (this.mPreAttackIndex == 0 || (this.mPreAttackIndex != 0 && attackCount == 0))
            {
                this.mPreAttackIndex = 0;
                this.mCommands.Clear();
                this.mCommands.Add(303);
                this.PlayAttackNext();
            }
            else if (CheckCommondAttack(this.mPreAttackIndex + attackCount))
            {
                // During a combo the press is queued only if the current index plus the queued
                // presses stays within the table. From attack 1 with one entry, 1 + 1 = 2 ≤ 3, so
                // a second entry is added.
                this.mCommands.Add(303);
            }
        }
	}

	/// <summary>
	/// Counts queued attack presses (code 303) in mCommands.
	/// </summary>
	private int GetAttackCommondCount()
	{
		int num = 0;
		for (int i = 0; i < this.mCommands.Count; i++)
		{
			if (this.mCommands[i] == 303)
			{
				num++;
			}
		}
		return num;
	}
	
	private void StartTrail()
	{
	}
	
	private void StopTrail()
	{
	}
	
	/// <summary>
	/// Unlike the vector overload, this plays "run" directly through ClipMono without the speed
	/// multipliers and leaves mSpeed unchanged.
	/// </summary>
	public void SetCommandMove() 
    {
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
		{
			return;
		}
		this.StopTrail();
        if (!this.mCommands.Contains(100))
		{
            this.mCommands.Add(100);
		}
		this.mAnim.Play("run");
		this.mClip = this.mAnim.GetClip("run");
        mState = 100;
        this.mCommand = 100;
	}
	
	/// <summary>
	/// Turns toward the x direction of vec and ramps mSpeed toward its maximum on each call. The
	/// run clip restarts only when no command is active.
	/// </summary>
	private void SetCommandMove(Vector3 vec)
	{
        bool flag = false;
        if (mState == 500 ||
            mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
		{
            // A type 0 role that is attacking remembers the direction, so its next attack faces
            // the way the input points.
            if (mRoleType == 0 && this.mState == 300)
            {
                mNeedTranfotmate = true;
                mForward = vec;
            }
            return;
		}
		this.StopTrail();
		this.mMoveVec = vec;
		this.TurnAward(vec.x);
		// Example: at speed 0 with maximum 0.5 and degree 0.1, the first call gives 0.05 and the
		// next gives 0.095.
		if (this.mSpeed < this.mSpeedMax)
		{
            if (this.mSpeedDegree < 0)
            {
                this.mSpeed = this.mSpeedMax;
            }
            else
            {
                this.mSpeed = Mathf.Lerp(this.mSpeed, this.mSpeedMax, this.mSpeedDegree);
            }
		}
        if (this.mCommand == -1)
        {
            this.mCommands.Add(100);
            this.PlayAnimClip("run", true);
            this.mState = 100;
            this.mCommand = 100;
        }
	}
	
	/// <summary>
	/// Stopping is refused while attacking, hit, using a skill, stopped, standing up or dead, so a
	/// move release cannot cut those short.
	/// </summary>
	private void SetCommandStopMove()
	{
        bool flag = false;
        if (mState == 400 ||
            mState == 102 ||
            mState == 300 ||
            mState == 304 ||
            mState == 305 ||
            mState == 306 ||
            mState == 500 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
		this.StopTrail();
        mState = -1;
		this.mCommands.Clear();
		this.mCommand = -1;
		this.PlayAnimClip("stand", true);
		this.mSpeed = 0f;
		this.mRoleAttackCommand = -1;
	}
	
	/// <summary>
	/// Unlike the other commands, a skill can interrupt an attack (300) and a light hit (304). It
	/// replaces the queue with 400 and picks a clip by slot.
	/// </summary>
	private void SetCommandSkill(int skillIndex)
	{
        bool flag = false;
        if (mState == 102 ||
            mState == 305 ||
            mState == 306 ||
            mState == 500 ||
            mState == 307)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
		this.StopTrail();
        mCommands.Clear();
        mCommands.Add(400);
        PlaySkillAnim(skillIndex);
        mState = 400;
        mCommand = 400;
	}

    /// <summary>
    /// Slot 1 or 2 only. A slot without a warning fires at once if its skill id is not 0. A slot
    /// with a warning starts a countdown and shows the warning through RoleAction.
    /// </summary>
    private void SetCommandWarning(int index)
    {
        bool flag = false;
        if (mState == 102 ||
            mState == 305 ||
            mState == 306 ||
            mState == 500 ||
            mState == 307 ||
            mState == 400 ||
            mState == 401)
        {
            flag = true;
        }
        if (flag)
        {
            return;
        }
        if (index != 1 && index != 2)
        {
            return;
        }
        int skillid = 0;
        bool warning = false;
        if (index == 1)
        {
            if (mWarning1)
            {
                warning = true;
            }
            skillid = mSkillId1;
        }
        if (index == 2)
        {
            if (mWarning2)
            {
                warning = true;
            }
            skillid = mSkillId2;
        }
        Debug.Log("play skill :" + skillid);
        if (!warning)
        {

            if (skillid != 0)
            {
                ForcePlaySkill(index);
            }
            return;
        }

        // A warning already counting down is not restarted, but mSkillIndex still switches to this
        // slot, and the countdown fires it.
        mSkillIndex = index;
        if (!mWarninged)
        {
            _timeForWarningIndex = mWarningTime;
            mWarninged = true;
            GetComponent<RoleAction>().SetWarning(true, mSkillIndex);
            mState = 401;
            mCommands.Clear();
            // Code 410 keeps the queue and command non-empty, because Update returns before
            // reaching CheckSkill when the command is -1 or the queue is empty.
            mCommands.Add(410);
            mCommand = 410;
        }



    }

    /// <summary>
    /// Subtracts frame time until the countdown reaches zero or below. With 1.5 s at 60 fps that is
    /// about 90 frames, after which the skill fires and the warning is removed.
    /// </summary>
    private void CheckSkill()
    {
        if (mWarninged)
        {
            if (_timeForWarningIndex <= 0)
            {
                Debug.Log("start skill");
                ForcePlaySkill(mSkillIndex);
                GetComponent<RoleAction>().SetWarning(false, mSkillIndex);
                mWarninged = false;
            }
            else
            {
                _timeForWarningIndex -= Time.deltaTime;
            }
        }
    }

    private void SetCommandWarning1()
    {
        SetCommandWarning(1);
    }

    private void SetCommandWarning2()
    {
        SetCommandWarning(2);
    }

    private void SetCommandWarning3()
    {
        SetCommandWarning(3);
    }

    /// <summary>
    /// Enters skill state with no blocking check, faces the target and hands the slot to
    /// PlaySkillCallBack. It does not play a clip itself.
    /// </summary>
    public void ForcePlaySkill(int index)
    {
        mCommands.Clear();
        mCommands.Add(400);
        mState = 400;
        mCommand = 400;
        AutoForwardTarget();
        if (PlaySkillCallBack != null)
        {
            PlaySkillCallBack(index);
        }

    }

    /// <summary>
    /// Slot 1 prefers "skill1" and slot 2 prefers "skill2". Each falls back to the other skill clip
    /// and then to "attack1". Any other slot only logs an error.
    /// </summary>
    private void PlaySkillAnim(int index)
    {
        if (index == 1)
        {
            if (mAnim.GetClip("skill1") != null)
            {
                PlayAnimClip("skill1", true);
            }
            else if (mAnim.GetClip("skill2") != null)
            {
                PlayAnimClip("skill2", true);
            }
            else
            {
                PlayAnimClip("attack1", true);
            }
        }
        else if (index == 2)
        {
            if (mAnim.GetClip("skill2") != null)
            {
                PlayAnimClip("skill2", true);
            }
            else if (mAnim.GetClip("skill1") != null)
            {
                PlayAnimClip("skill1", true);
            }
            else
            {
                PlayAnimClip("attack1", true);
            }
        }
        else
        {
            Debug.LogError("大哥！！！又配错了！！！！ 你把技能的playanim 配出界了！！！");
        }
    }

	/// <summary>
	/// Roles of types 0 to 3 are not interrupted by a light hit during skill, stop, attack, other
	/// hits, stand up or death. Other types are always interrupted.
	/// </summary>
	private void SetCommandBeAttack()
	{
        bool flag = false;
        if (mRoleType == 0 ||
            mRoleType == 1 ||
            mRoleType == 2 ||
            mRoleType == 3)
        {
            if (mState == 400 ||
                mState == 102 ||
                mState == 300 ||
                mState == 304 ||
                mState == 305 ||
                mState == 306 ||
                mState == 307 ||
                mState == 500)
            {
                flag = true;
            }
        }
        else
        {
            flag = false;
        }
        // The hit sound plays even when the hit does not change the state.
        if (this.mBeAttackSound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(this.mBeAttackSound);
        }
        if (flag)
        {
            return;
        }
        this.StopTrail();
        mCommands.Clear();
        mCommands.Add(304);
        mCommand = 304;
        PlayAnimClip("damage1", true);
        mState = 304;
		
	}
	
	private void SetCommandBeAttackBack()
	{
        bool flag = false;
        if (mRoleType == 0 ||
            mRoleType == 1 ||
            mRoleType == 2 ||
            mRoleType == 3)
        {
            // Compared with the light hit, 304 is not in the list, so a knock-back can replace a
            // light hit already running.
            if (mState == 400 ||
                mState == 102 ||
                mState == 300 ||
                mState == 305 ||
                mState == 306 ||
                mState == 307 ||
                mState == 500)
            {
                flag = true;
            }
        }
        else
        {
            flag = false;
        }
		if (this.mBeAttackSound != string.Empty)
		{
			FightSoundManager.Instance.PlaySound(this.mBeAttackSound);
		}
        if (flag)
        {
            return;
        }
		this.StopTrail();
        this.mCommands.Clear();
        this.mCommands.Add(305);
		this.PlayAnimClip("damage2", true);
		if (this.mRoleType == 3)
		{
			UnityEngine.Debug.Log("be attack ");
		}
        mState = 305;
        this.mCommand = 305;
	}
	
	/// <summary>
	/// Only skill, stop and death block a fly hit, for every role type, so it interrupts attacks,
	/// other hits and stand up.
	/// </summary>
	private void SetCommandBeAttackFly()
	{
        bool flag = false;
        if (mState == 400 ||
            mState == 102 ||
            mState == 500)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
		if (this.mBeAttackSound != string.Empty)
		{
			FightSoundManager.Instance.PlaySound(this.mBeAttackSound);
		}
        if (flag)
        {
            return;
        }
		this.StopTrail();
        this.mCommands.Clear();
        this.mCommands.Add(306);
		this.PlayAnimClip("damage3", true);
        mState = 306;
        this.mCommand = 306;
	}

	/// <summary>
	/// Called at each attack start. A stored move direction wins and is consumed. Otherwise roles
	/// other than type 0 turn toward their target.
	/// </summary>
	private void CheckFaceForward2()
	{
        if (this.mNeedTranfotmate)
        {
            this.TurnAward(this.mForward.x);
            this.mNeedTranfotmate = false;
        }
        else if (this.mRoleType != 0)
        {
            this.AutoForwardTarget();
        }
	}
	
	private void AutoForwardTarget()
	{
        Transform nest = GetNestRoleTrans();
        if (nest != null)
        {
            LookAtEnemy(nest.localPosition);
        }
	}

    private void AutoForwardPos(Vector3 pos)
    {
        LookAtEnemy(pos);
    }

    /// <summary>
    /// Faces the stored surround point, but only when a leader is set.
    /// </summary>
    private void AutoForwardLeader()
    {
        if (this.mLeaderTrans != null)
        {
            this.LookAtEnemy(this.mSurroundPos);
        }
    }
	
	/// <summary>
	/// Compares local x only. An equal x leaves the facing as it is.
	/// </summary>
	public void LookAtEnemy(Vector3 pos)
	{
        if (pos.x < base.transform.localPosition.x)
        {
            this.TurnAward(-1f);
        }
        else if (pos.x > base.transform.localPosition.x)
        {
            this.TurnAward(1f);
        }
	}
	
	/// <summary>
	/// Turning right sets rotation 90 and tag 0, and turning left sets rotation 270 and tag 1. A
	/// zero x, or the current direction, changes nothing.
	/// </summary>
	private void TurnAward(float x)
	{
        if (x > 0f)
        {
            if (this.mForwardTag == 1)
            {
                this.mForwardTag = 0;
                base.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
            }
        }
        else if (x < 0f && this.mForwardTag == 0)
        {
            this.mForwardTag = 1;
            base.transform.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
        }
	}

    /// <summary>
    /// Clamps a position with this role's own footprint radius.
    /// </summary>
    public Vector3 CheckRoleBoard(Vector3 pos)
    {
        return mCheckBroad(pos, GetRoleBoard());
    }

    public void SetCheckBeAttackDelegate(Vector3Delegate2 callback)
    {
        mCheckBroad = callback;
    }
	/// <summary>
	/// Runs when an attack reaches its stand point. It drops one queued press, then either chains
	/// the next attack or finishes the combo with the complete stage and returns to idle.
	/// </summary>
	public void AttackStand()
	{
		this.RemoveCommond(303);
        // Type 0 chains only on the buffered press. Past the last attack the index wraps to 0, so
        // with 3 attacks a fourth press plays attack 1 again.
        if (mRoleType == 0)
        {
            if (mRoleAttackCommand == 1)
            {
                mRoleAttackCommand = -1;
                if (mPreAttackIndex >= mActionDetail.attackdatas.Count)
                {
                    mPreAttackIndex = 0;
                }
                PlayAttackNext();
            }
            else
            {
                SetAttackAnim(AttackAnimData.AnimMode_Complete);
                mPreAttackIndex = 0;
                mState = -1;
                mCommand = -1;
                mCommands.Clear();
                mNeedTranfotmate = false;
            }
		}
		else if (this.mCommands.Count > 0)
		{
            if (this.mRoleType == 3)
            {
                Debug.Log("attakc stand 2");
            }
            // Other types follow the queue head. A 303 that still fits chains the next attack. Any
            // other code resets the combo index and is left for Update to handle.
            this.mCommand = this.mCommands[0];
            if (this.mCommand == 303 && CheckCommondAttack(this.mPreAttackIndex + 1))
            {
                this.PlayAttackNext();
            }
            else
            {
                this.mPreAttackIndex = 0;
                Debug.Log("next command :" + this.mCommand);
            }
		}
		else
		{
			this.SetAttackAnim(AttackAnimData.AnimMode_Complete);
			this.mPreAttackIndex = 0;
            this.mState = -1;
            this.mCommand = -1;
            this.mCommands.Clear();
		}
	}

    /// <summary>
    /// Takes a one-based attack number, which fits when it is at most the number of entries. With 3
    /// entries, 3 fits and 4 does not.
    /// </summary>
    private bool CheckCommondAttack(int attackindex)
    {
        if (attackindex <= mActionDetail.attackdatas.Count)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Maps attack numbers 1 to 4 onto the three stored attack sounds. Any other number gives an
	/// empty string, which AttackDamageCheck skips.
	/// </summary>
	private string GetCurrentAttackSound(int attackindex)
	{
        if (attackindex == 1)
        {
            return this.mAttackSound1;
        }
        else if (attackindex == 2)
        {
            return this.mAttackSound2;
        }
        else if (attackindex == 3)
        {
            return this.mAttackSound2;
        }
        else if (attackindex == 4)
        {
            return this.mAttackSound3;
        }
        return string.Empty;
	}

    public void SetState(int state)
    {
        mState = state;
    }
	private bool RemoveCommond(int Commond)
	{
		if (this.mCommands.Contains(Commond))
		{
			this.mCommands.Remove(Commond);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 0 means the running attack. An index out of range, including -1 when no combo runs, falls
	/// back to the last entry, so at least one entry must exist.
	/// </summary>
	public AttackFlyData GetCurrentAttackFlyData(int type = 0)
	{
        if (type == 0)
        {
            type = mPreAttackIndex - 1;
        }
        if (type >= mActionDetail.attackdatas.Count || type < 0)
        {
            type = mActionDetail.attackdatas.Count - 1;
        }
        AttackFlyData flyData = new AttackFlyData();
        AttackDetailData attackData = this.mActionDetail.attackdatas[type];
        flyData.flymode = attackData.hitfly_anim;
        flyData.movetype = attackData.hitfly_type;
        flyData.time = attackData.hitfly_time;
        flyData.distance = attackData.hitfly_distance;
        return flyData;
	}

    /// <summary>
    /// Returns null and logs when the index is out of range. The sound is chosen by mPreAttackIndex
    /// even when another index is passed.
    /// </summary>
    public AttackDamgeData GetCurrentAttackDamgeData(int type = 0)
    {
        if (type == 0)
        {
            type = mPreAttackIndex - 1;
        }
        if (type >= 0 && this.mActionDetail.attackdatas.Count > type)
        {
            AttackDamgeData damgeData = new AttackDamgeData();
            AttackDetailData attackData = this.mActionDetail.attackdatas[type];
            damgeData.sound = this.GetCurrentAttackSound(this.mPreAttackIndex);
            damgeData.shakeanim = attackData.attackshake_anim;
            damgeData.shakesize = attackData.attackshake_size;
            damgeData.shaketime = attackData.attackshake_time;
            damgeData.damgetype = attackData.attack_mode;
            return damgeData;
        }
        Debug.LogError("This Role Id :" + this.mId + " Have No Attack Index :" + type);
        return null;
        
    }

    /// <summary>
    /// 0 means the running attack, so index 0 itself resolves to mPreAttackIndex - 1.
    /// </summary>
    public AttackAnimData GetCurrentAnimData(int type = 0)
    {
        if (type == 0)
        {
            type = mPreAttackIndex - 1;
        }
            AttackAnimData animData = new AttackAnimData();
            AttackDetailData attackData = this.mActionDetail.attackdatas[type];
            animData.anim_front = attackData.attackanim_front;
            animData.anim_behind = attackData.attackanim_behind;
            animData.anim_long = attackData.attackanim_long;
            animData.frame_damge = attackData.attackframe_damge;
            animData.frame_stand = attackData.attackframe_stand;
            animData.frame_complete = attackData.attackframe_complete;

            return animData;
    }
	/// <summary>
	/// Advances the combo by one, faces, restarts the attack clip and then applies the front stage
	/// speed. It plays the matching effect, resets DamageController's hit list, enters attack state
	/// and lunges.
	/// </summary>
	public void PlayAttackNext()
	{
        this.mPreAttackIndex++;
        this.CheckFaceForward2();
        string name = this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackanim_name;
        this.PlayAnimClip(name, true);
        this.SetAttackAnim(AttackAnimData.AnimMode_Front);
        this.PlayAttackEffect(this.mPreAttackIndex);
        this.GetComponent<DamageController>().Clear();
        this.StartTrail();
        this.mCommand = 303;
        this.mState = 300;
        PlayAttackMove();
	}
    /// <summary>
    /// Moves along the facing direction by the configured lunge distance, shortened to the gap to
    /// the target so the role stops at the target's edge.
    /// </summary>
    private void PlayAttackMove()
    {
        Transform targetTrans = GetNestRoleTrans();
        float distance = this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackmove_distance;
        if (targetTrans != null)
        {
            // Example: centres 2.5 apart with radii 0.8 and 0.8 leave a 0.9 gap, so a configured 2
            // becomes 0.9. Overlapping roles give 0 and no lunge.
            float realDistance = CalculateDistance(targetTrans, base.transform);
            if (realDistance < 0)
            {
                realDistance = 0;
            }
            if (realDistance < distance)
            {
                distance = realDistance;
            }
        }
        Vector3 desPos = base.transform.position + distance * base.transform.forward;
        desPos = mCheckBroad(desPos, GetRoleBoard());

        // iTween tweens the position over the configured time with the configured easing type.
        iTween.EaseType easetype = ActionHelp.GetCommonTween(this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackmove_type);
        float tiem = this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackmove_time;
        iTween.MoveTo(this.gameObject, iTween.Hash(new object[] 
        			{
        				"time", 
                        tiem,
        				"position", 
                        desPos,
        				"easeType",
                        easetype
        			}));
    }
    /// <summary>
    /// Centre distance minus both footprint radii, which is negative when the roles overlap.
    /// </summary>
    private float CalculateDistance(Transform role, Transform target)
    {
        float cellDis = GetRoleBoard() + role.GetComponent<RoleController>().GetRoleBoard();
        return Vector3.Distance(role.position, target.position) - cellDis;
    }
	
	/// <summary>
	/// Ends the combo and returns to idle standing.
	/// </summary>
	public void AttackComplete()
	{
		this.mPreAttackIndex = 0;
		this.SetCommandNone();
	}
    /// <summary>
    /// Resets to idle like SetCommandNone, then plays "fly" on this role and cross-fades "fly" on
    /// its "aircraft" child, which must exist with an Animation component.
    /// </summary>
    public void FlySkillComplete()
    {
        if (this.mState == 500)
        {
            return;
        }
        this.mCommands.Clear();
        this.mDiePlayed = false;
        this.mState = -1;
        this.mCommand = -1;
        if (PlayAnimClip("flyskill", true))
        {
        }
        else
        {
            PlayAnimClip("run", true);
        }
        this.mSpeed = 0f;
        this.mRoleAttackCommand = -1;
        Debug.Log(1111);
        mAnim.Play("fly");
        transform.FindChild("aircraft").GetComponent<Animation>().CrossFade("fly");
    }
    /// <summary>
    /// Runs at the damage point of the current attack. It switches the clip to its behind-stage
    /// speed, deals damage by attack mode, then plays the attack sound and shakes the camera.
    /// </summary>
    public void AttackDamageCheck()
    {
        AttackDamgeData damgeData = GetCurrentAttackDamgeData();
        if (damgeData == null)
        {
            Debug.LogError("Attack Get Data Is Null");
            return;
        }
        this.SetAttackAnim(AttackAnimData.AnimMode_Behind);
        if (damgeData.damgetype == AttackDamgeData.AttackMode_Melee)
        {
            this.GetComponent<DamageController>().ReleaseDamageList(this.mPreAttackIndex, this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackrange_distance, this.mActionDetail.attackdatas[this.mPreAttackIndex - 1].attackrange_anger);
        }
        else if (damgeData.damgetype == AttackDamgeData.AttackMode_Remote)
        {

                // Remote attacks fire FarAttackCallBack a number of times by combo position.
                // Attacks 1 and 2 fire once with hit type 1, attack 3 twice with type 1, and
                // attack 4 three times with type 3.
                if (mPreAttackIndex == 1 || mPreAttackIndex == 2)
                {
                    StartCoroutine(RemoteAttack(1,1));
                }
                else if (mPreAttackIndex == 3)
                {
                    StartCoroutine(RemoteAttack(2,1));
                }
                else if (mPreAttackIndex == 4)
                {
                    StartCoroutine(RemoteAttack(3,3));
                }
        }
        if (damgeData.sound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(damgeData.sound);
        }
        // "idle" as the shake animation means no camera shake.
        if (damgeData.shakeanim != "idle")
        {
            CameraController.Instance.Shake(damgeData.shakeanim, damgeData.shaketime, damgeData.shakesize, damgeData.shakedelay);
        }
    }

    /// <summary>
    /// Fires once, waits 0.2 s, then starts itself with one less. A count of 3 gives callbacks at
    /// about 0, 0.2 and 0.4 s.
    /// </summary>
    private IEnumerator RemoteAttack(int index, int hittype)
    {
        if (index > 0)
        {
            index--;
            if (this.FarAttackCallBack != null)
            {
                this.FarAttackCallBack(hittype);
            }
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(RemoteAttack(index, hittype));
        }
    }

    private void PlayAttack2()
    {
        this.PlayAttackNext();
    }
	
	private void PlayAttack3()
	{
        this.PlayAttackNext();
	}
	
	private void PlayAttack4()
	{
        this.PlayAttackNext();
	}
	
	/// <summary>
	/// The numbered Attack hooks all share three handlers, so the same code serves attacks 1 to 4.
	/// </summary>
	public void Attack1ToStand()
	{
		this.AttackStand();
	}
	
	public void Attack1DamageCheck()
	{
		this.AttackDamageCheck();
	}
	
	public void Attack1Complete()
	{
		this.SetCommandNone();
	}
	
	public void Attack2DamageCheck()
	{
		this.AttackDamageCheck();
	}
	
	public void Attack2ToStand()
	{
		this.AttackStand();
	}
	
	public void Attack2Complete()
	{
		this.SetCommandNone();
	}
	
	public void Attack3DamageCheck()
	{
		this.AttackDamageCheck();
	}
	
	public void Attack3ToStand()
	{
		this.AttackStand();
	}
	
	public void Attack3Complete()
	{
		this.SetCommandNone();
	}
	
	public void Attack4DamageCheck()
	{
		this.AttackDamageCheck();
	}
	
	public void Attack4ToStand()
	{
		this.AttackStand();
	}
	
	public void Attack4Complete()
	{
		this.SetCommandNone();
	}

    private bool mBossDieComplete;

	/// <summary>
	/// Marks a type 2 role's death as finished, which makes further SetCommandDie calls return, and
	/// tells DamageController the role has died.
	/// </summary>
	public void DieComplete()
	{
        if (mRoleType == 2)
        {
            mBossDieComplete = true;
        }
        this.GetComponent<DamageController>().SetDamageDie();
	}
	
	/// <summary>
	/// After a light hit, a living role returns to idle and a role at zero hp dies.
	/// </summary>
	public void BeAttackToStand()
	{
        if (mCurrentHp > 0)
        {
            this.SetCommandNone();
        }
        else
        {
            SetCommandDie();
        }
	}
	
	public void BeAttackBackToStand()
	{
        if (mCurrentHp > 0)
        {
            this.SetCommandNone();
        }
        else
        {
            SetCommandDie();
        }
	}
	
	/// <summary>
	/// After a fly hit, a living role gets up through "standup" instead of going straight to idle.
	/// </summary>
	public void BeAttackFlyToStandUp()
	{
        if (mCurrentHp > 0)
        {
            this.SetCommandStandUp();
        }
        else
        {
            SetCommandDie();
        }
	}
	
	public void StandUpComplete()
	{
		this.SetCommandNone();
	}
	
	public void SkillComplete()
	{
        SetCommandNone();
        return;
	}
	
    private bool isfollow = false;
	/// <summary>
	/// For type 0, the camera follows the "Bip01" child during the skill, and isfollow records this
	/// so SkillComplete2 can give the camera back.
	/// </summary>
	public void SkillStart()
	{
        Transform nest = this.transform.FindChild("Bip01");
        isfollow = true;
        if (this.mRoleType == 0)
        {
            CameraController.Instance.SetTarget(nest);
            this.PlaySkillStartCallBack();
        }

	}
	
    private Vector3 mOldPos;

	/// <summary>
	/// The root takes the bone's x and z while keeping its own height. The bone then gets x and z
	/// of the root with its old height.
	/// </summary>
	public void SkillComplete2()
	{
        Transform nest = this.transform.FindChild("Bip01");
        Vector3 vec = nest.position;
        float y = vec.y;
        vec.y = this.transform.position.y;
        this.transform.position = vec;
        vec.x = this.transform.position.x;
        vec.z = this.transform.position.z;
        vec.y = y;
        nest.position = vec;
        // The camera returns to the root only if SkillStart moved it, and only once, because
        // isfollow is cleared.
        if (this.mRoleType == 0)
        {
            if (isfollow)
            {
                isfollow = false;
                CameraController.Instance.SetTarget(this.transform);
                this.PlaySkillOverCallBack();
            }
        }
        this.SetCommandNone();
	}

    /// <summary>
    /// Only type 0 plays the step sound and the dust effect.
    /// </summary>
    public void WalkSound()
    {
        if (mRoleType == 0)
        {
            FightSoundManager.Instance.PlayStaticSound();
            WalkEffect();
        }
    }
    
    /// <summary>
    /// Spawns the dust effect at the role's local position and facing under the same parent, then
    /// returns it to the pool after 5 s.
    /// </summary>
    private void WalkEffect()
    {
        string p = "force/effect/yan";
        // A pooled copy has its particles cleared and replayed. The pool may still hand back null,
        // in which case nothing is spawned.
        if (ObjectPool.Instance.InPool(p))
        {
            GameObject go = ObjectPool.Instance.GetPool(p);
            if (go == null) { return; }
            go.transform.parent = base.transform.parent;
            go.transform.localPosition = base.transform.localPosition;
            go.transform.forward = base.transform.forward;
            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ps.Clear();
                ps.Play();
            }
            StartCoroutine(DelayDestroy(go));
        }
        else
        {
            // No pooled copy, so the prefab is loaded by path and bundle name through IResManager.
            // A missing resource or a failed instantiate spawns nothing.
            string s = ComTool.GetABNameByPath(p);
            UnityEngine.Object objEffect = IResManager.Instance.GetRes(p, s);
            if (objEffect == null)
            {
                return;
            }
            GameObject goEffect = GameObjectTool.Instantiate(objEffect);
            if (goEffect == null)
            {
                return;
            }
            goEffect.transform.parent = base.transform.parent;
            goEffect.transform.localPosition = base.transform.localPosition;
            goEffect.transform.forward = base.transform.forward;
            // The instance is named with the path, the same string used as the key in the InPool
            // check above.
            goEffect.name = p;
            StartCoroutine(DelayDestroy(goEffect));
        }
    }

    public void PlayBeAttackSound()
    {
        if (this.mBeAttackSound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(this.mBeAttackSound);
        }
    }

    private IEnumerator DelayDestroy(GameObject go)
    {
        yield return new WaitForSeconds(5);
        ObjectPool.Instance.AddPool(go);
    }
    /// <summary>
    /// Lifts the role 2 units, then eases it back to its stored local position over 0.2 s.
    /// </summary>
    public void ShowTime()
    {
        mOldPos = transform.localPosition;
        transform.localPosition += new Vector3(0f, 2.0f, 0f);
        iTween.MoveTo(gameObject, iTween.Hash(new object[]
                    {
        				"time", 
                        0.2f,
                        "islocal",
                        true,
        				"position", 
                        mOldPos,
                        "oncompletetarget",
                        gameObject,
        				"oncomplete",
                        "OnShowTimeComplete",
        				"easeType",
                        iTween.EaseType.easeOutExpo
        			}));
    }
        
    private void OnShowTimeComplete()
    {

    }
	private void FixedUpdate()
	{
	}
    /// <summary>
    /// Does nothing while paused, after the fight ends or during the win action. Otherwise it
    /// checks for death, then advances whichever movement command is active and any warning
    /// countdown.
    /// </summary>
    private void Update()
    {
        if (IHelp.GetGamePause() || IHelp.GetFightOver() || IHelp.GetPlayWinAction())
        {
            return;
        }

        // Runs every frame while hp is at or below zero. SetCommandDie's own guards keep the death
        // from restarting.
        if (this.mHpInited && this.mCurrentHp <= 0)
        {
            this.SetCommandDie();
        }
        // Movement and warning countdown need both an active command and a non-empty queue.
        if (this.mCommand == -1 || this.mCommands.Count == 0)
        {
            return;
        }
		if (this.mCommand == 100)
		{
            if (mState == 400)
            {
                return;
            }
            if (this.mSpeed > 0f)
            {
                this.mMoveVec.y = 0f;

                // 60 / targetFrameRate keeps distance per second steady. At 30 fps the factor is
                // 2, so speed 0.5 moves 1 unit per frame, and the result is clamped by
                // mCheckBroad.
                Vector3 v = base.transform.position + this.mMoveVec * this.mSpeed * (60f / Application.targetFrameRate);
                v = CheckRoleBoard(v);
                base.transform.position = v;
            }
		}
        // Surround walks straight toward mSurroundPos at full speed.
        if (this.mCommand == 105)
        {
            if (this.mSpeed > 0f)
            {
                Vector3 v = (this.mSurroundPos - transform.position).normalized;
                v.y = 0f;
                transform.position += v * this.mSpeed * (60f / Application.targetFrameRate);
            }
        }
        if (this.mCommand == 110)
        {
            if (this.mSpeed > 0f)
            {
                Vector3 v = (this.mSurroundPos - transform.position).normalized;
                v.y = 0f;
                // Run-away moves at 0.65 of speed and stops at idle once x and z are both within
                // 0.1 of the target point.
                transform.position += v * this.mSpeed * 0.65f * (60f / Application.targetFrameRate);
                if (FloatEqual(transform.position.x, this.mSurroundPos.x))
                {
                    if (FloatEqual(transform.position.z, this.mSurroundPos.z))
                    {
                        SetCommandNone();
                    }
                }
            }
        }
        if (mWarninged)
        {
            CheckSkill();
        }
    }
    
    /// <summary>
    /// True when the two values differ by less than 0.1, so 1.05 and 1.0 match but 1.1 and 1.0 do
    /// not.
    /// </summary>
    public bool FloatEqual(float fLhs, float fRhs)
    {
        float a = fLhs - fRhs;
        return ((-0.1f < a) && (0.1f > a)) ? true : false;
    }
	
	/// <summary>
	/// Drops the attack and skill callbacks so they are not called after destruction.
	/// </summary>
	private void OnDestroy()
	{
		this.FarAttackCallBack = null;
        this.PlaySkillCallBack = null;
	}
}
