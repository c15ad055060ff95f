/*
 * Singleton UI controllers, each built lazily by a static getter. Most derive from IController and
 * report anchor, popup flag, popup effect, offset and prefab path through overrides, then create
 * their view in InitUI. MainCityController instantiates hero models under a camera transform and
 * caches them by hero index. It animates swaps between neighbouring heroes with iTween moves and
 * timed callbacks chained through CSharpEnumerator.YieldReturn. MsgHintController is separate from
 * IController: it spawns floating hint prefabs under a root and uses a text queue to stack delayed
 * hints. The other controllers mostly store text, data and callbacks set before InitUI and call
 * them from their click handlers.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;
/// <summary>
/// Shows the main-city hero on a dedicated camera and manages switching, rotating and decorating
/// hero models; its caches live until UnLoad or DestroyUI.
/// </summary>
public class MainCityController : IController
{
	public const string EventClickHeroLeft = "EventClickHeroLeft";
	public const string EventClickHeroRight = "EventClickHeroRight";
	private UIMainCity mUI;
	private bool mLoadComplete;
	private NpcObject mShopnpcdata;
	private int mRoleIndex;
	/// <summary>
	/// Keyed by position slot; the constructor fills only slot 0, from the local position and world
	/// euler rotation of the hero camera's child transform.
	/// </summary>
	private Dictionary<int, MainPosition> mModelState;
	private Transform mRoleTrans;
	private Transform mRoleCamera;
	/// <summary>
	/// Hero models keyed by hero index. A model is instantiated once and then reused by every show
	/// method; UnLoad destroys them all.
	/// </summary>
	private Dictionary<int, GameObject> mShowModels;
	/// <summary>
	/// Separate cache filled only by ShowBabyByNpcData, so the same index can have one entry here
	/// and another in mShowModels.
	/// </summary>
	private Dictionary<int, GameObject> mShowBabys;
	/// <summary>
	/// The model currently on display; the show methods replace it, and the delayed animation
	/// callbacks act on whatever it holds when they fire.
	/// </summary>
	private GameObject mShowRole;
	/// <summary>
	/// Data for the hero in mShowRole; PlayWinAnim reads its npcId to choose the win sound.
	/// </summary>
	private NpcObject mPreHero;
	/// <summary>
	/// Accumulated yaw in degrees used by RotateRole; the side-entry methods set it to ±60, and
	/// ResumeRoleRote and MainRoleRotation set it to 0.
	/// </summary>
	private float mModelRotate;
	public static bool isfirstToMain;
	/// <summary>
	/// Total number of configured hero ids, used to wrap neighbour indices in the left and right
	/// switch methods.
	/// </summary>
	private int mRoleNum;
	/// <summary>
	/// Runs on the first getInstance call and reads the transform of the camera child without a
	/// check, so that scene object must already exist.
	/// </summary>
	public MainCityController()
	{
		this.mModelState = new Dictionary<int, MainPosition>();
		this.mShowModels = new Dictionary<int, GameObject>();
		this.mShowBabys = new Dictionary<int, GameObject>();
		GameObject gameObject = GameObjectTool.Find("RoleTrans/HeroCamera/Trans");
		MainPosition mainPosition = new MainPosition(0, gameObject.transform.localPosition, gameObject.transform.rotation.eulerAngles);
		this.mModelState[0] = mainPosition;
		this.mRoleNum = ConfigManager.Instance.HeroConfigClass.GetAllHeroId().Count;
	}
	private static MainCityController _self = null;
	/// <summary>
	/// Creates the instance lazily on the first call and returns the same object afterwards.
	/// </summary>
	public static MainCityController getInstance()
	{
		if (MainCityController._self == null)
		{
			MainCityController._self = new MainCityController();
		}
		return MainCityController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	/// <summary>
	/// Unlike the other controllers here, the main city is not opened as a popup.
	/// </summary>
	public override bool GetPop()
	{
		return false;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/maincity/uimaincity";
	}
	public override int GetPopEffect()
	{
		return 0;
	}
	/// <summary>
	/// Clears the view and the shown-role reference, then UnLoad removes listeners and destroys
	/// every cached model, so the next InitUI rebuilds from nothing.
	/// </summary>
	public override void DestroyUI()
	{
		base.DestroyUI();
		this.mUI = null;
		this.mShowRole = null;
		this.UnLoad();
	}
	/// <summary>
	/// Order matters. The view must exist before ShowModel, because ShowFormationRole calls
	/// mUI.SetHeroData. InitCamera must run first, because InstanceRoleModel parents models under
	/// mRoleTrans. The power-change listener is added last because ShowModel's UnLoad removes it.
	/// </summary>
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		this.mUI = new UIMainCity();
		base.InitUI(this.mUI);
		this.InitCamera();
		this.ShowModel();
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PowerChange", new ObjectDelegate(this.HeroLevelChange));
	}
	public void SetShopnpcdata(NpcObject _data)
	{
		this.mShopnpcdata = _data;
	}
	public NpcObject GetShopnpcdata()
	{
		return this.mShopnpcdata;
	}
	private void InitCamera()
	{
		this.mRoleTrans = GameObjectTool.Find("RoleTrans/HeroCamera/Trans").transform;
		this.mRoleCamera = GameObjectTool.Find("RoleTrans/HeroCamera").transform;
		this.mRoleCamera.gameObject.SetActive(true);
	}
	/// <summary>
	/// Returns the render texture the hero camera draws into; mRoleCamera is set only by
	/// InitCamera.
	/// </summary>
	public RenderTexture GetMainRenderer()
	{
		return this.mRoleCamera.GetComponent<Camera>().targetTexture;
	}
	/// <summary>
	/// Clears all caches, then calls the load-complete handler directly, so the formation hero
	/// appears synchronously. Called outside InitUI, it also drops the Event_PowerChange listener.
	/// </summary>
	public void ShowModel()
	{
		this.UnLoad();
		this.OnModelPreLoadComplete(null);
	}
	/// <summary>
	/// Hides the current model, reuses or instantiates the requested one, and resets its position,
	/// rotation and yaw to a standing pose at the origin.
	/// </summary>
	public void ShowModelByNpcData(NpcObject hero)
	{
		if (this.mShowRole != null)
		{
			this.mShowRole.gameObject.SetActive(false);
		}
		this.mPreHero = hero;
		if (this.mShowModels.ContainsKey(hero.index))
		{
			this.mShowModels[hero.index].SetActive(true);
			this.mShowRole = this.mShowModels[hero.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(hero);
			this.mShowModels[hero.index] = this.mShowRole;
		}
		this.mShowRole.transform.localPosition = Vector3.zero;
		ClipMono component = this.mShowRole.GetComponent<ClipMono>();
		component.Play("stand");
		this.ResumeRoleRote();
	}
	/// <summary>
	/// Swap animation where the new hero enters from the left. It starts at x=-1 turned 60°, runs
	/// to the origin over 0.7s, and after 0.25s starts the rotate-then-win chain. Meanwhile the
	/// next hero by index turns to 90° and runs out to x=2.4 over 1.3s. The previous model is not
	/// hidden here. The neighbour is read with the dictionary indexer, so it must already be cached
	/// or a KeyNotFoundException is thrown.
	/// </summary>
	public void ShowModelByNpcDataMainLeft(NpcObject hero)
	{
		this.mPreHero = hero;
		if (this.mShowModels.ContainsKey(hero.index))
		{
			this.mShowModels[hero.index].SetActive(true);
			this.mShowRole = this.mShowModels[hero.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(hero);
			this.mShowModels[hero.index] = this.mShowRole;
		}
		this.mModelRotate = 60f;
		this.mShowRole.transform.localRotation = Quaternion.Euler(new Vector3(0f, this.mModelRotate, 0f));
		this.mShowRole.transform.localPosition = new Vector3(-1f, 0f, 0f);
		iTween.MoveTo(this.mShowRole, iTween.Hash(new object[]
		{
			"position",
			Vector3.zero,
			"time",
			0.7f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		ClipMono component = this.mShowRole.GetComponent<ClipMono>();
		component.Play("run");
		CSharpEnumerator.Instance.YieldReturn(0.25f, new VoidDelegate(this.MainRoleRotation));
		GameObject gameObject;
		// Wraps past the last index: with mRoleNum 5, hero index 4 sends out the model at index 0,
		// and index 2 sends out index 3.
		if (hero.index == this.mRoleNum - 1)
		{
			gameObject = this.mShowModels[0];
		}
		else
		{
			gameObject = this.mShowModels[hero.index + 1];
		}
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
		ClipMono component2 = gameObject.GetComponent<ClipMono>();
		component2.Play("run");
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(2.4f, 0f, 0f),
			"time",
			1.3f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
	}
	/// <summary>
	/// Mirror of the left swap: the new hero enters from x=+1 turned -60°. The previous hero by
	/// index is reactivated, turned to -90° and runs out to x=-2.4; it must be cached for the
	/// indexer lookup.
	/// </summary>
	public void ShowModelByNpcDataMainRight(NpcObject hero)
	{
		this.mPreHero = hero;
		if (this.mShowModels.ContainsKey(hero.index))
		{
			this.mShowModels[hero.index].SetActive(true);
			this.mShowRole = this.mShowModels[hero.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(hero);
			this.mShowModels[hero.index] = this.mShowRole;
		}
		this.mModelRotate = -60f;
		this.mShowRole.transform.localRotation = Quaternion.Euler(new Vector3(0f, this.mModelRotate, 0f));
		this.mShowRole.transform.localPosition = new Vector3(1f, 0f, 0f);
		iTween.MoveTo(this.mShowRole, iTween.Hash(new object[]
		{
			"position",
			Vector3.zero,
			"time",
			0.7f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		ClipMono component = this.mShowRole.GetComponent<ClipMono>();
		component.Play("run");
		CSharpEnumerator.Instance.YieldReturn(0.25f, new VoidDelegate(this.MainRoleRotation));
		GameObject gameObject;
		// Wraps below zero: with mRoleNum 5, hero index 0 sends out the model at index 4, and
		// index 3 sends out index 2.
		if (hero.index == 0)
		{
			gameObject = this.mShowModels[this.mRoleNum - 1];
			gameObject.gameObject.SetActive(true);
		}
		else
		{
			gameObject = this.mShowModels[hero.index - 1];
			gameObject.gameObject.SetActive(true);
		}
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
		ClipMono component2 = gameObject.GetComponent<ClipMono>();
		component2.Play("run");
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(-2.4f, 0f, 0f),
			"time",
			1.3f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
	}
	/// <summary>
	/// Second step of the swap chain. It rotates the model back to facing front over 0.7s and
	/// schedules the win pose 0.8s later. From the start of the swap that is: move at 0s, rotation
	/// at 0.25s to 0.95s, win at 1.05s.
	/// </summary>
	private void MainRoleRotation()
	{
		this.mModelRotate = 0f;
		iTween.RotateTo(this.mShowRole, iTween.Hash(new object[]
		{
			"rotation",
			Vector3.zero,
			"time",
			0.7f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		CSharpEnumerator.Instance.YieldReturn(0.8f, new VoidDelegate(this.PlayWinAnim));
	}
	/// <summary>
	/// Plays the win clip and sound, then schedules the return to the stand pose after the win
	/// clip's length. The model therefore needs an Animation component holding a clip named "win".
	/// </summary>
	private void PlayWinAnim()
	{
		ClipMono component = this.mShowRole.GetComponent<ClipMono>();
		component.Play("win");
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.mPreHero.npcId);
		FightSoundManager.Instance.PlaySound(heroData.win_sound);
		CSharpEnumerator.Instance.YieldReturn(this.mShowRole.GetComponent<Animation>()["win"].length, new VoidDelegate(this.StopRunAnim));
	}
	/// <summary>
	/// Last step of the chain; the stand pose follows the win clip.
	/// </summary>
	private void StopRunAnim()
	{
		ClipMono component = this.mShowRole.GetComponent<ClipMono>();
		component.Play("stand");
	}
	/// <summary>
	/// Shows the main role's formation hero and refreshes the view's hero data. The rotation is
	/// reset to identity but mModelRotate is left as it was, so the next RotateRole call continues
	/// from the old accumulated angle.
	/// </summary>
	public void ShowFormationRole()
	{
		NpcObject formationRole = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
		if (this.mShowRole != null)
		{
			this.mShowRole.gameObject.SetActive(false);
		}
		if (this.mShowModels.ContainsKey(formationRole.index))
		{
			this.mShowModels[formationRole.index].SetActive(true);
			this.mShowRole = this.mShowModels[formationRole.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(formationRole);
			this.mShowModels[formationRole.index] = this.mShowRole;
		}
		this.mPreHero = formationRole;
		this.mUI.SetHeroData();
		this.mShowRole.transform.localRotation = Quaternion.identity;
	}
	/// <summary>
	/// Swaps in a model from the baby cache. mShowRole is hidden without a null check, so a model
	/// must already be showing. Position is not reset here.
	/// </summary>
	public void ShowBabyByNpcData(NpcObject hero)
	{
		this.mShowRole.gameObject.SetActive(false);
		if (this.mShowBabys.ContainsKey(hero.index))
		{
			this.mShowBabys[hero.index].SetActive(true);
			this.mShowRole = this.mShowBabys[hero.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(hero);
			this.mShowBabys[hero.index] = this.mShowRole;
		}
		this.ResumeRoleRote();
		this.mPreHero = hero;
	}
	/// <summary>
	/// Same swap as ShowFormationRole, except the hero camera is switched off during the swap and
	/// back on at the end.
	/// </summary>
	public void ShowFormationBaby()
	{
		NpcObject formationRole = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
		this.mRoleCamera.gameObject.SetActive(false);
		if (this.mShowRole != null)
		{
			this.mShowRole.gameObject.SetActive(false);
		}
		if (this.mShowModels.ContainsKey(formationRole.index))
		{
			this.mShowModels[formationRole.index].SetActive(true);
			this.mShowRole = this.mShowModels[formationRole.index];
		}
		else
		{
			this.mShowRole = this.InstanceRoleModel(formationRole);
			this.mShowModels[formationRole.index] = this.mShowRole;
		}
		this.mPreHero = formationRole;
		this.mUI.SetHeroData();
		this.mShowRole.transform.localRotation = Quaternion.identity;
		this.mRoleCamera.gameObject.SetActive(true);
	}
	/// <summary>
	/// Subtracts each drag delta from the accumulated yaw: starting from 0, calls with y=15 then
	/// y=-5 give -15° then -10°.
	/// </summary>
	public void RotateRole(float y)
	{
		if (this.mShowRole != null)
		{
			this.mModelRotate -= y;
			this.mShowRole.transform.localRotation = Quaternion.Euler(new Vector3(0f, this.mModelRotate, 0f));
		}
	}
	/// <summary>
	/// Yaw accumulates as in the one-argument overload, but x is applied as an absolute pitch on
	/// each call and is not stored.
	/// </summary>
	public void RotateRole(float x, float y)
	{
		if (this.mShowRole != null)
		{
			this.mModelRotate -= y;
			this.mShowRole.transform.localRotation = Quaternion.Euler(new Vector3(x, this.mModelRotate, 0f));
		}
	}
	/// <summary>
	/// Also used after each swap; it needs mShowRole to be non-null.
	/// </summary>
	public void ResumeRoleRote()
	{
		this.mModelRotate = 0f;
		this.mShowRole.transform.localRotation = Quaternion.identity;
	}
	/// <summary>
	/// Detaches itself from Event_MainCityLoadComplete so it acts once per load. It then shows the
	/// formation hero, marks loading done and announces Event_MainCityRoleLoadOver.
	/// </summary>
	private void OnModelPreLoadComplete(object cea)
	{
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainCityLoadComplete", new ObjectDelegate(this.OnModelPreLoadComplete));
		this.ShowFormationRole();
		this.mLoadComplete = true;
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_MainCityRoleLoadOver", null);
	}
	/// <summary>
	/// Loads the hero's model resource by path and bundle name, instantiates it under mRoleTrans
	/// and names it by the hero's id. It then sets a per-id scale and offset and attaches a
	/// ClipMono fed with that bundle's clip list. A decoration model is added as a child when one
	/// is configured.
	/// </summary>
	private GameObject InstanceRoleModel(NpcObject hero)
	{
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(hero.npcId);
		string text = heroData.model;
		// The bundle is named by the model path's last part, as in the clip lookup below.
		string abName = ComTool.GetABNameByPath(text);
		UnityEngine.Object res = IResManager.Instance.GetRes(text, abName);
		GameObject gameObject = GameObjectTool.Instantiate(res);
		gameObject.name = hero.id.ToString();
		gameObject.transform.parent = this.mRoleTrans;
		// Id 2000001 is drawn at half scale at the origin, and ids 2000006 and 2000011 at 0.8
		// scale lowered by 0.56. All other heroes use unit scale at the origin.
		if (heroData.id == 2000001)
		{
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localPosition = Vector3.zero;
		}
		else if (heroData.id == 2000006 || heroData.id == 2000011)
		{
			gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localPosition = new Vector3(0f, -0.56f, 0f);
		}
		else
		{
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localPosition = Vector3.zero;
		}
		ClipMono clipMono = gameObject.AddComponent<ClipMono>();
		string aBNameByPath = ComTool.GetABNameByPath(heroData.model);
		List<ClipData> clips = ConfigManager.Instance.ClipsConfigClass.GetClips(aBNameByPath);
		clipMono.SetClipData(aBNameByPath, clips);
		// A decoid of 0 means no decoration; otherwise the decoration is centred on the hero with
		// no extra rotation.
		if (hero.decoid != 0)
		{
			DecoData data = ConfigManager.Instance.DecoConfigClass.GetData(hero.decoid);
			string aBNameByPath2 = ComTool.GetABNameByPath(data.model);
			UnityEngine.Object res2 = IResManager.Instance.GetRes(data.model, aBNameByPath2);
			GameObject gameObject2 = GameObjectTool.Instantiate(res2);
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localRotation = Quaternion.identity;
		}
		return gameObject;
	}
	/// <summary>
	/// Does nothing unless the index has a cached model. Hero data comes from config by index
	/// rather than from the shown NpcObject, and each call instantiates a fresh decoration child
	/// under that model.
	/// </summary>
	public void CheckHecoDecoByIndex(int index)
	{
		if (this.mShowModels.ContainsKey(index))
		{
			NpcObject heroDataByIndex = ConfigManager.Instance.HeroConfigClass.GetHeroDataByIndex(index);
			if (heroDataByIndex.decoid != 0)
			{
				DecoData data = ConfigManager.Instance.DecoConfigClass.GetData(heroDataByIndex.decoid);
				string aBNameByPath = ComTool.GetABNameByPath(data.model);
				UnityEngine.Object res = IResManager.Instance.GetRes(data.model, aBNameByPath);
				GameObject gameObject = GameObjectTool.Instantiate(res);
				gameObject.transform.parent = this.mShowModels[index].transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
			}
		}
	}
	private void HeroLevelChange(object obj)
	{
		if (this.mShowRole == null)
		{
			return;
		}
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.mPreHero.npcId);
	}
	/// <summary>
	/// Removes both event listeners, destroys every cached hero and baby model, and clears both
	/// caches. mShowRole keeps its reference; DestroyUI is what nulls it.
	/// </summary>
	public void UnLoad()
	{
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainCityLoadComplete", new ObjectDelegate(this.OnModelPreLoadComplete));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PowerChange", new ObjectDelegate(this.HeroLevelChange));
		if (this.mShowModels != null)
		{
			using (Dictionary<int, GameObject>.ValueCollection.Enumerator enumerator = this.mShowModels.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current = enumerator.Current;
					GameObjectTool.Destroy(current);
				}
			}
			this.mShowModels.Clear();
		}
		if (this.mShowBabys != null)
		{
			using (Dictionary<int, GameObject>.ValueCollection.Enumerator enumerator2 = this.mShowBabys.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					GameObject current2 = enumerator2.Current;
					GameObjectTool.Destroy(current2);
				}
			}
			this.mShowBabys.Clear();
		}
		this.mLoadComplete = false;
	}
	public void SetIndex(int index)
	{
		this.mRoleIndex = index;
	}
	public int GetIndex()
	{
		return this.mRoleIndex;
	}
	/// <summary>
	/// True from the end of OnModelPreLoadComplete until the next UnLoad.
	/// </summary>
	public bool GetLoadComplete()
	{
		return this.mLoadComplete;
	}
	/// <summary>
	/// Returns the live cache itself, so callers see later changes and any edits they make affect
	/// this controller.
	/// </summary>
	public Dictionary<int, GameObject> GetHeros()
	{
		return this.mShowModels;
	}
	public NpcObject GetPreHero()
	{
		return this.mPreHero;
	}
}
/// <summary>
/// Holds a position slot with a local position and euler rotation; MainCityController builds one
/// for slot 0.
/// </summary>
public class MainPosition
{
	public int pos;
	public Vector3 position;
	public Vector3 rotation;
	public MainPosition(int pos, Vector3 position, Vector3 rotation)
	{
		this.pos = pos;
		this.position = position;
		this.rotation = rotation;
	}
}
/// <summary>
/// Named integer codes that are not contiguous (11, 12, then 100 to 103), so compare against the
/// constants, not ranges.
/// </summary>
public class UIFrushType
{
	public const int Type_All = 100;
	public const int Type_GetItem = 11;
	public const int Type_GetHero = 12;
	public const int Type_GetVip = 101;
	public const int Type_Gift1052 = 102;
	public const int Type_Gift1053 = 103;
}
/// <summary>
/// Popup controller for a gift view. InitUi has no inited guard, so base.InitUI runs on every call;
/// the view object is reused until DestroyUI nulls it.
/// </summary>
public class ManyDragonsGiftController : IController
{
	private UIManyDragonsGift mUI;
	private int m_Id;
	private ManyDragonsGiftController()
	{
	}
	private static ManyDragonsGiftController _self = null;
	public static ManyDragonsGiftController GetInstance()
	{
		if (ManyDragonsGiftController._self == null)
		{
			ManyDragonsGiftController._self = new ManyDragonsGiftController();
		}
		return ManyDragonsGiftController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/chargegift/manydragonsgift";
	}
	public void InitUi()
	{
		if (this.mUI == null)
		{
			this.mUI = new UIManyDragonsGift();
		}
		base.InitUI(this.mUI);
	}
	public override void DestroyUI()
	{
		base.DestroyUI();
		this.mUI = null;
	}
	/// <summary>
	/// A gift id stored for other code to read; this controller never reads it itself.
	/// </summary>
	public int Id
	{
		get
		{
			return this.m_Id;
		}
		set
		{
			this.m_Id = value;
		}
	}
}
/// <summary>
/// Popup controller holding a pay code, hero or item data and confirm/close callbacks, all in
/// public fields.
/// </summary>
public class MaxUpgradeController : IController
{
	public string payCode;
	public NpcObject npcdata;
	public ItemObject itemdata;
	public VoidDelegate mOnClick;
	public VoidDelegate mOnClickClose;
	private MaxUpgradeController()
	{
	}
	private static MaxUpgradeController _self = null;
	public static MaxUpgradeController getInstance()
	{
		if (MaxUpgradeController._self == null)
		{
			MaxUpgradeController._self = new MaxUpgradeController();
		}
		return MaxUpgradeController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/growupui/upgrade";
	}
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		UIMaxUpgrade uIMaxUpgrade = new UIMaxUpgrade();
		base.InitUI(uIMaxUpgrade);
	}
	/// <summary>
	/// Calls the confirm callback when one is set; otherwise does nothing.
	/// </summary>
	public void ClickOK()
	{
		if (this.mOnClick != null)
		{
			this.mOnClick();
		}
	}
	public void ClickClose()
	{
		if (this.mOnClickClose != null)
		{
			this.mOnClickClose();
		}
	}
	/// <summary>
	/// The three-argument overload nulls the close callback so one left from an earlier call cannot
	/// fire. itemdata is left as it was, so both data fields can be set at once.
	/// </summary>
	public void SetNpcdata(string _paycode, NpcObject _data, VoidDelegate _onClick)
	{
		this.payCode = _paycode;
		this.npcdata = _data;
		this.mOnClick = _onClick;
		this.mOnClickClose = null;
	}
	public void SetNpcdata(string _paycode, NpcObject _data, VoidDelegate _onClick, VoidDelegate _onClickClose)
	{
		this.payCode = _paycode;
		this.npcdata = _data;
		this.mOnClick = _onClick;
		this.mOnClickClose = _onClickClose;
	}
	public NpcObject GetNpcdata()
	{
		return this.npcdata;
	}
	public ItemObject GetItemObject()
	{
		return this.itemdata;
	}
	public string GetPayCode()
	{
		return this.payCode;
	}
	/// <summary>
	/// Like SetNpcdata, but stores item data and leaves npcdata untouched.
	/// </summary>
	public void SetItemdata(string _paycode, ItemObject _data, VoidDelegate _onClick)
	{
		this.payCode = _paycode;
		this.itemdata = _data;
		this.mOnClick = _onClick;
		this.mOnClickClose = null;
	}
	public void SetItemdata(string _paycode, ItemObject _data, VoidDelegate _onClick, VoidDelegate _onClickClose)
	{
		this.payCode = _paycode;
		this.itemdata = _data;
		this.mOnClick = _onClick;
		this.mOnClickClose = _onClickClose;
	}
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
}
/// <summary>
/// Popup message box holding text, a button layout code and confirm/close callbacks.
/// </summary>
public class MsgBoxController : IController
{
	private UIMsgBox mUIMsgBox;
	private int mBtnTraType;
	private string mText;
	private VoidDelegate mCloseCallBack;
	private VoidDelegate mOkCallBack;
	private MsgBoxController()
	{
	}
	private static MsgBoxController _self = null;
	public static MsgBoxController getInstance()
	{
		if (MsgBoxController._self == null)
		{
			MsgBoxController._self = new MsgBoxController();
		}
		return MsgBoxController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/msgboxui/msgboxui";
	}
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		this.mUIMsgBox = new UIMsgBox();
		base.InitUI(this.mUIMsgBox);
	}
	/// <summary>
	/// Clears only the text; the callbacks stay until the next SetContent.
	/// </summary>
	public override void DestroyUI()
	{
		base.DestroyUI();
		this.mText = string.Empty;
	}
	public void ClickOK()
	{
		if (this.mOkCallBack != null)
		{
			this.mOkCallBack();
		}
	}
	public void ClickClose()
	{
		if (this.mCloseCallBack != null)
		{
			this.mCloseCallBack();
		}
	}
	/// <summary>
	/// Default button code 1; both callbacks are replaced, including with null.
	/// </summary>
	public void SetContent(string txt, VoidDelegate okCallBack, VoidDelegate closeCallBack, int _btntratype = 1)
	{
		this.mText = txt;
		this.mOkCallBack = okCallBack;
		this.mCloseCallBack = closeCallBack;
		this.mBtnTraType = _btntratype;
	}
	public void SetContent(string txt, VoidDelegate okCallBack, int _btntratype = 1)
	{
		this.mText = txt;
		this.mOkCallBack = okCallBack;
		this.mCloseCallBack = null;
		this.mBtnTraType = _btntratype;
	}
	/// <summary>
	/// Default button code 2. The confirm action opens the diamond shop when isdia is true,
	/// otherwise the gold shop, and any close callback is dropped.
	/// </summary>
	public void SetContent(string txt, bool isdia, int _btntratype = 2)
	{
		this.mText = txt;
		if (isdia)
		{
			this.mOkCallBack = new VoidDelegate(this.OpenDiaUI);
		}
		else
		{
			this.mOkCallBack = new VoidDelegate(this.OpenGoldUI);
		}
		this.mCloseCallBack = null;
		this.mBtnTraType = _btntratype;
	}
	private void OpenGoldUI()
	{
		GoldShopController.getInstance().InitUi();
	}
	private void OpenDiaUI()
	{
		DiamondShopController.getInstance().InitUi();
	}
	public string GetContent()
	{
		return this.mText;
	}
	public int GetBtnTraType()
	{
		return this.mBtnTraType;
	}
}
/// <summary>
/// Popup for buying an entry identified by id and type. SetContent must come before InitUI, because
/// InitUI hands the callbacks to the view only when it creates it.
/// </summary>
public class MsgBuyController : IController
{
	private UIBuyBox mUIBuyBox;
	private int mId;
	private int mType;
	private VoidDelegate mCloseCallBack;
	private IntIntDelegate mOkCallBack;
	private MsgBuyController()
	{
	}
	private static MsgBuyController _self = null;
	public static MsgBuyController getInstance()
	{
		if (MsgBuyController._self == null)
		{
			MsgBuyController._self = new MsgBuyController();
		}
		return MsgBuyController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 0;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/msgboxui/buyui";
	}
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		this.mUIBuyBox = new UIBuyBox();
		base.InitUI(this.mUIBuyBox);
		this.mUIBuyBox.SetContent(this.mOkCallBack, this.mCloseCallBack);
	}
	/// <summary>
	/// Nulls both callbacks, so reopening needs a new SetContent call first.
	/// </summary>
	public override void DestroyUI()
	{
		base.DestroyUI();
		this.mOkCallBack = null;
		this.mCloseCallBack = null;
	}
	public void SetContent(int id, int type, IntIntDelegate okCallBack, VoidDelegate closeCallBack)
	{
		this.mId = id;
		this.mType = type;
		this.mCloseCallBack = closeCallBack;
		this.mOkCallBack = okCallBack;
	}
	public int GetId()
	{
		return this.mId;
	}
	/// <summary>
	/// Takes no arguments and so hides object.GetType; through a variable typed as object, the
	/// runtime Type is returned instead.
	/// </summary>
	public int GetType()
	{
		return this.mType;
	}
}
/// <summary>
/// Spawns floating text hints from one prefab under a root transform. Init and SetRoot must both
/// have run, or every show call returns silently.
/// </summary>
public class MsgHintController
{
	private UnityEngine.Object mObjHint;
	private bool mInited;
	private Transform mRoot;
	private List<string> mText;
	private int mTextCount;
	private MsgHintController()
	{
		this.mText = new List<string>();
	}
	private static MsgHintController _self = null;
	public static MsgHintController getInstance()
	{
		if (MsgHintController._self == null)
		{
			MsgHintController._self = new MsgHintController();
		}
		return MsgHintController._self;
	}
	public bool Inited
	{
		get
		{
			return this.mInited;
		}
	}
	/// <summary>
	/// The first prefab passed in is kept; later calls are ignored.
	/// </summary>
	public void Init(UnityEngine.Object hint)
	{
		if (this.mInited)
		{
			return;
		}
		this.mObjHint = hint;
		this.mInited = true;
	}
	public void SetRoot(Transform root)
	{
		this.mRoot = root;
	}
	/// <summary>
	/// Spawns one hint and moves it up at 150 units per second. Its target height drops by 55 per
	/// hint already shown from the current delayed queue. With an empty queue the counter resets,
	/// and the target is y=180.
	/// </summary>
	public void Hint(string txt)
	{
		if (this.mRoot == null || this.mObjHint == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.mObjHint) as GameObject;
		gameObject.transform.parent = this.mRoot;
		gameObject.transform.localScale = Vector3.one;
		MsgHint component = gameObject.GetComponent<MsgHint>();
		component.Init(txt);
		// A high NGUI panel depth so the hint draws above panels with lower depth.
		component.GetComponent<UIPanel>().depth = 1000;
		int num = 0;
		if (this.mText.Count != 0)
		{
			// Trace after three DelayHint calls: mTextCount is 3 and the head is shown before it
			// is removed. That gives counts 3, 2, 1, offsets 0, 1, 2 and targets y=180, 125, 70.
			num = this.mTextCount - this.mText.Count;
		}
		else if (this.mText.Count == 0)
		{
			this.mTextCount = 0;
		}
		Vector3 position = new Vector3(0f, (float)(180 - 55 * num), 0f);
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"speed",
			150f,
			"islocal",
			true,
			"position",
			position,
			"easeType",
			iTween.EaseType.linear
		}));
	}
	/// <summary>
	/// Queues the text and records the queue size as the stacking baseline, then schedules one show
	/// after the delay.
	/// </summary>
	public void DelayHint(string txt, float delay)
	{
		if (this.mText == null)
		{
			this.mText = new List<string>();
		}
		this.mText.Add(txt);
		this.mTextCount = this.mText.Count;
		CSharpEnumerator.Instance.YieldReturn(delay, new VoidDelegate(this.DelayShowHint));
	}
	/// <summary>
	/// Each scheduled callback shows the oldest queued text, whichever call scheduled it. If the
	/// root or prefab is missing when it fires, the text stays queued.
	/// </summary>
	private void DelayShowHint()
	{
		if (this.mRoot == null || this.mObjHint == null)
		{
			return;
		}
		if (this.mText.Count == 0)
		{
			return;
		}
		string txt = this.mText[0];
		this.Hint(txt);
		this.mText.RemoveAt(0);
	}
	/// <summary>
	/// Larger variant: 1.8 scale, moved to a fixed y=240 over 0.8s, independent of the delayed
	/// queue.
	/// </summary>
	public void BigHint(string txt)
	{
		if (this.mRoot == null || this.mObjHint == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.mObjHint) as GameObject;
		gameObject.transform.parent = this.mRoot;
		gameObject.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		MsgHint component = gameObject.GetComponent<MsgHint>();
		component.Init(txt);
		component.GetComponent<UIPanel>().depth = 1000;
		Vector3 position = new Vector3(0f, 240f, 0f);
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"time",
			0.8f,
			"islocal",
			true,
			"position",
			position,
			"easeType",
			iTween.EaseType.linear
		}));
	}
	/// <summary>
	/// Unit-scale variant moved to a fixed y=180 over 0.6s, independent of the delayed queue.
	/// </summary>
	public void ShopHint(string txt)
	{
		if (this.mRoot == null || this.mObjHint == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.mObjHint) as GameObject;
		gameObject.transform.parent = this.mRoot;
		gameObject.transform.localScale = Vector3.one;
		MsgHint component = gameObject.GetComponent<MsgHint>();
		component.Init(txt);
		component.GetComponent<UIPanel>().depth = 1000;
		Vector3 position = new Vector3(0f, 180f, 0f);
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"time",
			0.6f,
			"islocal",
			true,
			"position",
			position,
			"easeType",
			iTween.EaseType.linear
		}));
	}
}
/// <summary>
/// Popup shown when the player lacks a currency; type follows the NotMoney codes.
/// </summary>
public class NotDiamondshopController : IController
{
	private int type;
	private string content;
	private VoidDelegate mCloseCallBack;
	private NotDiamondshopController()
	{
	}
	private static NotDiamondshopController _self = null;
	public static NotDiamondshopController getInstance()
	{
		if (NotDiamondshopController._self == null)
		{
			NotDiamondshopController._self = new NotDiamondshopController();
		}
		return NotDiamondshopController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/chargegift/notdiamondshopui";
	}
	public void SetCloseCallBack(VoidDelegate callback)
	{
		this.mCloseCallBack = callback;
	}
	public void SetType(int _type)
	{
		this.type = _type;
	}
	public int GetType()
	{
		return this.type;
	}
	/// <summary>
	/// If the main role's CheckGiftShopOverCount("1052", 1) returns true, this opens the gift
	/// controller with id 1052 instead. It then shows a hint whose text key depends on type: 1
	/// (NotDiamond) uses the diamond key, anything else the gold key. Only otherwise does it build
	/// its own view, and only once while inited.
	/// </summary>
	public void InitUI()
	{
		if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1052.ToString(), 1))
		{
			DragonNewGiftController.GetInstance().Id = 1052;
			DragonNewGiftController.GetInstance().InitUI();
			if (this.type == 1)
			{
				this.content = TextItemManager.getInstance().GetText("notdiamondshopadd");
			}
			else
			{
				this.content = TextItemManager.getInstance().GetText("notgoldshopadd");
			}
			MsgHintController.getInstance().Hint(this.content);
		}
		else
		{
			if (this.GetUIInited)
			{
				return;
			}
			UINotDiamondshop uINotDiamondshop = new UINotDiamondshop();
			base.InitUI(uINotDiamondshop);
		}
	}
	/// <summary>
	/// Runs the close callback at most once per SetCloseCallBack, since it is nulled after the
	/// call.
	/// </summary>
	public override void DestroyUI()
	{
		base.DestroyUI();
		if (this.mCloseCallBack != null)
		{
			this.mCloseCallBack();
			this.mCloseCallBack = null;
		}
	}
}
/// <summary>
/// Codes passed to NotDiamondshopController.SetType.
/// </summary>
public class NotMoney
{
	public const int NotDiamond = 1;
	public const int NotGold = 2;
}
/// <summary>
/// Popup notice whose finish callback, once set, is kept across DestroyUI and fires on each
/// ClickOver.
/// </summary>
public class NoticeController : IController
{
	private UINotice mUINotice;
	private VoidDelegate mOnClickOver;
	private NoticeController()
	{
	}
	private static NoticeController _self = null;
	public static NoticeController getInstance()
	{
		if (NoticeController._self == null)
		{
			NoticeController._self = new NoticeController();
		}
		return NoticeController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/noticeui/noticeui";
	}
	public void SetOverCallBack(VoidDelegate callback)
	{
		this.mOnClickOver = callback;
	}
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		this.mUINotice = new UINotice();
		base.InitUI(this.mUINotice);
	}
	public void ClickOver()
	{
		if (this.mOnClickOver != null)
		{
			this.mOnClickOver();
		}
	}
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
}
/// <summary>
/// Popup for a starter package view, created once while inited.
/// </summary>
public class NovicePackageController : IController
{
	private UINovicePackage mUi;
	private NovicePackageController()
	{
	}
	private static NovicePackageController _self = null;
	public static NovicePackageController getInstance()
	{
		if (NovicePackageController._self == null)
		{
			NovicePackageController._self = new NovicePackageController();
		}
		return NovicePackageController._self;
	}
	public override int GetAnchor()
	{
		return 4;
	}
	public override bool GetPop()
	{
		return true;
	}
	public override int GetPopEffect()
	{
		return 1;
	}
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/chargeui/novicepackage";
	}
	public void InitUI()
	{
		if (this.GetUIInited)
		{
			return;
		}
		this.mUi = new UINovicePackage();
		base.InitUI(this.mUi);
	}
	/// <summary>
	/// Forwards to the view once one has been created; before the first InitUI it does nothing.
	/// </summary>
	public void PlayBuySuccessedSound()
	{
		if (this.mUi != null)
		{
			this.mUi.PlayBuySuccessedSound();
		}
	}
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
}
