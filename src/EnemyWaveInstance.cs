/*
 * Feeds one wave's enemies into the fight one at a time. Init copies the given list and starts the
 * run. Each time the base-class time counter reaches mEnemyCreateTime, Update takes the first
 * remaining enemy, hands it to FightManager.CreateEnemy and resets the counter to zero. When the
 * list is empty, the next expiry calls Stop, which clears mSpawn. EnemyWaveManager sets IsSpawn
 * true before scheduling Init and reads it back to tell whether a wave is still spawning. Door
 * records are kept per index and position, with at most ten held at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveInstance : IMonoBase
{ 
    private List<SimpleEnemy> mCurrentWaveList;
    private bool mStart = false;
    /// <summary>
    /// Seconds between two spawns. It is also the per-enemy step by which door timers and doortime
    /// grow.
    /// </summary>
    private float mEnemyCreateTime = 0.45f;
    private bool mSpawn = false;
    private bool mDelay = false;
    private float mEffectCreateTime = 0.5f;
    private bool mEffectCreating = false;
    private float mEffectCreateIndex;
    private List<EnemyDoor> mDoors;
    private bool mIsShowDoor = false;
    private float doortime = 0f;
    private string labdoorpath = "force/effect/labeleffects/door";

    public bool IsDelay
    {
        get
        {
            return mDelay;
        }
        set
        {
            mDelay = value;
        }
    }

    public bool IsSpawn
    {
        get
        {
            return mSpawn;
        }
        set
        {
            mSpawn = value;
        }
    }

    public void Init(List<SimpleEnemy> ids)
    {
        // This is a copy, so removing spawned enemies below leaves the caller's list untouched,
        // such as the manager's per-round list.
        mCurrentWaveList = new List<SimpleEnemy>();
        foreach (SimpleEnemy sim in ids)
        {
            mCurrentWaveList.Add(sim);
        }
        time = 0;
        mStart = true;
        mDoors = new List<EnemyDoor>();
    }

    /// <summary>
    /// Ends the run. Clearing mSpawn here is what makes EnemyWaveManager.Starting report false.
    /// </summary>
    private void Stop()
    {
        time = 0;
        mStart = false;
        mSpawn = false;
        mEffectCreateIndex = 0;
        mEffectCreating = false;
        mIsShowDoor = false;
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnDestroy()
    {
        if (mDoors != null)
        {
            mDoors.Clear();
        }
        mDoors = null;
        mStart = false;
        time = 0;
        mStart = false;
        mEffectCreateIndex = 0;
        mEffectCreating = false;
        mIsShowDoor = false;
        if (mCurrentWaveList != null)
        {
            mCurrentWaveList.Clear();
        }
        mCurrentWaveList = null;
        base.OnDestroy();
    }

    /// <summary>
    /// Adds mEnemyCreateTime per remaining enemy plus 0.3 to doortime. With four enemies that is 4
    /// × 0.45 + 0.3 = 2.1 seconds.
    /// </summary>
    private void CheckDoorOnpen()
    {
        if (mCurrentWaveList.Count > 0)
        {
            for (int i = 0; i < mCurrentWaveList.Count; i++)
            {
                SimpleEnemy sim = mCurrentWaveList[i];
                doortime += mEnemyCreateTime;
            }
            doortime += 0.3f;
        }
    }

    /// <summary>
    /// Reuses the door that matches both index and pos, reactivating it if hidden, or otherwise
    /// asks FightManager to create one. The list keeps at most ten, so an eleventh distinct door
    /// destroys the oldest and drops it. The chosen door's time then grows by one spawn interval.
    /// </summary>
    private void OpenDoor(int index, int pos)
    {
        EnemyDoor doorOnShow = null;
        for (int i = 0; i < mDoors.Count; i++)
        {
            if (mDoors[i].pos == pos && mDoors[i].index == index)
            {
                doorOnShow = mDoors[i];
                if (!doorOnShow.door.activeSelf)
                {
                    doorOnShow.door.SetActive(true);
                }
            }
        }
        if (doorOnShow == null)
        {
            doorOnShow = new EnemyDoor();
            doorOnShow.pos = pos;
            doorOnShow.index = index;
            doorOnShow.door = FightManager.GetInstance().CreatDoor(doorOnShow);
            mDoors.Add(doorOnShow);
            if (mDoors.Count > 10)
            {
                GameObjectTool.Destroy(mDoors[0].door);
                mDoors.RemoveAt(0);
            }
        }
        doorOnShow.time += mEnemyCreateTime;
    }

    private void CheckDoorClose()
    {
    }

    public void CreateEnemyEffect(int senceindex, int creator,int isBoss)
    {
    }

    public override void Update()
    {
        base.Update();
        if (!mStart)
            return;
        if (IHelp.GetGamePause() || IHelp.GetFightOver())
        {
            return;
        }
        // Example: a wave of three spawns one enemy at each of three expiries, and the fourth
        // expiry finds the list empty and calls Stop.
        if (time >= mEnemyCreateTime)
        {
            if (mCurrentWaveList.Count > 0)
            {
                SimpleEnemy sim = mCurrentWaveList[0];
                mCurrentWaveList.RemoveAt(0);
                time = 0;
                // mDelay is forwarded as the manager set it. It is true for waves started from
                // NextWaveDelay until the camera locks.
                FightManager.GetInstance().CreateEnemy(sim, mDelay);
                if (!mEffectCreating)
                {
                    return;
                }
                mEffectCreateIndex += Time.deltaTime;
                if (mEffectCreateIndex >= mEffectCreateTime)
                {
                    mEffectCreateIndex = 0;
                    mEffectCreating = false;
                }
            }
            else
            {
                Stop();
            }
        }
    }
}

/// <summary>
/// Record for one door, identified by its index and pos pair. Its time grows by one spawn interval
/// each time OpenDoor picks it.
/// </summary>
public class EnemyDoor
{
    public int index;
    public int pos;
    public float time;
    public GameObject door;
}
