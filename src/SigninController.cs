/*
 * Singleton controller for the sign-in popup, which builds a UISignin2 view and holds a shared
 * isSignin flag that starts false and is not reset by DestroyUI.
 */
using UnityEngine;

public class SigninController
    : IController
{
	private  SigninController()
	{
		
	}
	
	private static SigninController _self = null;
	
	public static SigninController getInstance()
	{
		if(_self == null)
		{
			_self = new SigninController();		
		}
		
		return _self;
	}
	
	public override int GetAnchor()
	{
		return (int)UIWidget.Pivot.Center;
	}
	public override bool GetPop()
	{
		return true;
	}
    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Zoom;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
        return "force/uinew/signin/signinui";

	}

    /// <summary>
    /// 上线了就响应这句
    /// </summary>

    public void InitUI()
    {
        // Once the view exists, further calls return at once, so repeated triggers do not stack
        // sign-in windows.
        if (GetUIInited == true)
        {
            return;
        }
        UISignin2 mUISignin = new UISignin2();
        InitUI(mUISignin);
    }

    private bool m_IsSignin = false;
    public bool isSignin
    {
        get
        {
            return m_IsSignin;
        }
        set
        {
            m_IsSignin = value;
        }
    }

    private bool m_IsNotSign = false;






    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
