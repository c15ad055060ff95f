/*
 * Presents a purchasable growth package for one hero. On init it reads the charge type, cost type,
 * price and hero id from SeldedexChargeController, then shows the hero's name, stars, a 3D preview
 * and its stats; for three hero ids it also shows reward amounts parsed from charge config.
 * Outside the "Main" scene the preview is a model instantiated under "EnemyTrans", while in "Main"
 * the main city controller renders the previously selected hero. Diamond or gold purchases are
 * settled in OnClickOk, and a matching Event_PayCallBack also reaches ConfirmAdd, which grants the
 * parsed rewards, shows the gain hint and closes the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 养成数值提升购买界面
/// </summary>
public class UISeldedexCharge : UIBase
{
    GameObject mClose;
    GameObject mOk;
    GameObject mHero;
    Transform mStars;
    
    UITexture mHeroTexture;
    UILabel mTitle;
	Transform mEnemyTrans;
	Transform mEnemyCamera;
	
	GameObject mShowModel;
	
	GameObject mCostRMB;
    GameObject mCost;
	
	/// <summary>
	/// Read from the controller in InitUI; the value 4 makes closing restore the main city preview
	/// of prehero.
	/// </summary>
	int chargeType;
    /// <summary>
    /// Only assigned in the "Main" scene branch of InitData; elsewhere it stays null and the stat
    /// panel is skipped.
    /// </summary>
    NpcObject prehero;

    #region--属性--
    private Transform mprops;
    private GameObject mBuff;
    private GameObject mBuff1Num;
    private GameObject mBuff2Num;
    private GameObject mBuff3Num;
    private GameObject mHPNum;
    private UILabel attackNum;
    private UILabel hpNum;
    private UILabel crltNum;
    private UILabel defNum;
    private UISprite attackBar;
    private UISprite hpBar;
    private UISprite crltBar;
    private UISprite defBar;
    #endregion
    /// <summary>
    /// m_Arrs holds the raw ';'-separated reward entries, and m_chargeDataList holds their parsed
    /// form; both are only built by SetData.
    /// </summary>
    private string[] m_Arrs;
    private ChargeData m_chargeData;
    private List<CarbonReward> m_chargeDataList;

    public UISeldedexCharge( )
    {
    
    }
    public override void OnInit()
    {
		base.OnInit();
        
		InitUI();
    }
    private void InitUI()
    {
        mprops = transform.FindChild("content/CC/props").transform;
        mBuff = mprops.FindChild("buff").gameObject;
        mBuff1Num = mprops.FindChild("sendItems/buff1/Label 1").gameObject;
        mBuff2Num = mprops.FindChild("sendItems/buff2/Label 2").gameObject;
        mBuff3Num = mprops.FindChild("sendItems/buff3/Label 3").gameObject;
        mHPNum = mprops.FindChild("sendItems/hp/Label 4").gameObject;
        attackNum = transform.FindChild("content/CC/props/attack/num").GetComponent<UILabel>();
        hpNum = transform.FindChild("content/CC/props/hp/num").GetComponent<UILabel>();
        crltNum = transform.FindChild("content/CC/props/crlt/num").GetComponent<UILabel>();
        defNum = transform.FindChild("content/CC/props/def/num").GetComponent<UILabel>();
        attackBar = transform.FindChild("content/CC/props/attack/bar").GetComponent<UISprite>();
        hpBar = transform.FindChild("content/CC/props/hp/bar").GetComponent<UISprite>();
        crltBar = transform.FindChild("content/CC/props/crlt/bar").GetComponent<UISprite>();
        defBar = transform.FindChild("content/CC/props/def/bar").GetComponent<UISprite>();
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mOk = transform.FindChild("content/CC/btnok").gameObject;
        mHero = transform.FindChild("content/CC/hero").gameObject;
        mStars = transform.FindChild("content/CC/hero/stars");
        mHeroTexture = transform.FindChild("content/CC/hero/Texture").GetComponent<UITexture>();
        mTitle = transform.FindChild("content/CC/Label").GetComponent<UILabel>();

		chargeType = SeldedexChargeController.getInstance().GetChargeType();
		// The enemy anchor and camera are looked up only outside the "Main" scene. ShowFightModel
		// depends on them, so this lookup has to come before InitData.
		if(SwitchLevel.GetCurrentSceneName() != "Main")
		{
			mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;
			mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");
		}
		
		RigEventListener();
		
		InitData();
    }
    private void InitData()
    {
		ShowCost();
		
		mHero.SetActive(true);

        int npcId = SeldedexChargeController.getInstance().GetId();

        HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcId);
        mTitle.text = hero.name;
		int quality = hero.quality;
		
		LHelp.SetStarNumber(quality,mStars,"star_2","star_1",string.Empty);

		if(SwitchLevel.GetCurrentSceneName() != "Main")
		{
			ShowFightModel(hero,quality);
            // Here SetHsv tints the freshly instantiated model. In the main branch mShowModel is
            // not set by this panel, so SetHsv returns at its null check.
            SetHsv(mShowModel, hero.h, hero.s, hero.v);
		}
		else
		{
            prehero = MainCityController.getInstance().GetPreHero();
			ShowMainModel(hero,quality,prehero.isBaby);
            SetHsv(mShowModel, hero.h, hero.s, hero.v);
		}
		if (prehero != null)
		{
			SetPropPanel(prehero);
		}
        // Only these three hero ids map to charge-data ids. For any other id SetData is not called
        // and m_chargeDataList stays null.
        if (npcId == 3000002)//牌子
        {
            SetData(1027);
        }
        else if (npcId == 3000003)//琪奥斯
        {
            SetData(1028);
        }
        else if (npcId == 3000020)//涩涩
        {
            SetData(1055);
        }
      
    }
    /// <summary>
    /// Fills the attack, HP, crit and defence rows from the NPC's values and picks the bar helper
    /// by isBaby. For isBaby 1, crit comes from the hero config instead of the NPC and the defence
    /// row is not updated. For values other than 0 or 1 the stat rows are left as they are, but the
    /// buff line is still set.
    /// </summary>
    private void SetPropPanel(NpcObject npcdata)
    {
        HeroData mHero = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        int atk = npcdata.GetNpcAttack();
        int hp = npcdata.GetNpcHp();
        if (npcdata.isBaby == 0)
        {
            int crlt = npcdata.GetNpcCirt();
            int def = npcdata.GetNpcDef();
            mprops.gameObject.SetActive(true);
            attackNum.text = atk.ToString();
            hpNum.text = hp.ToString();
            string str = TextItemManager.getInstance().GetText("herodetail_cirt");
            crltNum.text = string.Format(str, crlt);
            str = TextItemManager.getInstance().GetText("herodetail_def");
            defNum.text = string.Format(str, def);
            // Each bar gets its own factor (2 for attack, 1 for HP, 4 for crit and defence), and
            // all four receive the same 186.
            LHelp.SetPorpBarByNumber(attackBar, atk, 2, 186);
            LHelp.SetPorpBarByNumber(hpBar, hp, 1, 186);
            LHelp.SetPorpBarByNumber(crltBar, crlt, 4, 186);
            LHelp.SetPorpBarByNumber(defBar, def, 4, 186);
        }
        else if (npcdata.isBaby == 1)
        {
            mprops.gameObject.SetActive(true);
            attackNum.text = atk.ToString();
            hpNum.text = hp.ToString();
            string str = TextItemManager.getInstance().GetText("herodetail_cirt");
            crltNum.text = string.Format(str, mHero.crit);
            LHelp.SetBabyPorpBarByNumber(attackBar, atk, 2, 186);
            LHelp.SetBabyPorpBarByNumber(hpBar, hp, 1, 186);
            LHelp.SetBabyPorpBarByNumber(crltBar, mHero.crit, 4, 186);
        }
        // bufftype 1 and 2 each choose a text template, and buffnum is formatted into it. Any
        // other type leaves buffdesc empty, which hides the buff label.
        int type = mHero.bufftype;
        int num = mHero.buffnum;
        string buffdesc = string.Empty;
        if (type == 1)
        {
            buffdesc = TextItemManager.getInstance().GetText("herodata_buffattack");
        }
        else if (type == 2)
        {
            buffdesc = TextItemManager.getInstance().GetText("herodata_buffhp");
        }
        else
        {
            buffdesc = string.Empty;
        }
        if (string.Empty == buffdesc)
        {
            mBuff.SetActive(false);
        }
        else
        {
            mBuff.GetComponent<UILabel>().text = string.Format(buffdesc, num);
        }
       
    }
	/// <summary>
	/// The preview uses the main city render texture. Babies are looked up by hero id in config
	/// through GetBabyId, and other heroes come from the main role's NPCs; the controller then
	/// displays that NPC, and the texture is shown at 1024x512.
	/// </summary>
	private void ShowMainModel(HeroData hero,int quality,int isbaby)
	{
		RenderTexture renderTexture = MainCityController.getInstance().GetMainRenderer();
		
		mHeroTexture.mainTexture = renderTexture;

        if (isbaby == 1)
        {
            NpcObject npcdata = ConfigManager.Instance.HeroConfigClass.GetBabyId(hero.id);
            MainCityController.getInstance().ShowBabyByNpcData(npcdata);
        }
        else
        {
            NpcObject npcdata = ServiceManager.ServiceScene.GetMainRole().GetNpc(hero.id);
            MainCityController.getInstance().ShowModelByNpcData(npcdata);
        }
        
		mHeroTexture.gameObject.SetActive(true);
		mHeroTexture.width = 1024;
		mHeroTexture.height = 512;
	}
	
	/// <summary>
	/// Picks one cost row by the controller's cost type. Type 1 shows the money row and type 2 the
	/// diamond row, while type 3 reuses the diamond row with its icon swapped to "icon_gold". Any
	/// other type leaves both rows as they are.
	/// </summary>
	private void ShowCost()
	{
		mCostRMB = transform.FindChild("content/CC/cost/costmoney").gameObject;
		mCost = transform.FindChild("content/CC/cost/costdiamond").gameObject;

		int costType = SeldedexChargeController.getInstance().GetCostType();
		int price = SeldedexChargeController.getInstance().GetCost();

        Debug.LogError("costType:" + costType);
		switch(costType)
		{
			case 1: //RMB 元
				mCostRMB.SetActive(true);
                // The label's current text serves as the format template. The formatting therefore
                // works once per panel instance; a second pass would format text that is already
                // filled in.
                string str = mCostRMB.transform.FindChild("num").GetComponent<UILabel>().text;
                string title = string.Format(str, price);
                mCostRMB.transform.FindChild("num").GetComponent<UILabel>().text = title;
				break;
            
			case 2://钻石
				mCost.SetActive(true);
				mCost.transform.FindChild("num").GetComponent<UILabel>().text = price.ToString();
				break;
			
			case 3:
				mCost.SetActive(true);
				mCost.transform.FindChild("pic").GetComponent<UISprite>().spriteName = "icon_gold";
				mCost.transform.FindChild("num").GetComponent<UILabel>().text = price.ToString();
				break;
			
			default:break;
		}
	}
	/// <summary>
	/// Instantiates the hero's model from its asset bundle under mEnemyTrans at the local origin.
	/// It turns off the model's DamageController and BoxCollider and adds an EnemyRound pointed at
	/// the model's own transform. The enemy render texture is shown on mHeroTexture, and the enemy
	/// camera is switched on at the end.
	/// </summary>
	private void ShowFightModel(HeroData hero,int quality)
	{
		string path = hero.model;
		
		RenderTexture renderTexture = FightManager.GetInstance().GetEnemyRender();
		
		mHeroTexture.mainTexture = renderTexture;
		
		string abname = ComTool.GetABNameByPath(path);
		
		UnityEngine.Object res = IResManager.Instance.GetRes(path, abname);
		
		mShowModel = GameObjectTool.Instantiate(res) as GameObject;
		
		mShowModel.transform.parent = mEnemyTrans;
		mShowModel.transform.localPosition = Vector3.zero;
		
        mShowModel.GetComponent<DamageController>().enabled = false;
		mShowModel.GetComponent<BoxCollider>().enabled = false;
		mShowModel.AddComponent<EnemyRound>().SetModel(mShowModel.transform);
		
		if(path.Contains("1000004"))
		{
			//胖达肉身太多了
			mShowModel.transform.localScale = new Vector3(0.66f,0.66f,0.66f);
		}
		
		// Quality children build on each other: 4 enables quality_4 and disables quality_5, 5
		// enables both, and 6 also enables the "normal" node under the spine. Other qualities
		// leave all three as the prefab has them, and missing children are skipped.
		Transform quality_4 = mShowModel.transform.FindChild("quality_4");
		Transform quality_5 = mShowModel.transform.FindChild("quality_5");
		Transform quality_6 = mShowModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
		//四星以上有
		if( quality == 4 )
		{
			if(quality_4 != null)
			{
				quality_4.gameObject.SetActive(true);
			}
			
			if(quality_5 != null)
			{
				quality_5.gameObject.SetActive(false);
			}
		}
		//五星以上有
		else if( quality == 5 )
		{
			if(quality_4 != null)
			{
				quality_4.gameObject.SetActive(true);
			}
			
			if(quality_5 != null)
			{
				quality_5.gameObject.SetActive(true);
			}
		}
		//六星以上有
		else if( quality == 6 )
		{
			if(quality_4 != null)
			{
				quality_4.gameObject.SetActive(true);
			}
			
			if(quality_5 != null)
			{
				quality_5.gameObject.SetActive(true);
			}
			
			if(quality_6 != null)
			{
				quality_6.gameObject.SetActive(true);
			}
		}
			
		IHelp.SetLayer(mShowModel.transform,10);
		
		mHeroTexture.gameObject.SetActive(true);
		
		mEnemyCamera.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// A null model is ignored; otherwise the model is expected to carry a RoleController.
	/// </summary>
	private void SetHsv(GameObject model, float h, float s, float v)
    {
        if (model == null)
        {
            return;
        }

        model.GetComponent<RoleController>().SetHSV(h, s, v);
		
    }
	/// <summary>
	/// Only cost types 2 (diamonds) and 3 (gold) are settled on this click; other types do nothing
	/// here. The balance must be at least the price: with 120 diamonds and a cost of 100,
	/// AddDiamond(-100) leaves 20, after which the rewards are granted and Event_ChangeRoleDia is
	/// dispatched. Both currencies dispatch that same event. With too little balance, the matching
	/// LHelp handler is called with the green version flag instead.
	/// </summary>
	private void OnClickOk(GameObject go)
	{
		int cost = SeldedexChargeController.getInstance().GetCost();
		
		int costType = SeldedexChargeController.getInstance().GetCostType();

        int giftID = SeldedexChargeController.getInstance().GetId();

        if (costType == 2 || costType == 3)//钻石, 金币
        {
			if(costType == 2)//钻石
			{
				int dia = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
				
				if(dia >= cost)
				{
					ServiceManager.ServiceScene.GetMainRole().AddDiamond(-cost);
					ConfirmAdd();
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
					
				}
				else
				{
					LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
				}

			}
			else if(costType == 3)//金币
			{
				int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
				
				if(gold >= cost)
				{
					ServiceManager.ServiceScene.GetMainRole().AddGold(-cost);
					ConfirmAdd();
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
					
				}
				else
				{
					LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
				}
				
			}
        }
        
	}
	
	/// <summary>
	/// Plays the AudioSource on "content/CC" after 0.2 seconds, and only when the sound setting
	/// returns 1.
	/// </summary>
	public void PlayBuySuccessedSound()
	{
		AudioSource player = transform.FindChild("content/CC").GetComponent<AudioSource>();
		
		if(player != null && IHelp.GetSound() == 1)
		{
			player.PlayDelayed(0.2f);
		}
	}
	
	/// <summary>
	/// Any pay result whose id matches one of the seven listed hero and baby product keys grants
	/// this panel's current rewards through ConfirmAdd. Other ids are ignored.
	/// </summary>
	private void PayCallBack(object args)
	{
		PayCallBackEventArgs eventArgs = args as PayCallBackEventArgs;
		
		string id = eventArgs.id;
		//牌子还是奇奥斯还是涩涩
		if( IAPPropID.IDContrains("Hero_1", id) ||
			IAPPropID.IDContrains("Hero_2", id) ||
            IAPPropID.IDContrains("Baby_1", id) ||
			IAPPropID.IDContrains("Baby_2", id) ||
            IAPPropID.IDContrains("Baby_3", id) ||
            IAPPropID.IDContrains("Baby_4", id) ||
			IAPPropID.IDContrains("Baby_5", id) )
		{
			ConfirmAdd();
		}

	}

    /// <summary>
    /// Parses the charge entry's items string: entries are separated by ';' and each holds type, id
    /// and number separated by ','. For example, "2,0,100;3,4003,5" yields a type 2 reward with
    /// number 100 and a type 3 reward with id 4003 and number 5, and the second writes "5" into
    /// mBuff2Num. Every entry needs three integer fields, or int.Parse throws.
    /// </summary>
    private void SetData(int id)
    {
        //传人充值礼包ID，资源已经初始化
        m_chargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(id);
        m_chargeDataList = new List<CarbonReward>();
        string str = m_chargeData.items;
        m_Arrs = str.Split(';');
        foreach (var item in m_Arrs)
        {
            CarbonReward reward = new CarbonReward();
            string[] arrs = item.Split(',');
            reward.type = int.Parse(arrs[0]);
            reward.id = int.Parse(arrs[1]);
            reward.num = int.Parse(arrs[2]);
            m_chargeDataList.Add(reward);
            // All three charge ids fill the labels in the same way: reward id 4001 goes to the HP
            // label, and ids 4002 to 4004 go to the three buff labels in order.
            if (id == 1027)//奖励数值不同
            {
                if (reward.id == 4001)
                {
                    mHPNum.GetComponent<UILabel>().text = reward.num+string.Empty;
                }
                else if (reward.id == 4002)
                {
                    mBuff1Num.GetComponent<UILabel>().text = reward.num+string.Empty;
                }
                else if (reward.id == 4003)
                {
                    mBuff2Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4004)
                {
                    mBuff3Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
            }
            else if(id == 1028)
            {
                if (reward.id == 4001)
                {
                    mHPNum.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4002)
                {
                    mBuff1Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4003)
                {
                    mBuff2Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4004)
                {
                    mBuff3Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
            }
            else if (id == 1055)
            {
                if (reward.id == 4001)
                {
                    mHPNum.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4002)
                {
                    mBuff1Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4003)
                {
                    mBuff2Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
                else if (reward.id == 4004)
                {
                    mBuff3Num.GetComponent<UILabel>().text = reward.num + string.Empty;
                }
            }
        }
    }
    void SetBuffNum(int id)
    {
        
    }

    
	
	/// <summary>
	/// Grants each reward by its type: 2 through AddCoin, 1 through AddGold, 6 as baby experience,
	/// 3 only for item ids 4002 to 4004, and 4 as an NPC. Afterwards the whole list goes to
	/// GainHintController and the panel closes through OnClickClose. This depends on SetData having
	/// built m_chargeDataList.
	/// </summary>
	private void ConfirmAdd()
	{
		PlayBuySuccessedSound();
        string tip = string.Empty;
		for (int i = 0; i < m_chargeDataList.Count; i++)
        {
            CarbonReward carbonReward = m_chargeDataList[i];
            if (carbonReward.type == 2)//金钱
            {
                ServiceManager.AddCoin(carbonReward.num);
                tip = string.Format(TextItemManager.getInstance().GetText("coin_formation"), carbonReward.num);
            }
            else if (carbonReward.type == 1)//钻石
            {
                ServiceManager.AddGold(carbonReward.num);
                tip = string.Format(TextItemManager.getInstance().GetText("gold_formation"), carbonReward.num);
            }
            else if (carbonReward.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(carbonReward.num);
                tip = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), carbonReward.num);
            }
            else if (carbonReward.type == 3)//道具
            {
                //额外增加道具
                if (carbonReward.id == 4002 || carbonReward.id == 4003 || carbonReward.id == 4004)
                {
                    ServiceManager.AddItem(carbonReward.id, carbonReward.num);
                    ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(carbonReward.id);
                    tip = item.name + "x" + carbonReward.num;
                }
            }
            else if (carbonReward.type == 4)
            {
                // If the NPC is locked, it is unlocked and stored again. A baby is placed in the
                // formation only when no formation baby exists yet, and Event_BuyHeroSuccess
                // carries the NPC id.
                NpcObject npcData = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(carbonReward.id);
                if (npcData.isLock)
                {
                    npcData.isLock = false;
                    ServiceManager.InsertNpcInfo(npcData);
                }
                if (npcData.isBaby == 1)
                {
                    NpcObject babyNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                    if (babyNpc == null)
                        //宝宝编制默认为关
                        ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npcData);
                }
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(carbonReward.id);
                tip = data.name;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_BuyHeroSuccess", carbonReward.id);
            }
        }
        GainHintController.getInstance().InitUI(m_chargeDataList);
        OnClickClose(null);
	}

	/// <summary>
	/// The pay event listener is registered on the global dispatcher, so RemoveEventListener in
	/// Destroy has to remove it again.
	/// </summary>
	void RigEventListener()
	{
		UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mOk).onClick = OnClickOk;
		
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack",PayCallBack);
	}
	void RemoveEventListener()
	{
		UIEventListener.Get(mClose).onClick = null;
		UIEventListener.Get(mOk).onClick = null;
		
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack",PayCallBack);
	}

    void OnClickClose(GameObject go)
    {
		
		// With chargeType 4 the main city preview switches back to prehero, which has to be
		// non-null at that point.
		if(chargeType == 4)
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
		
        UIManager.CloseUI("force/uinew/chargegift/gift2ui");
    }
    
    /// <summary>
    /// Besides unbinding handlers, this destroys the model instantiated in the fight scene. The
    /// enemy anchor and camera are not destroyed; only the references to them are cleared.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        
        RemoveEventListener();
        
        mClose = null;
        mOk = null;

		if(mShowModel != null)
		{
			GameObjectTool.Destroy(mShowModel);
			mShowModel = null;
		}
		mEnemyTrans = null;
		mEnemyCamera = null;
    }
}
