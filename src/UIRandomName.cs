/*
 * Lets the player pick a name. The label starts with the localized "inputname" prompt, the random
 * button replaces it with a name from RandomNameManager, and confirm applies it to the main role.
 */
using UnityEngine;

public class UIRandomName : UIBase
{
    // Fields
    private UILabel mLabel;
    private GameObject mRandomNameBtn;
    private GameObject mConfirmBtn;

    // Methods
    public UIRandomName()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        this.RemoveListener();
        this.mLabel = null;
        this.mConfirmBtn = null;
        this.mRandomNameBtn = null;
    }

    private void InitUI()
    {
        this.mLabel = base.transform.FindChild("content/CC/content/Name").GetComponent<UILabel>();
        this.mRandomNameBtn = base.transform.FindChild("content/CC/content/randombtn/bg").gameObject;
        this.mConfirmBtn = base.transform.FindChild("content/CC/content/btn").gameObject;
        this.mLabel.text = TextItemManager.getInstance().GetText("inputname");
        this.RisEventListener();
    }

    public override void OnInit()
    {
        base.OnInit();
        this.InitUI();
    }

    private void RemoveListener()
    {
        UIEventListener.Get(this.mRandomNameBtn).onClick = null;
        UIEventListener.Get(this.mConfirmBtn).onClick = null;
    }

    private void RisEventListener()
    {
        UIEventListener.Get(this.mRandomNameBtn).onClick = new UIEventListener.VoidDelegate(this.RandomOnClick);
        UIEventListener.Get(this.mConfirmBtn).onClick = new UIEventListener.VoidDelegate(this.ConfirmOnClick);
    }

    private void RandomOnClick(GameObject go)
    {
        this.mLabel.text = RandomNameManager.getInstance().GetName();
    }

    private void ConfirmOnClick(GameObject go)
    {
        // The prompt text stands for the empty state, so confirm does nothing until a random name
        // has replaced it, and an empty label is refused too.
        if (this.mLabel.text != string.Empty && this.mLabel.text != TextItemManager.getInstance().GetText("inputname"))
        {
            // The name is stored before Event_ChangeName goes out, so handlers of that event can
            // read it from the main role.
            ServiceManager.ServiceScene.GetMainRole().SetName(this.mLabel.text);
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_ChangeName", null);
            this.CloseOnClick(null);
            CSharpRoot.Instance.SendEvent("event_005");
        }
    }

    private void CloseOnClick(GameObject go)
    {
        // Only a successful confirm reaches this, and no button is wired to it directly.
        UIManager.CloseUI("force/ui/randomnameui/randomnameui");
    }
}
