/*
 * Builds the first-fight equipment screen. SetHeroCard fills a card for the fight's main hero:
 * quality frames, a five-digit power display, name, portrait and up to six stars. SerEquipInfo
 * shows the equipment whose id comes from entry 2 of the first-fight config. The upgrade button
 * closes the screen by its resource path.
 */
using UnityEngine;

public class UIFightEquip : UIBase
{
	private GameObject mCardTran;
	private GameObject mInfoPanel;
	private Transform mEquipInfo;
	private ItemObject mData;
	private GameObject mIcon;
	private GameObject mBtn;

	public UIFightEquip ()
	{
		
	}

	public override void OnInit ()
	{
		base.OnInit ();
		InitUI ();
	}

	private void InitUI ()
	{
		mCardTran = transform.FindChild ("content/CC/content/herocard").gameObject;
		mInfoPanel = transform.FindChild ("content/CC/content/panel").gameObject;
		mEquipInfo = mInfoPanel.transform.FindChild ("cardinfo");
		mIcon = mInfoPanel.transform.FindChild ("card").gameObject;
		mBtn = mInfoPanel.transform.FindChild ("cardinfo/upgrade/btn").gameObject;
		mCardTran.gameObject.SetActive (true);
		SetHeroCard ();
		SerEquipInfo ();
		RigEventListener ();
	}

	private void SetHeroCard ()
	{
		// The card depends on FightManager already having a main hero when the screen opens.
		var heroId = FightManager.GetInstance().GetMainHero().heroId;

		HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData (heroId);
		var good = mCardTran.transform.FindChild ("bg");
		var qulity_tran = mCardTran.transform.FindChild ("stars");
		good.FindChild ("top/l").GetComponent<UISprite> ().spriteName = LHelp.GetQualityTopSpriteName (data.quality);
		good.FindChild ("top/r").GetComponent<UISprite> ().spriteName = LHelp.GetQualityTopSpriteName (data.quality);
		good.FindChild ("btm/l").GetComponent<UISprite> ().spriteName = LHelp.GetQualityBtmSpriteName (data.quality);
		good.FindChild ("btm/l").GetComponent<UISprite> ().spriteName = LHelp.GetQualityBtmSpriteName (data.quality);
		good.FindChild ("centre").GetComponent<UISprite> ().spriteName = LHelp.GetQualityCentreSpriteName (data.quality);
		var power = mCardTran.transform.FindChild ("power/num");
		// Digit sprites are stored from child "4" down to "0" for SetFightPowerNum to fill.
		UISprite[] num = new UISprite[5];
		num [0] = power.FindChild ("4").GetComponent<UISprite> ();
		num [1] = power.FindChild ("3").GetComponent<UISprite> ();
		num [2] = power.FindChild ("2").GetComponent<UISprite> ();
		num [3] = power.FindChild ("1").GetComponent<UISprite> ();
		num [4] = power.FindChild ("0").GetComponent<UISprite> ();
		int heroPower = LHelp.GetHeroPower (data.attack, data.hp);
		var powNum = heroPower.ToString ().Length;
		// Moves the number left by 17 units for each unused digit slot; power 1234 has 4 digits,
		// so cout is 1 and x becomes -17.
		int cout = 5 - powNum;
		Vector3 pos = power.localPosition;
		// x is reset to 0 first, so the shift is absolute and does not build up across calls.
		pos.x = 0;
		pos.x = pos.x - cout * 17;
		power.localPosition = pos;

		LHelp.SetFightPowerNum ("gj", LabelHelp.ParseNum (heroPower), num);
		mCardTran.transform.FindChild ("name").GetComponent<UILabel> ().text = data.name;
		mCardTran.transform.FindChild ("pic").GetComponent<AsynTexture> ().SetData (data.modelicon, Vector3.one);

		int count = data.quality;
		// Shows star i only when quality is at least i; quality 3 shows stars 1 to 3 and hides 4
		// to 6.
		for (int i = 1; i <= 6; i++) {
			if (count >= i) {
				qulity_tran.FindChild (i.ToString ()).gameObject.SetActive (true);
			} else {
				qulity_tran.FindChild (i.ToString ()).gameObject.SetActive (false);
			}
		}
	}





	private void SerEquipInfo ()
	{
		var equip = mEquipInfo.FindChild ("upgrade/icon");
		var equipList=	ConfigManager.Instance.FirstFightConfigClass.GetData(2);
		// The config entry's item field must parse as an integer equipment id, or int.Parse
		// throws.
		var equipId = int.Parse(equipList.item);
		EquitmentData data = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData (equipId);
		var star = equip.FindChild ("star");
		// Star layout is handled by LHelp, given the quality, the star container, its child count
		// and a value of 10.
		LHelp.SetStarPosition(data.quality,star,star.childCount,10);
		equip.FindChild ("name").GetComponent<UILabel> ().text = data.name;
		equip.FindChild ("frame").GetComponent<UISprite> ().spriteName = LHelp.GetFrameSpriteNameByQuality (data.quality);
		equip.FindChild ("frameback").GetComponent<UISprite> ().spriteName = LHelp.GetFrameBackSpriteNameByQuality (data.quality);
		equip.FindChild ("pic").GetComponent<AsynTexture> ().SetData (data.icon, Vector3.one);
		mEquipInfo.FindChild ("upgrade/info").GetComponent<UILabel> ().text = data.desc;
	}

	

	private void RigEventListener ()
	{
		UIEventListener.Get (mBtn).onClick = SetHeroEquipment;
	}

	private void RemoveEventListener ()
	{
		UIEventListener.Get (mIcon).onClick = null;
	}


	private void SetHeroEquipment (GameObject go)
	{
		UIManager.CloseUI ("force/ui/fightherosui/fightequipment");
	}

	/// <summary>
	/// Public entry point that reuses the click-style handler with no sender.
	/// </summary>
	public void ShowEquipInfo ()
	{
		SetEquipShow (null);
	}

	private void SetEquipShow (GameObject go)
	{
		mInfoPanel.transform.FindChild ("cardinfo").gameObject.SetActive (true);

	}

	public override void Destroy ()
	{
		base.Destroy ();
		RemoveEventListener ();
		mCardTran = null;
		mInfoPanel = null;
		mData = null;
		mBtn = null;
	}
}
