/*
 * Shows the reward package stored in charge record 1010, with its formatted sale price and either
 * a two-slot or a three-slot layout. Init reads the widgets and the config, and then ChooseLength
 * turns the "type,id,num" entries into mGifts. The layout method picks each slot's icon, frame,
 * colour, label and stars by reward type: 1, 2, 3 (item) or 4 (hero). Confirm goes through the
 * same list to grant each reward and show a staggered hint before it closes the window. Destroy
 * unhooks every listener before base.Destroy runs.
 */
using System;
using UnityEngine;

using System.Collections.Generic;
using System.Timers;
public class UIEndNovicePackage : UIBase
{
	/// <summary>
	/// The button under the "over" node calls SdkExit; it is a different button from the close
	/// button.
	/// </summary>
	GameObject mCloseBtn;
	Transform mContent1;
	GameObject mBtn1;
	Transform mContent2;
	GameObject mBtn2;
	GameObject mOverBtn;
	UILabel mCharge;


	ChargeData mChargeData;

	/// <summary>
	/// mData is a working slot that the layout loops overwrite with each entry in turn, so it ends
	/// up holding the last entry shown.
	/// </summary>
	CarbonReward mData;
	/// <summary>
	/// The entries parsed in config order. Slot i in the UI and the object named "i" in
	/// ClickIconEvnt both use index i into this list.
	/// </summary>
	List<CarbonReward> mGifts;

	string mStr;
	/// <summary>
	/// These are the raw ';'-separated entries. Their count picks the layout and also bounds the
	/// loop in Confirm.
	/// </summary>
	string[] mArrs;

	public UIEndNovicePackage(){}
	public override void OnInit()
	{
		base.OnInit();
		Init();
	}

	void Init()
	{
		
		mCloseBtn = transform.FindChild("content/CC/bg/btn/closebtn").gameObject;
		mContent1 = transform.FindChild("content/CC/content1");
		mBtn1 = mContent1.transform.FindChild("btn").gameObject;
		mContent2 = transform.FindChild("content/CC/content2");
		mBtn2 = mContent2.transform.FindChild("btn").gameObject;
		mOverBtn = transform.FindChild("content/CC/bg/over").gameObject;
		mCharge = transform.FindChild("content/CC/bg/bbg/Label").GetComponent<UILabel>();

		// NGUI draws panels with a higher depth on top, so both values are raised to 2000 to put
		// this window above panels with lower values.
		transform.GetComponent<UIPanel>().sortingOrder = 2000;
		transform.GetComponent<UIPanel>().depth = 2000;
		mChargeData =new ChargeData();
		mGifts =new List<CarbonReward>();
		mData =new CarbonReward();

		mChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1010);

		string str = TextItemManager.getInstance().GetText("packagecharge");
		// The localized "packagecharge" text is a format string, and the sale value fills its {0}.
		mCharge.text = string.Format(str,mChargeData.sale);

		// Both buy-button sprites are given the look chosen by GameConfig.GetWhite().
		LHelp.SetWhiteBlackBtn(GameConfig.GetWhite(),mBtn1.transform.FindChild("Sprite").GetComponent<UISprite>());
		LHelp.SetWhiteBlackBtn(GameConfig.GetWhite(),mBtn2.transform.FindChild("Sprite").GetComponent<UISprite>());

