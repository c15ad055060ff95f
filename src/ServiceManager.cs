/*
 * Keeps the player's profile in two places and moves data between them: the main role object held
 * by the scene service, and a local SQLite database. InitService is the entry point. It starts the
 * scene service and opens the database. It then either seeds a new profile from fixed defaults and
 * config data, or rebuilds the role from the stored user row and its child tables. After startup,
 * gameplay code changes the role and then calls the matching Update or Insert method, which reads
 * the value back from the role and writes it as SQL literal text. The Check methods recompute task
 * progress from the role's NPCs and items against conditions taken from the task config.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using Mono.Data.Sqlite;
using System.Collections.Generic;

/// <summary>
/// The only state held here is ServiceScene. Methods that touch the player reach it through
/// ServiceScene.GetMainRole(), so InitService must run before any of them.
/// </summary>
public static class ServiceManager
{
    /// <summary>
    /// Assigned only by InitService. It stays null until then, so GetData, AddItem, the Update
    /// methods and the Check methods throw NullReferenceException if called earlier.
    /// </summary>
    public static SceneService ServiceScene = null;

    public static void Init()
    {
    }

    public static void Destroy()
    {
    }

    /// <summary>
    /// The order matters. The scene service must exist before the database path runs, because both
    /// branches below read the main role from it. OpenLocalDB must precede the user-row lookup.
    /// Sign-in and login run before the branch, so they happen for new and returning players alike.
    /// </summary>
    public static void InitService()
    {
        ServiceScene = new SceneService();

        ServiceScene.Start();

        DBUserInfoManager.OpenLocalDB();

        // The device identifier is the userid key. Every later UpdateUserX call finds its row with
        // userid equal to this quoted value.
        string uuid = SystemInfo.deviceUniqueIdentifier;

		UserDBData data = DBUserInfoManager.GetUserInfo(uuid,"UserInfoTable");

        CSharpRoot.Instance.ProfileSignIn(uuid);
        
        FA.Instance.Login();

        // A null row means no profile exists for this device, so defaults are seeded and written.
        // Otherwise the stored profile is loaded into the role.
        if (data == null)
        {
            SetFirstData();
        }
        else
        {
            GetData(uuid);
        }
    }

    /// <summary>
    /// Each column is fetched by name and cast with (int) or (string). Those casts unbox the
    /// returned object, so a column whose stored type differs throws InvalidCastException instead
    /// of converting. Scalar fields are set first, then child tables, then the daily-reset check,
    /// and SetReady comes last.
    /// </summary>
    static public void GetData(string userid)
    {
        RoleObject u = ServiceScene.GetMainRole();
        u.userid = userid;
        UserDBData data = DBUserInfoManager.GetUserInfo(userid, "UserInfoTable");

        int carskill = (int)data.GetData("carskill");
        u.SetCarSkill(carskill);
        u.SetSignCount((int)data.GetData("signcount"));
        // uid is never read from storage. u.id is always set to 0 below, matching SetFirstData.
        int uid = 0;
        string name = (string)data.GetData("username");
        int level = (int)data.GetData("level");
        int coin = (int)data.GetData("coin");
        int gold = (int)data.GetData("gold");
        int labpoint = (int)data.GetData("labpoint");
        int labcount = (int)data.GetData("labcount");
        int elitecount = (int)data.GetData("elitecount");
        int vip = (int)data.GetData("vip");
        string signin = (string)data.GetData("signin");
        string lastsign = (string)data.GetData("lastsign");
        int signcount = (int)data.GetData("signcount");
        string astrictshops = (string)data.GetData("astrictshop");
        int passnum = (int)data.GetData("passnum");
        int passtime = (int)data.GetData("passtime");
        int lotterycount = (int)data.GetData("lotterycount");
        int taskintegral = (int)data.GetData("taskintegral");
        int babyexp = (int)data.GetData("babyexp");
        string tasktreasure = (string)data.GetData("tasktreasure");
        u.SetBabyExp(babyexp);

        // The comma list is split and empty pieces are dropped: "3,5,,7," gives ["3","5","7"].
        // When the whole column is empty, SetSignData is not called at all and the role keeps
        // whatever it already held.
        if (signin != string.Empty)
        {
            string[] signdata = signin.Split(new char[] { ',' });

            List<string> signaward = new List<string>();

            for (int i = 0; i < signdata.Length; i++)
            {
                if (signdata[i] == string.Empty)
                    continue;
                signaward.Add(signdata[i]);
            }

            u.SetSignData(signaward);
        }

        // Same comma-list format and empty-skipping as the sign-in column, applied to the
        // astrictshop column.
        if (astrictshops != string.Empty)
        {
            string[] dragsdata = astrictshops.Split(new char[] { ',' });

            List<string> shops = new List<string>();

            for (int i = 0; i < dragsdata.Length; i++)
            {
                if (dragsdata[i] == string.Empty)
                    continue;
                shops.Add(dragsdata[i]);
            }

            u.SetAstrictshopsData(shops);
        }

        // Same comma-list format again, applied to the tasktreasure column.
        if (tasktreasure != string.Empty)
        {
            string[] dragsdata = tasktreasure.Split(new char[] { ',' });

            List<string> shops = new List<string>();

            for (int i = 0; i < dragsdata.Length; i++)
            {
                if (dragsdata[i] == string.Empty)
                    continue;
                shops.Add(dragsdata[i]);
            }

            u.SetTaskTreasure(shops);
        }

        u.SetTaskIntegral(taskintegral);

        u.SetLastSignin(lastsign);

        // Repeats the SetSignCount call made near the top with the same stored value.
        u.SetSignCount(signcount);


        int combo = (int)data.GetData("combo");
        u.SetCombo(combo);


        string lastlogin = (string)data.GetData("lastlogin");
        // The stored last-login string is set here. It is replaced further down when the stored
        // day differs from today.
        u.SetLastLogin(lastlogin);

        u.id = uid;
        u.SetName(name);
        u.level = level;
        u.SetPassNum(passnum);
        u.SetPassTime(passtime);
        // The role fields are added to, not assigned, so any amount already on the role is kept.
        // The "coin" column feeds the role's gold and the "gold" column feeds the role's diamond.
        // GetUserInfo and UpdateUserCoin/UpdateUserGold use the same crossed mapping.
        u.AddGold(coin);
        u.AddDiamond(gold);
        u.SetVip(vip);
        u.AddLabPoint(labpoint);
        u.SetLotteryCount(lotterycount);

        // Hangups are only replaced when the query returns a list. On null the role keeps its
        // current hangups.
        List<BabyHangupObj> babyhangup = DBUserInfoManager.UserUserBabyHangups();
        if (babyhangup != null)
        {
            u.SetBabyHangups(babyhangup);
        }

        // maxLevel starts at 1, so an empty list or NPCs all at level 1 or lower give a hero max
        // level of 1. Levels 3, 7 and 5 give 7. Babies are not filtered out, so their levels count
        // too. Every loaded id is handed to AddRandomNpcId before any new NPC in this class takes
        // an id from GetRandomNpcId.
        List<NpcObject> list = DBUserInfoManager.GetUserNpcs();
        if (list != null)
        {
            u.SetNpcs(list);

            int maxLevel = 1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].level > maxLevel)
                {
                    maxLevel = list[i].level;
                }
                ServiceScene.AddRandomNpcId(list[i].id);

            }
            u.SetHeroMaxLevel(maxLevel);
        }

        // Every loaded item id is likewise handed to AddRandomItemId before AddItem or
        // SetFirstData can request new item ids.
        List<ItemObject> items = DBUserInfoManager.GetUserItems();
        if (items != null)
        {
            u.SetItems(items);
            for (int i = 0; i < items.Count; i++)
            {
                ServiceScene.AddRandomItemId(items[i].id);
            }
        }

        // Mission format: entries separated by ';'. Each entry is a header "chapter,type,award"
        // followed by '|'-separated "section,star" pairs. "1,0,0|1,3|2,2;" yields chapter 1, type
        // 0, award_geted "0" and sections (1,3) and (2,2); the trailing empty entry is skipped.
        string missiondata = (string)data.GetData("mission");
        if (missiondata != string.Empty)
        {
            string[] missions = missiondata.Split(new char[] { ';' });
            for (int i = 0; i < missions.Length; i++)
            {
                if (missions[i] == string.Empty)
                    continue;
                string[] missionsdata = missions[i].Split(new char[] { '|' });
                string missionbase = missionsdata[0];
                string[] missiondatas = missionbase.Split(new char[] { ',' });

                UserMission mission = new UserMission();

                // int.Parse throws FormatException on non-numeric text. A header with fewer than
                // three comma fields throws IndexOutOfRangeException.
                mission.chapter = int.Parse(missiondatas[0]);
                mission.type = int.Parse(missiondatas[1]);
                mission.award_geted = missiondatas[2];

                List<UserMissionStar> sections = new List<UserMissionStar>();

                // j starts at 1 because piece 0 is the header. Empty pieces from a trailing '|'
                // are skipped.
                for (int j = 1; j < missionsdata.Length; j++)
                {
                    if (missionsdata[j] == string.Empty)
                        continue;
                    UserMissionStar section = new UserMissionStar();
                    string[] sectiondatas = missionsdata[j].Split(new char[] { ',' });
                    section.section = int.Parse(sectiondatas[0]);
                    section.star = int.Parse(sectiondatas[1]);
                    sections.Add(section);
                }
                mission.sections = sections;
                u.AddMission(mission);
            }
        }

        // Tasks, guides and mission stars are passed to the role without a null check, unlike
        // hangups, NPCs and items above.
        List<UserTaskInfo> tasklist = DBUserInfoManager.GetUserTasks();

        u.SetUserTasks(tasklist);

        List<UserGuidesInfo> guidelist = DBUserInfoManager.GetUserGuides();

        u.SetUserGuides(guidelist);

        List<MissionStarObject> missionStars = DBUserInfoManager.GetUserMissionStar();
        u.SetMissionStars(missionStars);


        System.DateTime currentTime = System.DateTime.Now;
        // The day key is Year-Month-Day with no zero padding. It is compared as plain text with
        // the stored lastlogin, so every writer must build it the same way; SetFirstData does.
        string ti = currentTime.Year.ToString() + "-" + currentTime.Month + "-" + currentTime.Day;

        // A new calendar day (or no stored login) resets the daily state. The setters run before
        // UpdateUserLastLogin and UpdateUserBabyNum because those methods read the values back
        // from the role.
        if ((string)data.GetData("lastlogin") == string.Empty || ti != (string)data.GetData("lastlogin"))
        {
            u.SetBabyNum(3);
            u.SetLastLogin(ti);
            u.SetSignTag(false);
            ServiceManager.UpdateUserLastLogin();
            ServiceManager.UpdateUserBabyNum();

            // On a new day the stored labcount and elitecount are ignored in favour of the role's
            // fresh daily values, and everyday tasks are rebuilt.
            u.FreshLabCount();
            u.FreshEliteCount();
            u.InitEverydayUserTaskInfo();
        }
        else
        {
            // Same day: the stored daily counters are restored as saved.
            u.SetBabyNum((int)data.GetData("babynum"));
            u.SetLabCount(labcount);
            u.SetEliteCount(elitecount);
        }

        u.SetEquipAwardLevel((int)data.GetData("equipawardlevel"));
        u.SetHeroAwardLevel((int)data.GetData("heroawardlevel"));


        // SetReady is the final step, after every setter above has run.
        u.SetReady();
    }

    /// <summary>
    /// Builds a new profile entirely in memory on the main role, then persists it through one
    /// InsertUserInfo call. The coin amount goes through SetCoin, which assigns rather than adds.
    /// </summary>
    static private void SetFirstData()
    {
        string uuid = SystemInfo.deviceUniqueIdentifier;
        int uid = 0;

        RoleObject role = ServiceScene.GetMainRole();
        role.userid = uuid;
        role.id = uid;
        role.SetName("舞法天女");
        role.level = 1;
        role.SetVip(0);
        role.SetCoin(2000);

        // The single starter NPC is placed in the formation (isFormation 1), unlike NPCs later
        // granted through AddNPC.
        NpcObject npc = new NpcObject();

        npc.id = ServiceScene.GetRandomNpcId();
        npc.isFight = 0;
        npc.isFormation = 1;
        npc.npcId = 3000001;
        npc.level = 1;
        npc.isBaby = 0;

        role.AddNpcs(npc);



        // Seven starter stacks follow. Each gets its own id from GetRandomItemId, has no strength
        // or add level, and is unequipped; only itemid and itemnum differ.
        ItemObject additem1 = new ItemObject();
        additem1.id = ServiceScene.GetRandomItemId();
        additem1.itemid = 4001;
        additem1.strengthlevel = 0;
        additem1.addlevel = 0;
        additem1.equipheroid = 0;
        additem1.equipitemid = 0;
        additem1.itemnum = 2;
        role.AddItem(additem1);

        ItemObject additem2 = new ItemObject();
        additem2.id = ServiceScene.GetRandomItemId();
        additem2.itemid = 4006;
        additem2.strengthlevel = 0;
        additem2.addlevel = 0;
        additem2.equipheroid = 0;
        additem2.equipitemid = 0;
        additem2.itemnum = 1;
        role.AddItem(additem2);

        ItemObject additem3 = new ItemObject();
        additem3.id = ServiceScene.GetRandomItemId();
        additem3.itemid = 4302;
        additem3.strengthlevel = 0;
        additem3.addlevel = 0;
        additem3.equipheroid = 0;
        additem3.equipitemid = 0;
        additem3.itemnum = 6;
        role.AddItem(additem3);

        ItemObject additem4 = new ItemObject();
        additem4.id = ServiceScene.GetRandomItemId();
        additem4.itemid = 4303;
        additem4.strengthlevel = 0;
        additem4.addlevel = 0;
        additem4.equipheroid = 0;
        additem4.equipitemid = 0;
        additem4.itemnum = 2;
        role.AddItem(additem4);

        ItemObject additem5 = new ItemObject();
        additem5.id = ServiceScene.GetRandomItemId();
        additem5.itemid = 4304;
        additem5.strengthlevel = 0;
        additem5.addlevel = 0;
        additem5.equipheroid = 0;
        additem5.equipitemid = 0;
        additem5.itemnum = 9;
        role.AddItem(additem5);

        ItemObject additem6 = new ItemObject();
        additem6.id = ServiceScene.GetRandomItemId();
        additem6.itemid = 4305;
        additem6.strengthlevel = 0;
        additem6.addlevel = 0;
        additem6.equipheroid = 0;
        additem6.equipitemid = 0;
        additem6.itemnum = 17;
        role.AddItem(additem6);

        ItemObject additem7 = new ItemObject();
        additem7.id = ServiceScene.GetRandomItemId();
        additem7.itemid = 4306;
        additem7.strengthlevel = 0;
        additem7.addlevel = 0;
        additem7.equipheroid = 0;
        additem7.equipitemid = 0;
        additem7.itemnum = 1;
        role.AddItem(additem7);

        // The hangup is written to the database right away because InsertUserInfo writes the user,
        // NPC, item and guide tables but not the hangup table.
        BabyHangupObj baby = new BabyHangupObj(100011, 1, 0, 0, 0, 0);
        role.AddBabyHangUp(baby);

        InsertBabyHangupInfo(baby);

        System.DateTime currentTime = System.DateTime.Now;
        // Same unpadded date format as GetData, so a relaunch on the same day takes the same-day
        // branch there.
        string time = currentTime.Year.ToString() + "-" + currentTime.Month + "-" + currentTime.Day;

        role.SetLastLogin(time);
        // Three matches the value GetData assigns on each new day.
        role.SetBabyNum(3);
        role.SetEquipAwardLevel(0);
        role.SetHeroAwardLevel(0);

        // One guide record per config step group, all unpassed. Each step contributes "index,0|",
        // so steps with indexes 1, 2 and 3 give the state "1,0|2,0|3,0|".
        List<UserGuidesInfo> steplist = new List<UserGuidesInfo>();

        Dictionary<int, StepDataDic> _stepsDic = ConfigManager.Instance.UserGuideClasee.GetAllSteps();
        foreach (StepDataDic step in _stepsDic.Values)
        {
            UserGuidesInfo guideinfo = new UserGuidesInfo();
            guideinfo.id = step.id;
            guideinfo.ispass = 0;
            string stepstate = string.Empty;
            for (int i = 0; i < step.mUserSteps.Count; i++)
            {
                stepstate += step.mUserSteps[i].index.ToString() + ",0|";
            }

            guideinfo.stepstate = stepstate;
            steplist.Add(guideinfo);
        }

        role.SetUserGuides(steplist);

        // Runs after every setter above, since InsertUserInfo reads each value back from the role.
        InsertUserInfo();

        role.SetReady();
    }

    /// <summary>
    /// Creates a level-1 NPC outside the formation, copies isBaby from the hero config, adds it to
    /// the role and inserts its row. InsertNpcInfo also dispatches UI refresh event 12. A missing
    /// config entry is logged with the requested id.
    /// </summary>
    static public NpcObject AddNPC(int npcid)
    {
        RoleObject role = ServiceScene.GetMainRole();

        NpcObject npc = new NpcObject();

        npc.id = ServiceScene.GetRandomNpcId();
        npc.isFight = 0;
        npc.isFormation = 0;
        npc.npcId = npcid;
        npc.level = 1;

        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcid);
        if (data == null)
            Debug.LogError(npcid);

        npc.isBaby = data.isbaby;

        role.AddNpcs(npc);

        InsertNpcInfo(npc);

        return npc;
    }

    /// <summary>
    /// Adds the occ to the role, then rewrites the whole occs string column for this user.
    /// </summary>
    static public void AddOcc(int occId)
    {
        RoleObject role = ServiceScene.GetMainRole();
        role.AddOcc(occId);
        ServiceManager.UpdateUserOccs();
    }

    /// <summary>
    /// Caps a single addition at 987654321. Smaller values, including negatives, pass through
    /// unchanged. The amount goes to the role's gold, which maps to the "coin" column. Nothing is
    /// saved here; UpdateUserCoin must be called to persist it.
    /// </summary>
    static public void AddCoin(int money)
    {
        int r = Mathf.Min(money, 987654321);
        RoleObject role = ServiceScene.GetMainRole();
        role.AddGold(r);
    }

    /// <summary>
    /// Same cap as AddCoin, but the amount goes to the role's diamond, which maps to the "gold"
    /// column. UpdateUserGold persists it.
    /// </summary>
    static public void AddGold(int money)
    {
        int r = Mathf.Min(money, 987654321);
        RoleObject role = ServiceScene.GetMainRole();
        role.AddDiamond(r);
    }

    /// <summary>
    /// Looks up the role's item with this itemid and the gems attached to equipment instance id.
    /// Only when that equipment has none is the found item added to the role. Nothing is written to
    /// the database, and the return value is null in every path.
    /// </summary>
    static public ItemObject InlayGem(int itemid, int id)
    {
        RoleObject role = ServiceScene.GetMainRole();

        ItemObject diamond = role.HasItem(itemid);

        List<ItemObject> diamonds = role.GetDiamondByEquipid(id);

        if (diamonds.Count == 0)
        {
            role.AddItem(diamond);
        }

        return null;
    }

    /// <summary>
    /// Three cases. A config maxnum of 1 makes num separate rows of count 1 each, and the returned
    /// item is the last one created (or the HasItem result when num is 0 or less). An item not yet
    /// owned becomes one new stack holding num. An owned stack is increased on the role, and
    /// item.itemnum, read after that call, is written back.
    /// </summary>
    static public ItemObject AddItem(int itemid,int num)
    {
        RoleObject role = ServiceScene.GetMainRole();

        ItemObject item = role.HasItem(itemid);

        ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(itemid);

        if (data.maxnum == 1)
        {
            for (int i = 0; i < num; i++)
            {
                item = new ItemObject();
                item.id = ServiceScene.GetRandomItemId();
                item.itemid = itemid;
                item.itemnum = 1;
                item.strengthlevel = 0;
                item.addlevel = 0;
                item.equipheroid = 0;
                item.equipitemid = 0;
                role.AddItem(item);
                InsertItemInfo(item);
            }
            
        }
        else if(item == null)
        {
            item = new ItemObject();
            item.id = ServiceScene.GetRandomItemId();
            item.itemid = itemid;
            item.itemnum = num;
            item.strengthlevel = 0;
            item.addlevel = 0;
            item.equipheroid = 0;
            item.equipitemid = 0;
            role.AddItem(item);
            InsertItemInfo(item);
        }
        else
        {
            role.AddItem(itemid, num);
            UpdateItemInfo(item.id, item.itemnum);
        }

        
        // UI refresh event 11 is raised after every case, including a loop that added nothing.
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 11);
        return item;
    }

    static private void InSetUserInfo()
    {
    }

    /// <summary>
    /// Produces one single-quoted SQL literal for the given user-table column during the first
    /// insert; level 1 becomes "'1'". The mission, astrictshop and luckyawarditems columns always
    /// start as ''. Unknown keys get '0' for Db_Int and '' for Db_String. Any other type also gives
    /// '', since neither branch appends.
    /// </summary>
    static private string GetUserInfo(DbData data)
    {
        RoleObject role = ServiceScene.GetMainRole();
        string info = string.Empty;
        if (data.key == "userid")
        {
            info = role.userid;
        }
        else if (data.key == "username")
        {
            info += role.GetName();
        }
        else if (data.key == "level")
        {
            info += role.level;
        }
        else if (data.key == "occ")
        {
            info += role.GetOcc();
        }
        else if (data.key == "occs")
        {
            info += role.GetOccStr();
        }
        else if (data.key == "gold")
        {
            info += role.GetDiamond();
        }
        else if (data.key == "coin")
        {
            info += role.GetGold();
        }
        else if (data.key == "labpoint")
        {
            info += role.GetLabPoint();
        }
        else if (data.key == "labcount")
        {
            info += role.GetLabCount();
        }
        else if (data.key == "vip")
        {
            info += role.GetVip();
        }
        else if (data.key == "mission")
        {
            info += string.Empty;
        }
        else if (data.key == "signcount")
        {
            info += role.GetSignCount();
        }
        else if (data.key == "combo")
        {
            info += role.GetCombo();
        }
        else if (data.key == "lastlogin")
        {
            info += role.GetLastLogin();
        }
        else if (data.key == "babynum")
        {
            info += role.GetBabyNum();
        }
        else if (data.key == "heroawardlevel")
        {
            info += role.GetHeroAwardLevel();
        }
        else if (data.key == "equipawardlevel")
        {
            info += role.GetEquipAwardLevel();
        }
        else if (data.key == "astrictshop")
        {
            info += string.Empty;
        }
        else if (data.key == "luckyawarditems")
        {
            info += string.Empty;
        }
        else if (data.key == "passnum")
        {
            info += role.GetPassNum();
        }
        else if (data.key == "passtime")
        {
            info += role.GetPassTime();
        }
        else if (data.key == "lotterycount")
        {
            info += role.GetLotteryCount();
        }
        else
        {
            if (data.type == DbDefine.Db_Int)
            {
                info += 0;
            }
            if (data.type == DbDefine.Db_String)
            {
                info += string.Empty;
            }
        }


        return "'" + info+ "'";
    }

    static private void InSertNpcs()
    {
        RoleObject role = ServiceScene.GetMainRole();
    }

    /// <summary>
    /// Same literal-building scheme as GetUserInfo, for one NPC. Known keys map to NPC fields; any
    /// other column gets '0' or '' by its declared type.
    /// </summary>
    static private string GetNpcInfo(DbData data, NpcObject npc)
    {
        string info = string.Empty;
        if (data.key == "id")
        {
            info += npc.id;
        }
        else if (data.key == "npcid")
        {
            info += npc.npcId;
        }
        else if (data.key == "level")
        {
            info += npc.level;
        }
        else if (data.key == "isfight")
        {
            info += npc.isFight;
        }
        else if (data.key == "isformation")
        {
            info += npc.isFormation;
        }
        else if (data.key == "isbaby")
        {
            info += npc.isBaby;
        }
        else if (data.key == "decoid")
        {
            info += npc.decoid;
        }
        else
        {
            if (data.type == DbDefine.Db_Int)
            {
                info += 0;
            }
            if (data.type == DbDefine.Db_String)
            {
                info += string.Empty;
            }
        }


        return "'" + info + "'";
    }

    /// <summary>
    /// Same scheme for one item row, mapping item column keys to the ItemObject fields.
    /// </summary>
    static private string GetItemInfo(DbData data, ItemObject item)
    {
        string info = string.Empty;
        if (data.key == "id")
        {
            info += item.id;
        }
        else if (data.key == "itemid")
        {
            info += item.itemid;
        }
        else if (data.key == "itemnum")
        {
            info += item.itemnum;
        }
        else if (data.key == "strengthlevel")
        {
            info += item.strengthlevel;
        }
        else if (data.key == "addlevel")
        {
            info += item.addlevel;
        }
        else if (data.key == "equipheroid")
        {
            info += item.equipheroid;
        }
        else if (data.key == "equipitemid")
        {
            info += item.equipitemid;
        }
        else
        {
            if (data.type == DbDefine.Db_Int)
            {
                info += 0;
            }
            if (data.type == DbDefine.Db_String)
            {
                info += string.Empty;
            }
        }


        return "'" + info + "'";
    }

    /// <summary>
    /// Column lists come from the schema registered for the "Bundle Version" pref, defaulting to
    /// "1.0". Values are built in that schema's property order so they line up positionally with
    /// the table columns. The user row goes first, then the NPCs, items and guide steps, all taken
    /// from the role.
    /// </summary>
    static private void InsertUserInfo()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string version =PlayerPrefs.GetString("Bundle Version", "1.0");
        DbTabelStuct tabel = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(version).GetTaleStuct("UserInfoTable");

        string[] info = new string[tabel.Property.Count];

        for (int i = 0; i < tabel.Property.Count; i++)
        {
            info[i] = GetUserInfo(tabel.Property[i]);
        }

        DBUserInfoManager.InsertInfo("UserInfoTable", info,true);

        
        
        List<NpcObject>  npclist = role.GetNpcs();

        DbTabelStuct tabel1 = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(version).GetTaleStuct("UserNpcTable");
               
        // One array is reused for every NPC row. It is safe to reuse because the inner loop
        // overwrites every index before each insert.
        string[] info1 = new string[tabel1.Property.Count];

        for (int i = 0; i < npclist.Count; i++)
        {
            // Locked NPCs are not written, so only unlocked NPCs reach the table.
            if (npclist[i].isLock == true)
                continue;

            for (int j = 0; j < tabel1.Property.Count; j++)
            {
                info1[j] = GetNpcInfo(tabel1.Property[j], npclist[i]);
            }
            DBUserInfoManager.InsertInfo("UserNpcTable", info1,true);
        }

        List<ItemObject> itemlist = role.GetItems();

        DbTabelStuct tabel2 = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(version).GetTaleStuct("UserItemTable");

        string[] info2 = new string[tabel2.Property.Count];

        // Items have no lock filter, so every item on the role gets a row, reusing the array the
        // same way as NPCs.
        for (int i = 0; i < itemlist.Count; i++)
        {
            for (int j = 0; j < tabel2.Property.Count; j++)
            {
                info2[j] = GetItemInfo(tabel2.Property[j], itemlist[i]);
            }
            DBUserInfoManager.InsertInfo("UserItemTable", info2, true);
        }

        
        List<UserGuidesInfo> steplist = role.GetUserAllGuideSteps();
        
        for (int i = 0; i < steplist.Count; i++)
        {
            int id = steplist[i].id;
            int ispass = steplist[i].ispass;
            string stepstate = steplist[i].stepstate;

            // Guide rows are positional: id and ispass as bare numbers, the step state as a quoted
            // string.
            DBUserInfoManager.InsertInfo("UserGuideStepTable", new string[] { id.ToString(), ispass.ToString(), "'" + stepstate + "'" },true);
        }
    }

    /// <summary>
    /// Single quotes are doubled so the name stays inside its SQL literal: a'b is stored as 'a''b'.
    /// A null name is written as ''.
    /// </summary>
    static public void UpdateUserName()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string name = role.name == null ? string.Empty : role.name.Replace("'", "''");
        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "username" }, new string[] { "'" + name + "'" }, "userid", "'" + userid + "'");
    }

    /// <summary>
    /// Like the other UpdateUserX methods, this reads the current value from the role and writes
    /// that one column to the row whose userid matches. The role must be changed before the call.
    /// </summary>
    static public void UpdateUserLevel()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int level = role.level;
        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "level" }, new string[] { level.ToString() }, "userid", "'" + userid + "'");
    }


    /// <summary>
    /// passnum and passtime are written as quoted literals, while most numeric columns here are
    /// written bare.
    /// </summary>
    static public void UpdateUserPassnum()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int passnum = role.GetPassNum();
        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "passnum" }, new string[] { "'" + passnum + "'" }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserPasstime()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int passtime = role.GetPassTime();
        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "passtime" }, new string[] { "'" + passtime + "'" }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserLotteryCount()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int lotterycount = role.GetLotteryCount();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "lotterycount" }, new string[] { lotterycount.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserCombo()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int combo = role.GetCombo();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "combo" }, new string[] { combo.ToString() }, "userid", "'" + userid + "'");
    }


    static public void UpdateUserOcc()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int occ = role.GetOcc();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "occ" }, new string[] { occ.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserCarSkill()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int carskill = role.GetCarSkill();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "carskill" }, new string[] { carskill.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserBabyExp()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int babyexp = role.GetBabyExp();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "babyexp" }, new string[] { babyexp.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateTaskTreasure()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string tasktreasure = role.GetTaskTreasureStr();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "tasktreasure" }, new string[] { "'" + tasktreasure + "'" }, "userid", "'" + userid + "'");
    }

    static public void UpdateTaskIntegral()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int taskintegral = role.GetTaskIntegral();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "taskintegral" }, new string[] { taskintegral.ToString() }, "userid", "'" + userid + "'");
    }


    /// <summary>
    /// Writes the role's whole occ string, not just the newest occ, so the column always mirrors
    /// the role.
    /// </summary>
    static public void UpdateUserOccs()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string occs = role.GetOccStr();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "occs" }, new string[] { "'" + occs + "'" }, "userid", "'" + userid + "'");
    }

    /// <summary>
    /// The role's gold is stored in the "coin" column.
    /// </summary>
    static public void UpdateUserCoin()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int coin = role.GetGold();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] {"coin"}, new string[] {coin.ToString()}, "userid", "'" + userid + "'");
    }

    /// <summary>
    /// The role's diamond is stored in the "gold" column.
    /// </summary>
    static public void UpdateUserGold()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int gold = role.GetDiamond();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] {"gold"}, new string[] {gold.ToString()}, "userid", "'" + userid + "'");
    }

    static public void UpdateUserLabPoint()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int labpoint = role.GetLabPoint();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] {"labpoint"}, new string[] {labpoint.ToString()}, "userid", "'" + userid + "'");
    }

    static public void UpdateUserLabCount()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int labcount = role.GetLabCount();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "labcount" }, new string[] { labcount.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserEliteCount()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int elitecount = role.GetEliteCount();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "elitecount" }, new string[] { elitecount.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserVip()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int vip = role.GetVip();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "vip" }, new string[] { vip.ToString() }, "userid", "'" + userid + "'", true);
    }

    static public void UpdateUserMission()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string mission = role.GetMissionStr();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "mission" }, new string[] { "'" + mission.ToString() + "'" }, "userid", "'" + userid + "'", true);
    }

    static public void UpdateUserLastLogin()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string login = role.GetLastLogin();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "lastlogin" }, new string[] { "'" + login.ToString() + "'" }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserBabyNum()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int num = role.GetBabyNum();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "babynum" }, new string[] { num.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserHeroAwardLevel()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int num = role.GetHeroAwardLevel();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "heroawardlevel" }, new string[] { num.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateUserEquipAwardLevel()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        int num = role.GetEquipAwardLevel();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "equipawardlevel" }, new string[] { num.ToString() }, "userid", "'" + userid + "'");
    }

    static public void UpdateAstrictshop()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string dragdata = role.GetAstrictshop();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "astrictshop" }, new string[] { "'" + dragdata + "'" }, "userid", "'" + userid + "'");
    }

    /// <summary>
    /// Writes the sign-in list, last sign-in and sign count in one update. The two strings are
    /// quoted; the count is not.
    /// </summary>
    static public void UpdateUserSign()
    {
        RoleObject role = ServiceScene.GetMainRole();
        string userid = role.userid;
        string missiondata = role.GetSignStr();
        string lastsign = role.GetLastSigniin();
        int signcount = role.GetSignCount();

        DBUserInfoManager.UpdateInfo("UserInfoTable", new string[] { "signin","lastsign","signcount" }, new string[] { "'" + missiondata + "'", "'" + lastsign + "'", signcount.ToString() }, "userid", "'" + userid + "'", true);
    }

    /// <summary>
    /// For a non-baby NPC that now exceeds the role's hero max level, the role's max is raised
    /// first. Every mutable column is then rewritten for the row whose id matches, passed unquoted.
    /// The isbaby column is not part of the update.
    /// </summary>
    static public void UpdateNpcInfo(NpcObject npc)
    {
        if (npc.isBaby != 1)
        {
            int herolevel = ServiceScene.GetMainRole().GetHeroMaxLevel();
            if (npc.level > herolevel)
            {
                ServiceScene.GetMainRole().SetHeroMaxLevel(npc.level);
                CSharpRoot.Instance.SetUserLevel(herolevel);
            }
        }
        
        DBUserInfoManager.UpdateInfo("UserNpcTable", new string[] { "npcid", "level", "isfight", "isformation","decoid" }, new string[] { npc.npcId.ToString(), npc.level.ToString(), npc.isFight.ToString(), npc.isFormation.ToString(),npc.decoid.ToString() }, "id", npc.id.ToString(), true);
    }

    static public void DeleteNpcInfo(int id)
    {
        DBUserInfoManager.DeleteInfo("UserNpcTable", new string[] {"id"}, new string[] {id.ToString()});
    }

    /// <summary>
    /// Values are positional and must follow the UserNpcTable column order: id, npcid, level,
    /// isfight, isformation, isbaby, decoid. The refresh event fires before the row is inserted.
    /// </summary>
    static public void InsertNpcInfo(NpcObject npc)
    {
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 12);
        DBUserInfoManager.InsertInfo("UserNpcTable", new string[] { npc.id.ToString(), npc.npcId.ToString(), npc.level.ToString(), npc.isFight.ToString(), npc.isFormation.ToString(), npc.isBaby.ToString(), npc.decoid.ToString() });
    }

    /// <summary>
    /// Positional order: id, itemid, strengthlevel, addlevel, itemnum, equipheroid, equipitemid.
    /// </summary>
    static public void InsertItemInfo(ItemObject item)
    {
        DBUserInfoManager.InsertInfo("UserItemTable", new string[] { item.id.ToString(), item.itemid.ToString(), item.strengthlevel.ToString(), item.addlevel.ToString(), item.itemnum.ToString(), item.equipheroid.ToString(), item.equipitemid.ToString() });
    }

    /// <summary>
    /// Rewrites every column except id for the row whose id matches the item.
    /// </summary>
    static public void UpdateItemInfo(ItemObject item)
    {
        DBUserInfoManager.UpdateInfo("UserItemTable", new string[] { "itemid", "strengthlevel", "addlevel", "itemnum","equipheroid","equipitemid" }, new string[] { item.itemid.ToString(), item.strengthlevel.ToString(), item.addlevel.ToString(), item.itemnum.ToString(), item.equipheroid.ToString(), item.equipitemid.ToString() }, "id", item.id.ToString());
    }

    /// <summary>
    /// Writes only the stack count, for stacks whose other fields are unchanged.
    /// </summary>
    static public void UpdateItemInfo(int id, int num)
    {
        DBUserInfoManager.UpdateInfo("UserItemTable", new string[] { "itemnum" }, new string[] { num.ToString() }, "id", id.ToString());
    }

    static public void DeleteItemInfo(int id)
    {
        DBUserInfoManager.DeleteInfo("UserItemTable", new string[] { "id" }, new string[] { id.ToString() });
    }

    /// <summary>
    /// Mission star ids and flags are strings, so both the value and the key are quoted.
    /// </summary>
    static public void UpdateUserMissionStar(string id, string isget)
    {
        DBUserInfoManager.UpdateInfo("UserMissionStarTable", new string[] { "isget" }, new string[] { "'" + isget + "'" }, "id", "'" + id + "'");
    }
    static public void InsertUserMissionStar(string id, string isget)
    {
        DBUserInfoManager.InsertInfo("UserMissionStarTable", new string[] { "'" + id + "'", "'" + isget + "'" });
    }

    static public void UpdateUserTaskInfo(int id,int type,int tag,string progress, string condition)
    {
        DBUserInfoManager.UpdateInfo("UserTaskTable", new string[] { "type","tag", "progress","condition" }, new string[] { type.ToString(), tag.ToString(), "'" + progress + "'", "'" + condition + "'" }, "id", id.ToString());
    }

    /// <summary>
    /// Positional order: id, type, tag, quoted progress, iseveryday, quoted condition.
    /// </summary>
    static public void InsertUserTaskInfo(int id, int type, int tag, string progress,int iseveryday, string condition)
    {
        DBUserInfoManager.InsertInfo("UserTaskTable", new string[] { id.ToString(), type.ToString(), tag.ToString(), "'" + progress + "'", iseveryday.ToString(), "'" + condition + "'" });
    }

    /// <summary>
    /// Writes ispass and the step state, which goes into the column named "step".
    /// </summary>
    static public void UpdateGuideStepInfo(int id, int ispass,string steps)
    {
        DBUserInfoManager.UpdateInfo("UserGuideStepTable", new string[] { "ispass","step" }, new string[] { ispass.ToString(), "'" + steps.ToString() + "'" }, "id", id.ToString());
    }


    /// <summary>
    /// Positional order: cfgid, haveType, currentType, babyid, startTime, endTime.
    /// </summary>
    static public void InsertBabyHangupInfo(BabyHangupObj obj)
    {
        DBUserInfoManager.InsertInfo("UserBabyHangupTable", new string[] { obj.cfgid.ToString(), obj.haveType.ToString(), obj.currentType.ToString(), obj.babyid.ToString(), obj.startTime.ToString(),obj.endTime.ToString() });
    }

    /// <summary>
    /// Rows are keyed by cfgid, so this assumes at most one hangup per config id.
    /// </summary>
    static public void UpdateBabyHangupInfo(BabyHangupObj baby)
    {
        DBUserInfoManager.UpdateInfo("UserBabyHangupTable", new string[] { "havetype", "currenttype", "babyid", "starttime", "endtime" }, new string[] { baby.haveType.ToString(), baby.currentType.ToString(), baby.babyid.ToString(), baby.startTime.ToString(),baby.endTime.ToString() }, "cfgid", baby.cfgid.ToString());
    }

    static public void CheckUserTask(int type)
    {
        
    }

    /// <summary>
    /// The count defaults to 1 and is handed straight to CheckCommonEveryDayTask.
    /// </summary>
    static public void CheckUserEverydayTask(int _type,int _num = 1)
    {
        CheckCommonEveryDayTask(_type,_num);
    }

    /// <summary>
    /// Routes an achievement type to its recount method. Types not listed do nothing. The two usage
    /// types also pass the type on as the config task type to query.
    /// </summary>
    static public void CheckUserAchievementTask(int _type)
    {
        if (_type == (int)TaskType.BABYNUM)
        {
            CheckBabyNum();
        }
        else if(_type == (int)TaskType.HERONUM)
        {
            CheckHeroNum();
        }
        else if (_type == (int)TaskType.EQUIPLEVEL)
        {
            CheckEquipLevelNum();
        }
        else if (_type == (int)TaskType.HEROLEVEL)
        {
            CheckHeroLevelNum();
        }
        else if (_type == (int)TaskType.BABYLEVEL)
        {
            CheckBabyLevelNum();
        }
        else if (_type == (int)TaskType.USEBISHAS)
        {
            CheckUseBishasNum(_type);
        }
        else if (_type == (int)TaskType.USERBUFFS)
        {
            CheckUseBuffsNum(_type);
        }
    }

    /// <summary>
    /// The first comma field of the everyday condition is the target: a condition starting "5,"
    /// gives total 5. The type is passed as both task id and type, along with the fixed progress
    /// "100", the target text and _num, to the role.
    /// </summary>
    static public void CheckCommonEveryDayTask(int _type, int _num)
    {
        EveryDayTaskData eveydaydata = ConfigManager.Instance.TaskConfigClass.GetEverydayTaskByType(_type);
        string condition = eveydaydata.condition;
        string[] conditions = condition.Split(new char[] { ',' });

        int total = int.Parse(conditions[0]);

        ServiceScene.GetMainRole().UpdateUserEverydayTaskInfo(_type, _type, 0, "100", 0, total.ToString(),_num);
        
    }

    /// <summary>
    /// Counts unlocked babies whose config quality is at least the threshold, for each type-0 task
    /// with condition "num,quality". Each qualifying baby sends an update with the running count,
    /// tag 0 until num is reached, then tag 1 and a stop. With "3,2" and qualities 2,1,3,4, updates
    /// go 1/tag 0, 2/tag 0, 3/tag 1. A task with no qualifying baby gets no update.
    /// </summary>
    static public void CheckBabyNum()
    {
        List<NpcObject> list = ServiceScene.GetMainRole().GetNpcs();

        List<NpcObject> babylist = new List<NpcObject>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isBaby == 1 && list[i].isLock == false)
            {
                babylist.Add(list[i]);
            }
        }

        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(0);
        
        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);
            int quality = int.Parse(conditions[1]);
            int nownum = 0;

            for (int j = 0; j < babylist.Count; j++)
            {
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(babylist[j].npcId);

                if (data != null)
                {
                    if (data.quality >= quality)
                    {
                        nownum++;
                        if (nownum >= num)
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 0, 1, "100", 1, nownum.ToString());
                            break;
                        }
                        else
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 0, 0, "100", 1, nownum.ToString());
                        }
                    }
                }


            }

        }

    }

    /// <summary>
    /// Same counting as CheckBabyNum, over unlocked non-baby NPCs and type-1 tasks.
    /// </summary>
    static public void CheckHeroNum()
    {
        List<NpcObject> list = ServiceScene.GetMainRole().GetNpcs();

        List<NpcObject> babylist = new List<NpcObject>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isBaby == 0 && list[i].isLock == false)
            {
                babylist.Add(list[i]);
            }
        }

        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(1);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);
            int quality = int.Parse(conditions[1]);
            int nownum = 0;

            for (int j = 0; j < babylist.Count; j++)
            {
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(babylist[j].npcId);

                if (data != null)
                {
                    if (data.quality >= quality)
                    {
                        nownum++;
                        if (nownum >= num)
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 1, 1, "100", 1, nownum.ToString());
                            break;
                        }
                        else
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 1, 0, "100", 1, nownum.ToString());
                        }
                    }
                }


            }

        }

    }

    /// <summary>
    /// For type-2 tasks with condition "num,level", counts unlocked heroes whose weapon has reached
    /// the level, using the same running-count updates.
    /// </summary>
    static public void CheckEquipLevelNum()
    {
        List<NpcObject> list = ServiceScene.GetMainRole().GetNpcs();

        List<NpcObject> babylist = new List<NpcObject>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isBaby == 0 && list[i].isLock == false)
            {
                babylist.Add(list[i]);
            }
        }

        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(2);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);
            int level = int.Parse(conditions[1]);
            int nownum = 0;

            for (int j = 0; j < babylist.Count; j++)
            {
                int heroid = babylist[j].npcId;

                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroid);

                // The weapon is looked up by the config weapon id together with this hero's
                // instance id. Heroes without such a weapon are not counted.
                ItemObject item = ServiceScene.GetMainRole().GetWeaonById(data.weaponid, babylist[j].id);

                if (item != null)
                {
                    // The stored addlevel is one below the level shown to the task, so addlevel 2
                    // meets a required level of 3.
                    if (item.addlevel+1 >= level)
                    {
                        nownum++;
                        if (nownum >= num)
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 2, 1, "100", 1, nownum.ToString());
                            break;
                        }
                        else
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 2, 0, "100", 1, nownum.ToString());
                        }
                    }
                }


            }

        }
    }

    /// <summary>
    /// Hero level needs no config lookup, so every unlocked hero is compared directly by its own
    /// level.
    /// </summary>
    static public void CheckHeroLevelNum()
    {
        List<NpcObject> list = ServiceScene.GetMainRole().GetNpcs();

        List<NpcObject> babylist = new List<NpcObject>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isBaby == 0 && list[i].isLock == false)
            {
                babylist.Add(list[i]);
            }
        }

        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(3);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);
            int level = int.Parse(conditions[1]);
            int nownum = 0;

            for (int j = 0; j < babylist.Count; j++)
            {
                if (babylist[j].level >= level)
                {
                    nownum++;
                    if (nownum >= num)
                    {
                        ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 3, 1, "100", 1, nownum.ToString());
                        break;
                    }
                    else
                    {
                        ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 3, 0, "100", 1, nownum.ToString());
                    }
                }

            }

        }
    }

    /// <summary>
    /// Unlike CheckHeroLevelNum, a baby counts only when its hero config entry exists and its level
    /// meets the threshold.
    /// </summary>
    static public void CheckBabyLevelNum()
    {
        List<NpcObject> list = ServiceScene.GetMainRole().GetNpcs();

        List<NpcObject> babylist = new List<NpcObject>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isBaby == 1 && list[i].isLock == false)
            {
                babylist.Add(list[i]);
            }
        }

        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(4);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);
            int level = int.Parse(conditions[1]);
            int nownum = 0;

            for (int j = 0; j < babylist.Count; j++)
            {
                int bbid = babylist[j].npcId;
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(bbid);
                if (data != null)
                {
                    if (babylist[j].level >= level)
                    {
                        nownum++;
                        if (nownum >= num)
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 4, 1, "100", 1, nownum.ToString());
                            break;
                        }
                        else
                        {
                            ServiceScene.GetMainRole().UpdateUserTaskInfo(id, 4, 0, "100", 1, nownum.ToString());
                        }
                    }
                }
               
            }

        }
    }

    /// <summary>
    /// Unlike the counting methods, this sends one update per task of the given type. Each update
    /// carries tag 0 and the condition's first field as the target, and the rest is left to
    /// UpdateUserTaskInfo2.
    /// </summary>
    static public void CheckUseBishasNum(int _index)
    {
        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(_index);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);

            ServiceScene.GetMainRole().UpdateUserTaskInfo2(id, _index, 0, "100", 0, num.ToString());
        }
    }

    /// <summary>
    /// Same as CheckUseBishasNum, for the buff-usage task type.
    /// </summary>
    static public void CheckUseBuffsNum(int _index)
    {
        List<AchieventmentTaskData> datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType(_index);

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int num = int.Parse(conditions[0]);

            ServiceScene.GetMainRole().UpdateUserTaskInfo2(id, _index, 0, "100", 0, num.ToString());
        }

    }


    /// <summary>
    /// Any cType other than MISSIONNORMAL selects the elite task list. Each condition is parsed as
    /// "type,chapter,section", and "1,2,3" matches only cType 1, chapter 2, section 3.
    /// </summary>
    static public void CheckMissionTask(int cType,int chapter,int section)
    {
        List<AchieventmentTaskData> datalist = null;
        int index = 0;

        if (cType == (int)TaskType.MISSIONNORMAL)
        {
            index = (int)TaskType.MISSIONNORMAL;
            datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType((int)TaskType.MISSIONNORMAL);
        }
        else
        {
            index = (int)TaskType.MISSIONELITE;
            datalist = ConfigManager.Instance.TaskConfigClass.GetTaskByType((int)TaskType.MISSIONELITE);
        }

        for (int i = 0; i < datalist.Count; i++)
        {
            AchieventmentTaskData taskdata = datalist[i];
            int id = taskdata.id;
            string condition = taskdata.condition;
            string[] conditions = condition.Split(new char[] { ',' });
            int type = int.Parse(conditions[0]);
            int _chapter = int.Parse(conditions[1]);
            int _section = int.Parse(conditions[2]);

            if (type == cType && _chapter == chapter && _section == section)
            {
            }



        }
    }



}
