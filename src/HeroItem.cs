/*
 * Drives one hero slot in the fight bar: portrait, death marker and a two-layer health bar.
 * mHpPower shows current health at once. mHpPowerBG trails behind after damage and shrinks a
 * little each OnUpdate until it meets the front bar. A slot is built either by the full
 * CreateHero, which initialises at once, or by CreateHero(model) followed by InitData. ChangeHp
 * applies health deltas, clamps them and, for the main hero, toggles the fight danger warning.
 * Clicking the portrait asks FightHeroController to switch to this slot's id unless the fight is
 * over or misCD is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroItem
{
    protected AsynTexture mHeroIcon;
    protected UISprite mBackGround;
    protected UISprite mDiepic;
    protected AsynTexture mSkillIcom;
    private UISprite mCD;
    private bool misCD;
    private UISprite mHpPower;
    private UISprite mHpPowerBG;
    private UISprite mHpBg;
    private int mPos;
    private int mSkillPos;
    private int mId;
    private int mHeroId;
    private string mIcom;
    private string mSIcom;
    private string mIcomBg;
    private int mMinWidth;
    private int mMaxSp;
    private int mCurrentSp;
    private Transform transform;
    private GameObject mHero;
    private List<VoidDelegate> taskList;


    /// <summary>
    /// Plain flag stored and read only through SetActive/GetActive; it does not touch the
    /// GameObject.
    /// </summary>
    private bool mActive;
    public void SetActive(bool ac)
    {
        mActive = ac;
    }
    public bool GetActive()
    {
        return mActive;
    }
    #region
    public static HeroItem CreateHero(int pos,int heroid,string icon,int currenthp,int maxhp,GameObject model) 
    {
        // This path leaves mId at 0 and mMain at its default true.
        HeroItem hi = new HeroItem();
        hi.mHeroId = heroid;
        hi.mIcom = icon;
        // The slot starts at the passed current health.
        hi.mCurrentHp = currenthp;
        hi.mPos = pos;
        hi.mMaxHp =maxhp;
        hi.transform = model.transform;
        hi.Init();
        return hi;
    }
    public static HeroItem CreateHero(GameObject _model)
    {
        // No Init here; InitData must be called before any other method, since the UI fields stay
        // null until Init runs.
        HeroItem hi = new HeroItem();
        hi.transform = _model.transform;
        return hi;
    }
    public void InitData(int id, int heroid, string icon, int currenthp, int maxhp,bool _main)
    {
        mId = id;
        mHeroId = heroid;
        mIcom = icon;
        mCurrentHp = currenthp;
        mMaxHp = maxhp;
        mMain = _main;
        transform.gameObject.SetActive(true);
        Init();
    }

    private void Init()
    {
        // The pending task list is rebuilt on every Init.
        taskList = new List<VoidDelegate>();

        mHero = transform.FindChild("hero").gameObject;
        mHeroIcon = transform.FindChild("hero/rolepic").GetComponent<AsynTexture>();
        mBackGround = transform.FindChild("hero/kuangpic").GetComponent<UISprite>();

        mHpPower = transform.FindChild("power/hp/power").GetComponent<UISprite>();
        mHpPowerBG = transform.FindChild("power/hp/powerbg").GetComponent<UISprite>();
        mHpBg = transform.FindChild("power/hp/bg").GetComponent<UISprite>();
        mDiepic = transform.FindChild("hero/diepic").GetComponent<UISprite>();
        if (transform.FindChild("hero/mask") != null)
        {
            mCD = transform.FindChild("hero/mask").GetComponent<UISprite>();
        }
        // Full bar width is captured only on the first Init, marked by −1, because later Inits
        // would read an already shortened width.
        if (mMaxWidth == -1)
        {
            mMaxWidth = mHpPower.width;
            mMinWidth = mHpPower.minWidth;
        }
        HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mHeroId);

        // An empty icon name keeps whatever texture was there before.
        if (mIcom!=string.Empty)
        {
            mHeroIcon.ClearData();
            mHeroIcon.SetData(mIcom, Vector3.one);
        }
        float x = (float)mCurrentHp / (float)mMaxHp;
        // e.g. 30 of 100 health with a full width of 200 gives 60.
        float num = (float)mMaxWidth * x;
        mHpPower.width = Mathf.FloorToInt(num);
        mHpPowerBG.width = Mathf.FloorToInt(num);
        mHero.SetActive(true);
        if (mCurrentHp <= 0)
        {
            mCurrentHp = 0;
            mHeroIcon.GetComponent<AnimatedAlpha>().alpha = 0.4f;
            mHpPower.gameObject.SetActive(false);
            mHpPowerBG.gameObject.SetActive(false);
            mDiepic.gameObject.SetActive(true);
        }
        else
        {
            mHeroIcon.GetComponent<AnimatedAlpha>().alpha = 1f;
            mHpPower.gameObject.SetActive(true);
            mHpPowerBG.gameObject.SetActive(true);
            mDiepic.gameObject.SetActive(false);
        }
        // Heroes with isbaby equal to 1 get no click handler, so they cannot be switched to from
        // this slot.
        if (heroData.isbaby != 1)
        {
            UIEventListener.Get(mHero).onClick = OnClickChangeHero;
        }
    }
    public void ReSetHp(int maxhp)
    {
        // A new maximum always comes with a full heal.
        mMaxHp = maxhp;
        Relive();
    }
    public void Relive() 
    {
        // Current equals maximum, so the ratio is 1 and both bars get the full captured width.
        mCurrentHp = mMaxHp;
        float x = (float)mCurrentHp / (float)mMaxHp;
        float num = (float)mMaxWidth * x;
        mHpPower.width = Mathf.FloorToInt(num);
        mHpPowerBG.width = Mathf.FloorToInt(num);
        mHero.SetActive(true);
        if (mCurrentHp <= 0)
        {
            mCurrentHp = 0;
            mHeroIcon.GetComponent<AnimatedAlpha>().alpha = 0.4f;
            mHpPower.gameObject.SetActive(false);
            mHpPowerBG.gameObject.SetActive(false);
            mDiepic.gameObject.SetActive(true);
        }
        else
        {
            mHeroIcon.GetComponent<AnimatedAlpha>().alpha = 1f;
            mHpPower.gameObject.SetActive(true);
            mHpPowerBG.gameObject.SetActive(true);
            mDiepic.gameObject.SetActive(false);
            mHpPowerBG.width = mHpPower.width;
        }
    }

    private void OnClickChangeHero(GameObject go)
    {
        // Clicks do nothing once the fight is over.
        if (IHelp.GetFightOver())
        {
            return;
        }
        if (misCD)
        {
            return;
        }
        FightHeroController.getInstance().SetChangeHeroCD(true);
        FightHeroController.getInstance().ChangeHero(mId);
    }

    private void HpPowerEffect()
    {
        // Only the front bar is resized here; the background bar is handled by ChangeHp and
        // OnUpdate.
        float x = (float)mCurrentHp / (float)mMaxHp;
        float oldWidth = mHpPower.width;
        float num = (float)mMaxWidth * x;
        mHpPower.width = Mathf.FloorToInt(num);
        // Bars hide only when the width is at or below the sprite's minimum and health is zero; a
        // low but living hero keeps them visible.
        if (num <= mMinWidth && mCurrentHp <= 0)
        {
            mHpPower.gameObject.SetActive(false);
            mHpPowerBG.gameObject.SetActive(false);
        }
        else
        {
            mHpPower.gameObject.SetActive(true);
            mHpPowerBG.gameObject.SetActive(true);
        }
    }

    private bool Compare(float a,float b) 
    {
        // True when b lies strictly within 0.05 of a, e.g. a = 0.5 accepts 0.54 but not 0.56.
        if (b>a-0.05f && b<a+0.05f )
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Defaults used until CreateHero or InitData supply real values.
    /// </summary>
    private int mMaxHp = 100;
    private int mCurrentHp = 100;
    private int mMaxWidth = -1;
    private float mCDTime = 5f;
    private bool mMain = true;

    public void OnUpdate()
    {
        // The owner must call this every frame; changeWidth is negative, so the background bar
        // shrinks until it reaches the front bar, then snaps to it.
        if (mChanging)
        {
            oldWidth += changeWidth;
            mHpPowerBG.width = Mathf.FloorToInt(oldWidth);
            if (mHpPowerBG.width <= mHpPower.width)
            {
                mChanging = false;
                changeWidth = 0f;
                mHpPowerBG.width = mHpPower.width;
            }
        }
    }
    /// <summary>
    /// Float accumulator so per-frame steps under one unit add up instead of being lost to the
    /// integer sprite width.
    /// </summary>
    private float oldWidth;
    private float changeWidth;
    private bool mChanging;

    #region
    private void ChangeHpBG() 
    {
        // The drain starts from the background bar's current width, so a second hit during a drain
        // continues from where it is.
        mChanging = true;
        oldWidth = mHpPowerBG.width;
    }
    #endregion
    public void SetCD(bool _bool) 
    {
    }

    /// <summary>
    /// 改变HP显示
    /// </summary>
    /// <param name="hp"></param>
    public void ChangeHp(int hp)
    {
        // hp is a delta: negative for damage, positive for healing.
        mCurrentHp += hp;
        float x = (float)mCurrentHp / (float)mMaxHp;
        // Danger uses the ratio before clamping, e.g. max 100, current 40, hp −15 gives 0.25 and
        // turns the warning on.
        if (mMain)
        {
            if (x <= 0.3f)
            {
                FightHeroController.getInstance().ShowDanger(true);
            }
            else
            {
                FightHeroController.getInstance().ShowDanger(false);
            }
        }
       
        if (mCurrentHp > mMaxHp)
        {
            mCurrentHp = mMaxHp;
        }
        if (mCurrentHp <= 0)
        {
            mCurrentHp = 0;
            mHeroIcon.GetComponent<AnimatedAlpha>().alpha = 0.4f;
        }
        HpPowerEffect();
        if (hp < 0)
        {
            // Per-frame drain step set so the trailing bar catches up in about half a second at
            // the target frame rate, e.g. width 200, hp −20, max 100 gives −40, then ÷60 ×2 ≈
            // −1.33 per frame over 30 frames.
            changeWidth = (float)mMaxWidth * (float)hp / mMaxHp;
            changeWidth /= Application.targetFrameRate;
            changeWidth *= 2;
            ChangeHpBG();
        }
        else
        {
            // Healing snaps the background bar to the front bar and stops any drain in progress.
            mHpPowerBG.width = mHpPower.width; 
            oldWidth = mHpPowerBG.width;
            mChanging = false;
            changeWidth = 0f;
        }
    }

    #region
    public void Clear()
    {
        // Empties the task list; it is null only before the first Init.
        if (taskList != null)
        {
            taskList.Clear();
        }
    }
    #endregion
}
