/*
 * Shows a paid offer whose contents come from charge record 1031 and grants those contents once
 * the payment is confirmed. OnInit finds the widgets, registers the click and pay-callback
 * listeners, and then fills the reward slots, the stars and a 3D preview of the offered hero.
 * Outside the "Main" scene, the preview is a model instantiated under "EnemyTrans" and drawn
 * through the enemy render texture. In "Main", the main city controller shows the model, and the
 * model it showed before is saved in prehero. Closing the window or completing the purchase
 * restores that earlier display.
 */
using UnityEngine;
using System;
public class UIDragonCharge  : UIBase
{
	GameObject mClose;
	GameObject mOk;
	GameObject mItems;
	GameObject mHero;
	UILabel mDesc1;
	Transform mStars;
	UITexture mHeroTexture;
	
	/// <summary>
	/// Both fields are assigned only when the scene is not "Main", and ShowFightModel is the only
	/// method that reads them.
	/// </summary>
	Transform mEnemyTrans;
	Transform mEnemyCamera;
	/// <summary>
	/// Holds the preview instance created by ShowFightModel; Destroy removes it together with this
	/// UI.
	/// </summary>
	GameObject mShowModel;

	ChargeData mData;
	/// <summary>
	/// The main city's previous model, saved so that OnClickClose and OnPayCallBack can show it
	/// again; it is set only in the "Main" scene.
	/// </summary>
	NpcObject prehero;

	public UIDragonCharge()
	{

	}
	
	public override void OnInit()
	{
		base.OnInit();
		InitUI();	
	}
	
	private void InitUI()
	{
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		mOk = transform.FindChild("content/CC/btnok").gameObject;
		mItems = transform.FindChild("content/CC/items").gameObject;
		mHero = transform.FindChild("content/CC/hero").gameObject;
		mStars = transform.FindChild("content/CC/hero/stars");
		mHeroTexture = transform.FindChild("content/CC/hero/Texture").GetComponent<UITexture>();
		mDesc1 = transform.FindChild("content/CC/desc1").GetComponent<UILabel>();

		// The fight preview needs this anchor and camera, so this lookup must come before
		// InitData, which is called below.
		if (SwitchLevel.GetCurrentSceneName() != "Main")
        {
            mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;
            mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");
        }

		RigEventListener();
		InitData();
	}

