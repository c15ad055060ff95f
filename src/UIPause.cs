/*
 * Pause dialog with continue and quit buttons. Continue restores Time.timeScale to 1, clears the
 * pause flag and closes the dialog. Quit does the same and then reports the fight as lost.
 */
using UnityEngine;

public class UIPause : UIBase
{

    public override void OnInit()
    {
        base.OnInit();

        InitUI();
    }

    void InitUI()
    {
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mContinue = transform.FindChild("content/CC/btncontinue").gameObject;
        RigEventListener();
    }

    #region ButtonEvent
    void RigEventListener()
    {
        UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mContinue).onClick = OnClickContinue;
    }

    void RemoveEventListener()
    {
        UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mContinue).onClick = null;
    }

    void OnClickClose(GameObject go)
    {
        // Time is resumed before FightLose, so the lose flow runs at normal speed and unpaused.
        OnClickContinue(null);
        FightManager.GetInstance().FightLose();
    }

    void OnClickContinue(GameObject go)
    {
        // Resets the time scale as well as the IHelp pause flag, since both can hold the game
        // still.
        Time.timeScale = 1;
        IHelp.SetGamePause(false);
        UIManager.CloseUI("force/ui/fightherosui/pauseui");
    }
    #endregion


    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
        mClose = null;
        mContinue = null;
    }
    private GameObject mClose;
    private GameObject mContinue;
}
