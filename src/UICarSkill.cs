/*
 * Car skill purchase popup. OnInit finds the widgets, adjusts the button and close control for
 * GameConfig flags, fills in the skill name, level and price, and wires the buttons. Both buttons
 * restore time, unpause, call CarSkillController.Call and close this UI by its resource path. OK
 * also starts payment first.
 */
using UnityEngine;
public class UICarSkill : UIBase
{
    GameObject mOk;
    GameObject mClose;
    UILabel mName;
    UILabel mDesc;
    UILabel mDesc1;
    UILabel mLabel;
    GameObject mMoneys;
    UILabel mChargeMoneys;
    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    void InitUI()
    {
        mOk = transform.FindChild("content/CC/btnok").gameObject;
        mMoneys = transform.FindChild("content/CC/Label 1").gameObject;
        mChargeMoneys = transform.FindChild("content/CC/Label 1/Label 3").GetComponent<UILabel>();
        mLabel = transform.FindChild("content/CC/btnok/label").GetComponent<UILabel>();
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mName = transform.FindChild("content/CC/name").GetComponent<UILabel>();
        mDesc = transform.FindChild("content/CC/desc").GetComponent<UILabel>();
        mDesc1 = transform.FindChild("content/CC/desc 1").GetComponent<UILabel>();
        // When GetWhite is not 1, the button text switches to buy_format3 and the price line is
        // hidden.
        if (GameConfig.GetWhite() != 1)
        {
            mLabel.text = TextItemManager.getInstance().GetText("buy_format3");
            mMoneys.SetActive(false);
        }
        mDesc1.text = TextItemManager.getInstance().GetText("carskillpos");
        // Green version 2 hides the close button and reveals it after 1.5 seconds through
        // ShowClose.
        if (GameConfig.GetGreenVersion() == 2)
        {
            mClose.gameObject.SetActive(false);
            CSharpEnumerator.Instance.YieldReturn(1.5f, ShowClose);
        }
        else {
            mClose.gameObject.SetActive(true);
        }
        LHelp.GreenVersionBlackBtn(GameConfig.GetGreenVersion(), mLabel, mMoneys.transform);
        InitData();
        RigEventListener();
    }

    /// <summary>
    /// The delayed call can arrive after Destroy has set mClose to null, which is why it is checked
    /// first.
    /// </summary>
    void ShowClose() {
        if (mClose != null)
        {
            mClose.gameObject.SetActive(true);
        }
    }

    void InitData()
    {
        SkillData _skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
        int carskill = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        // Shows the skill name with the role's car skill level in brackets, for example "Name[2]".
        mName.text = _skillData.name + "[" + carskill + "]";
        mDesc.text = _skillData.desc;

        ChargeData _chargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1014);

        string str0 = TextItemManager.getInstance().GetText("nowprice");
        string str = string.Format(str0, _chargeData.sale);
        mChargeMoneys.text = str;
    }

    void RigEventListener()
    {
        UIEventListener.Get(mOk).onClick = OnClickOk;
        UIEventListener.Get(mClose).onClick = OnClickClose;
    }

    void RemoveEventListener() {
        UIEventListener.Get(mOk).onClick = null;
        UIEventListener.Get(mClose).onClick = null;
    }

    void OnClickOk(GameObject go) {
        // Time scale and the pause flag are restored before the controller callback and the close.
        Time.timeScale = 1;
        IHelp.SetGamePause(false);
        string path = CarSkillController.getInstance().GetPath();
        // Payment is started with the controller's path before Call and the close run.
        DXIGame.Pay("Strong_Skill", path);
        CarSkillController.getInstance().Call();
        UIManager.CloseUI("force/ui/chargeui/carskillui");
    }
    void OnClickClose(GameObject go) {
        Time.timeScale = 1;
        IHelp.SetGamePause(false);
        CarSkillController.getInstance().Call();
        UIManager.CloseUI("force/ui/chargeui/carskillui");
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
        mOk =null;
        mClose =null;
        mName =null;
        mDesc =null;
    }
}
