/*
 * Builds and drives a dungeon selection screen with two modes, normal (mType 0) and elite (mType
 * 1), each a horizontal strip of chapter items whose section lists are created only when a chapter
 * is first selected. Init gathers the UI references and fills the elite count, reward box, fight
 * power and buffs, then CheckTypeIn picks the starting chapter and section, either from data
 * stored in DungeonController or from the player's furthest reached mission. Chapter clicks go out
 * through the client event dispatcher as "Event_SeletChapter" and come back into
 * CallBackChapterClick, and sections are handled the same way. The current selection is kept in
 * mPreChapter and mPreSection. A chapter must be selected before a section, because section lookup
 * goes through mPreChapter.mSections.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDungeon:UITop
{
	/// <summary>
	/// Full width of the star progress bar; SetRewardDisplay scales it by earned/max stars, e.g. 9
	/// of 18 stars gives width 185.
	/// </summary>
	const float StarBarLength = 370;
	Transform mNChapterTrans;
	Transform mSChapterTrans;
	Transform mNSectionTrans;
	Transform mSSectionTrans;
	
	UIScrollBar mSectionBar;
	UIScrollBar mChapterBar;

	Transform mSectionParent;
	GameObject mChapterItem;
	GameObject mSectionItem;
	GameObject mSpuerSectionItem;
	GameObject mLastSectionItem;

	UILabel mFightPower;
	
	GameObject mFightBtn;
	GameObject mNormalBtn;
	GameObject mSuperBtn;

	/// <summary>
	/// Set once a mode's chapter items are built, so CallBackChapterClick builds each dictionary
	/// only on first use of that mode.
	/// </summary>
	bool mNormalInit;
	bool mSuperInit;


	GameObject mHeroPanel;

	/// <summary>
	/// Chapter items keyed by 1-based chapter index, one dictionary per mode; each stays null until
	/// its mode is first shown.
	/// </summary>
	Dictionary<int,ChapterItem> mChapterNs;
	Dictionary<int,ChapterItem> mChapterSs;
	/// <summary>
	/// 0 selects normal and 1 selects elite; this decides the dictionary, the config class and
	/// which transforms are visible.
	/// </summary>
	int mType;
	/// <summary>
	/// The current chapter and section; each new selection first deselects the one held here.
	/// </summary>
	ChapterItem mPreChapter;
	SectionItem mPreSection;

	Transform mEliteTrans;
	List<StarRewardBox> mRewards;
	UISprite mStarBar;
	UILabel mSrarNum;
	Transform mRewardTrans;

	Transform mBuffTrans;
	List<FightBuffItem> mFightBuffs;
	//切换类型之前的章节的ScrollView
	Dictionary<int,ChapterItem> GetPreChapter()
	{
		// Any value other than 0 returns the elite dictionary, which is null if that mode was
		// never initialized.
		if (mType == 0)
			return mChapterNs;
		return mChapterSs;

	}
	public override void OnInit()
	{
		base.OnInit();
		Init();
	}
	/// <summary>
	/// Order matters: InitStarReward must run before CheckTypeIn, because CheckTypeIn reaches
	/// SetRewardDisplay, which iterates mRewards; listeners are registered last.
	/// </summary>
	void Init()
	{
		mNChapterTrans = transform.FindChild("content/LC/content/chapters/scrollview/normal");
		mSChapterTrans = transform.FindChild("content/LC/content/chapters/scrollview/super");
		mNSectionTrans = transform.FindChild("content/LC/content/sections/scrollview/normal");
		mSSectionTrans = transform.FindChild("content/LC/content/sections/scrollview/super");
		// Both scroll panels are drawn one sorting order and depth above this UI so their items
		// render over it.
		UIPanel panel = transform.FindChild("content/LC/content/sections/scrollview").GetComponent<UIPanel>();
		panel.sortingOrder = UISortOrder + 1;
		panel.depth = UIDepth+1;
		UIPanel panel1 = transform.FindChild("content/LC/content/chapters/scrollview").GetComponent<UIPanel>();
		panel1.sortingOrder = UISortOrder + 1 ;
		panel1.depth = UIDepth + 1;


		mEliteTrans = mSChapterTrans.FindChild("count");
		mSectionParent = transform.FindChild("content/LC/content/sections/scrollview/parent");
		mSectionBar = transform.FindChild("content/LC/content/sections/bar").GetComponent<UIScrollBar>();
		mChapterBar = transform.FindChild("content/LC/content/chapters/bar").GetComponent<UIScrollBar>();

		mHeroPanel = transform.FindChild("content/CC/content/hero").gameObject;

		mNormalBtn = transform.FindChild("content/LC/content/btns/btn_normal").gameObject;
		mSuperBtn = transform.FindChild("content/LC/content/btns/btn_super").gameObject;

		mChapterItem = transform.FindChild("content/LC/content/chapters/scrollview/item").gameObject;
		mSectionItem = transform.FindChild("content/LC/content/sections/scrollview/item").gameObject;
		mSpuerSectionItem = transform.FindChild("content/LC/content/sections/scrollview/item2").gameObject;
		mLastSectionItem = transform.FindChild("content/LC/content/sections/scrollview/item3").gameObject;

		mFightPower = transform.FindChild("content/CC/content/fightpower/label").GetComponent<UILabel>();
		mFightBtn = transform.FindChild("content/RB/item_fight").gameObject;
		mRewardTrans = transform.FindChild("content/LB/rewardpanel");
		mStarBar = mRewardTrans.FindChild("starpower/bar").GetComponent<UISprite>();
		mSrarNum = mRewardTrans.FindChild("star/num").GetComponent<UILabel>();
		mBuffTrans = transform.FindChild("content/CB/buffpanel");

		// The text is a format string whose single placeholder receives the player's remaining
		// elite count.
		string text = TextItemManager.getInstance().GetText("dungeonui_elitecount");
		int count = ServiceManager.ServiceScene.GetMainRole().GetEliteLeftCount();
		mEliteTrans.FindChild("label").GetComponent<UILabel>().text = string.Format(text,count);

		InitStarReward();

		NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
		mFightPower.text = npc.GetNpcFightPower().ToString();
		CheckTypeIn();
		SetBuffDisplay();
		RisEventListener();
    
	}
    public override void UIFresh(object args)
    {
        // args must be a boxed int or the cast throws; only command 11 is handled, making each
        // buff item recheck its item count.
        int command = (int)args;
        if (command == 11)
        {
            foreach (var v in mFightBuffs)
                v.CheckItemNum();
        }
    }
	void CheckTypeIn()
	{
		// A positive entry type means a chapter and section were stored in the controller, and
		// those are restored instead of the furthest reached ones.
		int type = DungeonController.getInstance().GetTypeIn();
		mType = DungeonController.getInstance().GetDungeonType();

		if (type > 0)
		{
			int chapter = DungeonController.getInstance().GetDungeonChapter();
			int section = DungeonController.getInstance().GetDungeonSection();
			CallBackChapterClick(chapter);
			if(mType == 0)
			{
				CallBackSectionClick(section);
			}
			else
			{
				// In elite mode, a stored section whose condition fails falls back to the section
				// before it; a failing section 1 leaves no section selected here.
				SubSMissionData data = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, section);
				if (data.CheckCondition())
				{
					CallBackSectionClick(section);
				}
				else if(section > 1)
				{
					CallBackSectionClick(section - 1);
				}

			}

		}
		else
		{
			SelectLastSection();
		}
		// Selection is applied again after all clicks so the final section shows as selected.
		if (mPreSection != null)
			mPreSection.SetSelect();

		// Clearing the stored data makes the next opening fall back to SelectLastSection.
		DungeonController.getInstance().SetDungeonData(0, 0, 0, 0);
	}
	void SelectLastSection()
	{

		// cs holds the chapter at [0] and the section at [1] for the current mode.
		List<int> cs = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(mType);
		int chapter = cs[0];
		int section = cs[1];

		Debug.Log("type :" + mType +"chpater :" +chapter + " section" +section);

		CallBackChapterClick(chapter);
		CallBackSectionClick(section);
		if(mType == 0)
		{
			CallBackSectionClick(section);
			int max = ConfigManager.Instance.MissionConfigClass.GetMaxChapter();
			// Scrolls the chapter strip to the chapter's position, e.g. chapter 3 of 10 gives
			// (3-1)/10 = 0.2.
			float bv = ((float)(chapter-1))/((float)max) ;
			mChapterBar.value = bv;
			Debug.Log("value :" + bv);
		}
		else
		{
			SubSMissionData data = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, section);
			if (data.CheckCondition())
			{
				CallBackSectionClick(section);
			}
			else if(section > 1)
			{
				CallBackSectionClick(section - 1);
			}
			// Elite mode resets the strip to the start and switches buttons and panels to the
			// elite state.
			mChapterBar.value = 0;
			Debug.Log("value :" + mChapterBar.value);
			mNormalBtn.transform.FindChild("active").gameObject.SetActive(false);
			mNormalBtn.transform.FindChild("disactive").gameObject.SetActive(true);
			mSuperBtn.transform.FindChild("active").gameObject.SetActive(true);
			mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(false);

			mNChapterTrans.gameObject.SetActive(false);
			mSChapterTrans.gameObject.SetActive(true);
			mNSectionTrans.gameObject.SetActive(false);
			mSSectionTrans.gameObject.SetActive(true);

			// Hides the root of the selected elite chapter item, as ChapterItem.Init already does
			// for every elite chapter.
			mPreChapter.root.SetActive(false); 
		}
	}

	void ResumeRoleRote()
	{
		// Polls every 0.3 seconds through CSharpEnumerator until the main city reports loading
		// complete; stops if this UI's transform is gone.
		if (transform == null)
			return;
		if (!MainCityController.getInstance().GetLoadComplete())
		{
			CSharpEnumerator.Instance.YieldReturn(0.3f,ResumeRoleRote);
			return;
		}
		MainCityController.getInstance().ResumeRoleRote();
	}

	void InitStarReward()
	{
		// A single box from the "reward" child; SetRewardDisplay gives it the chapter's first
		// reward state.
		mRewards = new List<StarRewardBox>();
		Transform rewardTrans = mRewardTrans.FindChild("reward");
		StarRewardBox box = StarRewardBox.CreatReward(null,rewardTrans.gameObject);
		mRewards.Add(box);
	}
	

	/// <summary>
	/// 初始化普通副本的节点
	/// </summary>
	void InitChapters()
	{
		mNormalInit = true;
		mChapterNs = new Dictionary<int, ChapterItem>() ;
		// Chapters sit 120 units apart on x, so chapter i+1 is at i*120; "btm" moves to the last
		// one, e.g. 10 chapters put it at 1080.
		int num = ConfigManager.Instance.MissionConfigClass.GetMaxChapter();
		Transform btm = mNChapterTrans.FindChild("btm");
		float ox = 120;
		for (int i = 0; i < num; i++)
		{
			int index = i + 1;
			DragItemData data = new DragItemData();
			data.position = new Vector3(i * ox,0,0);
			data.scale = Vector3.one;
			data.parent = mNChapterTrans;
			data.root = mChapterItem;
			data.index = index;
			// Every chapter gets its own clone of the section container, placed under the normal
			// section transform at y 120, to hold its sections.
			GameObject go =  GameObjectTool.Instantiate(mSectionParent.gameObject);

			go.transform.parent = mNSectionTrans;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0 , 120f, 0);
			ChapterItem item = ChapterItem.CreatItem(0,index,go, data);
			mChapterNs[index] = item;
		}
		btm.localPosition = new Vector3(ox* (num-1),0,0);
	}
	/// <summary>
	/// 初始化精英副本的节点
	/// </summary>
	void InitSChapters()
	{
		// Same layout as InitChapters for elite chapters, without moving a "btm" marker.
		mChapterSs = new Dictionary<int, ChapterItem>();
		mSuperInit = true;
		int num = ConfigManager.Instance.SMissionConfigClass.GetMaxChapter();
		for (int i = 0; i < num; i++)
		{
			int index = i + 1;
			float ox = 120;
			DragItemData data = new DragItemData();
			data.position = new Vector3(i * ox, 0, 0);
			data.scale = Vector3.one;
			data.parent = mSChapterTrans;
			data.root = mChapterItem;
			data.index = index;
			GameObject go = GameObjectTool.Instantiate(mSectionParent.gameObject);
			
			go.transform.parent = mSSectionTrans;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, 120f, 0);
			ChapterItem item = ChapterItem.CreatItem(1, index, go, data);
			mChapterSs[index] = item;
		}
	}

	void InitNSections()
	{
		// The player's mission record for this chapter supplies the sections and their stars.
		int type = mPreChapter.Type;
		int index = mPreChapter.Index;
		UserMission mission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(type, index);
		Dictionary<int, SectionItem> sections = new Dictionary<int, SectionItem>();

		Transform parent = mPreChapter.mParent.transform;
		Transform btm = parent.FindChild("btm");
		for (int i = 0; i < mission.sections.Count; i++)
		{
			int sectionIndex = mission.sections[i].section;
			float oy = -100;
			DragItemData data = new DragItemData();
			// Sections go 100 units down per section number, so section 4 sits at y -300; the
			// section number, not the loop index, sets both position and key.
			data.position = new Vector3(0, oy * (sectionIndex - 1), 0);
			data.scale = Vector3.one;
			data.parent = parent;
			data.root = mSectionItem;
			data.index = sectionIndex;
			SectionItem item = SectionItem.CreatItem(type, index, sectionIndex,mission.sections[i].star, data);
			sections[sectionIndex] = item;
		}
		btm.localPosition = new Vector3(0,
			(mission.sections.Count - 1) * -100, 0);
		mPreChapter.InitSections(sections);
	}
	void InitSSections()
	{
		int type = mPreChapter.Type;
		int index = mPreChapter.Index;
		UserMission mission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(type, index);
		Dictionary<int, SectionItem> sections = new Dictionary<int, SectionItem>();

		Transform parent = mPreChapter.mParent.transform;
		Transform btm = parent.FindChild("btm");
		float oy = -100;
		// section is the furthest reached elite section overall, not one specific to this chapter.
		List<int> cs= ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(1);
		int section = cs[1];
		bool lastresult = true;
		for (int i = 0; i < mission.sections.Count; i++)
		{
			int sectionIndex = mission.sections[i].section;
			SubSMissionData data1 = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(index, sectionIndex);
			// lastresult carries the condition of the previous kept section. With furthest section
			// 3 and conditions true for 1 to 3 and false from 4, section 4 is kept because 3
			// passed, and section 5 is skipped; since a skipped section leaves lastresult
			// unchanged, every later one is skipped too.
			bool result = data1.CheckCondition();
			//判断是否小节开启中的最后一个小节不显示
			if (section < sectionIndex && !lastresult)
				continue;
			lastresult = result;

			DragItemData data = new DragItemData();
			data.position = new Vector3(0, oy * (sectionIndex - 1), 0);
			data.scale = Vector3.one;
			data.parent = parent;
			data.root = mSpuerSectionItem;
			data.index = sectionIndex;
			SectionItem item = SectionItem.CreatItem(type, index, sectionIndex,mission.sections[i].star, data);
			sections[sectionIndex] = item;
		}

		// When the furthest section equals the section count, the single shared end marker is
		// moved under this chapter, one slot below the last section.
		if (section == mission.sections.Count)
		{
			mLastSectionItem.SetActive(true);
			mLastSectionItem.transform.parent = parent;
			mLastSectionItem.transform.localPosition = new Vector3(0, oy * mission.sections.Count, 0);
		}

		btm.localPosition = new Vector3(0,
			(section - 1) * oy, 0);

		mPreChapter.InitSections(sections);
	}

	public void OnUpdate()
	{
	}
	void ClickEventFightBtn(GameObject go)
	{
		
		// SetTypeIn runs before every check below, whether or not the hero detail UI opens.
		HeroDetailController.getInstance().SetTypeIn(2,1, 1);
		// Guide condition 11 sends the player straight into the carbon; otherwise a locked section
		// only shows a hint. mPreSection must not be null here.
		if (UserGuideController.getInstance().CheckGuideConditionContent(11))
		{
			CarbonMissionController.getInstance().GetInCarbon();
			return;
		}
		if (mPreSection.IsLock())
		{
			string text = TextItemManager.getInstance().GetText("dungeonui_condition3");
			MsgHintController.getInstance().Hint(text);
			return;
		}

		HeroDetailController.getInstance().InitUI();
		
	}

	void OnRotateEvent(GameObject go,Vector2 delat)
	{
		// Only the horizontal drag delta rotates the role model.
		MainCityController.getInstance().RotateRole(delat.x);
	}

	void OnClickTypeBtn(GameObject go)
	{
		// A click on the mode already shown does nothing.
		if ((go == mNormalBtn && mType == 0)
			|| (go == mSuperBtn && mType == 1))
			return;
		if (go == mNormalBtn)
		{
			mType = 0;
			mNormalBtn.transform.FindChild("active").gameObject.SetActive(true);
			mNormalBtn.transform.FindChild("disactive").gameObject.SetActive(false);
			mSuperBtn.transform.FindChild("active").gameObject.SetActive(false);
			mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(true);

			mNChapterTrans.gameObject.SetActive(true);
			mSChapterTrans.gameObject.SetActive(false);
			mNSectionTrans.gameObject.SetActive(true);
			mSSectionTrans.gameObject.SetActive(false);
			SelectLastSection();
		}
		else if (go == mSuperBtn)
		{
			mType = 1;
			mNormalBtn.transform.FindChild("active").gameObject.SetActive(false);
			mNormalBtn.transform.FindChild("disactive").gameObject.SetActive(true);
			mSuperBtn.transform.FindChild("active").gameObject.SetActive(true);
			mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(false);
			// In elite mode the last section is selected before the panels switch, while normal
			// mode switches panels first.
			SelectLastSection();
			mNChapterTrans.gameObject.SetActive(false);
			mSChapterTrans.gameObject.SetActive(true);
			mNSectionTrans.gameObject.SetActive(false);
			mSSectionTrans.gameObject.SetActive(true);

			mPreChapter.root.SetActive(false); 
		}
	}

	void CallBackChapterClick(object args)
	{

		// args must be a boxed chapter index that exists in the current mode's dictionary, or the
		// lookup throws.
		int index = (int)args;
		if (mType == 0)
		{
			if(!mNormalInit)
			{
				InitChapters();
			}
		}
		else if (mType == 1)
		{
			if (!mSuperInit)
			{
				InitSChapters();
			}
		}

		ChapterItem item = GetPreChapter()[index];

		//重置前一个chapter
		if (mPreChapter != null)
		{
			mPreChapter.SetDisSeltect();
			// The previous chapter's section container is hidden so only the selected chapter's
			// sections show.
			mPreChapter.mParent.SetActive(false);

		}
		mPreChapter = item;
		mPreChapter.SetSelect();



		mPreChapter.mParent.SetActive(true);


		// Sections are built once per chapter; InitSections sets Inited, so later selections reuse
		// them.
		if (!mPreChapter.Inited)
		{
			if (mPreChapter.Type == 0)
			{
				InitNSections();
			}
			else if (mPreChapter.Type == 1)
			{
				InitSSections();
			}
		}
		//重置bar位置
		mSectionBar.value = 0;

		// The section bar is reset to the top and the reward panel is refreshed for the new
		// chapter.
		SetRewardDisplay(mPreChapter);

	}

	void CallBackSectionClick(object args)
	{
		//对之前的取消选中
		if (mPreSection != null)
		{
			mPreSection.SetDisSeltect();
		}
		int index = (int)args;
		// In elite mode a section skipped by InitSSections is absent from this dictionary, so
		// selecting it throws.
		SectionItem item = mPreChapter.mSections[index];
		mPreSection = item;
		mPreSection.SetSelect();
	}
	void RisEventListener()
	{
		// Chapter and section items dispatch these events, which call back into this UI.
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SeletChapter", new ObjectDelegate(CallBackChapterClick));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SeletSection", new ObjectDelegate(CallBackSectionClick));
		
		UIEventListener.Get(mHeroPanel).onDrag =OnRotateEvent;
		UIEventListener.Get(mFightBtn).onClick = ClickEventFightBtn;
		UIEventListener.Get(mNormalBtn).onClick = OnClickTypeBtn;
		UIEventListener.Get(mSuperBtn).onClick = OnClickTypeBtn;
    }
    void RemoveListener()
    {
        // Removes the two dispatcher listeners and the fight button handler; the drag and mode
        // button handlers stay assigned.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SeletChapter", new ObjectDelegate(CallBackChapterClick));
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SeletSection", new ObjectDelegate(CallBackSectionClick));

        UIEventListener.Get(mFightBtn).onClick = null;
    }


	void SetRewardDisplay(ChapterItem chapter)
	{
		List<StarRewardState> rewards = chapter.mRewardList;
		// Boxes and reward states are paired by position; boxes beyond the chapter's rewards
		// receive null.
		for (int i = 0; i < mRewards.Count; i++)
		{
			if (i < rewards.Count)
			{
				mRewards[i].SetData(rewards[i]);
			}
			else
			{
				mRewards[i].SetData(null);
			}
		}
		int stars= chapter.GetChapterStar();
		// The maximum is 3 stars per built section, e.g. 7 stars over 5 sections gives 7/15 and a
		// bar width of (int)(370*0.4667) = 172; zero stars hides the bar.
		int max = chapter.mSections.Count * 3;
		float num = (float)stars / (float)max;
		if (num == 0)
		{
			mStarBar.gameObject.SetActive(false);
		}
		else
		{
			if (!mStarBar.gameObject.activeSelf)
				mStarBar.gameObject.SetActive(true);
			mStarBar.width = (int)(StarBarLength * num);
		}
		// The "GetNum" text formats the earned and maximum stars.
		string text = TextItemManager.getInstance().GetText("GetNum");
		mSrarNum.text = string.Format(text, stars, max);
	}

	void SetBuffDisplay()
	{
		mFightBuffs = new List<FightBuffItem>();
		List<FightBuffData> buffs = ConfigManager.Instance.FightBuffClass.GetAllBuff();
		for (int i = 0; i < buffs.Count; i++)
		{
			FightBuffData buff = buffs[i];
			
			// Each configured buff binds to the child named "buff" plus its index, so each index
			// needs a matching child.
			Transform buffTrans = mBuffTrans.FindChild("buff" + buff.index);
			FightBuffItem item = FightBuffItem.CreatItem(buff, buffTrans.gameObject);
			mFightBuffs.Add(item);
		}
	}
	void Clear()
	{
		// Both dictionaries are iterated without a null check, so both modes must have been built
		// before this runs.
		foreach (var c in mChapterNs.Values)
		{
			c.OnDestroy();
		}
		mChapterNs.Clear();
		mChapterNs = null;
		foreach (var c in mChapterSs.Values)
		{
			c.OnDestroy();
		}
		mChapterSs.Clear();
		mChapterSs = null;
	}
	public override void Destroy()
	{
		// Listeners are removed before the base teardown.
		RemoveListener();
		mNChapterTrans = null;
		mNSectionTrans = null;
		mSectionParent = null;
		mChapterItem = null;
		mSectionItem = null;
		mFightPower = null;
		mFightBtn = null;
		mNormalBtn = null;
		mSuperBtn = null;
		
		
		base.Destroy();
	}
}






public class ChapterItem:UIDragItem
{
	/// <summary>
	/// Type is 0 for normal and 1 for elite; Index is the 1-based chapter number.
	/// </summary>
	public int Type;
	public int Index;
	bool isShow;

	UILabel mName1;
	
	UILabel mName2;

	GameObject mTag1;
	GameObject mTag2;
	public bool Inited;

	public Dictionary<int, SectionItem> mSections;
	/// <summary>
	/// The section container cloned by UIDungeon; it is shown only while this chapter is selected.
	/// </summary>
	public GameObject mParent;
	public List<StarRewardState> mRewardList;
	public static ChapterItem CreatItem(int type, int index, GameObject parent,DragItemData _parameter )
	{
		ChapterItem item = new ChapterItem();
		item.Type = type;
		item.Index = index;
		item.mParent = parent;
		item.CreatDragItem(_parameter);
		return item;
	}
	public int GetChapterStar()
	{
		int star = 0;
		// Sums stars over the built sections only, so InitSections must have run first.
		foreach (var v in mSections.Values)
		{
			star += v.GetSectionStarNum();
		}
		return star;
	}
	public override void Init()
	{
		base.Init();
		mTag1 = eg.FindChild("tag1").gameObject;
		mTag2 = eg.FindChild("tag2").gameObject;
		mName1 = eg.FindChild("label").GetComponent<UILabel>();
		mName2 = eg.FindChild("label2").GetComponent<UILabel>();

		mTag1.SetActive(false);
		mTag2.SetActive(false);
		// The name text key is built from the index, e.g. chapter 3 reads
		// "dungeonui_chapterindex3".
		string text = TextItemManager.getInstance().GetText("dungeonui_chapterindex" + Index);
		mName1.text = text;
		mName2.text = text;
		//default 
		if (Type == 1)
		{
			root.SetActive(false);
		}
		SetRewardData();
		RisEventListener();
	}

	void SetRewardData()
	{
		mRewardList = new List<StarRewardState>();
		List<StarReward> rwds = null;
		if (Type == 0)
		{
			rwds = ConfigManager.Instance.MissionConfigClass.GetChapterReward(Index);
		}
		else if (Type == 1)
		{
			rwds = ConfigManager.Instance.SMissionConfigClass.GetChapterReward(Index);
		}
		else
		{
			Debug.LogError("get reward data fail mission type :" + Type);
		}
		UserMission mission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(Type, Index);
		// starnums totals the stars earned in this chapter and starmaxnums counts 3 per section;
		// every reward state copies both.
		int starnums = 0;
		int starmaxnums = 0;

		for (int i = 0; i < mission.sections.Count; i++)
		{
			starnums += mission.sections[i].star;
			starmaxnums += 3;
		}
		for (int i = 0; i < rwds.Count; i++)
		{
			StarRewardState state = new StarRewardState();
			state.state = GetMissionStarRewardState(mission, rwds[i].starnum, rwds[i].index);
			state.rewarddata = rwds[i];
			state.starnums = starnums;
			state.starmaxnums = starmaxnums;
			state.chapter = mission.chapter;
			state.type = mission.type;
			state.index = rwds[i].index;
			mRewardList.Add(state);
		}

	}
	/// <summary>
	/// 获得关卡星级数奖励领取状态
	/// </summary>
	public int GetMissionStarRewardState(UserMission mission, int stars, int index)
	{
		//0 未领取 1 未达到条件不能领取 2 达到条件可以领取 3 已领取
		int state = 0;
		int maxStar = 0;
		for (int i = 0; i < mission.sections.Count; i++)
		{
			maxStar += mission.sections[i].star;
		}
		// award_geted holds '_'-separated flags indexed by the reward's index, e.g. "0_1_0" with
		// index 1 gives flag 1 and returns 3. A flag of 0 returns 1 when the required stars exceed
		// the earned total and 2 otherwise. A missing index or a non-numeric flag throws.
		string[] flags = mission.award_geted.Split('_');

		state = int.Parse(flags[index]);
		if(state == 0)
		{
			if (stars > maxStar)
				return 1;
			else
				return 2;
		}

		return 3;
	}

	public void InitSections(Dictionary<int, SectionItem> sections)
	{
		// Setting Inited stops CallBackChapterClick from rebuilding these sections.
		mSections = sections;
		Inited = true;
	}

	public void SetSelect()
	{
		// isShow makes ClickItemEvent ignore clicks on the selected chapter; selection shows
		// mName1 and hides mName2.
		isShow = true;
		mTag1.SetActive(true);
		mTag1.SetActive(true);
		mName1.gameObject.SetActive(true);
		mName2.gameObject.SetActive(false);
	}
	public void SetDisSeltect()
	{
		// Reverses SetSelect: mName2 is shown and clicks dispatch again.
		isShow = false;
		mTag1.SetActive(false);
		mTag1.SetActive(false);
		mName1.gameObject.SetActive(false);
		mName2.gameObject.SetActive(true);
	}

	void ClickItemEvent(GameObject go)
	{
		if (isShow)
			return;
		// The chapter number is parsed from the item object's name, so that name must be the
		// numeric index.
		int index = int.Parse(eg.name);
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_SeletChapter",index);
	}
	void RisEventListener()
	{
		// eg is the item object from the base class, and a click on it dispatches the chapter
		// event.
		UIEventListener.Get(eg.gameObject).onClick = ClickItemEvent;
	}
	void RemoveListener()
	{
		UIEventListener.Get(eg.gameObject).onClick = null;
	}
	public override void OnDestroy()
	{
		// The click handler is removed before the base teardown.
		RemoveListener();
		mTag1 = null;
		mTag2 = null;
		mName1 = null;
		mName2 = null;
		base.OnDestroy();
	}
}