	void InitData()
	{

		// The items field is a list of "type,id,num" entries separated by ';'. For example,
		// "4,5,1;3,200,10;6,0,500" sets the hero to id 5, puts item 200 with "X10" into slot
		// item0, and puts the type 6 icon with "X500" into slot item1.
		mData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1031);
		string[] items = mData.items.Split(';');
		int hero = 0;
		int money = 0;
		for(int i = 0; i < items.Length; i++)
		{
			string[] arr = items[i].Split(',');
			int type = int.Parse(arr[0]);
			int id = int.Parse(arr[1]);
			int num = int.Parse(arr[2]);
			switch (type)
			{
				// If more than one type 4 entry exists, the last one decides which hero is
				// previewed.
				case 4:
					hero = id;
					break;
				case 3:
					ItemsData dd = ConfigManager.Instance.ItemsConfigClass.GetItemData(id);
					// The item's kuang value chooses the slot frame: "0" hides the background, "1"
					// and "2" pick a sprite, and any other value keeps the prefab's sprite.
					if(dd.kuang == "0")
					{
						mItems.transform.FindChild("item" + money).FindChild("bg").gameObject.SetActive(false);
					}
					else if(dd.kuang == "1") 
					{
						mItems.transform.FindChild("item" + money).FindChild("bg").GetComponent<UISprite>().spriteName = "iconbg_blue";					
					}
					else if(dd.kuang == "2")
					{
						mItems.transform.FindChild("item" + money).FindChild("bg").GetComponent<UISprite>().spriteName = "bg_skill";

					}
					mItems.transform.FindChild("item" + money).FindChild("Texture").GetComponent<AsynTexture>().SetData(dd.icon,Vector3.one);
					mItems.transform.FindChild("item" + money).FindChild("Label").GetComponent<UILabel>().text = "X" + num;
					// money is the next free slot index, and types 3 and 6 share it, so the slots
					// fill in the order the entries appear.
					money ++;
					break;
				case 6:
					mItems.transform.FindChild("item" + money).FindChild("Texture").GetComponent<AsynTexture>().SetData("force/icons/item/xingyuan",Vector3.one);
					mItems.transform.FindChild("item" + money).FindChild("Label").GetComponent<UILabel>().text = "X" + num;									
					money ++;
					break;
			}
		}
		mHero.SetActive(true);
		HeroData hero1 = ConfigManager.Instance.HeroConfigClass.GetHeroData(hero);
		mDesc1.text = mData.poster;
		int quality = hero1.quality;		
		Debug.LogError("star:" + quality);
		// Stars are numbered from 1, so a quality of 3 turns on star1, star2 and star3; stars that
		// are already active stay active.
		for(int i = 1; i <= quality; i++)
		{
			mStars.FindChild("star" + i).gameObject.SetActive(true);
		}
		if (SwitchLevel.GetCurrentSceneName() != "Main")
        {
			ShowFightModel(hero1,quality);
           	SetHsv(mShowModel, hero1.h, hero1.s, hero1.v);
		}
		else 
		{
			// prehero is read before ShowMainModel puts the offered hero on the main renderer, so
			// the earlier model can be brought back later.
			prehero = MainCityController.getInstance().GetPreHero();
			ShowMainModel(hero1,quality);
		}
	}

	void ShowMainModel(HeroData hero, int quality)
	{
		RenderTexture render = MainCityController.getInstance().GetMainRenderer();
		mHeroTexture.mainTexture = render;
		// The preview uses the NPC record returned by GetBabyId for this hero, and the texture is
		// resized to a 650 by 650 square.
		NpcObject obj = ConfigManager.Instance.HeroConfigClass.GetBabyId(hero.id);
        MainCityController.getInstance().ShowBabyByNpcData(obj);
		mHeroTexture.gameObject.SetActive(true);
		mHeroTexture.width = mHeroTexture.height = 650;
	}
	
	void ShowFightModel(HeroData hero,int quality)
	{
		string path = hero.model;
		RenderTexture render = FightManager.GetInstance().GetEnemyRender();
		mHeroTexture.mainTexture = render;
		string ABName = ComTool.GetABNameByPath(path);
		// The model path also yields its asset bundle name, and the resource is loaded from that
		// bundle before it is instantiated.
		UnityEngine.Object obj = IResManager.Instance.GetRes(path, ABName);
		mShowModel = GameObjectTool.Instantiate(obj) as GameObject;
		// This dispatches false here, and OnClickClose and OnPayCallBack dispatch true when the
		// window leaves.
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowSettle", false);
		mShowModel.transform.parent = mEnemyTrans;
		mShowModel.transform.localPosition = Vector3.zero;
		// Damage handling and the box collider are switched off so the preview copy does not
		// behave like a combat unit; EnemyRound is given the model's transform.
		mShowModel.GetComponent<DamageController>().enabled = false;
		mShowModel.GetComponent<BoxCollider>().enabled = false;
		mShowModel.AddComponent<EnemyRound>().SetModel(mShowModel.transform);
		if (path.Contains("1000004"))
		{
			mShowModel.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
		}
		Transform quality4 = mShowModel.transform.FindChild("quality_4");
		Transform quality5 = mShowModel.transform.FindChild("quality_5");
		Transform quality6 = mShowModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
			
		// Quality 4 shows quality_4 and hides quality_5, quality 5 shows both, and quality 6 also
		// shows the "normal" node under the spine. Any other quality leaves these nodes as they
		// are in the prefab, and a missing node is skipped.
		if (quality == 4)
		{
			if (quality4 != null)
			{
				quality4.gameObject.SetActive(true);
			}
			if (quality5 != null)
			{
				quality5.gameObject.SetActive(false);
			}
		}
		else if (quality == 5)
		{
			if (quality4 != null)
			{
				quality4.gameObject.SetActive(true);
			}
			if (quality5 != null)
			{
				quality5.gameObject.SetActive(true);
			}
		}
		else if (quality == 6)
		{
			if (quality4 != null)
			{
				quality4.gameObject.SetActive(true);
			}
			if (quality5 != null)
			{
				quality5.gameObject.SetActive(true);
			}
			if (quality6 != null)
			{
				quality6.gameObject.SetActive(true);
			}
		}
		IHelp.SetLayer(mShowModel.transform, 10);
		mHeroTexture.gameObject.SetActive(true);
		mEnemyCamera.gameObject.SetActive(true);	
	}

	void SetHsv(GameObject model, float h, float s, float v)
	{
		// When the scene is "Main", mShowModel is never created, so the null check makes this call
		// do nothing there.
		if (model == null)
		{
			return ;
		}
		model.GetComponent<RoleController>().SetHSV(h, s, v);
	}

	void RigEventListener()
	{
		UIEventListener.Get(mClose).onClick  = OnClickClose;
		UIEventListener.Get(mOk).onClick  = OnClickOk;
		// The pay callback is a global event, so RemoveEventListener must run in Destroy to unhook
		// it.
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
	}


	void OnClickOk(GameObject go)
	{
		NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(2000001);
		
		// If the NPC with id 2000001 is already unlocked, the player only sees the hint and no
		// payment starts.
		if (npc != null && !npc.isLock)
		{
			string str = TextItemManager.getInstance().GetText("baby_geted");
			MsgHintController.getInstance().Hint(str);
			return;
		}
		
		// UIPath is sent with the payment and comes back in the callback, so OnPayCallBack can
		// ignore payments that other windows started.
		DXIGame.Pay("Baby_1", UIPath);
	}
	
	void RemoveEventListener()
	{
		UIEventListener.Get(mClose).onClick  = null;
		UIEventListener.Get(mOk).onClick  = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
	}
	
	void OnPayCallBack(object obj)
	{
		PayCallBackEventArgs args = obj as PayCallBackEventArgs;
		// Callbacks for other windows are ignored, and so are product ids that do not match
		// "Baby_1".
		if (args.uipath != UIPath)
		{
			return;
		}
		else{

			string id = args.id;
			if (IAPPropID.IDContrains("Baby_1", id))
			{
				IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeGift3, null);
				
				string[] items = mData.items.Split(';');
				for(int i = 0; i < items.Length; i++)
				{
					string[] arr = items[i].Split(',');
					int type = int.Parse(arr[0]);
					int id1 = int.Parse(arr[1]);
					int num = int.Parse(arr[2]);
					switch (type)
					{
						case 4:
							NpcObject baby = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
							NpcObject obj1 = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(id1);
							// The NPC is unlocked, and if no baby is currently in the formation,
							// it is put into formation slot 4 before being saved with
							// InsertNpcInfo.
							obj1.isLock = false;
							if (baby == null)
							{
								obj1.isFormation = 4;
							}
							ServiceManager.InsertNpcInfo(obj1);
							break;
						case 3:
							ServiceManager.AddItem(id1, num);
							break;
						case 6:
							ServiceManager.ServiceScene.GetMainRole().AddBabyExp(num);
							break;
					}
				}
				// When the trial flag is set, the game is unpaused before the trial event is
				// raised.
				if (DragonChargeController.getInstance().GetBabyTry())
				{
					IHelp.SetGamePause(false);
					IClientEventManager.ClientDispatcher.DispatchEvent("Event_TryBabyGet", null);
				}
				// The restore steps here are the same as in OnClickClose, so a window closed after
				// purchase looks the same as one closed by the button.
				if (SwitchLevel.GetCurrentSceneName() == "Main")
				{
					if (prehero.isBaby == 1)
					{
						MainCityController.getInstance().ShowBabyByNpcData(prehero);
					}
					else{
						MainCityController.getInstance().ShowModelByNpcData(prehero);
					}
				}
				else
				{
					IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowSettle", true);
				}
				UIManager.CloseUI("force/uinew/chargegift/gift1ui");
				
			}
		}
	}
	
	void OnClickClose(GameObject go)
	{
		// The close button grants nothing; it only resumes the game, restores the previous display
		// and closes the window.
		if (DragonChargeController.getInstance().GetBabyTry())
		{
			IHelp.SetGamePause(false);
		}
		if (SwitchLevel.GetCurrentSceneName() == "Main")
		{
			if (prehero.isBaby == 1)
			{
				MainCityController.getInstance().ShowBabyByNpcData(prehero);
			}
            else
			{
				MainCityController.getInstance().ShowModelByNpcData(prehero);
			}
		}
		else
		{
			IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowSettle", true);
		}
		UIManager.CloseUI("force/uinew/chargegift/gift1ui");
	}
	
	public override void Destroy()
	{
		// The listeners are unhooked and the preview instance is destroyed, so no later pay
		// callback reaches this released window.
		base.Destroy();
		RemoveEventListener();
		mClose = null;
		mOk = null;
		if (mShowModel != null)
		{
			GameObjectTool.Destroy(mShowModel);
			mShowModel = null;
		}
		
		mEnemyTrans = null;
		mEnemyCamera = null;
	}
}
