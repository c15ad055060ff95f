/*
 * Runs the sign-in window. Init finds the widgets, reads the role's sign list, count, VIP level
 * and last sign date, and compares that date with today. It then sets the button state and
 * m_SigninDay, builds seven Signin cells, and registers listeners. The sign button runs ToSignIn,
 * which ticks the cells, grants every configured reward from day 1 to m_SigninDay whose key is
 * missing from the sign list, shows hints and saves once. The Event_RepariSignin event does the
 * same for columns 0 and 1. Destroy unregisters listeners and tears down the cells.
 */
using UnityEngine;

public class UISignin2 : UIBase
{
	///CloseBtn
	private GameObject m_CloseBtn;
	
	private GameObject m_SigninBtn;
	
	private GameObject m_VipBtn;
	
	private UILabel m_VipLabel;
	
	private UIScrollView m_ScrollView;
	
	///签到物品列表
	private Transform m_SignItemList;
	
	/// <summary>
	/// 物品样式
	/// </summary>
	private GameObject m_SignItem;
		
	private Signin m_Item;
	
	////Item列表
	private System.Collections.Generic.List<Signin> m_SignList; 
	
	private UILabel m_PosterLabel;
	
	/// <summary>
	/// Set on the first SetData so the cells are built once; later calls refresh the existing
	/// cells.
	/// </summary>
	private bool m_IsSignitemList = false;
	
	private int m_Vip;
	/// <summary>
	/// 连续签到天数
	/// </summary>
	private int m_SigninDay;
	
	/// <summary>
	/// 签到数据
	/// </summary>
	private SignData m_CnfSignData;
	/// <summary>
	/// 签到次数
	/// </summary>
	private int m_SignCoutn;
	
	/// <summary>
	/// 现在的时间
	/// </summary>
	private string m_NowTime;
	
	/// <summary>
	/// 上次的签到时间
	/// </summary>
	private string m_LastTime;
	
	/// <summary>
	/// Sign list read from the main role; entries are "&lt;day&gt;-&lt;column&gt;" keys.
	/// </summary>
	private System.Collections.Generic.List<string> m_SigninList;
	
	public override void OnInit ()
	{
		base.OnInit ();
		Init();
	}
	
	private void Init()
	{
		m_CloseBtn = transform.FindChild("content/CC/content/btn/closebtn").gameObject;
		m_SigninBtn = transform.FindChild("content/CC/content/btn/signinbtn").gameObject;
		m_VipBtn = transform.FindChild("content/CC/content/btn/vipbtn").gameObject;
		m_VipLabel = transform.FindChild("content/CC/content/btn/vipbtn/name").GetComponent<UILabel>();
		
		m_ScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
		// The scroll view's panel gets its sort order before the items are created under it.
		SetSortOrder(m_ScrollView.panel);
		
		m_SignItemList = m_ScrollView.transform.FindChild("list");
		m_SignItem = transform.FindChild("content/CC/content/one").gameObject;
		
		m_PosterLabel = transform.FindChild("content/CC/content/tbg/poster").GetComponent<UILabel>();
		
		m_PosterLabel.text = TextItemManager.getInstance().GetText("signinposter");
		
		m_SigninList = new System.Collections.Generic.List<string>();
		m_SigninList = ServiceManager.ServiceScene.GetMainRole().GetSignList();
		
		m_SignList = new System.Collections.Generic.List<Signin>();
		//获取签到次数
		m_SignCoutn = ServiceManager.ServiceScene.GetMainRole().GetSignCount();
		//获取vip等级
		m_Vip = ServiceManager.ServiceScene.GetMainRole().GetVip();
		if(m_Vip == 0)
		{
			m_VipLabel.gradientTop = new Color32(255,255,255,255);
			m_VipLabel.gradientBottom = new Color32(255,255,255,255);
		}
		else
		{
			m_VipLabel.gradientTop = new Color32(255,255,255,255);
			m_VipLabel.gradientBottom = new Color32(255,243,122,255);	
		}
		
		//获取现在时间
		System.DateTime time = System.DateTime.Now;
		// Built without zero padding, so month 3 gives "-3-". It must match the stored last sign
		// time by exact string comparison.
		m_NowTime = time.Year + "-" + time.Month + "-" + time.Day;
		
		m_LastTime = ServiceManager.ServiceScene.GetMainRole().GetLastSigniin();
		
		// SetSigninBtn runs before SetData so SigninController.isSignin is already set for the day
		// cells, which read it when they set their data.
		SetSigninBtn();
		
		SetData();
		
		RisEventListener();
	}
	
