/*
 * Singleton controller for the package popup at chargeui/endnovicepackage that keeps its
 * UIEndNovicePackage so the buy-success sound can be played on it.
 */
using UnityEngine;

public class EndNovicePackageController : IController
{
    private UIEndNovicePackage mUi;

    private EndNovicePackageController()
    { 

    }

    private static EndNovicePackageController _self = null;
    public static EndNovicePackageController getInstance()
    {
        if (_self == null)
        {
            _self = new EndNovicePackageController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 0;
    }

    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override string GetUIPath()
    {
        return "force/ui/chargeui/endnovicepackage";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        mUi = new UIEndNovicePackage();
        base.InitUI(mUi);
    }

    

    public void PlayBuySuccessedSound()
    {
        if (mUi != null)
        {
            mUi.PlayBuySuccessedSound();
        }
    }
    /// <summary>
    /// DestroyUI leaves mUi set, so PlayBuySuccessedSound still reaches the last created UI after
    /// the view closes until the next InitUI replaces it.
    /// </summary>
    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
