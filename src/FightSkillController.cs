/*
 * Lazy singleton controller for the fight skill pop-up. SetIFightSkillData stores the skill to
 * present, and InitUI opens the window only when a main role exists. OnUpdate, driven by
 * FightHeroController.OnUpdate even while the game is paused, forwards frames to the window.
 * Closing the window clears the game pause unless SetPause(true) was called.
 */
using UnityEngine;
using System;
using ProtoBuf;

public class FightSkillController : IController
{
    private FightSkillController()
    { }
    UIFightSkill mUIFightSkill;

    private static FightSkillController _self = null;

    public static FightSkillController getInstance()
    {
        if (_self == null)
        {
            _self = new FightSkillController();
        }
        return _self;
    }

    String mSkillName;
    IFightModel mModel; 

    int mSkillId;

    bool mIsOcc;

    public string GetSkillName()
    {
        return mSkillName;
    }

    public bool GetIsOcc()
    {
        return mIsOcc;
    }

    public void SetIFightSkillData(IFightModel model, int skillId, string name, bool isOcc)
    {
        mModel = model;
        mSkillId = skillId;
        mSkillName = name;
        mIsOcc = isOcc;
    }

    public void ReleaseSkill()
    {
    }

    /// <summary>
    /// 取界面锚点
    /// </summary>
    /// <returns></returns>
    public override int GetAnchor()
    {
        return (int)UIWindow.UIAnchorStyle.CENTER;
    }

    /// <summary>
    /// 是否弹出模式
    /// </summary>
    /// <returns></returns>
    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 0;
    }
    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        return "force/ui/fightherosui/fightskillui";
    }

    public void InitUI()
    {
        if (GetUIInited)
            return;
        // No window is built when there is no main role.
        if (FightManager.GetInstance().GetMainRole() == null)
        {
            return;
        }
        // Only a skill stored with isOcc false switches the main role's controller state before
        // the window opens; the flag comes from the last SetIFightSkillData call.
        if (!mIsOcc)
        {
            FightManager.GetInstance().GetMainRole().mController.SetState(400);
        }


        mUIFightSkill = new UIFightSkill();

        base.InitUI(mUIFightSkill);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        // Unpauses on close unless SetPause(true) asked to keep the game paused. The flag is not
        // reset here, so it also applies to later closings.
        if (!isPause)
        {
            IHelp.SetGamePause(false);
        }
    }

    public void OnUpdate()
    {
        // Null before the first InitUI; updates are skipped until then.
        if (mUIFightSkill != null)
        {
            mUIFightSkill.OnUpdate();
        }

    }

    bool isPause;
    public void SetPause(bool ispause)
    {
        isPause = ispause;
    }

}
