/*
 * Holds process-wide game settings as static fields with paired Set and Get methods, so any code
 * can write a value once and read it anywhere without an instance. Most values live only in memory
 * and start at 1, 0, false, an empty string or null until a setter runs. The notice settings and
 * the charge guide are also written to PlayerPrefs by their setters. Their getters prefer the
 * stored value, so a value saved in an earlier session wins over the in-memory default. ServerData
 * is a plain record for one entry of the server list kept here.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfig
{
    /// <summary>
    /// Template path under Application.persistentDataPath; its {0} placeholder must be filled with
    /// string.Format before it names a file. The field is public and not readonly, so other code
    /// can reassign it.
    /// </summary>
    public static string DBUserInfoLocalPath = Application.persistentDataPath + "/UserInfo_Format{0}.db";

    /// <summary>
    /// These stay empty strings until SetAssetUrl, SetPlatKey and SetPlatSecret run, and their
    /// getters return them as stored with no fallback.
    /// </summary>
    static string assetUrl = string.Empty;
    static string platKey = string.Empty;
    static string platSecret = string.Empty;

    /// <summary>
    /// Starts at 1 rather than 0, so GetGameId returns 1 if SetGameId is never called.
    /// </summary>
    static int gameId = 1;
    /// <summary>
    /// Both stay empty strings until their setters run; nothing here checks the format of the URL
    /// or the id.
    /// </summary>
    static string channelId = string.Empty;
    static string serverUrl = string.Empty;

    /// <summary>
    /// Stays null until SetServerList is called, so callers of GetServerList must handle null. The
    /// list reference itself is stored and returned, so changes made through one caller's reference
    /// are seen by every other caller.
    /// </summary>
    static List<ServerData> mServerList = null;

    //硬币对钻石的开关
    static int mChargeCoinType = 1;
    /// <summary>
    /// Of the integer flags in this class, only mShowAds starts at 0; every other one starts at 1
    /// until its setter runs.
    /// </summary>
    static int mChargeDiamondType = 1;
    /// <summary>
    /// In-memory fallback for GetChargeMaxGuide, returned only while PlayerPrefs holds no usable
    /// ChargeMaxGuide entry.
    /// </summary>
    static int mChargeMaxGuide = 1;

    /// <summary>
    /// Fallbacks for the notice getters, used only when PlayerPrefs has no usable entry under the
    /// matching key.
    /// </summary>
    static int mNoticeOn = 1;
    static string mNoticeTitle = string.Empty;
    static string mNoticeContent = string.Empty;
    static string mNoticeCopyRight = string.Empty;

    /// <summary>
    /// These flags are kept in memory only; unlike the notice settings, nothing here persists them
    /// between sessions.
    /// </summary>
    static int mWhite = 1;
    static int mPayChannel = 1;
    static int mExitChannel = 1;
    static bool mWebGet = false;
    static int mShowAds = 0;

    /// <summary>
    /// Not initialized, so GetLoginID returns null until SetLoginID runs.
    /// </summary>
    static string mLoginID;

    /// <summary>
    /// Upgrade and charge switches; each setter only overwrites its own field, with no range check
    /// or persistence.
    /// </summary>
    static int mHeroUpdateCharge = 1;
    static int mBabyUpdateCharge = 1;
    static int mEquipUpdateCharge = 1;
    static int mHeroFirstUpdateMax = 1;
    static int mEquipFirstUpdateMax = 1;
    static int mBabyFirstUpdateMax = 1;
    static int mHeroFightUpdateMax = 1;
    static int mHeroFightStar = 1;
    static int mSkillHeroFirstUpdateMax = 1;

    static int mFirstSignVip = 1;

    static int mFightBabyTry = 1;

    /// <summary>
    /// Each feature below has three independent switches, Main, Settle and Mission; setting one
    /// leaves the other two unchanged.
    /// </summary>
    static int mNewPlayerChargeMain = 1;
    static int mNewPlayerChargeSettle = 1;
    static int mNewPlayerChargeMission = 1;
    static int mDragonChargeMain = 1;
    static int mDragonChargeSettle = 1;
    static int mDragonChargeMission = 1;
    static int mFourDragonChargeMain = 1;
    static int mFourDragonChargeSettle = 1;
    static int mFourDragonChargeMission = 1;
    static int mQianDiChargeMain = 1;
    static int mQianDiChargeSettle = 1;
    static int mQianDiChargeMission = 1;
    static int mCarSkillChargeMain = 1;
    static int mCarSkillChargeSettle = 1;
    static int mCarSkillChargeMission = 1;
    static int mVipChargeMain = 1;
    static int mVipChargeSettle = 1;
    static int mVipChargeMission = 1;
    /// <summary>
    /// Like the feature switches above, these three are plain in-memory ints with no validation.
    /// </summary>
    static int mCoinOrDiamond = 1;
    static int mBuyHeroShow = 1;
    static int mGreenVersion = 1;

    public static void SetAssetUrl(string url)
    {
        assetUrl = url;
    }
    public static string GetAssetUrl()
    {
        return assetUrl;
    }

    public static void SetPlatKey(string key)
    {
        platKey = key;
    }
    public static string GetPlatKey()
    {
        return platKey;
    }

    public static void SetPlatSecret(string secret)
    {
        platSecret = secret;
    }
    public static string GetPlatSecret()
    {
        return platSecret;
    }

    public static void SetGameId(int gid)
    {
        gameId = gid;
    }
    public static int GetGameId()
    {
        return gameId;
    }

    public static void SetChannelId(string cid)
    {
        channelId = cid;
    }
    public static string GetChannelId()
    {
        return channelId;
    }

    public static void SetServerUrl(string url)
    {
        serverUrl = url;
    }
    public static string GetServerUrl()
    {
        return serverUrl;
    }
    public static void SetServerList(List<ServerData> list)
    {
        mServerList = list;
    }
    public static List<ServerData> GetServerList()
    {
        return mServerList;
    }

    /// <summary>
    /// Writes both the field and the PlayerPrefs key ChargeMaxGuide, so the value outlives this
    /// session. No PlayerPrefs.Save call is made here.
    /// </summary>
    public static void SetChargeMaxGuide(int id)
    {
        mChargeMaxGuide = id;
        PlayerPrefs.SetInt("ChargeMaxGuide", id);
    }
    /// <summary>
    /// -1 is the sentinel for no stored entry: a stored value wins, otherwise the field is
    /// returned. Example: after SetChargeMaxGuide(0) in an earlier run, this returns 0 even though
    /// the field starts at 1. A stored -1 falls back to the field.
    /// </summary>
    public static int GetChargeMaxGuide()
    {
        if (PlayerPrefs.GetInt("ChargeMaxGuide", -1) != -1)
        {
            return PlayerPrefs.GetInt("ChargeMaxGuide", -1);
        }
        else
        {
            return mChargeMaxGuide;
        }
    }

    /// <summary>
    /// Persists the value under NoticeOn as well as in the field.
    /// </summary>
    public static void SetNoticeOn(int on)
    {
        mNoticeOn = on;
        PlayerPrefs.SetInt("NoticeOn", on);
    }
    /// <summary>
    /// Same rule as GetChargeMaxGuide: any stored value other than -1 wins over mNoticeOn.
    /// </summary>
    public static int GetNoticeOn()
    {
        if (PlayerPrefs.GetInt("NoticeOn", -1) != -1)
        {
            return PlayerPrefs.GetInt("NoticeOn", -1);
        }
        else
        {
            return mNoticeOn; 
        }
    }

    /// <summary>
    /// Persists the title under NoticeTitle as well as in the field.
    /// </summary>
    public static void SetNoticeTitle(string title)
    {
        mNoticeTitle = title;
        PlayerPrefs.SetString("NoticeTitle", title);
    }
    /// <summary>
    /// An empty string counts as absent, so a stored empty title falls back to mNoticeTitle, which
    /// then holds the same empty string if it was set in this run.
    /// </summary>
    public static string GetNoticeTitle()
    {
        if (PlayerPrefs.GetString("NoticeTitle", string.Empty) != string.Empty)
        {
            return PlayerPrefs.GetString("NoticeTitle", string.Empty);
        }
        else
        {
            return mNoticeTitle;
        }
    }

    /// <summary>
    /// Persists the content under NoticeContent as well as in the field.
    /// </summary>
    public static void SetNoticeContent(string content)
    {
        mNoticeContent = content;
        PlayerPrefs.SetString("NoticeContent", content);
    }
    /// <summary>
    /// Returns the stored content if it is non-empty, otherwise mNoticeContent.
    /// </summary>
    public static string GetNoticeContent()
    {
        if (PlayerPrefs.GetString("NoticeContent", string.Empty) != string.Empty)
        {
            return PlayerPrefs.GetString("NoticeContent", string.Empty);
        }
        else
        {
            return mNoticeContent;
        }
    }

    /// <summary>
    /// Persists the text under NoticeCopyRight as well as in the field.
    /// </summary>
    public static void SetNoticeCopyRight(string copyright)
    {
        mNoticeCopyRight = copyright;
        PlayerPrefs.SetString("NoticeCopyRight", copyright);
    }
    /// <summary>
    /// Returns the stored text if it is non-empty, otherwise mNoticeCopyRight.
    /// </summary>
    public static string GetNoticeCopyRight()
    {
        if (PlayerPrefs.GetString("NoticeCopyRight", string.Empty) != string.Empty)
        {
            return PlayerPrefs.GetString("NoticeCopyRight", string.Empty);
        }
        else
        {
            return mNoticeCopyRight;
        }
    }

    /// <summary>
    /// Kept in memory only; a new session starts again at 1.
    /// </summary>
    public static void SetWhite(int white)
    {
        mWhite = white;
    }
    public static int GetWhite()
    {
        return mWhite;
    }

    /// <summary>
    /// Besides storing the value, logs it through Debug.LogError, so each call shows up in the
    /// error log.
    /// </summary>
    public static void SetPayChannel(int paychannel)
    {
        mPayChannel = paychannel;
        Debug.LogError("SetPayChannel:" + mPayChannel);
    }
    public static int GetPayChannel()
    {
        return mPayChannel;
    }

    public static void SetExitChannel(int channel)
    {
        mExitChannel = channel;
    }
    public static int GetExitChannel()
    {
        return mExitChannel;
    }

    /// <summary>
    /// The only bool setting here; it starts as false.
    /// </summary>
    public static void SetWebGet(bool b)
    {
        mWebGet = b;
    }
    public static bool GetWebGet()
    {
        return mWebGet;
    }

    /// <summary>
    /// Overrides the default of 0, the only integer switch here that does not start at 1.
    /// </summary>
    public static void SetShowAds(int ads)
    {
        mShowAds = ads;
    }
    public static int GetShowAds()
    {
        return mShowAds;
    }

    /// <summary>
    /// Stores the id as given; null or empty is accepted.
    /// </summary>
    public static void SetLoginID(string id)
    {
        mLoginID = id;
    }
    public static string GetLoginID()
    {
        return mLoginID;
    }

    /// <summary>
    /// The three update-charge setters share one pattern: overwrite the field, with no check on the
    /// value.
    /// </summary>
    public static void SetHeroUpdateCharge(int _val)
    {
        mHeroUpdateCharge = _val;
    }
    public static int GetHeroUpdateCharge()
    {
        return mHeroUpdateCharge;
    }
    public static void SetBabyUpdateCharge(int _val)
    {
        mBabyUpdateCharge = _val;
    }
    public static int GetBabyUpdateCharge()
    {
        return mBabyUpdateCharge;
    }
    public static void SetEquipUpdateCharge(int _val)
    {
        mEquipUpdateCharge = _val;
    }
    public static int GetEquipUpdateCharge()
    {
        return mEquipUpdateCharge;
    }

    /// <summary>
    /// First-update limits for hero, equipment and baby are separate fields; setting one does not
    /// change the others.
    /// </summary>
    public static void SetHeroFirstUpdateMax(int _firstUpdate)
    {
        mHeroFirstUpdateMax = _firstUpdate;
    }
    public static int GetHeroFirstUpdateMax()
    {
        return mHeroFirstUpdateMax;
    }
    public static void SetEquipFirstUpdateMax(int _firstUpdate)
    {
        mEquipFirstUpdateMax = _firstUpdate;
    }
    public static int GetEquipFirstUpdateMax()
    {
        return mEquipFirstUpdateMax;
    }
    public static void SetBabyFirstUpdateMax(int _firstUpdate)
    {
        mBabyFirstUpdateMax = _firstUpdate;
    }
    public static int GetBabyFirstUpdateMax()
    {
        return mBabyFirstUpdateMax;
    }

    public static void SetHeroFightUpdateMax(int _fightUpdate)
    {
        mHeroFightUpdateMax = _fightUpdate;
    }
    public static int GetHeroFightUpdateMax()
    {
        return mHeroFightUpdateMax;
    }

    public static void SetHeroFightStar(int _fightStar)
    {
        mHeroFightStar = _fightStar;
    }
    public static int GetHeroFightStar()
    {
        return mHeroFightStar;
    }

    public static void SetSkillHeroFirstUpdateMax(int _skillUpdate)
    {
        mSkillHeroFirstUpdateMax = _skillUpdate;
    }
    public static int GetSkillHeroFirstUpdateMax()
    {
        return mSkillHeroFirstUpdateMax;
    }

    public static void SetFirstSignVip(int _firstSign)
    {
        mFirstSignVip = _firstSign;
    }
    public static int GetFirstSignVip()
    {
        return mFirstSignVip;
    }

    public static void SetFightBabyTry(int _fightBaby)
    {
        mFightBabyTry = _fightBaby;
    }
    public static int GetFightBabyTry()
    {
        return mFightBabyTry;
    }

    /// <summary>
    /// The new-player switches start the block of Main, Settle and Mission triples, all defaulting
    /// to 1.
    /// </summary>
    public static void SetNewPlayerChargeMain(int _newPlayerMain)
    {
        mNewPlayerChargeMain = _newPlayerMain;
    }
    public static int GetNewPlayerChargeMain()
    {
        return mNewPlayerChargeMain;
    }
    public static void SetNewPlayerChargeSettle(int _newPlayerSettle)
    {
        mNewPlayerChargeSettle = _newPlayerSettle;
    }
    public static int GetNewPlayerChargeSettle()
    {
        return mNewPlayerChargeSettle;
    }
    public static void SetNewPlayerChargeMission(int _newPlayerMission)
    {
        mNewPlayerChargeMission = _newPlayerMission;
    }
    public static int GetNewPlayerChargeMission()
    {
        return mNewPlayerChargeMission;
    }
    public static void SetDragonChargeMain(int _Main)
    {
        mDragonChargeMain = _Main;
    }
    public static int GetDragonChargeMain()
    {
        return mDragonChargeMain;
    }
    public static void SetDragonChargeSettle(int _Settle)
    {
        mDragonChargeSettle = _Settle;
    }
    public static int GetDragonChargeSettle()
    {
        return mDragonChargeSettle;
    }
    public static void SetDragonChargeMission(int _Mission)
    {
        mDragonChargeMission = _Mission;
    }
    public static int GetDragonChargeMission()
    {
        return mDragonChargeMission;
    }
    public static void SetFourDragonChargeMain(int _Main)
    {
        mFourDragonChargeMain = _Main;
    }
    public static int GetFourDragonChargeMain()
    {
        return mFourDragonChargeMain;
    }
    public static void SetFourDragonChargeSettle(int _Settle)
    {
        mFourDragonChargeSettle = _Settle;
    }
    public static int GetFourDragonChargeSettle()
    {
        return mFourDragonChargeSettle;
    }
    public static void SetFourDragonChargeMission(int _Mission)
    {
        mFourDragonChargeMission = _Mission;
    }
    public static int GetFourDragonChargeMission()
    {
        return mFourDragonChargeMission;
    }
    public static void SetQianDiChargeMain(int _Main)
    {
        mQianDiChargeMain = _Main;
    }
    public static int GetQianDiChargeMain()
    {
        return mQianDiChargeMain;
    }
    public static void SetQianDiChargeSettle(int _Settle)
    {
        mQianDiChargeSettle = _Settle;
    }
    public static int GetQianDiChargeSettle()
    {
        return mQianDiChargeSettle;
    }
    public static void SetQianDiChargeMission(int _Mission)
    {
        mQianDiChargeMission = _Mission;
    }
    public static int GetQianDiChargeMission()
    {
        return mQianDiChargeMission;
    }
    public static void SetCarSkillChargeMain(int _Main)
    {
        mCarSkillChargeMain = _Main;
    }
    public static int GetCarSkillChargeMain()
    {
        return mCarSkillChargeMain;
    }
    public static void SetCarSkillChargeSettle(int _Settle)
    {
        mCarSkillChargeSettle = _Settle;
    }
    public static int GetCarSkillChargeSettle()
    {
        return mCarSkillChargeSettle;
    }
    public static void SetCarSkillChargeMission(int _Mission)
    {
        mCarSkillChargeMission = _Mission;
    }
    public static int GetCarSkillChargeMission()
    {
        return mCarSkillChargeMission;
    }
    public static void SetVipChargeMain(int _Main)
    {
        mVipChargeMain = _Main;
    }
    public static int GetVipChargeMain()
    {
        return mVipChargeMain;
    }
    public static void SetVipChargeSettle(int _Settle)
    {
        mVipChargeSettle = _Settle;
    }
    public static int GetVipChargeSettle()
    {
        return mVipChargeSettle;
    }
    public static void SetVipChargeMission(int _Mission)
    {
        mVipChargeMission = _Mission;
    }
    public static int GetVipChargeMission()
    {
        return mVipChargeMission;
    }
    /// <summary>
    /// The getter comes before the setter for this and the next two settings; both only read and
    /// write the field.
    /// </summary>
    public static int GetCoinOrDiamond()
    {
        return mCoinOrDiamond;
    }
    public static void SetCoinOrDiamond(int _get)
    {
        mCoinOrDiamond = _get;
    }
    public static int GetBuyHeroShow()
    {
        return mBuyHeroShow;
    }
    public static void SetBuyHeroShow(int _get)
    {
        mBuyHeroShow = _get;
    }
    public static int GetGreenVersion()
    {
        return mGreenVersion;
    }
    public static void SetGreenVersion(int _set)
    {
        mGreenVersion = _set;
    }
}

/// <summary>
/// Plain data for one server entry; its public fields are filled by other code and not checked
/// here, and GameConfig keeps a list of these by reference.
/// </summary>
public class ServerData
{
    public int id;
    public string ip;
    public string desc;
    public int port;
    public int state;
    public int record;                                                   //0是新服1是推荐2是热门
}
