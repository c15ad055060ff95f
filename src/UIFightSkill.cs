/*
 * Short skill banner. OnInit finds its parts and immediately asks FightSkillController to release
 * the skill. OnUpdate scrolls the background and closes the UI by path after mTime seconds.
 */
using UnityEngine;

public class UIFightSkill : UIBase
{
    private Transform mBG;
    private Transform mModel;
    private Transform mName;
    private UILabel mLabelOcc;//职业

    private float mIndex;
    private float mTime = 1.5f;
    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    private void InitUI()
    {
        mBG = transform.FindChild("content/CC/content/SkillBG");
        mModel = transform.FindChild("content/CC/content/Texture");
        mName = transform.FindChild("content/CC/content/yanleibaofa/wenzi/wenzi/Label");
        mLabelOcc = transform.FindChild("content/CC/content/Label1").GetComponent<UILabel>();

        string skillname = FightSkillController.getInstance().GetSkillName();

        bool isOcc = FightSkillController.getInstance().GetIsOcc();

        FightSkillController.getInstance().ReleaseSkill();
    }

    public void OnUpdate()
    {
        // Skips updates until the base class reports initialisation done.
        if (!Inited) { return; }
        // Moves one unit left per call, while mIndex counts fixedDeltaTime up to the 1.5 second
        // limit.
        mBG.localPosition += new Vector3(-1, 0, 0);
        mIndex += Time.fixedDeltaTime;
        if (mIndex >= mTime)
        {
            UIManager.CloseUI("force/ui/fightherosui/fightskillui");
        }
    }

    public override void Destroy()
    {
        base.Destroy();

        mBG = null;
        mModel = null;
        mName = null;
    }
}
