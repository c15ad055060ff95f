/*
 * Provides a lazily created singleton that forwards player commands to the main RoleController and
 * stores joystick and attack-button flags. SetRole must be called first; until then every send is
 * dropped. EnemyAIAgent uses GetMainRoleController as its default target. UnLoad clears the role
 * and flags but keeps the instance.
 */
using UnityEngine;

public class CommandManager
{
    private RoleController mRoleController;
    private bool mJoyStickDown;
    private bool mAttackPressed;
    
    private static CommandManager _self = null;
    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static CommandManager GetInstance()
    {
        if (_self != null)
        {
            return _self;
        }
        _self = new CommandManager();
        return _self;
    }

    public void SetJoyStickDown(bool down)
    {
        mJoyStickDown = down;
    }

    public bool GetJoyStickDown()
    {
        return mJoyStickDown;        
    }

    public void SetAttackPressed(bool press)
    {
        mAttackPressed = press;
    }

    public bool GetAttackPressed()
    {
        return mAttackPressed;
    }
    
    public void SetRole(GameObject role)
    {
        // If the object has no RoleController, the field becomes null and the sends do nothing.
        mRoleController = role.GetComponent<RoleController>();
    }

    public RoleController GetMainRoleController()
    {
        return mRoleController;
    }
    
    /// <summary>
    /// Only this overload drops commands after the fight is over. The other overloads forward
    /// regardless.
    /// </summary>
    public void SendCommand(int cmd)
    {
        if (mRoleController != null)
        {
            if (IHelp.GetFightOver())
            {
                return;
            }            

            mRoleController.SendCommand(cmd);
        }
    }

    public void SendCommand(int cmd, int param)
    {
        if (mRoleController != null)
        {
            mRoleController.SendCommand(cmd, param);
        }
    }

    public void SendCommand(int cmd, Vector3 vec)
    {
        if (mRoleController != null)
        {
            mRoleController.SendCommand(cmd, vec);
        }
    }

    public void SetAttackCommand()
    {
        if (mRoleController != null)
        {
            mRoleController.SetAttackCommand();
        }
    }

    public void ResetCommand()
    {
        if (mRoleController != null)
        {
            mRoleController.SetCommandNone();
        }
    }

    public void UnLoad()
    {
        mRoleController = null;
        mJoyStickDown = false;
        mAttackPressed = false;
    }
}