	/// <summary>
	/// 设置签到按钮状态
	/// </summary>
	private void SetSigninBtn()
	{
		// Signed today: the button is darkened and its collider disabled, and the shared isSignin
		// flag is raised. This method never lowers the flag.
		if(m_LastTime == m_NowTime)
		{
			m_SigninBtn.GetComponent<UISprite>().color = new Color32(0,0,0,255);
			m_SigninBtn.GetComponent<BoxCollider>().enabled = false;
			SigninController.getInstance().isSignin = true;
		}
		
		// Seven or more sign-ins lock the button and stop m_SigninDay at the count.
		if(m_SignCoutn >= 7)
		{
			m_SigninBtn.GetComponent<UISprite>().color = new Color32(0,0,0,255);
			m_SigninBtn.GetComponent<BoxCollider>().enabled = false;
			m_SigninDay = m_SignCoutn;
			return;
		}
		
		// Example: count 4 gives m_SigninDay 4 if already signed today, or 5 if not, so ToSignIn
		// can grant day 5.
		if(SigninController.getInstance().isSignin)
			m_SigninDay = m_SignCoutn;
		else
			m_SigninDay = m_SignCoutn + 1;	
	}
	
	private void SetData()
	{
		if(m_IsSignitemList)
		{
			for(int i = 0; i < m_SignList.Count; i++)
			{
				m_SignList[i].GetShowItem();
			}
		}
		else
		{
			m_IsSignitemList = true;
			
			// Creates cells for days 1 to 7 at x = 0, 145 and so on up to 870, each cloned from
			// m_SignItem under the list transform.
			for(int i = 1; i < 8; i++)
			{
				int interval = 145;
				Vector3 position = new Vector3((i - 1) * interval,0,0);
				
				Signin item = null;
				DragItemData parameterItem = new DragItemData();
			
				parameterItem.position = position;
				parameterItem.parent = m_SignItemList;
				parameterItem.scale = Vector3.one;
				parameterItem.root = m_SignItem;
				parameterItem.index = i;
				item = Signin.CreateSign(i,parameterItem);
				m_SignList.Add(item);
			}
		}
	}
	
	private void RisEventListener()
	{
		UIEventListener.Get(m_CloseBtn).onClick = OnClickCloseBtn;
		UIEventListener.Get(m_SigninBtn).onClick = OnClickSigninBtn;
		UIEventListener.Get(m_VipBtn).onClick = OnClickVipBtn;
		IClientEventManager.ClientDispatcher.AddEventListener("Event_RepariSignin", RepariSignin);
		IClientEventManager.ClientDispatcher.AddEventListener("Event_RefreshVipBtn",RefreshVipBtn);
	}
	
	private void RemoveListener()
	{
		UIEventListener.Get(m_CloseBtn).onClick = null;
		UIEventListener.Get(m_SigninBtn).onClick = null;
		UIEventListener.Get(m_VipBtn).onClick = null;	
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_RepariSignin", RepariSignin);
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_RefreshVipBtn",RefreshVipBtn);
	}
	
