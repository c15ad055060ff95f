/*
 * OnInit finds the name, info and icon widgets and the mask under the instantiated prefab, fills
 * them from the ItemsData that the controller's data leads to, and makes a click on the mask close
 * the screen. Destroy unhooks that click before it drops the references.
 */
using UnityEngine;

/// <summary>
/// Equipment detail: shows the item given to EquitmentDetailController, an ItemObject for
/// DetailType.Type_2 (a new composed item) and otherwise the item id.
/// </summary>
public class UIEquitmentDetail : UIBase
{
	private UILabel mName;
	private UILabel mInfo;
	private AsynTexture mIcon;
	private GameObject mCloseBtn;

	public UIEquitmentDetail()
	{
	}

	public override void OnInit()
	{
		base.OnInit();
		mName = transform.FindChild("content/CC/name").GetComponent<UILabel>();
		mInfo = transform.FindChild("content/CC/info").GetComponent<UILabel>();
		mIcon = transform.FindChild("content/CC/icon").GetComponent<AsynTexture>();
		mCloseBtn = transform.FindChild("mask").gameObject;

		EquitmentDetailController controller = EquitmentDetailController.getInstance();
		ItemsData data;
		// Only Type_2 carries an ItemObject. Any other type must hold a boxed int item id, or the
		// unboxing cast below throws.
		if (controller.GetType() == DetailType.Type_2)
		{
			data = ((ItemObject)controller.GetData()).GetItemData();
		}
		else
		{
			data = ConfigManager.Instance.ItemsConfigClass.GetItemData((int)controller.GetData());
		}
		mName.color = LHelp.GetNameColorByQuality(data.quality);
		mName.text = data.name;
		mInfo.text = data.desc;
		mIcon.SetData(data.icon, Vector3.one);

		UIEventListener.Get(mCloseBtn).onClick = CloseBtn;
	}

	private void CloseBtn(GameObject go)
	{
		UIManager.CloseUI("force/ui/detailui/equipmentdetailui");
	}

	public override void Destroy()
	{
		UIEventListener.Get(mCloseBtn).onClick = null;
		mName = null;
		mInfo = null;
		mIcon = null;
		mCloseBtn = null;
		base.Destroy();
	}
}
