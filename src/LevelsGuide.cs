/*
 * Builds the chapter map, the star-reward chests and the related popups for missions of type 0 and
 * type 1, each reading its own config table. CarbonChapter wraps one chapter object. On the first
 * Open it compares the page's chapter with the main role's progress (chapter, section) to style
 * and wire each numbered section node, then builds one StarRewardState per configured chapter
 * reward. RewardBox places a chest on the star bar from such a state; clicking it hands the state
 * to RewardBoxController and opens UIRewardBox. UIRewardBox grants the rewards, sets state 3 and
 * dispatches "RewardBoxClose" with the state, and RewardBox redraws from it. Reward states are 1
 * for too few stars, 2 for claimable and 3 for claimed; UICarbonMission shows the section clicked
 * on the map, read back through CarbonMissionController.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// One chapter page on the map. It is made through CreatChapter. Open and Close toggle the root
/// object and isActive, and both click handlers do nothing while isActive is false.
/// </summary>
public class CarbonChapter
{
	public GameObject root;
	public Transform transform;

	/// <summary>
	/// Its children are named "1", "2", … and the loop in InitCarbonData looks them up by those
	/// names.
	/// </summary>
	public Transform mSubTrans;//子部分的trans


	public UserMission mMission;//关卡数据

	/// <summary>
	/// Set only by Open and Close.
	/// </summary>
	public bool isActive = false;

	/// <summary>
	/// Holds children named "arrow1", "arrow2", …; the arrow named arrow(idx-1) is dimmed when
	/// section idx is locked.
	/// </summary>
	public Transform mArrowTrans;

	/// <summary>
	/// Guards InitCarbonData so later Open calls do not rebuild the nodes or append to mRewardList
	/// again.
	/// </summary>
	public bool Inited = false;
	/// <summary>
	/// Only ever appended to, once per configured reward, by SetRewardData.
	/// </summary>
	public List<StarRewardState> mRewardList;//关卡奖励


	public CarbonChapter()
	{

	}
	
	/// <summary>
	/// Only finds children here; section layout and reward data wait until the first Open.
	/// </summary>
	public static CarbonChapter CreatChapter(UserMission mission, GameObject model)
	{
		CarbonChapter info = new CarbonChapter();
		info.mMission = mission;
		info.root = model;
		info.transform = model.transform;
	
		info.Init();
		return info;
	}

	private void Init()
	{
		mSubTrans = transform.FindChild("levels");
		mArrowTrans = transform.FindChild("arrow");

		mRewardList = new List<StarRewardState>();
	}


	//初始化章节数据
	private void InitCarbonData()
	{
		Debug.Log("get init");
		// The flag is set before the layout work starts, so every later Open skips this whole
		// block.
		if (!Inited)//没有初始化则初始化
		{


			Inited = true;
			// This page's chapter number, used for config lookups and for comparing against the
			// role's progress.
			int serverCahter = 1;

			if (mMission != null)
			{
				serverCahter = mMission.chapter;
			}
			// The list holds the role's reached chapter at index 0 and the reached section at
			// index 1 for this mission type.
			List<int> data = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(mMission.type);
			int chapter = data[0], section = data[1];

			//章节名字
			if (mMission.type == 0)
			{
				NMissionData cdata = ConfigManager.Instance.MissionConfigClass.GetMissionData(serverCahter);
				transform.FindChild("name").GetComponent<UILabel>().text = cdata.name;
			}
			else if (mMission.type == 1)
			{
			
                SMissionData sdata = ConfigManager.Instance.SMissionConfigClass.GetMissionData(serverCahter);
                transform.FindChild("name").GetComponent<UILabel>().text = sdata.name;
			}


			// Section numbers start at 1 and must match both the child names and the config
			// sub-mission indexes.
			for (int idx = 1; idx <= mSubTrans.childCount; idx++)
			{
				string str = idx.ToString();
				Transform current = mSubTrans.FindChild(str);
				UISprite pic = current.FindChild("pic").GetComponent<UISprite>();
				int showPic = 0;
				int showStarnum = 0;
				int isboss = 0;

				SubMissionData data1 = null;
				if (mMission.type == 0)
				{
					data1 = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(serverCahter, idx);
				}
				else
				{
					data1 = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(serverCahter, idx);
				}

				isboss = data1.isBoss;
				if (data1 == null)
				{
					Debug.LogError(" have no :"+serverCahter+"  "+idx);
				}

				// Example with progress chapter 3, section 2: on page 4 every node is locked, on
				// page 2 every node is passed with its stored stars, and on page 3 section 1 is
				// passed, section 2 is current and sections 3 and up are locked.
				if (serverCahter > chapter)//找的章节超过服务器的章节则显示灰色，并且遮挡消息
				{
					showPic = SectionState.Locked;
					showStarnum = 0;

					UIEventListener.Get(current.gameObject).onClick = OnClickShowLockCarbon;
				}
				else if (serverCahter < chapter)//找的章节低于服务器的章节则显示全亮，并且显示可点击
				{
					showPic = SectionState.Passed;
					// mMission.sections is zero-based, so section idx reads entry idx-1.
					showStarnum = mMission.sections[idx - 1].star;

					UIEventListener.Get(current.gameObject).onClick = OnClickShowCarbonInfo;
				}
				else if (serverCahter == chapter)//相同章节判断 关卡是否已解锁
				{
					showStarnum = 0;
					///已解锁的关卡
					if (section > idx)
					{
						showPic = SectionState.Passed;
						UIEventListener.Get(current.gameObject).onClick = OnClickShowCarbonInfo;
						showStarnum = mMission.sections[idx - 1].star;
					}
					else if (section == idx)//当前关卡
					{
						// The current section may have no entry in sections yet, so its stars fall
						// back to 0.
						if (idx <= mMission.sections.Count)
						{
							showStarnum = mMission.sections[idx - 1].star;
						}
						else
						{
							showStarnum = 0;
						}
						showPic = SectionState.Current;
						UIEventListener.Get(current.gameObject).onClick = OnClickShowCarbonInfo;
					}
					else //未解锁
					{
						showPic = SectionState.Locked;
						UIEventListener.Get(current.gameObject).onClick = OnClickShowLockCarbon;
						showStarnum = 0;
					}
				}

				// There is no arrow before the first section, so idx 1 never dims one.
				if (showPic == SectionState.Locked && idx > 1)
				{
					mArrowTrans.FindChild("arrow" + (idx - 1)).GetComponent<UIWidget>().alpha = 0.5f;
				}

				// The boss flag replaces only the sprite state. The click handler, the stars and
				// the arrow dimming chosen above stay, so a locked boss node still gets the
				// locked-click hint.
				if (isboss == 1)
				{
					showPic = SectionState.Boss;
				}


				// The boss state hides the "num" child and shows "boss"; the current state shows
				// "cicle" and "tag".
				if (showPic == SectionState.Boss)
				{
					pic.spriteName = "chapter04";
					current.FindChild("boss").gameObject.SetActive(true);
					current.FindChild("num").gameObject.SetActive(false); ;
				}
				else if (showPic == SectionState.Current)
				{
					pic.spriteName = "chapter03";
					current.FindChild("cicle").gameObject.SetActive(true);
					current.FindChild("tag").gameObject.SetActive(true);
				}
				else if (showPic == SectionState.Passed)
				{
					pic.spriteName = "chapter02";
				}
				else if (showPic == SectionState.Locked)
				{
					pic.spriteName = "chapter01";
				}



				// Children star1 to star3 are shown up to showStarnum. For example, 2 stars shows
				// star1 and star2 and hides star3, and 0 hides all three.
				for (int starts = 1; starts < 4; starts++)
				{
					string str2 = "star" + starts;
					if (starts <= showStarnum)
					{
						current.FindChild(str2).gameObject.SetActive(true);
					}
					else
					{
						current.FindChild(str2).gameObject.SetActive(false);
					}
				}
			}
			SetRewardData();

			
		}
	}


	//设置关卡奖励数据
	private void SetRewardData()
	{

		// Only types 0 and 1 have a reward table; any other type only logs an error here.
		List<StarReward> reward = null;
		if (mMission.type == 0)
		{
			reward = ConfigManager.Instance.MissionConfigClass.GetChapterReward(mMission.chapter);

		}
		else if (mMission.type == 1)
		{
			reward = ConfigManager.Instance.SMissionConfigClass.GetChapterReward(mMission.chapter);
		}
		else
		{
			Debug.LogError("get reward data fail mission type :" + mMission.type);
		}

		

		// Star totals and claim flags come from the role's UserMission found by type and chapter,
		// not from the mMission stored on this page.
		UserMission sMission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(mMission.type, mMission.chapter);

		//计算当前的和最大的关卡数量
		//先计算章节中包含的关卡数：
		int starnums = 0;
		int maxstarnums = 0;
		int sectionnums = sMission.sections.Count;

		// Every recorded section counts 3 toward the maximum. For example, sections with 3, 2 and
		// 0 stars give starnums 5 and maxstarnums 9.
		for (int i = 0; i < sMission.sections.Count; i++)
		{
			starnums += sMission.sections[i].star;
			maxstarnums += 3;
		}
		
		sectionnums = reward.Count;
		for(int i=0;i<reward.Count;i++)
		{
			// Each state carries both totals, plus type, chapter and index, so RewardBox and
			// UIRewardBox can position bars and claim the reward without further lookups.
			StarRewardState state = new StarRewardState();
			state.state = GetMissionStarRewardState(sMission, reward[i].starnum, reward[i].index);
			state.rewarddata = reward[i];
			state.starnums = starnums;
			state.starmaxnums = maxstarnums;
			state.chapter = sMission.chapter;
			state.type = sMission.type;
			state.index = reward[i].index;
			mRewardList.Add(state);
		}

	}


	/// <summary>
	/// Sums the stars of all sections, then reads the flag at position index in award_geted split
	/// on '_'. A nonzero flag returns 3. A zero flag returns 1 when the required stars exceed the
	/// sum, and 2 otherwise. Example: with "1_0_0" and 7 stars, index 0 gives 3, index 1 needing 6
	/// gives 2, and index 2 needing 9 gives 1. Index must lie within the split tokens, and each
	/// token must parse as an int.
	/// </summary>
	public int GetMissionStarRewardState(UserMission mission, int stars,int index)
	{
		int state=0;
		int Curstatnum = 0;
		for (int i = 0; i < mission.sections.Count; i++)
		{
			Curstatnum += mission.sections[i].star;
		}

		string[] tatus = mission.award_geted.Split('_');
		state = int.Parse(tatus[index]);
		if (state == 0)
		{
			if (stars > Curstatnum)
			{
				return 1;
			}
			return 2;
		}

		return 3;
	}




	//点击进入关卡
	private void OnClickShowCarbonInfo(GameObject go)
	{
		if (!isActive) return;
		int sectionid = int.Parse(go.name);
        int chapter = mMission.chapter;
        int ChapterType = mMission.type;
		Debug.LogError("chapterType:" + ChapterType);
		// A section with no entry in sections counts as 0 stars.
		int star = sectionid <= mMission.sections.Count ? mMission.sections[sectionid - 1].star : 0;
        CarbonMissionController.getInstance().SetClickCarbonInfo(chapter, sectionid, ChapterType, star);

        TeamFormationController.getInstance().SetType(2);
		TeamFormationController.getInstance().InitUI();
	}

	//关卡未解锁
	private void OnClickShowLockCarbon(GameObject go)
	{
		if (!isActive) return;
		string text = TextItemManager.getInstance().GetText("carbon_reward_secion_locked");
		MsgHintController.getInstance().Hint(text);
		Debug.LogError("lock secenechapter:"+ mMission.chapter+"section :"+go.name);
	}




	/// <summary>
	/// Does not reset Inited, so reopening shows the nodes as first laid out.
	/// </summary>
	public void Close()
	{
		isActive = false;
		root.gameObject.SetActive(false);
	}

	/// <summary>
	/// isActive is set before the layout so the freshly wired handlers respond at once.
	/// </summary>
	public void Open()
	{
		isActive = true;
		root.gameObject.SetActive(true);

		InitCarbonData();
	}


	private void RisEventListener() { }
	private void RemoveListener() { }

	public void OnDestory()
	{
		GameObjectTool.Destroy(root);
		root = null;
		transform = null;
		mSubTrans = null;
		mMission = null;
	}
}




/// <summary>
/// Chest marker for one StarRewardState on a chapter's star bar; it redraws when the reward popup
/// reports back.
/// </summary>
public class RewardBox
{
	public GameObject root;
	public Transform transform;
	public UILabel starnum;
	public GameObject cicle;
	public UISprite rewardpic;
	public int State;
	public StarRewardState rewarddata;
	private GameObject mEffect;
	private int mType;

	//宽度
	public float StarBarLength = 502;

	public RewardBox()
	{
		

	}



	/// <summary>
	/// Init calls SetData straight away, so passing a null reward creates the box hidden.
	/// </summary>
	public static RewardBox CreatReward(StarRewardState reward, GameObject model)
	{
		RewardBox info = new RewardBox();
		info.root = model;
		info.rewarddata = reward;
		info.transform = model.transform;
		info.Init();
		return info;
	}



	/// <summary>
	/// A null reward hides the root and keeps the null stored. Otherwise the state picks the chest
	/// look and the x position.
	/// </summary>
	public void SetData(StarRewardState reward)
	{
		rewarddata = reward;
		if (reward == null)
		{
			root.gameObject.SetActive(false);
			return;
		}
		root.gameObject.SetActive(true);
		State = rewarddata.state;
		starnum.text = rewarddata.rewarddata.starnum + string.Empty;

		// State 2 shows the circle and the effect. State 1 shows the closed box. State 3 shows the
		// empty box tinted black. Any other value leaves the previous look.
		if (State == 2)
		{
			//红色的可开启
			rewardpic.spriteName = "bx02";
			cicle.gameObject.SetActive(true);
			rewardpic.color = UnityEngine.Color.white;
			mEffect.gameObject.SetActive(true);
		}
		else  if (State == 1)
		{
			rewardpic.spriteName = "boxcolose";
			cicle.gameObject.SetActive(false);
			rewardpic.color = UnityEngine.Color.white;
			mEffect.gameObject.SetActive(false);
		}
		else if (State == 3)
		{
			rewardpic.spriteName = "boxempty";
			rewardpic.color = UnityEngine.Color.black;
			cicle.gameObject.SetActive(false);
			mEffect.gameObject.SetActive(false);
		}

		// Fraction of the chapter's maximum stars. For example, a reward needing 6 of 9 stars
		// gives 0.667 × 502 ≈ 334.7. If starmaxnums is 0, the float division yields infinity, or
		// NaN when starnum is also 0.
		float position = (float)rewarddata.rewarddata.starnum/(float)rewarddata.starmaxnums;

		transform.localPosition = new Vector3(position*StarBarLength, 0f, 0f);
	}


	/// <summary>
	/// The children must be found before SetData runs, because SetData writes to all of them.
	/// </summary>
	public void Init()
	{
		cicle = transform.FindChild("cicle").gameObject;
		starnum = transform.FindChild("star/num").GetComponent<UILabel>();
		rewardpic = transform.FindChild("pic").GetComponent<UISprite>();
		mEffect = transform.FindChild("effect").gameObject;
		SetData(rewarddata);
		RisEventListener();
	}

	private void RisEventListener()
	{
		UIEventListener.Get(rewardpic.gameObject).onClick = OnClickPic;
	}

	private void RemoveListener()
	{
		UIEventListener.Get(rewardpic.gameObject).onClick = null;
	
	}

	/// <summary>
	/// Each click subscribes GetRewardBoxRespon to the controller's close event; the handler
	/// unsubscribes itself when it fires.
	/// </summary>
	private void OnClickPic(GameObject go)
	{
		RewardBoxController.getInstance().SetData(rewarddata);
		RewardBoxController.getInstance().InitUI();
		RewardBoxController.getInstance().AddEventListener("RewardBoxClose", GetRewardBoxRespon);
	}


	/// <summary>
	/// args is the state dispatched by UIRewardBox. It is the same object after a claim, with state
	/// now 3, so the chest redraws as empty.
	/// </summary>
	private void GetRewardBoxRespon(object args)
	{
		RewardBoxController.getInstance().RemoveEventListener("RewardBoxClose", GetRewardBoxRespon);
		StarRewardState newreward = (StarRewardState)args;
		SetData(newreward);
	}

	public void OnDestory()
	{
		RemoveListener();

		GameObjectTool.Destroy(root);
		root = null;
		transform = null;
		starnum = null;
		rewardpic = null;
		rewarddata = null;
	}



}


/// <summary>
/// Reward entry shared by RewardBox and UIRewardBox. It holds state (1, 2 or 3 from
/// GetMissionStarRewardState), starnums (current total), starmaxnums (3 per recorded section) and
/// index (position in award_geted).
/// </summary>
public class StarRewardState
{
	public int state;
	public int starnums;
	public int starmaxnums;
	public StarReward rewarddata;

	public int type;

	public int index;

	public int chapter;

}

/// <summary>
/// Values for showPic in CarbonChapter. Boss is applied after the progress state has been chosen.
/// </summary>
public class SectionState
{

	public const int Passed = 1;
	public const int Locked = 3;
	public const int Current = 2;

	public const int Boss = 4;
}



/// <summary>
/// Panel with info and rule texts, the remaining-count line, a points label and the start, rank,
/// shop and close buttons.
/// </summary>
public class UICarbonLabel : UIBase
{
	

	private GameObject mBtn;
	private Transform mCountPanel;
	private UILabel mInfo;
	private UILabel mRuleInfo;
	private GameObject mRankBtn;
	private GameObject mShopBtn;
	private UILabel mPointCount;
    private GameObject mBtnClose;


    public UICarbonLabel()
	{
		
	}
	public override void OnInit()
	{
		base.OnInit();
		InitUI();
	}

	/// <summary>
	/// args must be a boxed int, or the cast throws. The value 101 refreshes the remaining-count
	/// line.
	/// </summary>
	public override void UIFresh(object args)
	{
		int type = (int)args;
		if(type==101)
		{
			ShowLabLeftCount();
		}
		base.UIFresh(args);
	}

	private void InitUI()
	{
        mBtnClose = transform.FindChild("content/RT/item_back/pic").gameObject;
		mBtn = transform.FindChild("content/RB/btn").gameObject;
		mCountPanel = transform.FindChild("content/RB/count");
		mInfo = transform.FindChild("content/CC/content/panel/info").GetComponent<UILabel>();
		mRuleInfo = transform.FindChild("content/CC/content/panel/rule").GetComponent<UILabel>();
		string basestr = TextItemManager.getInstance().GetText("guidelab_infolabel");
		string rulestr = TextItemManager.getInstance().GetText("guidelab_rulelabel");

		// Turns literal backslash-n pairs from the text table into real line breaks.
		basestr = basestr.Replace("\\n","\n");
		rulestr = rulestr.Replace("\\n", "\n");



		mRankBtn = transform.FindChild("content/RC/rank").gameObject;
		mShopBtn = transform.FindChild("content/RC/shop").gameObject;
		mInfo.text = basestr;
		mRuleInfo.text = rulestr;
		// mCountPanel must already be assigned here, because ShowLabLeftCount reads it.
		ShowLabLeftCount();


		mPointCount = transform.FindChild("content/RT/point/num").GetComponent<UILabel>();

		mPointCount.text = "" + ServiceManager.ServiceScene.GetMainRole().GetLabPoint();


		RigEventListener();
	}



	/// <summary>
	/// Fills the count text with string.Format and colours it white above zero and red at zero or
	/// below.
	/// </summary>
	private void ShowLabLeftCount()
	{
		int num = ServiceManager.ServiceScene.GetMainRole().GetLabLeftCount();

		string str = TextItemManager.getInstance().GetText("guidelab_countnum");

		str = string.Format(str, num);

		UILabel countNumberLabel = mCountPanel.FindChild("num").GetComponent<UILabel>();

		if(num>0)
		{
			countNumberLabel.color = UnityEngine.Color.white;
		}
		else
		{
			countNumberLabel.color = UnityEngine.Color.red;
		}

		countNumberLabel.text = str;
	}


	/// <summary>
	/// Runs on "Event_GetLabPoint" and rereads the points from the main role.
	/// </summary>
	private void GetPoint(object arg)
	{
		mPointCount = transform.FindChild("content/RT/point/num").GetComponent<UILabel>();
		mPointCount.text = "" + ServiceManager.ServiceScene.GetMainRole().GetLabPoint();
	}

	//三个点击事件:1开始学习,2积分排行,3学习商店
	private void ClickRankBtn(GameObject go)
	{
		int passNum = ServiceManager.ServiceScene.GetMainRole().GetPassNum();
		int passTime = ServiceManager.ServiceScene.GetMainRole().GetPassTime();
		IntegralRankController.getInstance().SetRank(passNum, passTime);
		IntegralRankController.getInstance().InitUI();
	}

	private void ClickShopBtn(GameObject go)
	{
		ShopController.getInstance().Setflay(3);
		ShopController.getInstance().InitUI();
	}



	/// <summary>
	/// The dispatcher listener is global, so RemoveEventListener in Destroy must remove it to stop
	/// GetPoint running on a destroyed panel.
	/// </summary>
	private void RigEventListener()
	{
		UIEventListener.Get(mBtn).onClick = ClickStartBtn;
		UIEventListener.Get(mRankBtn).onClick = ClickRankBtn;
		UIEventListener.Get(mShopBtn).onClick = ClickShopBtn;
		IClientEventManager.ClientDispatcher.AddEventListener("Event_GetLabPoint", GetPoint);
        UIEventListener.Get(mBtnClose).onClick = OnClickClose;

    }
    private void RemoveEventListener()
	{
		UIEventListener.Get(mBtn).onClick = null;
		UIEventListener.Get(mRankBtn).onClick = null;
		UIEventListener.Get(mShopBtn).onClick = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_GetLabPoint", GetPoint);
        UIEventListener.Get(mBtnClose).onClick = null;
    }
    protected void OnClickClose(GameObject go)
    {
        UIManager.CloseUI(UIPath);
    }
    /// <summary>
    /// With a count above zero, the fight starts through CarbonLabelController. With none left,
    /// green version 1 shows the hint. Any other version shows the hint when GetVip returns 1 and
    /// opens the VIP charge gift UI otherwise.
    /// </summary>
    private void ClickStartBtn(GameObject go)
	{
		int num = ServiceManager.ServiceScene.GetMainRole().GetLabLeftCount();
		if (num <= 0)
		{
			int greenversion = GameConfig.GetGreenVersion();
			if (greenversion != 1)
			{
				//提示次数不足
				//显示vip
				if (ServiceManager.ServiceScene.GetMainRole().GetVip() == 1)
				{
					string text = TextItemManager.getInstance().GetText("guidelab_counthavenone");
					MsgHintController.getInstance().ShopHint(text);
				}
				else
				{
					VipChargeGiftController.GetInstance().InitUi();
				}

			}
			else 
			{
				string text = TextItemManager.getInstance().GetText("guidelab_counthavenone");
				MsgHintController.getInstance().ShopHint(text);
			}
			
		}
		else
		{
			CarbonLabelController.getInstance().GetFightStart();
		}
	}

	public override void Destroy()
	{
		RemoveEventListener();
		base.Destroy();
	}


}


/// <summary>
/// Details popup for the section clicked on the map. It reads the type, chapter, section and stars
/// from CarbonMissionController and the section data from the config table of that type.
/// </summary>
public class UICarbonMission : UIBase
{
	private GameObject mCloseBtn;
	private GameObject mFightBtn;

	private SubMissionData mData;

	private UILabel mLabelName;
	private UILabel mLabelDesc;
	private UILabel mLabelForce1;
	private UILabel mLabelForce2;
	private UISprite mUISpriteStar1;
	private UISprite mUISpriteStar2;
	private UISprite mUISpriteStar3;
	private UILabel mMoney;

	public UICarbonMission()
	{
	


	}
	public override void OnInit()
	{
		base.OnInit();
		InitUI();
	}

	private void InitUI()
	{
		mLabelName = transform.FindChild("content/CC/title/text").GetComponent<UILabel>();
		mLabelDesc = transform.FindChild("content/CC/content/info/text").GetComponent<UILabel>();
		mLabelForce1 = transform.FindChild("content/CC/content/power/recommondpower/num").GetComponent<UILabel>();
		mLabelForce2 = transform.FindChild("content/CC/content/power/teampower/num").GetComponent<UILabel>();
		mUISpriteStar1 = transform.FindChild("content/CC/title/star/star1").GetComponent<UISprite>();
		mUISpriteStar2 = transform.FindChild("content/CC/title/star/star2").GetComponent<UISprite>();
		mUISpriteStar3 = transform.FindChild("content/CC/title/star/star3").GetComponent<UISprite>();
		mMoney = transform.FindChild("content/CC/content/rewards/money/num").GetComponent<UILabel>();
		

		mCloseBtn = transform.Find("mask").gameObject;

		mFightBtn = transform.Find("content/CC/bottom/btn2").gameObject;

		// Despite its name, this holds the mission type (0 or 1), which selects the config table.
		int chapter = CarbonMissionController.getInstance().GetChpaterType();

		int clickChapter = CarbonMissionController.getInstance().GetClickedChapter();
		int clickSection = CarbonMissionController.getInstance().GetClickedSection();
		int starnums = CarbonMissionController.getInstance().GetStarNumsSection();
		if (chapter == 0)
		{
            mData = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(clickChapter, clickSection); ;
		}
		else if (chapter == 1)
		{
            mData = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(clickChapter, clickSection);
		}


		mLabelForce1.text = mData.fightpower.ToString();
		mLabelForce2.text = ServiceManager.ServiceScene.GetMainRole().GetUserPower()+string.Empty;
		mLabelName.text = mData.name;
		mLabelDesc.text = mData.desc;

		string str = TextItemManager.getInstance().GetText("coin_formal_1");
		mMoney.text = string.Format(str, mData.drop_gold);

		// 0, 1 and 2 light that many stars; any other value, 3 or more or negative, lights all
		// three.
		if (starnums == 0)
		{
			mUISpriteStar1.spriteName = "starhui";
			mUISpriteStar2.spriteName = "starhui";
			mUISpriteStar3.spriteName = "starhui";
		}
		else if (starnums == 1)
		{
			mUISpriteStar1.spriteName = "star";
			mUISpriteStar2.spriteName = "starhui";
			mUISpriteStar3.spriteName = "starhui";
		}
		else if (starnums == 2)
		{
			mUISpriteStar1.spriteName = "star";
			mUISpriteStar2.spriteName = "star";
			mUISpriteStar3.spriteName = "starhui";
		}
		else
		{
			mUISpriteStar1.spriteName = "star";
			mUISpriteStar2.spriteName = "star";
			mUISpriteStar3.spriteName = "star";
		}

		
		RisEventListener();
	}


	private void RisEventListener()
	{
		UIEventListener.Get(mFightBtn).onClick = OnClickFightBtn;
		UIEventListener.Get(mCloseBtn).onClick = OnCloseEvent;
	}

	private void RemoveListener()
	{
		UIEventListener.Get(mFightBtn).onClick = null;
		UIEventListener.Get(mCloseBtn).onClick = null;
	
	}


	private void OnClickFightBtn(GameObject go)
	{
		CarbonMissionController.getInstance().GetInCarbon();
	}

	/// <summary>
	/// Closes the popup by its fixed UI path.
	/// </summary>
	private void OnCloseEvent(GameObject go)
	{
		UIManager.CloseUI("force/ui/gamelevelui/missiondetailsui");
	}
	
	public override void Destroy()
	{
		RemoveListener();
		mCloseBtn = null;
		mFightBtn = null;
		mCloseBtn = null;
		mFightBtn = null;
		mData = null;
		mLabelName = null;
		mLabelDesc = null;
		mLabelForce1 = null;
		mLabelForce2 = null;
		mUISpriteStar1 = null;
		mUISpriteStar2 = null;
		mUISpriteStar3 = null;
		base.Destroy();
	}

}


/// <summary>
/// Popup for one star reward. It shows progress, hint or claim button and the reward items; on
/// claim it grants the items and reports back through "RewardBoxClose".
/// </summary>
public class UIRewardBox : UIBase
{
	private Transform mReward;
	private GameObject mMask;
	private GameObject mBtn;
	private UILabel mHint;
	private GameObject mHint2;
	

	private StarRewardState data;

	private UISprite mStarBar;
	private UILabel mStarNum;

	/// <summary>
	/// Bar width in pixels at full progress.
	/// </summary>
	private float StarBarLength = 366;

	public UIRewardBox()
	{

	}
	public override void OnInit()
	{
		base.OnInit();
		InitUI();
	}

	private void InitUI()
	{
		mReward = transform.FindChild("content/CC/content/giftitems");

		mMask = transform.FindChild("mask").gameObject;

		mHint = transform.FindChild("content/CC/hintlabel").GetComponent<UILabel>();
		mHint2 = transform.FindChild("content/CC/hint2").gameObject;
		mBtn = transform.FindChild("content/CC/okbtn").gameObject;

		mStarBar = transform.FindChild("content/CC/content/power/bar").GetComponent<UISprite>();
		mStarNum = transform.FindChild("content/CC/content/star/num").GetComponent<UILabel>();

		// The state stored by RewardBox.OnClickPic. Its state picks the claim button for 2, or a
		// hint for 1 and 3.
		data = RewardBoxController.getInstance().GetData() as StarRewardState;
		int state = data.state;
		if (state == 1)//未达成条件
		{
			mBtn.gameObject.SetActive(false);
			((mHint).gameObject).SetActive(true);
			String str = TextItemManager.getInstance().GetText("carbon_reward_hint_lack_star");
			str = string.Format(str, data.rewarddata.starnum);
			mHint.text = str;



		}
		else if (state == 2)//可以领取
		{
			mBtn.gameObject.SetActive(true);
			((mHint).gameObject).SetActive(false);
		}
		else if (state == 3)//已经去过
		{
			mBtn.gameObject.SetActive(false);
			((mHint).gameObject).SetActive(true);
			String str = TextItemManager.getInstance().GetText("carbon_reward_hint_had_get");
			mHint.text = str;
		}
		mStarNum.text = string.Format(TextItemManager.getInstance().GetText("star_formal1"), data.starnums, data.rewarddata.starnum);



		// Current stars over required stars, capped at 1. For example, 4 of 6 gives 0.667 and a
		// width of 244. A value of 0 hides the bar.
		float process = (float)data.starnums / (float)(data.rewarddata.starnum);
		if (process > 1) process = 1;

		if (process == 0)
		{
			(mStarBar).gameObject.SetActive(false);
		}
		else 
		{
			if (!(mStarBar).gameObject.activeSelf)
				(mStarBar).gameObject.SetActive(true);
			mStarBar.width = (int)(StarBarLength * process);
		}
		
		InitRewards();
		RisEventListener();
	}


	private void InitRewards()
	{


		StarReward reward = data.rewarddata;
		Debug.Log("stardata.rewards :" + reward.rewards.Count);
		//计算物品展示的位置、
		int showleft = 5 - reward.rewards.Count;

		// Slots are named "1", "2", …; slots beyond the reward count are hidden.
		for (int i = 0; i < mReward.childCount; i++)
		{
			if (reward.rewards.Count > i)
			{
				CarbonReward cr = reward.rewards[i];

				GameObject go = mReward.FindChild(""+(i+1)).gameObject;
				AsynTexture icon = go.transform.FindChild("giftpic").GetComponent<AsynTexture>();
				UILabel num = go.transform.FindChild("num").GetComponent<UILabel>();

				Vector3 curPos = go.transform.localPosition;
				curPos.x += 60 * showleft;
				go.transform.localPosition = curPos;


				Debug.Log("reward"+cr.type+" reward :" + cr.id + " reward num:" + cr.num);

				// Type 2 and type 1 use fixed coin and gold icons. Types 3 and 4 take the icon
				// from the item or hero config. Type 5 sets no icon.
				if (cr.type == 2)
				{//货币,金币coin
					
					icon.SetData("force/icons/item/coin", Vector3.one);

				}
				else if (cr.type == 1)
				{//钻石gold
					icon.SetData("force/icons/item/gold", Vector3.one);

				}
				else if (cr.type == 3)
				{//物品
					ItemsData itemsdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(cr.id);
					icon.SetData(itemsdata.icon, Vector3.one);

				}
				else if (cr.type == 4)
				{//英雄
					HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(cr.id);
					icon.SetData(herodata.icon, Vector3.one);
				}
				else if (cr.type == 5)
				{//图纸


				}

				UIEventListener.Get(go).onClick = ClickIconEvnt;
				num.text = cr.num + string.Empty;
			}
			else
			{
				mReward.FindChild("" + (i + 1)).gameObject.SetActive(false);
			}
		}

	}
	


	/// <summary>
	/// The slot name minus 1 indexes the reward list. Items whose config type is 2 open the
	/// equipment detail; other items open the prop detail.
	/// </summary>
	private void ClickIconEvnt(GameObject go)
	{
		int idx = int.Parse(go.name)-1;

		CarbonReward cr = data.rewarddata.rewards[idx];

		if (cr.type == 2)
		{//货币,金币coin
			PropDetailController.getInstance().SetType(2);
			PropDetailController.getInstance().SetData(cr.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (cr.type == 1)
		{//钻石gold
			PropDetailController.getInstance().SetType(3);
			PropDetailController.getInstance().SetData(cr.num);
			PropDetailController.getInstance().InitUi();
		}
		else if (cr.type == 3)
		{//物品
			ItemsData itemsdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(cr.id);
			if (itemsdata.type == 2)
			{
				EquitmentDetailController.getInstance().SetType(4);
				EquitmentDetailController.getInstance().SetData(itemsdata.id);
				EquitmentDetailController.getInstance().InitUi();
			}
			else
			{
				PropDetailController.getInstance().SetType(1);
				PropDetailController.getInstance().SetData(itemsdata.id);
				PropDetailController.getInstance().InitUi();
			}

		}
		else if (cr.type == 4)
		{//英雄
			HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(cr.id);

			HeroDetailController.getInstance().SetType(4);
			HeroDetailController.getInstance().SetData(herodata.id);
			HeroDetailController.getInstance().InitUI();
		}
	}

	private void RisEventListener()
	{
		UIEventListener.Get(mMask).onClick = OnClickClose;
		UIEventListener.Get(mBtn).onClick = OnClickBtn;
	}

	private void RemoveListener()
	{
		UIEventListener.Get(mMask).onClick = null;
		UIEventListener.Get(mBtn).onClick = null;
	
	}

	/// <summary>
	/// Grants every reward through ServiceManager and queues one hint each, delayed 0.4 × k seconds
	/// (0, 0.4, 0.8 … for k = 0, 1, 2). It then records the claim on the main role, sets the state
	/// to 3 and dispatches the state so RewardBox redraws before the popup closes.
	/// </summary>
	private void OnClickBtn(GameObject go)
	{
		StarReward reward = data.rewarddata;
		for (int k = 0; k < reward.rewards.Count; k++)
		{
			CarbonReward cr = reward.rewards[k];
			string msg = string.Empty;
			if (cr.type == 2)
			{//货币,金币coin
				ServiceManager.AddCoin(cr.num);
				CSharpRoot.Instance.BonusCoin(cr.num);
				msg = string.Format(TextItemManager.getInstance().GetText("coin_formation") ,cr.num);

			}
			else if (cr.type == 1)
			{//钻石gold
				ServiceManager.AddGold(cr.num);
				CSharpRoot.Instance.BonusDiamond(cr.num);
				msg = string.Format(TextItemManager.getInstance().GetText("gold_formation"), cr.num);
			}
			else if (cr.type == 3)
			{//物品
				ServiceManager.AddItem(cr.id, cr.num);
				ItemsData itemsdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(cr.id);
				msg = itemsdata.name;

			}
			else if (cr.type == 4)
			{//英雄
				ServiceManager.AddNPC(cr.id);
				HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(cr.id);
				msg = herodata.name;
			}
			else if (cr.type == 5)
			{//图纸


			}
			string text = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
			text = string.Format(text, msg);
            MsgHintController.getInstance().DelayHint(text, 0.4f*k);
		}

		//更新数据
		Debug.LogError(" type :"+data.type +" data.chapter "+data.chapter + " data.index :"+data.index);
		ServiceManager.ServiceScene.GetMainRole().UpdateRewardMission(data.type, data.chapter, data.index);
		data.state = 3;
		RewardBoxController.getInstance().DispatchEvent("RewardBoxClose", data);
		UIManager.CloseUI("force/uinew/dungeon/starrewardui");

	}

	/// <summary>
	/// Dispatches the unchanged state so RewardBox still receives its close callback and
	/// unsubscribes.
	/// </summary>
	private void OnClickClose(GameObject go)
	{
		RewardBoxController.getInstance().DispatchEvent("RewardBoxClose", data);
		UIManager.CloseUI("force/uinew/dungeon/starrewardui");
	}

	public override void Destroy()
	{
		RemoveListener();

		// Also clears the click handlers that InitRewards set on the reward slots.
		for (int i = 0; i < mReward.childCount; i++)
		{
			UIEventListener.Get(mReward.FindChild("" + (i + 1)).gameObject).onClick = null;
		}
		mReward = null;
		mMask = null;
		mHint = null;
		mHint2 = null;
		mBtn = null;

		mStarBar = null;
		mStarNum= null;

		data = null;
		base.Destroy();
	}



}
