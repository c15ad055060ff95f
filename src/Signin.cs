/*
 * Builds one day cell of a seven-day sign-in strip, with a common reward column and a VIP reward
 * column whose config keys are "<day>-0" and "<day>-1". CreateSign stores the day number and then
 * calls CreatDragItem. Init runs base.Init and then init, which finds the child widgets, reads the
 * main role's sign list, sign count and VIP level, fills the display through SetData, and hooks
 * the icon clicks. SetData styles the cell, places the current-day mark and hands off to
 * SetSigninOff for the check marks. After a sign-in, outside code calls SetOneSigninOff, and
 * OnDestroy unhooks the clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Signin : UIDragItem
{
	/// <summary>
	/// 当前物品UI位置标识
	/// </summary>
	private int m_Data;
	
	/// <summary>
	/// 签到天数
	/// </summary>
	private int m_Day;
	
	/// <summary>
	/// 玩家Vip等级
	/// </summary>
	private int m_Vip;
	
	/// <summary>
	/// 签到天数
	/// </summary>
	private UILabel m_DayLabel;
	/// <summary>
	/// 现在签到的标记
	/// </summary>
	private GameObject m_Mark;
	
	/// <summary>
	/// 背景2的对号
	/// </summary>
	private GameObject m_BgOff1;
	
	/// <summary>
	/// 背景3的对号
	/// </summary>
	private GameObject m_BgOff2;
	
	/// <summary>
	/// 普通物品对号
	/// </summary>
	private GameObject m_CommonOff;
	
	/// <summary>
	/// 普通物品Icon
	/// </summary>
	private AsynTexture m_CommonIcon;
	
	/// <summary>
	/// 普通Icon框
	/// </summary>
	private UISprite m_CommonBg;
	
	private UILabel m_CommonLabel;
	
	/// <summary>
	/// 普通物品特效
	/// </summary>
	private GameObject m_CommonEffect;
	
	/// <summary>
	///  Vip物品对号
	/// </summary>
	private GameObject m_VipOff;
	
	private AsynTexture m_VipIcon;
	
	private UISprite m_VipBg;
	
	private UILabel m_VipLabel;
	
	private GameObject m_VipEffect;
	
	/// <summary>
	/// 签到索引
	/// </summary>
	private string m_SignStr;
	
	/// <summary>
	/// 签过到的记录
	/// </summary>
	private List<string> m_SignsList;
	
	private SignData m_SignData;
	
	private ItemsData m_Itemdata;
	
	/// <summary>
	/// m_Data is assigned before CreatDragItem, so any initialisation reached from that call
	/// already sees the day number.
	/// </summary>
	public static Signin CreateSign(int _data,DragItemData _Parameter)
	{
		Signin item = new Signin();
		item.m_Data = _data;
		item.CreatDragItem(_Parameter);
		return item;
	}
	
	public override void Init()
	{
		base.Init();
		init();
	}
	
	private void init()
	{
		// init must run before SetData and RisEventListener, since both use the widget fields
		// found here.
		m_DayLabel = eg.FindChild("day").GetComponent<UILabel>();
		m_Mark = eg.FindChild("bg/bg2").gameObject;
		m_BgOff1 = eg.FindChild("bg/bgoff1").gameObject;
		m_BgOff2 = eg.FindChild("bg/bgoff2").gameObject;
		
		m_CommonIcon = eg.FindChild("common/icon").GetComponent<AsynTexture>();
		m_CommonBg = eg.FindChild("common/bg").GetComponent<UISprite>();
		m_CommonOff = eg.FindChild("common/iconoff").gameObject;
		
		m_CommonLabel = eg.FindChild("common/label").GetComponent<UILabel>();
		m_CommonEffect = eg.FindChild("common/effect").gameObject;
		
		m_VipIcon = eg.FindChild("vip/icon").GetComponent<AsynTexture>();
		m_VipBg = eg.FindChild("vip/bg").GetComponent<UISprite>();
		m_VipOff = eg.FindChild("vip/iconoff").gameObject;
		m_VipLabel = eg.FindChild("vip/label").GetComponent<UILabel>();
		m_VipEffect = eg.FindChild("vip/effect").gameObject;
		
		// Day title comes from the "signintitle" text with m_Data placed into it.
		m_DayLabel.text = string.Format(TextItemManager.getInstance().GetText("signintitle"),m_Data);
		
		m_SignsList = new List<string>();
		// Entries have the form "<day>-<column>", for example "3-1" for the VIP reward of day 3.
		m_SignsList = ServiceManager.ServiceScene.GetMainRole().GetSignList();
		
		
		
		//当前签到天数
		m_Day = ServiceManager.ServiceScene.GetMainRole().GetSignCount();
		
		//玩家Vip等级
		m_Vip = ServiceManager.ServiceScene.GetMainRole().GetVip();
		//按签到的天数显示
		SetData();
		RisEventListener();
	}
	
	private void RisEventListener()
	{
		UIEventListener.Get(m_CommonIcon.gameObject).onClick = OnClickCommonIcon;
		UIEventListener.Get(m_VipIcon.gameObject).onClick = OnClickVipIcon;
	}
	
	private void RemoveListener()
	{
		UIEventListener.Get(m_CommonIcon.gameObject).onClick = null;
		UIEventListener.Get(m_VipIcon.gameObject).onClick = null;
	}
	
	/// <summary>
	/// Looks up key "&lt;m_Data&gt;-0" and maps config type to detail type: 2 to 2, 1 to 3 and 6 to
	/// 6 pass num; 3 to 1 passes the item id; 4 to 5 passes the hero id. Any other type opens
	/// nothing. SetType and SetData come before InitUi.
	/// </summary>
	private void OnClickCommonIcon(GameObject go)
	{
		m_SignStr = m_Data + "-" + 0;
		m_SignData  = ConfigManager.Instance.SignConfigClass.GetSignData(m_SignStr);
		if(m_SignData.type == 2)
		{
			PropDetailController.getInstance().SetType(2);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
			
		}
		else if (m_SignData.type == 1)
		{
			PropDetailController.getInstance().SetType(3);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 6)
		{
			PropDetailController.getInstance().SetType(6);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 3)
		{
			ItemsData Itemdata  = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_SignData.id);
			PropDetailController.getInstance().SetType(1);
			PropDetailController.getInstance().SetData(Itemdata.id);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 4)
		{
			HeroData HeroData  = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_SignData.id);
			PropDetailController.getInstance().SetType(5);
			PropDetailController.getInstance().SetData(HeroData.id);
			PropDetailController.getInstance().InitUi();	
			
		}
		
		
	}
	
	/// <summary>
	/// For a role with VIP level 0, when GreenVersion is not 1 and FirstSignVip is 1, this opens
	/// the VIP charge gift UI instead of the reward details; every other case shows details through
	/// vipIcon.
	/// </summary>
	private void OnClickVipIcon(GameObject go)
	{
		if(ServiceManager.ServiceScene.GetMainRole().GetVip() == 0)
		{
			if(GameConfig.GetGreenVersion() != 1)
			{
				if(GameConfig.GetFirstSignVip() == 1)
				{
					if(ServiceManager.ServiceScene.GetMainRole().GetVip() == 0)
					{
						VipChargeGiftController.GetInstance().InitUi();
						
					}
				}
				else
				{
					vipIcon();
				
				}
			}
			else
			{
				vipIcon();
			}
		}
		else
		{
			vipIcon();	
		}
		
	}
	
	/// <summary>
	/// Same type mapping as OnClickCommonIcon, but it reads the VIP column key "&lt;m_Data&gt;-1".
	/// </summary>
	private void vipIcon()
	{
		m_SignStr = m_Data + "-" + 1;
		m_SignData  = ConfigManager.Instance.SignConfigClass.GetSignData(m_SignStr);
		if(m_SignData.type == 2)
		{
			PropDetailController.getInstance().SetType(2);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
			
		}
		else if (m_SignData.type == 1)
		{
			PropDetailController.getInstance().SetType(3);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 6)
		{
			PropDetailController.getInstance().SetType(6);
			PropDetailController.getInstance().SetData(m_SignData.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 3)
		{
			ItemsData Itemdata  = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_SignData.id);
			PropDetailController.getInstance().SetType(1);
			PropDetailController.getInstance().SetData(Itemdata.id);
			PropDetailController.getInstance().InitUi();
		}
		else if (m_SignData.type == 4)
		{
			HeroData HeroData  = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_SignData.id);
			PropDetailController.getInstance().SetType(5);
			PropDetailController.getInstance().SetData(HeroData.id);
			PropDetailController.getInstance().InitUi();	
			
		}
	}
	
	/// <summary>
	/// 普通物品对号
	/// </summary>
	public void SetCommonOff(bool _IsSignin)
	{
		m_CommonOff.gameObject.SetActive(_IsSignin);
	}
	
	/// <summary>
	/// Vip物品对号
	/// </summary>
	private void SetVipOff(bool _IsSignin)
	{
		m_VipOff.gameObject.SetActive(_IsSignin);
	}
	
	/// <summary>
	/// 改变标记
	/// </summary>
	private void ChangeMark(int _isMark)
	{
		// Compares text, so _isMark 3 shows the mark only on the cell whose eg.name is "3".
		if(eg.name == _isMark.ToString())
		{
			m_Mark.SetActive(true);
		}
		else
		{
			m_Mark.SetActive(false);
		}
	}
	
	/// <summary>
	/// 设置显示数据
	/// </summary>
	private void SetData()
	{
		// Pass i = 0 fills the common widgets and pass i = 1 fills the VIP widgets, each from its
		// own config key.
		for(int i = 0; i < 2; i++)
		{
			if(i == 0)
			{
				m_SignStr = m_Data + "-" + i;
				m_SignData  = ConfigManager.Instance.SignConfigClass.GetSignData(m_SignStr);
				//判断物品类型
				if(m_SignData.type == 2)
				{
					m_CommonIcon.SetData("force/icons/item/" + "coin",Vector3.one);
									
					m_CommonLabel.text = "x" + m_SignData.num;					
				}
				else if(m_SignData.type == 1)
				{
					m_CommonIcon.SetData("force/icons/item/" + "gold",Vector3.one);
					m_CommonLabel.text = "x" + m_SignData.num;					
				}
				else if (m_SignData.type == 6)
				{
					m_CommonIcon.SetData("force/icons/item/4006",Vector3.one);
					m_CommonLabel.text = "x" + m_SignData.num;					
				}
				else if (m_SignData.type == 3)
				{
					//道具
					m_Itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_SignData.id);
					m_CommonIcon.SetData(m_Itemdata.icon,Vector3.one);
					
					// kuang "1" swaps the frame sprite to blue; "2" shows the frame at 108 by 108.
					if(m_Itemdata.kuang == "0")
					{
						m_CommonBg.gameObject.SetActive(true);
					}
					else if(m_Itemdata.kuang == "1")
					{
						m_CommonBg.spriteName = "iconbg_blue";
					}
					else if(m_Itemdata.kuang == "2")
					{
						m_CommonBg.gameObject.SetActive(true);
						m_CommonBg.height = 108;
						m_CommonBg.width = 108;
					}
					m_CommonLabel.text = "x" + m_SignData.num;					
				}
				else if (m_SignData.type == 4)
				{
					HeroData HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_SignData.id);
					//英雄
					m_CommonIcon.SetData(HeroData.icon,Vector3.one);
					m_CommonLabel.text = HeroData.name;
					
				}
				
			}
			else
			{
				m_SignStr = m_Data + "-" + i;
				m_SignData  = ConfigManager.Instance.SignConfigClass.GetSignData(m_SignStr);
				
				if(m_SignData.type == 2)
				{
					m_VipIcon.SetData("force/icons/item/" + "coin",Vector3.one);
					
					m_VipLabel.text = "x" + m_SignData.num;					
				}
				else if(m_SignData.type == 1)
				{
					m_VipIcon.SetData("force/icons/item/" + "gold",Vector3.one);
					m_VipLabel.text = "x" + m_SignData.num;				
				}
				else if (m_SignData.type == 6)
				{
					m_VipIcon.SetData("force/icons/item/" + "4006",Vector3.one);
					m_VipLabel.text = "x" + m_SignData.num;					
				}
				else if (m_SignData.type == 3)
				{
					//道具
					m_Itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_SignData.id);
					m_VipIcon.SetData(m_Itemdata.icon,Vector3.one);
					if(m_Itemdata.kuang == "0")
					{
						m_VipBg.gameObject.SetActive(true);
					}
					else if(m_Itemdata.kuang == "1")
					{
						m_VipBg.spriteName = "iconbg_blue";
					}
					else if(m_Itemdata.kuang == "2")
					{
						m_VipBg.gameObject.SetActive(true);
						m_VipBg.height = 108;
						m_VipBg.width = 108;
					}
					m_VipLabel.text = "x" + m_SignData.num;					
				}
				else if (m_SignData.type == 4)
				{
					HeroData HeroData  = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_SignData.id);
					//英雄
					m_VipIcon.SetData(HeroData.icon,Vector3.one);
					m_VipLabel.text = HeroData.name;					
				}
				
			}
		}
		
		// Cells named 3 and 7 get a gold gradient title and both reward effects. int.Parse throws
		// if eg.name is not numeric.
		if(int.Parse(eg.name) == 3 || int.Parse(eg.name) == 7)
		{
			m_DayLabel.applyGradient = true;
			m_DayLabel.gradientTop = new Color32(255,255,168,255);
			m_DayLabel.gradientBottom = new Color32(255,186,0,255);
			
			m_CommonEffect.SetActive(true);
			m_VipEffect.SetActive(true);
		}
		else
		{
			m_DayLabel.applyGradient = false;
			m_CommonEffect.SetActive(false);
			m_VipEffect.SetActive(false);
			
		}
		//判断是否已经签到
		if(int.Parse(eg.name) <= m_Day)
		{
			m_BgOff1.SetActive(true);
			m_BgOff2.SetActive(true);
		}
		//判断是否为签到中
		if(m_Day < 7)
		{
			if(!SigninController.getInstance().isSignin)
			{
				m_Day ++;
				ChangeMark(m_Day);
			}
			else
			{	
				ChangeMark(m_Day);
			}
		}
		else
		{
			m_Mark.SetActive(false);
			m_BgOff1.SetActive(true);
			m_BgOff2.SetActive(true);
		}
		
		SetSigninOff();
		
		
		
	}
	/// <summary>
	/// 输出签到物品界面
	/// </summary>
	private void SetSigninOff()
	{
		// Pass 0 checks "<name>-0". Each pass from 1 up to m_Vip checks "<name>-1", so at VIP 0
		// the VIP tick is left as it is. The key uses eg.name, not m_Data.
		for(int i = 0; i <= m_Vip; i++)
		{			
			if(i == 0 )
			{
				//有没有对号
				if(m_SignsList.Contains(eg.name+"-"+0))
				{
					SetCommonOff(true);
				}
				else
				{
					SetCommonOff(false);
				}
					
			}
			else
			{
				if(m_SignsList.Contains(eg.name+"-"+1))
				{
					SetVipOff(true);
				}
				else
				{
					SetVipOff(false);
				}
			}
		}
	}
	/// <summary>
	/// 补签刷新界面
	/// </summary>
	public void SetOneSigninOff(int _vip)
	{
		// Only turns ticks on and never off, and only when SigninController.isSignin is set and
		// the cell number is at most m_Day. Because SetData already moved m_Day forward by one for
		// an unsigned day, the newly signed day is included.
		for(int i = 0; i <= _vip; i++)
		{
			if(i == 0 )
			{
				//有没有对号	
				if(SigninController.getInstance().isSignin && int.Parse(eg.name) <= m_Day)
				{
					m_BgOff1.SetActive(true);
					m_BgOff2.SetActive(true);
					SetCommonOff(true);
				}	
			}
			else
			{
				if(SigninController.getInstance().isSignin && int.Parse(eg.name) <= m_Day)
					SetVipOff(true);
			}
		}
		
	}
	public override void OnDestroy ()
	{
		// Base teardown runs first, then the icon click handlers are cleared.
		base.OnDestroy();
		RemoveListener();
	}
	
	
}
