/*
 * Declares widget references for a detail panel: close controls, name, icon and stat labels, with
 * no behavior.
 */
using UnityEngine;

public class UIBackdetailinfo : UIBase
{
    private GameObject mBgClose;

    private GameObject mClose;

    private UILabel mName;

    private AsynTexture mIcon;
    private UILabel mInfo;
    private UILabel mHp;
    private UILabel mAttack;
    private UISprite mHpPic;
    private UISprite mAttackPic;
}
