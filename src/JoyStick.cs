using UnityEngine;

/// <summary>
/// The move stick on "InputManager" under the UI. NGUI sends it OnPress and OnDrag; a drag moves
/// the main role toward the stick's direction (screen x to world x, screen y to world z) and the
/// release stops it. While paused, input is ignored and a held stick is let go.
/// </summary>
public class JoyStick : MonoBehaviour
{
    //拖动多少像素后才算方向
    public float mDeadZone = 10f;
    private bool mPause;
    private Vector3 mDrag;

    public void SetPause()
    {
        mPause = true;
        Release();
    }

    public void SetResume()
    {
        mPause = false;
    }

    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            Release();
            return;
        }
        if (mPause)
        {
            return;
        }
        mDrag = Vector3.zero;
        CommandManager.GetInstance().SetJoyStickDown(true);
    }

    void OnDrag(Vector2 delta)
    {
        if (mPause || !CommandManager.GetInstance().GetJoyStickDown())
        {
            return;
        }
        mDrag += new Vector3(delta.x, 0f, delta.y);
        if (mDrag.magnitude < mDeadZone)
        {
            return;
        }
        CommandManager.GetInstance().SendCommand(Command.CMD_Move, mDrag.normalized);
    }

    void Release()
    {
        if (!CommandManager.GetInstance().GetJoyStickDown())
        {
            return;
        }
        CommandManager.GetInstance().SetJoyStickDown(false);
        mDrag = Vector3.zero;
        CommandManager.GetInstance().SendCommand(Command.CMD_StopMove);
    }
}