	/// <summary>
	/// Applies the same gradient used for a VIP level above 0; the event argument is ignored.
	/// </summary>
	private void RefreshVipBtn(object obj)
	{
		m_VipLabel.gradientTop = new Color32(255,255,255,255);
		m_VipLabel.gradientBottom = new Color32(255,243,122,255);	
	}
	
	private void RepariSignin(object obj)
	{
		// Nothing to repair when the role has no sign-ins yet.
		if(ServiceManager.ServiceScene.GetMainRole().GetSignCount() == 0)
			return;
		for(int i = 0; i < 7; i++)
		{
			Signin tempitem = m_SignList[i];
			m_Item = tempitem;
			
			// Passing 1 lets each cell tick both its common and VIP marks.
			m_Item.SetOneSigninOff(1);

		}
		string str = string.Empty;
		//遍历没签的
		for(int k = 0; k < 2 ; k++)
		{
			for(int i = 1; i <= m_SigninDay; i++)
			{
				if(!m_SigninList.Contains(i+"-"+k))
				{
					
					ServiceManager.ServiceScene.GetMainRole().AddSignList(i+"-"+k);
					
					//数据奖励
					m_CnfSignData  = ConfigManager.Instance.SignConfigClass.GetSignData(i+"-"+k);		
					
					if(m_CnfSignData.type == 2)
					{
						ServiceManager.AddCoin(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("coin_formation"),m_CnfSignData.num);
						
					}
					else if(m_CnfSignData.type == 1)
					{
						ServiceManager.AddGold(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("gold_formation"),m_CnfSignData.num);
					}
					else if (m_CnfSignData.type == 6)
					{
						ServiceManager.ServiceScene.GetMainRole().AddBabyExp(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"),m_CnfSignData.num);
					}
					else if (m_CnfSignData.type == 3)
					{
						ServiceManager.AddItem(m_CnfSignData.id,m_CnfSignData.num);
						ItemsData cfgItemdata  = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_CnfSignData.id);
						str = cfgItemdata.name;
						
					}
					else if (m_CnfSignData.type == 4)
					{
						HeroData HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_CnfSignData.id);
						NpcObject Hero = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(m_CnfSignData.id);
						Hero.isLock = false;
						NpcObject baby = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
						
						if(baby == null)
						{
							ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(Hero);
						}
						
						ServiceManager.InsertNpcInfo(Hero);
						str = HeroData.name;
					}
					
					string msghint = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
					
					msghint = string.Format(msghint,str);
					// Hints are staggered by column: column 0 at once, column 1 after 0.6 seconds.
					MsgHintController.getInstance().DelayHint(msghint,0.6f * k);
					
				}
			}
		}
		
		// Saves once, after all rewards have been added.
		ServiceManager.UpdateUserSign();
		
