/*
 * Lazily created singleton that turns round data into a table from round number to enemy list and
 * steps through it wave by wave. Each Init overload fills the table from a different source, sets
 * mMaxWave to its size and registers a fresh EnemyWaveInstance with SceneScriptManager, so one of
 * them must run before NextWave. NextWave advances mCurrentWave and marks the instance as
 * spawning. After mEnemyWaveTime seconds, DelayNextWave hands the round's list to the instance. A
 * delayed wave keeps the instance's delay flag until OnUpdate sees the camera locked, and then
 * enemy AI is unpaused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveManager
{
    private Dictionary<int, List<SimpleEnemy>> mEnemyDic;
    private static EnemyWaveManager _self = null;
    private int mMaxWave = 1;
    private float mEnemyWaveTime = 1f;//间隔
    private EnemyWaveInstance mWaveInstance;
    private int mCurrentWave = 0;
    private bool mCheckWave = false;
    private float mCheckTime = 10f;
    private float mCheckWaveIndex = 0;
    private Dictionary<int, LabelRoundData> mRounds;
    private Dictionary<int, SencePartData> mLevelRounds;
    private bool isDelay = false;

    public EnemyWaveManager() { }

    public static EnemyWaveManager GetInstance()
    {
        if (_self != null)
        {
            return _self;
        }
        _self = new EnemyWaveManager();
        return _self;
    }

    public bool GetCheckWave()
    {
        return mCheckWave;
    }

    public int GetCurrentWave()
    {
        return mCurrentWave;
    }

    /// <summary>
    /// Returns false before Init. Otherwise it is true from NextWave until the instance has spawned
    /// every enemy of the wave and stopped.
    /// </summary>
    public bool Starting()
    {
        if (mWaveInstance == null)
        {
            return false;
        }
        return mWaveInstance.IsSpawn;
    }

    public void Init(Dictionary<int, SencePartData> data)
    {
        mEnemyDic = new Dictionary<int, List<SimpleEnemy>>();
        mLevelRounds = data;
        foreach (SencePartData part in mLevelRounds.Values)
        {
            foreach (EnemyRoundData rounddata in part.mEnemyRounds)
            {
                // Dictionary.Add throws if two rounds share a number, even across different scene
                // parts.
                mEnemyDic.Add(rounddata.Round, rounddata.Enemys);
            }
        }
        // Wave numbers are expected to run 1..N. NextWave stops at the first missing key, and the
        // boss music plays when the wave equals this count.
        mMaxWave = mEnemyDic.Count;
        mWaveInstance = new EnemyWaveInstance();
        mWaveInstance.ClassName = "EnemyWaveInstance";
        SceneScriptManager.Reg(mWaveInstance);
    }

    /// <summary>
    /// Parses entries separated by '|', each shaped as key;id_pos,id_pos. For example
    /// "1;101_2,102_3" gives round 1 with enemy 101 at position 2 and enemy 102 at position 3.
    /// Empty entries, such as one after a trailing '|', are skipped.
    /// </summary>
    public void Init(string enemyStr)
    {
        mEnemyDic = new Dictionary<int, List<SimpleEnemy>>();
        string[] mEnemyList = enemyStr.Split('|');
        for (int i = 0; i < mEnemyList.Length; i++)
        {
            if (mEnemyList[i] == string.Empty)
            {
                continue;
            }
            string[] nameList = mEnemyList[i].Split(';');
            int key = int.Parse(nameList[0]);
            string keytext = nameList[1];
            string[] keytextlist = keytext.Split(',');
            List<SimpleEnemy> list = new List<SimpleEnemy>();
            for (int j = 0; j < keytextlist.Length; j++)
            {
                string[] simplelist = keytextlist[j].Split('_');
                SimpleEnemy simple = new SimpleEnemy();
                simple.id = int.Parse(simplelist[0]);
                simple.pos = int.Parse(simplelist[1]);
                list.Add(simple);
            }
            mEnemyDic.Add(key, list);
            mMaxWave = mEnemyDic.Count;
        }
        mWaveInstance = new EnemyWaveInstance();
        mWaveInstance.ClassName = "EnemyWaveInstance";
        SceneScriptManager.Reg(mWaveInstance);
    }

    public void Init(Dictionary<int, LabelRoundData> rounds)
    {
        mEnemyDic = new Dictionary<int, List<SimpleEnemy>>();
        mRounds = rounds;
        foreach (LabelRoundData rounddata in rounds.Values)
        {
            mEnemyDic.Add(rounddata.round, rounddata.enemys);
        }
        mMaxWave = mEnemyDic.Count;
        Debug.LogError("max wave :" + mMaxWave);
        mWaveInstance = new EnemyWaveInstance();
        mWaveInstance.ClassName = "EnemyWaveInstance";
        SceneScriptManager.Reg(mWaveInstance);
    }

    public void NextWave(bool delay)
    {
        // The counter advances even when the key is absent, so a call past the last wave only
        // moves the counter.
        mCurrentWave++;
        if (mEnemyDic.ContainsKey(mCurrentWave))
        {
            FightHeroController.getInstance().SetWave(mCurrentWave, mMaxWave);
            // With rounds 1, 2 and 3, the third wave switches the background music to the boss
            // track.
            if (mCurrentWave == mMaxWave)
            {
                UnityEngine.Object bgboss = IResManager.Instance.GetRes("force/sound/fightbgboss", "fightbgboss");
                SceneBGSoundManager.Instance.Play(bgboss);
            }
            mWaveInstance.IsSpawn = true;
            mWaveInstance.IsDelay = delay;
            // The enemy list is handed over after the interval, not here.
            CSharpEnumerator.Instance.YieldReturn(mEnemyWaveTime, DelayNextWave);
        }
    }

    /// <summary>
    /// Used when a round ends. The go hint is shown only if another wave exists, and the next wave
    /// starts in delayed mode unless FightManager.CheckStory returns true.
    /// </summary>
    public void NextWaveDelay()
    {
        isDelay = true;
        bool isNext = mEnemyDic.ContainsKey(mCurrentWave + 1);
        if (isNext)
        {
            FightHeroController.getInstance().ShowGoHint(true);
        }
        RoundOverWave();
    }

    private void RoundOverWave()
    {
        bool check = FightManager.GetInstance().CheckStory();
        if (!check)
        {
            NextWave(true);
        }
    }

    private void CheckDelayNextWave()
    {
        // Delayed mode ends once the camera reports locked. The hint is then hidden, the
        // instance's delay flag is cleared and every enemy model's AI resumes.
        if (isDelay)
        {
            bool islock = CameraController.Instance.GetCameraLock();
            if (islock)
            {
                FightHeroController.getInstance().ShowGoHint(false);
                isDelay = false;
                mWaveInstance.IsDelay = false;
                List<IFightModel> models = FightManager.GetInstance().GetEnemyModels();
                foreach (IFightModel model in models)
                {
                    model.SetAiPause(false);
                }
            }
        }
    }

    public void CreateEnemyEffect(int senceindex, int creator,int isBoss)
    {
        if (mWaveInstance != null)
        {
            mWaveInstance.CreateEnemyEffect(senceindex, creator, isBoss);
        }
    }

    public void OnUpdate()
    {
        if (IHelp.GetFightOver() || IHelp.GetGamePause())
        {
            return;
        }
        CheckDelayNextWave();
    }

    private void DelayNextWave()
    {
        // Type 2 is the value FightLabMode.GetFightType returns.
        if (FightManager.GetInstance().GetFightType() == 2)
        {
            FightHeroController.getInstance().ShowLabelWave();
        }
        List<SimpleEnemy> mEnemyList = mEnemyDic[mCurrentWave];
        mWaveInstance.Init(mEnemyList);
    }

    public void Unload()
    {
        mEnemyDic.Clear();
        mEnemyDic = null;
        SceneScriptManager.UnReg(mWaveInstance);
        mWaveInstance = null;
        // Resetting to zero lets the next NextWave start again at wave 1.
        mCurrentWave = 0;
        mCheckWave = false;
        isDelay = false;
        mCheckWaveIndex = 0;
    }
}