		ChooseLength();
		RisEventListener();
	}
	
	void ChooseLength()
	{
		mStr = mChargeData.items;
		// An items value of "2,0,500;1,0,60" makes two entries: a type 2 entry with num 500 and a
		// type 1 entry with num 60.
		mArrs = mStr.Split(';');
		foreach (string str in mArrs)
        {
            CarbonReward data1 = new CarbonReward();
			string[] arr = str.Split(',');
            data1.type = int.Parse(arr[0]);
            data1.id = int.Parse(arr[1]);
            data1.num = int.Parse(arr[2]);
			mGifts.Add(data1);
        }
		// Exactly two entries use content1. Any other count uses content2, which reads mGifts[0]
		// to mGifts[2], so at least three entries are required there.
		if (mArrs.Length == 2)
		{
			SetDataTwo();
		}
		else{
			SetDataThree();
		}		
	}

	void SetDataTwo()
	{
		mContent1.gameObject.SetActive(true);
		mContent2.gameObject.SetActive(false);
		for (int i = 0; i < 2;i++)
		{
			Transform objj = mContent1.transform.FindChild(i.ToString());
			AsynTexture icon  = objj.transform.FindChild("icon").GetComponent<AsynTexture>();
            // The frame sprite is the slot's child with the same name as the slot, so slot "1"
            // keeps its frame in a child also named "1".
            UISprite kuang = objj.transform.FindChild(i.ToString()).GetComponent<UISprite>();    		
            UISprite kuangbg = objj.transform.FindChild("kuangbg").GetComponent<UISprite>();           
			Transform star = objj.transform.FindChild("star");
			GameObject effect = objj.transform.FindChild("effect").gameObject;
            UILabel num1 = objj.transform.FindChild("num").GetComponent<UILabel>();
			mData = mGifts[i];
			// Type 2 uses the coin icon and the colours for quality 3, with the localized "gold"
			// word before the amount. Type 1 uses the gold icon and quality 6, with "diamond"
			// before the amount.
			if (mData.type == 2) 
			{
				icon.SetData("force/icons/item/coin", Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
				star.gameObject.SetActive(false);
				num1.color = LHelp.GetNameColorByQuality(3);
				num1.text = TextItemManager.getInstance().GetText("gold") + mData.num;
			}
			else if (mData.type == 1)
			{
				icon.SetData("force/icons/item/gold", Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(6);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(6);
				star.gameObject.SetActive(false);
				num1.color = LHelp.GetNameColorByQuality(6);
				num1.text = TextItemManager.getInstance().GetText("diamond") + mData.num;
			}
			else if (mData.type == 3) 
			{
				ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData.id);
                icon.SetData(item.icon, Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(item.quality);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(item.quality);

				num1.color = LHelp.GetNameColorByQuality(item.quality);
				num1.text = item.name;
				// Stars appear only for items of type 2, and the item's quality decides them in
				// the same way as for heroes.
				if (item.type == 2)
                {
                    int Quality = item.quality;
					// Star children "0" to "4" are turned on while j is below the quality, so at
					// most five stars show. A quality of 3 turns on 0, 1 and 2.
					for (int j = 0; j < 5; j ++)
					{
						if (Quality > j)
						{
							star.FindChild(j.ToString()).gameObject.SetActive(true);
						}
					}
					Vector3 localpos = star.localPosition;
                    // The row moves left by 10 units for each star that is not shown, which keeps
                    // the visible stars centred. Quality 3 moves it by 20, and quality 5 does not
                    // move it.
                    localpos.x -= (5 - Quality)*10;
                    star.localPosition = localpos;
                    star.gameObject.SetActive(true);
                }
                else
                {
                    star.gameObject.SetActive(false);
                }
			}
			else if (mData.type == 4)
			{
				HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.id);
				icon.SetData(hero.icon, Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(hero.quality);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(hero.quality);
				num1.color = LHelp.GetNameColorByQuality(hero.quality);
				num1.text = hero.name;

                // S星
                int quality = hero.quality;
                for (int j = 0; j < 5; j++)
                {
                    if (quality > j)
                    {
                        star.FindChild(j.ToString()).gameObject.SetActive(true);
                    }
                }
                Vector3 localpos = star.localPosition;
                localpos.x -= (5 - quality) * 10;
                star.localPosition = localpos;

                // Hero entries always show stars, because the hero's quality decides them
                // directly.
                star.gameObject.SetActive(true);				
			}

		}
	}


	/// <summary>
	/// This repeats the SetDataTwo layout for each slot, but over content2 and three slots.
	/// </summary>
	void SetDataThree()
	{
		mContent1.gameObject.SetActive(false);
		mContent2.gameObject.SetActive(true);
		for (int i = 0; i < 3;i++)
		{
			Transform objj = mContent2.transform.FindChild(i.ToString());
			AsynTexture icon  = objj.transform.FindChild("icon").GetComponent<AsynTexture>();
            UISprite kuang = objj.transform.FindChild(i.ToString()).GetComponent<UISprite>();    		
            UISprite kuangbg = objj.transform.FindChild("kuangbg").GetComponent<UISprite>();           
			Transform star = objj.transform.FindChild("star");
			GameObject effect = objj.transform.FindChild("effect").gameObject;
			UILabel num1 = objj.transform.FindChild("num").GetComponent<UILabel>();
			mData = mGifts[i];
			if (mData.type == 2) 
			{
				icon.SetData("force/icons/item/coin", Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
				star.gameObject.SetActive(false);
				num1.color = LHelp.GetNameColorByQuality(3);
				num1.text = TextItemManager.getInstance().GetText("gold") + mData.num;
			}
			else if (mData.type == 1)
			{
				icon.SetData("force/icons/item/gold", Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(6);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(6);
				star.gameObject.SetActive(false);
				num1.color = LHelp.GetNameColorByQuality(6);
				num1.text = TextItemManager.getInstance().GetText("diamond") + mData.num;
			}
			else if (mData.type == 3) 
			{
				ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData.id);
                icon.SetData(item.icon, Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(item.quality);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(item.quality);

				num1.color = LHelp.GetNameColorByQuality(item.quality);
				num1.text = item.name;
				if (item.type == 2)
                {
                    int Quality = item.quality;
					for (int j = 0; j < 5; j ++)
					{
						if (Quality > j)
						{
							star.FindChild(j.ToString()).gameObject.SetActive(true);
						}
					}
					Vector3 localpos = star.localPosition;
                    localpos.x -= (5 - Quality)*10;
                    star.localPosition = localpos;
                    star.gameObject.SetActive(true);
                }
                else
                {
                    star.gameObject.SetActive(false);
                }
			}
			else if (mData.type == 4)
			{
				HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.id);
				icon.SetData(hero.icon, Vector3.one);
				kuang.spriteName = LHelp.GetFrameSpriteNameByQuality(hero.quality);
				kuangbg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(hero.quality);
				num1.color = LHelp.GetNameColorByQuality(hero.quality);
				num1.text = hero.name;

                // S星
                int quality = hero.quality;
                for (int j = 0; j < 5; j++)
                {
                    if (quality > j)
                    {
                        star.FindChild(j.ToString()).gameObject.SetActive(true);
                    }
                }
                Vector3 localpos = star.localPosition;
                localpos.x -= (5 - quality) * 10;
                star.localPosition = localpos;

				star.gameObject.SetActive(true);				
			}
		}
	}

	public void PlayBuySuccessedSound()
    {
        // The sound is played 0.2 seconds late, and only when an AudioSource exists on content/CC
        // and IHelp.GetSound() returns 1.
        AudioSource aSource = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (aSource != null && IHelp.GetSound() == 1)
        {
            aSource.PlayDelayed(0.2f);
        }
    }


	void ClickIconEvnt(GameObject go)
	{
		// The clicked object's name must be a slot index such as "2", because it is parsed to find
		// the matching entry in mGifts.
		int i = int.Parse(go.name);
		CarbonReward mData1 = mGifts[i];
		// Type 2 opens prop detail mode 2 and type 1 opens mode 3, and both pass the amount
		// instead of an id. Items of type 2 open equipment detail mode 4, other items open prop
		// detail mode 1, and heroes open hero detail mode 4.
		if (mData1.type == 2)
		{
			PropDetailController.getInstance().SetType(2);
			PropDetailController.getInstance().SetData(mData1.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (mData1.type == 1)
		{
			PropDetailController.getInstance().SetType(3);
			PropDetailController.getInstance().SetData(mData1.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (mData1.type == 3)
		{
			ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData1.id);
			if (item.type == 2)
            {
                EquitmentDetailController.getInstance().SetType(4);
                EquitmentDetailController.getInstance().SetData(item.id);
                EquitmentDetailController.getInstance().InitUi();
            }
            else
            {
                PropDetailController.getInstance().SetType(1);
                PropDetailController.getInstance().SetData(item.id);
                PropDetailController.getInstance().InitUi();
            }
		}
		else if (mData1.type == 4)
		{
			HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData1.id);
            HeroDetailController.getInstance().SetType(4);
            HeroDetailController.getInstance().SetData(hero.id);
            HeroDetailController.getInstance().InitUI();
		}
	}
	void RisEventListener()
	{
		UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
		UIEventListener.Get(mOverBtn).onClick = OverBtn;
		// The two buy buttons get different handlers, but both handlers ask
		// EndNovicePackageController to play the purchase sound.
		UIEventListener.Get(mBtn1).onClick = mShopBtntwo;
		UIEventListener.Get(mBtn2).onClick = mShopBtnThree;
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
	}

	void RemoveListener()
	{
		UIEventListener.Get(mCloseBtn).onClick = null;
		UIEventListener.Get(mOverBtn).onClick = null;
		UIEventListener.Get(mBtn1).onClick = null;
		UIEventListener.Get(mBtn2).onClick = null;

		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
	}
	private void OnPayCallBack(object obj)
	{
		string id = (string)obj;
	}
    void mShopBtntwo(GameObject go)
    {
        EndNovicePackageController.getInstance().PlayBuySuccessedSound();

    }

    void mShopBtnThree(GameObject go)
    {
        EndNovicePackageController.getInstance().PlayBuySuccessedSound();

    }
	void Confirm()
	{
		string str = string.Empty;
		for (int i = 0; i < mArrs.Length;i++)
		{
			// mArrs and mGifts come from the same split, so their counts are equal and i always
			// points to a parsed entry.
			CarbonReward data1 = mGifts[i];
			if (data1.type == 2)
			{
				ServiceManager.AddCoin(data1.num);
				// str keeps the display text for the current reward and is then placed into the
				// "lottery_hint_get_hint" format.
				str = string.Format(TextItemManager.getInstance().GetText("coin_formation"), data1.num);
			}
			else if (data1.type == 1)
			{
				ServiceManager.AddGold(data1.num);
				str = string.Format(TextItemManager.getInstance().GetText("gold_formation"), data1.num);
			}
			else if (data1.type == 3)
			{
				ServiceManager.AddItem(data1.id, data1.num);
				ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(data1.id);
				str = item.name;
			}
			else if (data1.type == 4)
			{
				ServiceManager.AddNPC(data1.id);
				HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(data1.id);
				str = data.name;
			}
			string str1 = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
			str1 = string.Format(str1, str);
			// Each hint waits 0.4 seconds more than the one before, so with three rewards they
			// appear at 0, 0.4 and 0.8 seconds.
			MsgHintController.getInstance().DelayHint(str1,i*0.4f);
		}
		// CloseBtn is called with null because it does not use its argument.
		CloseBtn(null);
	}
	void OverBtn(GameObject go)
	{
		CSharpRoot.Instance.SdkExit();
	}
	void CloseBtn(GameObject go)
	{
		UIManager.CloseUI("force/ui/chargeui/endnovicepackage");	
	}

	public override void Destroy()
	{
		// The global pay listener and the button handlers are removed before the references are
		// cleared and base.Destroy runs.
		RemoveListener();
		mCloseBtn = null;
		mContent1 = null;
		mBtn1 = null;
		mContent2 = null;
		mBtn2 = null;
		mOverBtn = null;
		mCharge = null;
		mChargeData = null;
		mData = null;
		if(mGifts != null)
		{
			mGifts.Clear();
		}
		mGifts = null;
		base.Destroy();
	}

}
