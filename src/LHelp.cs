/*
 * Static helpers for game UI and logic, with no state of their own. They append values as raw
 * bytes to a BetterList<byte> buffer, format time values, and map numeric type and quality codes
 * to sprite names, labels and colours. They also run stable counting sorts of items, heroes and
 * lottery rewards by id, drive digit, star and stat-bar widgets, and route purchase prompts by
 * green-version value. For version 2, GreenVersionNotDiamondCase and GreenVersionNotGoldCase
 * register PayCallBack before paying, and PayCallBack removes itself once a known pay id arrives.
 * SetFightPowerNum expects digits in the layout that LabelHelp.ParseNum produces.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class LHelp
{
    // GameConfig.GetGreenVersion(): 1 is the green (healthy) version without real-money pay
    public enum GreenVersionId { Healthy = 1 }

    /// <summary>
    /// Appends one byte unchanged; the wider overloads below add 2, 4, 8 and 2 bytes for short,
    /// int, ulong and char.
    /// </summary>
    public static void Push(BetterList<byte> buffer, byte value)
    {
        buffer.Add(value);
    }

    /// <summary>
    /// Writes the 2 bytes from BitConverter.GetBytes, whose order follows
    /// BitConverter.IsLittleEndian on the running platform; the int, ulong and char overloads work
    /// the same way.
    /// </summary>
    public static void Push(BetterList<byte> buffer, short value)
    {
        byte[] temp = BitConverter.GetBytes(value);

        foreach (byte vb in temp)
        {
            buffer.Add(vb);
        }
    }

    public static void Push(BetterList<byte> buffer, int value)
    {
        byte[] temp = BitConverter.GetBytes(value);

        foreach (byte vb in temp)
        {
            buffer.Add(vb);
        }
    }

    public static void Push(BetterList<byte> buffer, ulong value)
    {
        byte[] temp = BitConverter.GetBytes(value);

        foreach (byte vb in temp)
        {
            buffer.Add(vb);
        }
    }

    public static void Push(BetterList<byte> buffer, char value)
    {
        byte[] temp = BitConverter.GetBytes(value);

        foreach (byte vb in temp)
        {
            buffer.Add(vb);
        }
    }

    /// <summary>
    /// Writes a length-prefixed, zero-terminated UTF-16 string: a short byte count, then up to
    /// maxChar chars of 2 bytes each, then a 2-byte zero. Example: "ab" with maxChar 10 gives
    /// length 2 and prefix 2*2+2 = 6, then 4 char bytes and 2 zero bytes, 8 bytes in all; the
    /// prefix counts the chars and the terminator but not itself.
    /// </summary>
    public static void Push(BetterList<byte> buffer, string value, int maxChar)
    {
        char[] temp = value.ToCharArray();

        // Longer strings are truncated to maxChar chars, and the prefix below uses the truncated
        // length so it matches what is written.
        int length = Mathf.Min(maxChar, temp.Length);

        Push(buffer, (short)(length * 2 + 2));
        for (int i = 0; i < length; ++i)
        {
            char vl = temp[i];
            Push(buffer, vl);
        }

        short terminal = 0;

        Push(buffer, terminal);
    }

    /// <summary>
    /// Returns the current UTC time since the Unix epoch as decimal text: whole seconds when bflag
    /// is true, milliseconds otherwise. Convert.ToInt64 rounds the double to the nearest integer
    /// rather than truncating it.
    /// </summary>
    public static string GetTimeStamp(bool bflag)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        string ret = string.Empty;
        if (bflag)
        {
            ret = Convert.ToInt64(ts.TotalSeconds).ToString();
        }
        else
        {
            ret = Convert.ToInt64(ts.TotalMilliseconds).ToString();
        }

        return ret;
    }

    /// <summary>
    /// Formats a duration in seconds using the day, hour, minute and second unit characters. Days
    /// appear only when nonzero and then force a two-digit hour; the hour appears alone when days
    /// are zero but hours are not; minutes and seconds always appear with two digits. Example:
    /// 90061 gives day 1, hour 25-24=1, min 1501-60-1440=1, sec 1, so "1天01小时01分01秒"; 65 gives
    /// "01分05秒".
    /// </summary>
    public static string GetTimeFormal(int time)
    {
        int day, hour, min, sec;
        string str = string.Empty;
        day = time / 3600 / 24;
        // Each unit subtracts the larger units already counted, so for non-negative input the hour
        // stays in 0..23 and the minute in 0..59.
        hour = (time / 3600) - day * 24;
        min = (time / 60) - hour * 60 - day * 24 * 60;
        sec = time % 60;

        if (day != 0)
        {
            str = str + day + "天";
            if (hour < 10) { str = str + "0" + hour + "小时"; }
            else { str = str + hour + "小时"; }
        }
        else if (hour != 0) { str = str + hour + "小时"; }

        if (min < 10) { str = str + "0" + min + "分"; }
        else { str = str + min + "分"; }

        if (sec < 10) { str = str + "0" + sec + "秒"; }
        else { str = str + sec.ToString() + "秒"; }

        return str;
    }

    /// <summary>
    /// Converts seconds to minutes, rounding up: 61 gives 2, 60 gives 1 and 0 gives 0.
    /// </summary>
    public static int GetTimeMinute(int time)
    {
        double results = time / 60.0d;
        return (int)Math.Ceiling(results);
    }

    #region 暴击、闪避、减免、伤害、增益
    /// <summary>
    /// Maps a part subtype to a label key; any subtype other than 1 or 2 yields an empty string.
    /// </summary>
    public static string GetPartLabelName(int subtype)
    {
        string label = string.Empty;
        switch (subtype)
        {
            case 1: label = "attack"; break;
            case 2: label = "def"; break;
        }
        return label;
    }

    /// <summary>
    /// Maps a property type code 1..10 to a label key, and unknown codes return an empty string.
    /// Callers matching on these keys must use exactly the strings below.
    /// </summary>
    public static string GetPartLabelByPropType(int subtype)
    {
        string label = string.Empty;
        switch (subtype)
        {
            case 3: label = "attack"; break;
            case 4: label = "def"; break;
            case 1: label = "hp"; break;
            case 2: label = "quick"; break;
            case 5: label = "hit"; break;
            case 6: label = "miss"; break;
            case 7: label = "cicle"; break;
            case 8: label = "uncicle"; break;
            case 9: label = "adddamge"; break;
            case 10: label = "reddamee"; break;
        }
        return label;
    }

    /// <summary>
    /// Formats a value for display. Type 1 prints num as an integer; type 2 divides by 100 and
    /// appends a percent sign, so 1250 becomes "12.5%". Other types give an empty string.
    /// </summary>
    public static string GetSignByType(int num, int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1:
                result = num + string.Empty;
                break;
            case 2:
                result = num / 100.0f + "%";
                break;
        }
        return result;
    }
    #endregion
    #region UI控件相关
    /// <summary>
    /// Maps a type code 1..6 to a sprite name; codes outside that range return an empty string.
    /// </summary>
    public static string GetNatualSpriteName(int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1: result = "shuxing04"; break;
            case 2: result = "shuxing03"; break;
            case 3: result = "shuxing05"; break;
            case 4: result = "shuxing02"; break;
            case 5: result = "shuxing01"; break;
            case 6: result = "shuxing06"; break;
        }
        // 土系-03
        // 木系-02
        // 水系-05
        // 火系-01
        // 金系-04
        // 全系-06
        return result;
    }

    /// <summary>
    /// Types 1 to 5 share one top sprite and only 6 differs, while other values return an empty
    /// string; GetQualityBtmSpriteName follows the same pattern.
    /// </summary>
    public static string GetQualityTopSpriteName(int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1: result = "top01"; break;
            case 2: result = "top01"; break;
            case 3: result = "top01"; break;
            case 4: result = "top01"; break;
            case 5: result = "top01"; break;
            case 6: result = "top02"; break;
        }
        return result;
    }

    /// <summary>
    /// Maps quality 1..6 to a background sprite; other values return an empty string.
    /// </summary>
    public static string GetQualityCentreSpriteName(int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1: result = "graybg"; break;
            case 2: result = "greenbg"; break;
            case 3: result = "bluebg"; break;
            case 4: result = "purplebg"; break;
            case 5: result = "orangebg"; break;
            case 6: result = "redbg"; break;
        }
        return result;
    }

    public static string GetQualityBtmSpriteName(int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1: result = "btm01"; break;
            case 2: result = "btm01"; break;
            case 3: result = "btm01"; break;
            case 4: result = "btm01"; break;
            case 5: result = "btm01"; break;
            case 6: result = "btm02"; break;
        }
        return result;
    }
    #endregion
    /// <summary>
    /// Unlike the empty-string lookups above, the frame, piece frame and back lookups start from a
    /// default sprite, so levels outside 1..6 fall back to the level-1 name.
    /// </summary>
    public static string GetFrameSpriteNameByQuality(int level)
    {
        string sprite = "frame01";
        switch (level)
        {
            case 1: sprite = "frame01"; break;
            case 2: sprite = "frame02"; break;
            case 3: sprite = "frame03"; break;
            case 4: sprite = "frame04"; break;
            case 5: sprite = "frame05"; break;
            case 6: sprite = "frame06"; break;
        }
        return sprite;
    }

    /// <summary>
    /// Levels 1 to 3 share one piece frame, and 5 and 6 share another; any other level gets the
    /// same default as level 1.
    /// </summary>
    public static string GetPieceFrameSpriteNameByQuality(int level)
    {
        string sprite = "pieceframe03";
        switch (level)
        {
            case 1: sprite = "pieceframe03"; break;
            case 2: sprite = "pieceframe03"; break;
            case 3: sprite = "pieceframe03"; break;
            case 4: sprite = "pieceframe04"; break;
            case 5: sprite = "pieceframe05"; break;
            case 6: sprite = "pieceframe05"; break;
        }
        return sprite;
    }

    public static string GetFrameBackSpriteNameByQuality(int level)
    {
        string sprite = "back01";
        switch (level)
        {
            case 1: sprite = "back01"; break;
            case 2: sprite = "back02"; break;
            case 3: sprite = "back03"; break;
            case 4: sprite = "back04"; break;
            case 5: sprite = "back05"; break;
            case 6: sprite = "back06"; break;
        }
        return sprite;
    }

    /// <summary>
    /// Converts 0..255 RGB components to Unity's 0..1 range; level 1 and any unknown level both
    /// give white.
    /// </summary>
    public static Color GetNameColorByQuality(int level)
    {
        switch (level)
        {
            case 1: return new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
            case 2: return new Color(162 / 255.0f, 255 / 255.0f, 0 / 255.0f);
            case 3: return new Color(51 / 255.0f, 204 / 255.0f, 255 / 255.0f);
            case 4: return new Color(255 / 255.0f, 0 / 255.0f, 252 / 255.0f);
            case 5: return new Color(255 / 255.0f, 162 / 255.0f, 0 / 255.0f);
            case 6: return new Color(255 / 255.0f, 30 / 255.0f, 0 / 255.0f);
        }
        return Color.white;
    }

    /// <summary>
    /// Maps gem type 1..6 to a sprite name; other values return an empty string.
    /// </summary>
    public static string GetGemSpriteName(int type)
    {
        string result = string.Empty;
        switch (type)
        {
            case 1: result = "r03"; break;
            case 2: result = "r02"; break;
            case 3: result = "r01"; break;
            case 4: result = "y03"; break;
            case 5: result = "y02"; break;
            case 6: result = "y01"; break;
        }
        //磨红宝石-03
        //    精良红宝石-02
        //    红宝石碎片-01
        //磨黄宝石-03
        //    精良黄宝石-02
        //    黄宝石碎片-01
        return result;
    }

    /// <summary>
    /// Weights attack 10 to 1 against hp, computing in float and truncating; e.g. attack 120 and hp
    /// 1500 give 1200 + 1500 = 2700.
    /// </summary>
    public static int GetHeroPower(int attack, int hp)
    {
        int powercount = 0;
        powercount = (int)(attack * 10f + hp * 1f);
        return powercount;
    }
    /// <summary>
    /// Stable counting sort of items by ascending itemid that returns a new list, with equal ids
    /// keeping their input order. An empty list comes back as the same instance, and null as a new
    /// empty list. The count array has max-min+1 slots, so memory grows with the id range rather
    /// than the item count.
    /// </summary>
    public static List<ItemObject> mFastEquipCountSort(List<ItemObject> arrrlist)
    {
        if (arrrlist != null && arrrlist.Count == 0)
        {
            return arrrlist;
        }

        if (arrrlist == null || arrrlist.Count == 0)
        {
            return new List<ItemObject>();
        }

        ItemObject[] ArryList = arrrlist.ToArray();
        ItemObject[] temp = new ItemObject[ArryList.Length];

        int max = ArryList[0].itemid;
        int min = ArryList[0].itemid;

        foreach (ItemObject je in ArryList)
        {
            if (je.itemid > max)
            {
                max = je.itemid;
            }
            if (je.itemid < min)
            {
                min = je.itemid;
            }
        }
        Debug.Log("max :" + max + "min :" + min);

        // Example: ids [5,3,5] give min 3, max 5 and counts [1,0,2]; the prefix sums below turn
        // these into end positions [1,1,3].
        int kind = max - min + 1;
        int[] count = new int[kind];
        for (int i = 0; i < ArryList.Length; i++)
        {
            count[ArryList[i].itemid - min]++;
        }

        for (int j = 1; j < count.Length; j++)
        {
            count[j] = count[j] + count[j - 1];
        }

        // Walking backwards and pre-decrementing puts each item in the last free slot for its id,
        // which keeps equal ids in input order. Continuing the example, the second 5 goes to index
        // 2, the 3 to index 0 and the first 5 to index 1.
        for (int m = ArryList.Length - 1; m >= 0; m--)
        {
            temp[--count[ArryList[m].itemid - min]] = ArryList[m];
        }
        return temp.ToList();
    }

    /// <summary>
    /// Same stable counting sort as mFastEquipCountSort, keyed on npcId; an empty list is returned
    /// as the same instance.
    /// </summary>
    public static List<NpcObject> mFastHeroCountSort(List<NpcObject> arrrlist)
    {
        if (arrrlist.Count == 0)
        {
            return arrrlist;
        }

        NpcObject[] ArryList = arrrlist.ToArray();
        NpcObject[] temp = new NpcObject[ArryList.Length];

        int max = ArryList[0].npcId;
        int min = ArryList[0].npcId;

        foreach (NpcObject je in ArryList)
        {
            if (je.npcId > max)
            {
                max = je.npcId;
            }
            if (je.npcId < min)
            {
                min = je.npcId;
            }
        }

        int kind = max - min + 1;
        int[] count = new int[kind];
        for (int i = 0; i < ArryList.Length; i++)
        {
            count[ArryList[i].npcId - min]++;
        }

        for (int j = 1; j < count.Length; j++)
        {
            count[j] = count[j] + count[j - 1];
        }

        for (int m = ArryList.Length - 1; m >= 0; m--)
        {
            temp[--count[ArryList[m].npcId - min]] = ArryList[m];
        }
        return temp.ToList();
    }

    /// <summary>
    /// Regroups the lottery list in place and returns the same object with itemlist replaced. Every
    /// type 4 entry is kept as a hero, type 3 entries are filed as pieces, items or equipment by
    /// their item config type, and type 2 entries go to gold; other types are dropped. Final order
    /// is heroes by ascending itemid, then equipment and pieces by descending itemid, then items
    /// ascending, then gold in input order.
    /// </summary>
    public static LotteryListData mLotteryCountSort(LotteryListData arrylist)
    {
        LotteryListData result = arrylist;
        List<LotteryItemData> args = arrylist.itemlist;
        // Holds the itemids already taken by a type 3 or type 2 entry. Both branches share it, so
        // a later entry whose id was seen in either branch is skipped.
        List<int> itemtype = new List<int>();
        List<LotteryItemData> heroitem = new List<LotteryItemData>();
        List<LotteryItemData> piceitem = new List<LotteryItemData>();
        List<LotteryItemData> itemitem = new List<LotteryItemData>();
        List<LotteryItemData> equipitem = new List<LotteryItemData>();
        List<LotteryItemData> golditem = new List<LotteryItemData>();

        ItemsData iteminfo = null;

        Debug.Log("lottery items count:" + args.Count);
        for (int i = 0; i < args.Count; i++)
        {
            if (args[i].type == 4)
            {
                heroitem.Add(args[i]);
            }
            else if (args[i].type == 3)
            {
                iteminfo = ConfigManager.Instance.ItemsConfigClass.GetItemData(args[i].itemid);

                var temp = false;
                for (int j = 0; j < itemtype.Count; j++)
                {
                    if (itemtype.Contains(args[i].itemid))
                    {
                        temp = true;
                        break;
                    }
                }

                if (temp)
                {
                    continue;
                }
                else
                {
                    // The id is recorded before the config check, so when the config is missing
                    // the entry is logged and dropped, and any later entry with the same itemid is
                    // skipped as well.
                    itemtype.Add(args[i].itemid);

                    if (iteminfo == null)
                    {
                        Debug.Log(args[i].id);
                        continue;
                    }

                    // Config types 3 and 4 go to pieces, 1 and 5 to items and 2 to equipment; any
                    // other config type is dropped.
                    if (iteminfo.type == 3 || iteminfo.type == 4)
                    {
                        piceitem.Add(args[i]);
                    }
                    else if (iteminfo.type == 1 || iteminfo.type == 5)
                    {
                        itemitem.Add(args[i]);
                    }
                    else if (iteminfo.type == 2)
                    {
                        equipitem.Add(args[i]);
                    }
                }
            }
            else if (args[i].type == 2)
            {
                var temp = false;
                for (int j = 0; j < itemtype.Count; j++)
                {
                    if (itemtype.Contains(args[i].itemid))
                    {
                        temp = true;
                        break;
                    }
                }

                if (temp)
                {
                    continue;
                }
                else
                {
                    itemtype.Add(args[i].itemid);
                    golditem.Add(args[i]);
                }
            }
        }
        Debug.Log("hero count :" + heroitem.Count);
        Debug.Log("piece count :" + piceitem.Count);
        Debug.Log("item count :" + itemitem.Count);
        Debug.Log("equip count :" + equipitem.Count);
        Debug.Log("gold count :" + golditem.Count);

        // Gold entries are not sorted and keep their input order.
        heroitem = LotteryItemSortCount(heroitem);
        equipitem = LotteryItemSortCount(equipitem);
        piceitem = LotteryItemSortCount(piceitem);
        itemitem = LotteryItemSortCount(itemitem);

        result.itemlist = new List<LotteryItemData>();
        for (int i = 0; i < heroitem.Count; i++)
        {
            result.itemlist.Add(heroitem[i]);
        }

        // Equipment and pieces are read back to front, so they come out in descending itemid
        // order.
        for (int i = equipitem.Count - 1; i >= 0; i--)
        {
            result.itemlist.Add(equipitem[i]);
        }

        for (int i = piceitem.Count - 1; i >= 0; i--)
        {
            result.itemlist.Add(piceitem[i]);
        }

        for (int i = 0; i < itemitem.Count; i++)
        {
            result.itemlist.Add(itemitem[i]);
        }

        for (int i = 0; i < golditem.Count; i++)
        {
            result.itemlist.Add(golditem[i]);
        }
        return result;
    }

    /// <summary>
    /// Same stable counting sort by ascending itemid as mFastEquipCountSort; empty input is
    /// returned as the same instance.
    /// </summary>
    private static List<LotteryItemData> LotteryItemSortCount(List<LotteryItemData> arrylist)
    {
        if (arrylist.Count == 0)
        {
            return arrylist;
        }

        LotteryItemData[] ArryList = arrylist.ToArray();
        LotteryItemData[] temp = new LotteryItemData[ArryList.Length];

        int max = ArryList[0].itemid;
        int min = ArryList[0].itemid;

        foreach (LotteryItemData je in ArryList)
        {
            if (je.itemid > max)
            {
                max = je.itemid;
            }
            if (je.itemid < min)
            {
                min = je.itemid;
            }
        }
        Debug.Log("max :" + max + "min :" + min);

        int kind = max - min + 1;
        int[] count = new int[kind];
        for (int i = 0; i < ArryList.Length; i++)
        {
            count[ArryList[i].itemid - min]++;
        }

        for (int j = 1; j < count.Length; j++)
        {
            count[j] = count[j] + count[j - 1];
        }

        for (int m = ArryList.Length - 1; m >= 0; m--)
        {
            temp[--count[ArryList[m].itemid - min]] = ArryList[m];
        }
        return temp.ToList();
    }

    /// <summary>
    /// Shows a number with one sprite per digit, where mNumPic[i] shows num.nums[i] and index 0 is
    /// the ones digit, as in LabelHelp.ParseNum; mNumPic can have at most the 7 entries of nums.
    /// Every sprite is first activated so that digits hidden by an earlier call come back.
    /// </summary>
    public static void SetFightPowerNum(string head, NumHelp num, UISprite[] mNumPic)
    {
        for (int i = mNumPic.Length - 1; i >= 0; i--)
        {
            mNumPic[i].gameObject.SetActive(true);
        }

        // Hides leading zeros from the highest digit down and stops at the first nonzero one.
        // Example: 2700 with 7 sprites hides indices 6, 5 and 4 and shows 2, 7, 0, 0; a value of 0
        // hides every sprite.
        for (int i = mNumPic.Length - 1; i >= 0; i--)
        {
            if (int.Parse(num.nums[i]) == 0)
            {
                mNumPic[i].gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }

        // Each visible sprite is named head plus its digit text, so head "num" with digit 7 gives
        // "num7".
        for (int i = 0; i <= mNumPic.Length - 1; i++)
        {
            if (mNumPic[i].gameObject.activeSelf == true)
            {
                mNumPic[i].spriteName = head + num.nums[i];
            }
        }
    }

    /// <summary>
    /// Expects children named "0" to starnum-1, showing the first quality of them and hiding the
    /// rest. The container's x is then set to -(starnum - quality) * distance regardless of its
    /// previous x: starnum 5, quality 3 and distance 10 give x = -20, with y and z kept.
    /// </summary>
    public static void SetStarPosition(int quality, Transform mStarTran, int starnum, float distance = 10)
    {
        for (int i = 0; i < starnum; i++)
        {
            if (quality > i)
            {
                mStarTran.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                mStarTran.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }

        Vector3 pos = mStarTran.localPosition;
        pos.x = 0;
        pos.x = pos.x - (starnum - quality) * distance;
        mStarTran.localPosition = pos;
        mStarTran.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike SetStarPosition, every child stays active and only its sprite changes: children named
    /// addname plus an index below quality get onstar, and the rest get offstar. Every child must
    /// follow that naming and carry a UISprite.
    /// </summary>
    public static void SetStarNumber(int quality, Transform mStarTran, string onstar, string offstar, string addname = "")
    {
        int num = mStarTran.childCount;
        for (int i = 0; i < num; i++)
        {
            if (quality > i)
            {
                mStarTran.FindChild(addname + i).GetComponent<UISprite>().spriteName = onstar;
            }
            else
            {
                mStarTran.FindChild(addname + i).GetComponent<UISprite>().spriteName = offstar;
            }
        }
    }


    /// <summary>
    /// Sets the layer on go and, recursively, on every descendant. An active object is deactivated
    /// during the change and reactivated afterwards, so each object ends with the activeSelf it
    /// started with, and inactive objects stay inactive.
    /// </summary>
    public static void SetLayer(GameObject go, string layerName)
    {
        bool active = false;
        if (go.activeSelf)
        {
            go.SetActive(false);
            active = true;
        }
        int layer = LayerMask.NameToLayer(layerName);

        Transform trans = go.transform;
        go.layer = layer;

        if (trans.childCount > 0)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                SetLayer(trans.GetChild(i).gameObject, layerName);
            }
        }

        if (active)
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Types 0 and 1 pick the button text sprite, and other types keep the current sprite;
    /// MakePixelPerfect then resizes the widget to the chosen sprite's size.
    /// </summary>
    public static void SetWhiteBlackBtn(int type, UISprite btnspirt)
    {
        if (type == 0)
        {
            btnspirt.spriteName = "lingqutxt";
        }
        else if (type == 1)
        {
            btnspirt.spriteName = "goumaitxt";
        }
        btnspirt.MakePixelPerfect();
    }
    /// <summary>
    /// Maps a stat value to a bar width of up to length pixels. Types 1 to 3 use five bands, each
    /// covering a fifth of the bar with linear interpolation inside the band. Example: type 1 with
    /// value 10000 falls in 7500..18000, giving 0.4 + 2500/10500 * 0.2 ≈ 0.448 and a width of
    /// (int)(0.448 * 190) = 85.
    /// </summary>
    public static void SetPorpBarByNumber(UISprite bar, float numvalue, int type, int length = 190)//type 1:atk  2:hp 3:Deftype  4:hurt
    {
        float num = 0;
        if (type == 1)
        {
            if (numvalue < 2500)
            {
                num = numvalue / 2500 * 0.2f;
            }
            else if (numvalue < 7500)
            {
                num = 0.2f + (numvalue - 2500) / 5000 * 0.2f;
            }
            else if (numvalue < 18000)
            {
                num = 0.4f + (numvalue - 7500) / 10500 * 0.2f;
            }
            else if (numvalue < 50000)
            {
                num = 0.6f + (numvalue - 18000) / 32000 * 0.2f;
            }
            else if (numvalue < 150000)
            {
                num = 0.8f + (numvalue - 50000) / 100000 * 0.2f;
            }
        }
        else if (type == 2)
        {
            if (numvalue < 200)
            {
                num = numvalue / 200 * 0.2f;
            }
            else if (numvalue < 600)
            {
                num = 0.2f + (numvalue - 200) / 400 * 0.2f;
            }
            else if (numvalue < 1500)
            {
                num = 0.4f + (numvalue - 600) / 900 * 0.2f;
            }
            else if (numvalue < 4000)
            {
                num = 0.6f + (numvalue - 1500) / 2500 * 0.2f;
            }
            else if (numvalue < 12000)
            {
                num = 0.8f + (numvalue - 4000) / 8000 * 0.2f;
            }
        }
        else if (type == 3)
        {
            if (numvalue < 200)
            {
                num = numvalue / 200 * 0.2f;
            }
            else if (numvalue < 500)
            {
                num = 0.2f + (numvalue - 200) / 300 * 0.2f;
            }
            else if (numvalue < 1000)
            {
                num = 0.4f + (numvalue - 500) / 500 * 0.2f;
            }
            else if (numvalue < 2000)
            {
                num = 0.6f + (numvalue - 1000) / 1000 * 0.2f;
            }
            else if (numvalue < 3500)
            {
                num = 0.8f + (numvalue - 2000) / 1500 * 0.2f;
            }
        }
        else if (type == 4)
        {
            // Type 4 divides by 100 and then by 0.4, so the bar is full at 40: value 20 gives 0.2
            // / 0.4 = 0.5, a width of 95 at the default length.
            numvalue /= 100;
            num = numvalue / 0.4f;
        }
        bar.width = (int)(num * length);
    }

    /// <summary>
    /// Uses the same banded mapping as SetPorpBarByNumber with lower thresholds; with no type 3
    /// branch, type 3 and unknown types give width 0. Example: type 2 with value 600 falls in
    /// 400..800, giving 0.4 + 200/400 * 0.2 = 0.5 and a width of 95.
    /// </summary>
    public static void SetBabyPorpBarByNumber(UISprite bar, float numvalue, int type, int length = 190)//type 1:atk  2:hp 3:Deftype  4:hurt
    {
        float num = 0;
        if (type == 1)
        {
            if (numvalue < 2000)
            {
                num = numvalue / 2000 * 0.2f;
            }
            else if (numvalue < 5000)
            {
                num = 0.2f + (numvalue - 2000) / 3000 * 0.2f;
            }
            else if (numvalue < 10000)
            {
                num = 0.4f + (numvalue - 5000) / 5000 * 0.2f;
            }
            else if (numvalue < 25000)
            {
                num = 0.6f + (numvalue - 10000) / 15000 * 0.2f;
            }
            else if (numvalue < 60000)
            {
                num = 0.8f + (numvalue - 25000) / 35000 * 0.2f;
            }
        }
        else if (type == 2)
        {
            if (numvalue < 150)
            {
                num = numvalue / 150 * 0.2f;
            }
            else if (numvalue < 400)
            {
                num = 0.2f + (numvalue - 150) / 250 * 0.2f;
            }
            else if (numvalue < 800)
            {
                num = 0.4f + (numvalue - 400) / 400 * 0.2f;
            }
            else if (numvalue < 2000)
            {
                num = 0.6f + (numvalue - 800) / 1200 * 0.2f;
            }
            else if (numvalue < 5000)
            {
                num = 0.8f + (numvalue - 2000) / 3000 * 0.2f;
            }
        }
        else if (type == 4)
        {
            // Type 4 is full at 25: value 10 gives 0.1 / 0.25 = 0.4, a width of 76.
            numvalue /= 100;
            num = numvalue / 0.25f;
        }
        bar.width = (int)(num * length);
    }

    /// <summary>
    /// Opens the purchase path for a green-version value: 0 shows the no-diamond shop in mode 1, 1
    /// shows the diamond shop and 2 starts a platform payment, while other values do nothing. Only
    /// in cases 0 and 1 does an optional callback pause the game and become the shop's close
    /// callback.
    /// </summary>
    public static void GreenVersionNotDiamondCase(int _ver,VoidDelegate _void = null)
    {
        switch (_ver)
        {
            case 0:
                if (_void != null)
                {
                    IHelp.SetGamePause(true);
                    NotDiamondshopController.getInstance().SetCloseCallBack(_void);    
                }
                NotDiamondshopController.getInstance().SetType(1);
                NotDiamondshopController.getInstance().InitUI();
                break;
            case 1:
                //钻石付费
                if (_void != null)
                {
                    IHelp.SetGamePause(true);
                    DiamondShopController.getInstance().SetCloseCallBack(_void);    
                }
                DiamondShopController.getInstance().InitUi();
                break;
            case 2:
                // The listener is added before DXIGame.Pay so that PayCallBack can credit the
                // result, and PayCallBack removes it again once a known pay id arrives.
                IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
                // While CheckGiftShopOverCount for charge 1052 returns true, the bundle payment is
                // offered, whose rewards ConfirmAdd grants from charge 1052; otherwise the pay id
                // that PayCallBack credits as diamonds is used.
                if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1052.ToString(), 1))
                {
                    DXIGame.Pay("DragonTreasure", DragonNewGiftController.GetInstance().GetUIPath());
                }
                else
                {
                    DXIGame.Pay("Gold_300", "force/uinew/chargegift/notdiamondshopui");
                }
                break;
        }
    }

    /// <summary>
    /// Handles payment results only when GameConfig.GetGreenVersion() is 2. Each known pay id is
    /// credited before the listener is removed, while an unknown id leaves the listener in place
    /// for the next event.
    /// </summary>
    private static void PayCallBack(object args)
    {
        PayCallBackEventArgs payarg = args as PayCallBackEventArgs;

        string payId = payarg.id;
        if (GameConfig.GetGreenVersion() == 2)
        {
            if (IAPPropID.IDContrains("Gold_300", payId))
            {
                // Gold_300 credits diamonds from charge 1009 and Coin_300000 credits gold from
                // charge 1004, each amount read by ReaderAiaAndGoldChargeData.
                ServiceManager.ServiceScene.GetMainRole().AddDiamond(ReaderAiaAndGoldChargeData(1009));
                IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
            }
            else if (IAPPropID.IDContrains("Coin_300000", payId))
            {
                ServiceManager.ServiceScene.GetMainRole().AddGold(ReaderAiaAndGoldChargeData(1004));
                IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
            }
            else if (IAPPropID.IDContrains("DragonTreasure", payId))
            {
                ConfirmAdd();
                IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
            }
        }
    }

    /// <summary>
    /// Returns the third comma-separated field of the charge's items string as the amount; e.g.
    /// items "1,0,300" gives 300.
    /// </summary>
    private static int ReaderAiaAndGoldChargeData(int _id)
    {
        ChargeData temp = ConfigManager.Instance.ChargeConfigClass.GetChargeData(_id);
        string strReward = temp.items;
        string[] aryReward = strReward.Split(',');
        return int.Parse(aryReward[2]);
    }

    /// <summary>
    /// Grants the bundle of charge 1052: it marks the charge via SetAstrictshop, parses its items
    /// into rewards, shows them in the gain hint and then applies them. Items is a ';'-separated
    /// list of "type,id,num" triples, so "2,0,500;3,1001,2" yields ServiceManager.AddCoin(500) and
    /// AddItem(1001, 2).
    /// </summary>
    private static void ConfirmAdd()
    {
        List<CarbonReward> rewardlist = new List<CarbonReward>();

        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1052 + "");

        ChargeData temp = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1052);

        string strReward = temp.items;

        string[] aryStrReward = strReward.Split(';');

        foreach (string item in aryStrReward)
        {
            CarbonReward tempcarbon = new CarbonReward();
            string[] Reward = item.Split(',');
            tempcarbon.type = int.Parse(Reward[0]);
            tempcarbon.id = int.Parse(Reward[1]);
            tempcarbon.num = int.Parse(Reward[2]);
            rewardlist.Add(tempcarbon);
        }

        // The hint shows the full list before any reward is applied, and reward types not handled
        // below appear in the hint without being granted.
        GainHintController.getInstance().InitUI(rewardlist);

        for (int i = 0; i < rewardlist.Count; i++)
        {
            var chapterrewardinfo = rewardlist[i];

            if (chapterrewardinfo.type == 2)//奖励金币
            {
                ServiceManager.AddCoin(chapterrewardinfo.num);
            }
            else if (chapterrewardinfo.type == 1)//奖励钻石
            {
                ServiceManager.AddGold(chapterrewardinfo.num);
            }
            else if (chapterrewardinfo.type == 6)//宝宝经验
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(chapterrewardinfo.num);
            }
            else if (chapterrewardinfo.type == 3)//奖励道具
            {
                ServiceManager.AddItem(chapterrewardinfo.id, chapterrewardinfo.num);
                var item = ConfigManager.Instance.ItemsConfigClass.GetItemData(chapterrewardinfo.id);
            }
            else if (chapterrewardinfo.type == 4)//奖励英雄，开启非选择卡
            {
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(chapterrewardinfo.id);
                // A hero that is already unlocked is left as is. A newly unlocked baby hero gets
                // isFormation 4 only when no formation baby exists, and then the hero is saved
                // with InsertNpcInfo.
                if (npc.isLock)
                {
                    npc.isLock = false;
                    if (npc.isBaby == 1)
                    {
                        NpcObject npcb = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                        if (npcb == null)
                            npc.isFormation = 4;
                    }
                    ServiceManager.InsertNpcInfo(npc);
                }

                var hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(chapterrewardinfo.id);
            }
        }

        // The gift controller's Pay callback runs once and is then cleared, so a later purchase
        // does not fire it again.
        if (DragonNewGiftController.GetInstance().Pay != null)
        {
            DragonNewGiftController.GetInstance().Pay();
            DragonNewGiftController.GetInstance().Pay = null;
        }

        // Signals a UI refresh with argument 102 after all rewards are applied.
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 102);
    }

    /// <summary>
    /// Gold counterpart of GreenVersionNotDiamondCase: 0 opens the no-diamond shop in mode 2, 1 the
    /// gold shop, and 2 a payment whose fallback pay id PayCallBack credits as gold. No close
    /// callback or pause is used.
    /// </summary>
    public static void GreenVersionNotGoldCase(int _ver)
    {
        switch (_ver)
        {
            case 0:
                NotDiamondshopController.getInstance().SetType(2);
                NotDiamondshopController.getInstance().InitUI();
                break;
            case 1:
                GoldShopController.getInstance().InitUi();
                break;
            case 2:
                IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
                if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1052.ToString(), 1))
                {
                    DXIGame.Pay("DragonTreasure", DragonNewGiftController.GetInstance().GetUIPath());
                }
                else
                {
                    DXIGame.Pay("Coin_300000", "force/uinew/chargegift/notdiamondshopui");
                }
                break;
        }
    }
    /// <summary>
    /// Version 2 uses the buy_format3 text and every other value uses buy_format2.
    /// </summary>
    public static void GreenVersionBlackBtn(int _ver, UILabel btnspirt)
    {
        if (_ver == 2)
        {
            btnspirt.text = TextItemManager.getInstance().GetText("buy_format3");
        }
        else
        {
            btnspirt.text = TextItemManager.getInstance().GetText("buy_format2");
        }
        btnspirt.MakePixelPerfect();
    }
    /// <summary>
    /// Chooses the text from GameConfig.GetGreenVersion() and also scales trans, to 0.8 for version
    /// 0 and 0.6 for version 2, leaving it unchanged for 1. Other versions change neither text nor
    /// scale.
    /// </summary>
    public static void GreenVersionBlackBtn(int _ver, UILabel btnspirt, Transform trans)
    {
        switch (GameConfig.GetGreenVersion())
        {
            case 0:
                btnspirt.text = TextItemManager.getInstance().GetText("buy_format2");
                trans.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 1:
                btnspirt.text = TextItemManager.getInstance().GetText("buy_format2");
                break;
            case 2:
                btnspirt.text = TextItemManager.getInstance().GetText("buy_format3");
                trans.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                break;
        }
        btnspirt.MakePixelPerfect();
    }
}
