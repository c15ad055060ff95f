using UnityEngine;

/// <summary>
/// Runs every registered VoidDelegate callback once per Update, then runs the base Update.
/// </summary>
public class UserGuideEquipMono : IMonoBase
{
    public VoidDelegate mUpdateDelegate;

    public UserGuideEquipMono()
    {
    }

    public void SetDelegate(VoidDelegate callback)
    {
        // Callbacks combine with +=, so adding one twice makes it run twice per frame.
        mUpdateDelegate += callback;
    }

    public void DelDelegate(VoidDelegate callback)
    {
        mUpdateDelegate -= callback;
    }

    public override void Update()
    {
        if (mUpdateDelegate != null)
            mUpdateDelegate();
        base.Update();

    }
    
}
