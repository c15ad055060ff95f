/*
 * Loads every configuration table at startup and hands each one's XML text to its config object.
 * Init registers a handler for "Event_ConfigLoadComplete" and queues loading of the xmldata
 * resource; the handler reads an index asset listing table ids, gathers each table's text into a
 * dictionary, and InitConfigClass creates each config object and assigns its Data from that
 * dictionary. The handler then removes itself and loads the Login level. The config objects are
 * reached through the public fields of the Instance singleton and stay null until that handler has
 * run.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class ConfigManager
{
	
	/// <summary>
	/// Table id to raw XML text, such as "chargeshop_conf" to that table's document; null until
	/// InitConfigClass runs, and GetData reads it directly.
	/// </summary>
	private Dictionary<string,string> mDataDic;
	
	
	
	
	/// <summary>
	/// Every config field below is assigned a new object in InitConfigClass; before that they are
	/// all null.
	/// </summary>
	public OccConfigVO OccConfigClass;
	
	public HeroConfigVO HeroConfigClass;
	
	public NpcConfigVO NpcConfigClass;

	public MissionConfigVO MissionConfigClass;

	public SMissionConfigVO SMissionConfigClass;

	public SkillConfigVO SkillConfigClass;
	
	public SignConfigVO SignConfigClass;
	
	public ItemsConfigVO ItemsConfigClass;
	
	public LotteryConfigVO LotteryConfigClass;
	
	public ComposeConfigVO ComposeConfigClass;
	
	public ShopConfigVO ShopConfigClass;
	
	public AIConfigVO AIConfigClass;

	public TaskConfigVO TaskConfigClass;

	public MoneyConfigVO MoneyConfigClass;
	
	public GameConfigVO GameConfigClass;
	
	public StoryConfigVO StoryConfigClass;
	
	public BabyShopConfigVO BabyShopConfigClass;
	
	public RecipeidConfigVO RecipeidConfigClass;

	public VipConfigVO VipConfigClass;
	
	public ChargeConfigVO ChargeConfigClass;
	
	public UserGuideVO UserGuideClasee;
	
	public FirstFightConfigVO FirstFightConfigClass;
	
	public MissionLabelConfigVO MissionLabelConfigClass;
	
	public ChargeShopConfigVO ChargeShopConfigClass;
		
	public IntegralShopConfigVO IntegralShopClass;
	
	public RankConfigVO RankConfigClass;
	
	public CostConfigVO CostConfigClass;
	
	public ActionDetailConfigVO ActionDetailConfigClass;
	
	public TeamGiftConfigVO TeamGiftConfigClass;
	
	public EnemyInfoConfigVO EnemyInfoConfigClass;
	
	public BuffConfigVO BuffConfigClass;
	
	public FightBuffConfigVO FightBuffClass;
	
	public DbDataConfigVO DbDataConfigClass;
	
	public BabyCatchConfigVO BabyCatchConfigClass;
	
	public ClipsConfigVO ClipsConfigClass;

	public DecoConfigVO DecoConfigClass;
	
	public BabyHangUpConfigVO BabyHangupConfigClass;
	
	private static ConfigManager _self;
	
	/// <summary>
	/// Created on first access and reused afterwards; the constructor is public, so a ConfigManager
	/// built directly has its own, unfilled fields.
	/// </summary>
	public static ConfigManager Instance{  
        get  
        {  
            if(_self == null)  
            {  
                _self = new ConfigManager();  
            }  
            return _self;  
       }  
	}
	
	/// <summary>
	/// Resource path of the config bundle, used both to queue the load and to fetch each text asset
	/// from it.
	/// </summary>
	private string XmlConfig = "force/config/xmldata";
	
	
	public ConfigManager()
	{
	}
	
	/// <summary>
	/// The config fields are filled only when OnAssetsLoadComplete runs, not by this method itself.
	/// </summary>
	public void Init(){
		Debug.LogError("ConfigManager->Init:" + Time.realtimeSinceStartup);
		List<string> resourcepath = new List<string>();
        resourcepath.Add(XmlConfig);

        // The handler is added before the task is queued, so a completion event raised during
        // AddResTask would still reach it.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_ConfigLoadComplete", new ObjectDelegate(OnAssetsLoadComplete));
        IResManager.Instance.AddResTask(resourcepath, "Event_ConfigLoadComplete");
	}
	
	private void OnAssetsLoadComplete(object cea)
    {
        // "XMLConfig" is the index asset: each root/property node names, by its id attribute,
        // another text asset in the same bundle.
        TextAsset ta = IResManager.Instance.GetRes(XmlConfig, "XMLConfig") as TextAsset;

        Dictionary<string, string>  tempdata = new Dictionary<string,string>();
		// If the index asset is missing, tempdata stays empty, every config object receives null
		// Data, and startup still moves on to Login.
		if (ta != null)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(ta.text);
			// Each property node must carry an id attribute; one without it makes reading Value
			// throw.
			XmlNodeList configList = xmlDoc.SelectNodes("root/property");
			foreach (XmlNode singleConfig in configList) {
				 string id = singleConfig.Attributes.GetNamedItem("id").Value;
				 // The table asset is fetched by the same id that becomes its dictionary key.
				 TextAsset  value = IResManager.Instance.GetRes(XmlConfig, id) as TextAsset;
				 if(value !=null)
				 {
					// Add throws on an id listed twice in the index.
					tempdata.Add(id, value.text);
				}else
				{
					// A table named in the index but absent from the bundle is logged and skipped;
					// its config object later gets null Data.
					Debug.LogError(id+" xml is null");
				}
			}
		}
        Debug.LogError("ConfigManager->OnAssetsLoadComplete1:" + Time.realtimeSinceStartup);
		InitConfigClass(tempdata);
        Debug.LogError("ConfigManager->OnAssetsLoadComplete2:" + Time.realtimeSinceStartup);
        // A new delegate over the same method and target compares equal to the one added in Init,
        // so it identifies the registered handler.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_ConfigLoadComplete", new ObjectDelegate(OnAssetsLoadComplete));
        // Login is loaded only after InitConfigClass has created every config object, so the next
        // level can use the config fields.
        SwitchLevel.LoadLevel("Login");
    }
	
	
	/// <summary>
	/// Returns the raw XML text for a table id; an unknown id throws KeyNotFoundException, and
	/// calling before the load completes fails because mDataDic is still null.
	/// </summary>
	public string GetData(string key){
		return mDataDic[key];
	}
	
	/// <summary>
	/// Keeps the table dictionary, passes name_conf and TextConfig to their own managers, then for
	/// each config class creates a fresh object and sets its Data to the matching text or to null.
	/// Only Data is set here; in the config classes shown, parsing waits until a lookup calls
	/// Config.
	/// </summary>
	private void InitConfigClass(Dictionary<string,string> data)
	{
		mDataDic = data;
		
		// These two tables skip the config-object pattern and are handed straight to their
		// managers; if absent, those managers are not initialized here.
		if(mDataDic.ContainsKey("name_conf")) {
			string data1 = mDataDic["name_conf"];
			RandomNameManager.getInstance().Init(data1);
		}
		
		if(mDataDic.ContainsKey("TextConfig")) {
			string data2 = mDataDic["TextConfig"];
			TextItemManager.getInstance().Init(data2);
		}
		
		
		HeroConfigClass = new HeroConfigVO();
		// XmlName is both the dictionary key and the table id from the index; in the config
		// classes shown, ResDebug mode makes the Data setter ignore this value and read its own
		// debug asset.
		if(mDataDic.ContainsKey(HeroConfigClass.XmlName))
			HeroConfigClass.Data = mDataDic[HeroConfigClass.XmlName];
		else HeroConfigClass.Data = null;
		
		OccConfigClass = new OccConfigVO();
		if(mDataDic.ContainsKey(OccConfigClass.XmlName))
			OccConfigClass.Data = mDataDic[OccConfigClass.XmlName];
		else OccConfigClass.Data = null;
		
		NpcConfigClass = new NpcConfigVO();
		if(mDataDic.ContainsKey(NpcConfigClass.XmlName))
			NpcConfigClass.Data = mDataDic[NpcConfigClass.XmlName];
		else NpcConfigClass.Data = null;
		
		MissionConfigClass = new MissionConfigVO();
		if(mDataDic.ContainsKey(MissionConfigClass.XmlName))
			MissionConfigClass.Data = mDataDic[MissionConfigClass.XmlName];
		else MissionConfigClass.Data = null;
		
		SMissionConfigClass = new SMissionConfigVO();
		if(mDataDic.ContainsKey(SMissionConfigClass.XmlName))
			SMissionConfigClass.Data = mDataDic[SMissionConfigClass.XmlName];
		else SMissionConfigClass.Data = null;
		
		SkillConfigClass = new SkillConfigVO();
		if(mDataDic.ContainsKey(SkillConfigClass.XmlName))
			SkillConfigClass.Data = mDataDic[SkillConfigClass.XmlName];
		else SkillConfigClass.Data = null;
		
		SignConfigClass = new SignConfigVO();
		if(mDataDic.ContainsKey(SignConfigClass.XmlName))
			SignConfigClass.Data = mDataDic[SignConfigClass.XmlName];
		else SignConfigClass.Data = null;
		
		ItemsConfigClass = new ItemsConfigVO();
		if(mDataDic.ContainsKey(ItemsConfigClass.XmlName))
			ItemsConfigClass.Data = mDataDic[ItemsConfigClass.XmlName];
		else ItemsConfigClass.Data = null;
		
		LotteryConfigClass = new LotteryConfigVO();
		if(mDataDic.ContainsKey(LotteryConfigClass.XmlName))
			LotteryConfigClass.Data = mDataDic[LotteryConfigClass.XmlName];
		else LotteryConfigClass.Data = null;
		
		ComposeConfigClass = new ComposeConfigVO();
		if(mDataDic.ContainsKey(ComposeConfigClass.XmlName))
			ComposeConfigClass.Data = mDataDic[ComposeConfigClass.XmlName];
		else ComposeConfigClass.Data = null;
		
		ShopConfigClass = new ShopConfigVO();
		if(mDataDic.ContainsKey(ShopConfigClass.XmlName))
			ShopConfigClass.Data = mDataDic[ShopConfigClass.XmlName];
		else ShopConfigClass.Data = null;
		
		AIConfigClass = new AIConfigVO();
		if(mDataDic.ContainsKey(AIConfigClass.XmlName))
			AIConfigClass.Data = mDataDic[AIConfigClass.XmlName];
		else AIConfigClass.Data = null;

		TaskConfigClass = new TaskConfigVO();
		if(mDataDic.ContainsKey(TaskConfigClass.XmlName))
			TaskConfigClass.Data = mDataDic[TaskConfigClass.XmlName];
		else TaskConfigClass.Data = null;

		MoneyConfigClass = new MoneyConfigVO();
		if(mDataDic.ContainsKey(MoneyConfigClass.XmlName))
			MoneyConfigClass.Data = mDataDic[MoneyConfigClass.XmlName];
		else MoneyConfigClass.Data = null;

		GameConfigClass = new GameConfigVO();
		if(mDataDic.ContainsKey(GameConfigClass.XmlName))
			GameConfigClass.Data = mDataDic[GameConfigClass.XmlName];
		else GameConfigClass.Data = null;
		
		StoryConfigClass = new StoryConfigVO();
		if(mDataDic.ContainsKey(StoryConfigClass.XmlName))
			StoryConfigClass.Data = mDataDic[StoryConfigClass.XmlName];
		else StoryConfigClass.Data = null;

		BabyShopConfigClass = new BabyShopConfigVO();
		if(mDataDic.ContainsKey(BabyShopConfigClass.XmlName))
			BabyShopConfigClass.Data = mDataDic[BabyShopConfigClass.XmlName];
		else BabyShopConfigClass.Data = null;
		
		RecipeidConfigClass = new RecipeidConfigVO();
		if(mDataDic.ContainsKey(RecipeidConfigClass.XmlName))
			RecipeidConfigClass.Data = mDataDic[RecipeidConfigClass.XmlName];
		else RecipeidConfigClass.Data = null;

        VipConfigClass = new VipConfigVO();
        if (mDataDic.ContainsKey(VipConfigClass.XmlName))
            VipConfigClass.Data = mDataDic[VipConfigClass.XmlName];
        else VipConfigClass.Data = null;
		
        ChargeConfigClass = new ChargeConfigVO();
        if (mDataDic.ContainsKey(ChargeConfigClass.XmlName))
            ChargeConfigClass.Data = mDataDic[ChargeConfigClass.XmlName];
        else ChargeConfigClass.Data = null;
		
		UserGuideClasee = new UserGuideVO();
        if (mDataDic.ContainsKey(UserGuideClasee.XmlName))
            UserGuideClasee.Data = mDataDic[UserGuideClasee.XmlName];
        else UserGuideClasee.Data = null;
		
		FirstFightConfigClass = new FirstFightConfigVO();
        if (mDataDic.ContainsKey(FirstFightConfigClass.XmlName))
            FirstFightConfigClass.Data = mDataDic[FirstFightConfigClass.XmlName];
        else FirstFightConfigClass.Data = null;
		
		ChargeShopConfigClass = new ChargeShopConfigVO();
        if (mDataDic.ContainsKey(ChargeShopConfigClass.XmlName))
            ChargeShopConfigClass.Data = mDataDic[ChargeShopConfigClass.XmlName];
        else ChargeShopConfigClass.Data = null;
		
		IntegralShopClass = new IntegralShopConfigVO();
        if (mDataDic.ContainsKey(IntegralShopClass.XmlName))
            IntegralShopClass.Data = mDataDic[IntegralShopClass.XmlName];
        else IntegralShopClass.Data = null;
		
		RankConfigClass = new RankConfigVO();
        if (mDataDic.ContainsKey(RankConfigClass.XmlName))
            RankConfigClass.Data = mDataDic[RankConfigClass.XmlName];
        else RankConfigClass.Data = null;
		
		MissionLabelConfigClass = new MissionLabelConfigVO();
        if (mDataDic.ContainsKey(MissionLabelConfigClass.XmlName))
            MissionLabelConfigClass.Data = mDataDic[MissionLabelConfigClass.XmlName];
        else MissionLabelConfigClass.Data = null;

        CostConfigClass = new CostConfigVO();
        if (mDataDic.ContainsKey(CostConfigClass.XmlName))
            CostConfigClass.Data = mDataDic[CostConfigClass.XmlName];
		else CostConfigClass.Data = null;

        ActionDetailConfigClass = new ActionDetailConfigVO();
        if (mDataDic.ContainsKey(ActionDetailConfigClass.XmlName))
            ActionDetailConfigClass.Data = mDataDic[ActionDetailConfigClass.XmlName];
		else ActionDetailConfigClass.Data = null;
		
		TeamGiftConfigClass = new TeamGiftConfigVO();
        if (mDataDic.ContainsKey(TeamGiftConfigClass.XmlName))
            TeamGiftConfigClass.Data = mDataDic[TeamGiftConfigClass.XmlName];
		else TeamGiftConfigClass.Data = null;
		
		EnemyInfoConfigClass = new EnemyInfoConfigVO();
        if (mDataDic.ContainsKey(EnemyInfoConfigClass.XmlName))
            EnemyInfoConfigClass.Data = mDataDic[EnemyInfoConfigClass.XmlName];
		else EnemyInfoConfigClass.Data = null;
		
		BuffConfigClass = new BuffConfigVO();
        if (mDataDic.ContainsKey(BuffConfigClass.XmlName))
            BuffConfigClass.Data = mDataDic[BuffConfigClass.XmlName];
		else BuffConfigClass.Data = null;
		
		DbDataConfigClass = new DbDataConfigVO();
        if (mDataDic.ContainsKey(DbDataConfigClass.XmlName))
            DbDataConfigClass.Data = mDataDic[DbDataConfigClass.XmlName];
		else DbDataConfigClass.Data = null;
		
		FightBuffClass = new FightBuffConfigVO();
        if (mDataDic.ContainsKey(FightBuffClass.XmlName))
            FightBuffClass.Data = mDataDic[FightBuffClass.XmlName];
		else FightBuffClass.Data = null;
		
		BabyCatchConfigClass = new BabyCatchConfigVO();
		if(mDataDic.ContainsKey(BabyCatchConfigClass.XmlName))
			BabyCatchConfigClass.Data = mDataDic[BabyCatchConfigClass.XmlName];
		else BabyCatchConfigClass.Data = null;
		
		ClipsConfigClass = new ClipsConfigVO();
		if(mDataDic.ContainsKey(ClipsConfigClass.XmlName))
			ClipsConfigClass.Data = mDataDic[ClipsConfigClass.XmlName];
		else ClipsConfigClass.Data = null;

		DecoConfigClass = new DecoConfigVO();
		if(mDataDic.ContainsKey(DecoConfigClass.XmlName))
			DecoConfigClass.Data = mDataDic[DecoConfigClass.XmlName];
		else DecoConfigClass.Data = null;
		
		BabyHangupConfigClass = new BabyHangUpConfigVO();
		if(mDataDic.ContainsKey(BabyHangupConfigClass.XmlName))
			BabyHangupConfigClass.Data = mDataDic[BabyHangupConfigClass.XmlName];
		else BabyHangupConfigClass.Data = null;
	}
}