		//全部完成之后再保存
	}
	
	
	/// <summary>
	/// 签到逻辑
	/// </summary>
	private void ToSignIn()
	{
		// The order matters: isSignin must be true before SetOneSigninOff, which checks it. VIP is
		// read again here rather than taken from Init.
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", null);
		m_SigninBtn.GetComponent<UISprite>().color = new Color32(0,0,0,255);
		m_SigninBtn.GetComponent<BoxCollider>().enabled = false;
		m_Vip = ServiceManager.ServiceScene.GetMainRole().GetVip();
		SigninController.getInstance().isSignin = true;
		
		ServiceManager.ServiceScene.GetMainRole().MarkSign();
		
		for(int i = 0; i < 7; i++)
		{
			Signin tempitem = m_SignList[i];
			m_Item = tempitem;
			
			m_Item.SetOneSigninOff(m_Vip);

		}
		
		//遍历没签的
		string str = string.Empty;
		// Columns 0 through m_Vip, days 1 through m_SigninDay. A key already in the sign list is
		// skipped, so days claimed earlier are not paid twice.
		for(int k = 0; k <= m_Vip ; k++)
		{
			for(int i = 1; i <= m_SigninDay; i++)
			{
				if(!m_SigninList.Contains(i+"-"+k))
				{
					ServiceManager.ServiceScene.GetMainRole().AddSignList(i+"-"+k);
					
					//数据奖励
					m_CnfSignData  = ConfigManager.Instance.SignConfigClass.GetSignData(i+"-"+k);		
					
					if(m_CnfSignData.type == 2)
					{
						ServiceManager.AddCoin(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("coin_formation"),m_CnfSignData.num);
						
					}
					else if(m_CnfSignData.type == 1)
					{
						ServiceManager.AddGold(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("gold_formation"),m_CnfSignData.num);
					}
					else if (m_CnfSignData.type == 6)
					{
						ServiceManager.ServiceScene.GetMainRole().AddBabyExp(m_CnfSignData.num);
						str = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"),m_CnfSignData.num);
					}
					else if (m_CnfSignData.type == 3)
					{
						ServiceManager.AddItem(m_CnfSignData.id,m_CnfSignData.num);
						ItemsData cfgItemdata  = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_CnfSignData.id);
						str = cfgItemdata.name;
						
					}
					else if (m_CnfSignData.type == 4)
					{
						// A hero reward unlocks that NPC, puts it into the baby formation when the
						// formation has none, and then sends its info.
						HeroData HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_CnfSignData.id);
						NpcObject Hero = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(m_CnfSignData.id);
						Hero.isLock = false;
						NpcObject baby = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
						
						if(baby == null)
						{
							ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(Hero);
						}
						
						ServiceManager.InsertNpcInfo(Hero);
						str = HeroData.name;
					}
				
					string msghint = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
					
					msghint = string.Format(msghint,str);
					// The delay is 0.6 seconds times the column, so hints for higher columns
					// appear later.
					MsgHintController.getInstance().DelayHint(msghint,0.6f * k);
				}
			}
		}
		
		// The updated sign state is saved once, after the reward loops finish.
		ServiceManager.UpdateUserSign();
	}
	
	private void OnClickCloseBtn(GameObject go)
	{
		VipChargeGiftController.GetInstance().isOpenSign = false;
		UIManager.CloseUI("force/uinew/signin/signinui");
		
	}
	
	private void OnClickSigninBtn(GameObject go)
	{
		if(GameConfig.GetGreenVersion() != 1)
		{
			// Uses m_Vip from before ToSignIn reads it again. A VIP-0 player then gets the charge
			// UI half a second after signing.
			if(GameConfig.GetFirstSignVip() == 1  && m_Vip == 0)
			{
				CSharpEnumerator.Instance.YieldReturn(0.5f, OpenVipChargeUi);
			}
		}
		PlayBuySuccessedSound();
		ToSignIn();
		
		CSharpRoot.Instance.SendEvent("event_022");
	}
	
	private void OnClickVipBtn(GameObject go)
	{
		OpenVipChargeUi();
	}
	
	private void OpenVipChargeUi()
	{
		VipChargeGiftController.GetInstance().isOpenSign = true;
		VipChargeGiftController.GetInstance().InitUi();
		CSharpRoot.Instance.SendEvent("event_023");
	}
	
	/// <summary>
	/// 购买成功声效
	/// </summary>
	private void PlayBuySuccessedSound()
	{
		// Plays with a 0.2 second delay, and only when the AudioSource exists and the sound
		// setting is 1.
		AudioSource audio = transform.FindChild("content/CC").GetComponent<AudioSource>();
		
		if(audio != null)
		{
			if(IHelp.GetSound() == 1)	
				audio.PlayDelayed(0.2f);
		}
	}
	
	public override void Destroy ()
	{
		base.Destroy ();
		
		RemoveListener();
		
		// Tears down each cell and clears its slot. The list keeps its count of null entries.
		for(int i = 0; i < m_SignList.Count; i++)
		{
			m_SignList[i].OnDestroy();
			m_SignList[i] = null;
		}
	}
}
