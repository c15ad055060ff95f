/*
 * Plays one-shot fight sounds through a pool of SoundCheck objects keyed by resource path, plus
 * one cached static AudioSource. GetPool reuses a pooled instance with a matching path, or loads
 * and instantiates the resource through IResManager, and then plays it. SoundCheck hands finished
 * instances back through AddPool, which deactivates them and keeps at most 20, destroying the
 * oldest. Instance is set in Awake, so it is null before that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightSoundManager : MonoBehaviour {

    static FightSoundManager _instance = null;
    public static FightSoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    List<SoundCheck> mSoundPool;
    int mPoolCount;

    AudioSource mStaticSound;
    string mStaticSoundPath = string.Empty;

    public void SetStaticSoundPath(string path)
    {
        mStaticSoundPath = path;
    }

    /// <summary>
    /// Evicts from the front: with 20 entries, adding a 21st removes index 0 and destroys it if it
    /// is inactive.
    /// </summary>
    public void AddPool(SoundCheck sc)
    {
        sc.IsPooled = true;
        sc.gameObject.SetActive(false);
        mSoundPool.Add(sc);
        if (mSoundPool.Count > mPoolCount)
        {
            SoundCheck sc2 = mSoundPool[0];
            mSoundPool.RemoveAt(0);
            if (sc2 != null)
            {
                if (!sc2.gameObject.activeSelf)
                {
                    Object.Destroy(sc2.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A match is removed from the pool while it plays, so neither eviction nor Destroy can reach
    /// it until it is handed back. Returns null, after logging, when the resource cannot be loaded.
    /// </summary>
    SoundCheck GetPool(string soundPath)
    {
        int count = mSoundPool.Count;
        SoundCheck sc = null;
        for (int i = 0; i < count; ++i)
        {
            SoundCheck sc2 = mSoundPool[i];
            if (sc2 == null)
                continue;
            if (sc2.path == soundPath)
            {
                sc = sc2;
                mSoundPool.RemoveAt(i);
                break;
            }
        }

        if (sc == null)
        {
         
            string tempABName = ComTool.GetABNameByPath(soundPath);
            UnityEngine.Object oj = IResManager.Instance.GetRes(soundPath, tempABName);
            if (oj == null)
            {
                Debug.LogError("sound miss:" + soundPath);
                return null;
            }
            GameObject soundObj = Instantiate(oj) as GameObject;
            soundObj.transform.parent = this.gameObject.transform;
            sc = soundObj.AddComponent<SoundCheck>();
            sc.path = soundPath;
            AudioSource aus = soundObj.GetComponent<AudioSource>();
            sc.AUS = aus;
            // Distance falloff runs from 13 to 400 units, and the new instance sits at the world
            // origin as a child of this manager.
            aus.maxDistance = 400;
            aus.minDistance = 13f;
            aus.loop = false;
            soundObj.transform.position = new Vector3(0, 0, 0);
        }
        else
        {
            sc.IsPooled = false;
        }
        sc.gameObject.SetActive(true);
        sc.AUS.Play();
        return sc;
    }

	// Use this for initialization
	void Awake () {
        _instance = this;
        mSoundPool = new List<SoundCheck>();
        mPoolCount = 20;
        mStaticSound = null;
	}
    
    public void PlaySound(string path)
    {
        // Sounds play only when IHelp.GetSound() returns 1.
        if (path == string.Empty)
        {
            return;
        }
        if (IHelp.GetSound() == 1)
        {
            SoundCheck sc = GetPool(path);
        }
    }

    public void PlaySound(string path, float delay)
    {
        if (IHelp.GetSound() == 1)
        {
            StartCoroutine(IPlay(path, delay));
        }
    }

    IEnumerator IPlay(string path, float delay)
    {
        if (IHelp.GetSound() == 1)
        {
            yield return new WaitForSeconds(delay);
            SoundCheck sc = GetPool(path);
        }
    }

    /// <summary>
    /// Skipped only when IHelp.GetSound() returns 0. The first call loads and instantiates
    /// mStaticSoundPath, and later calls replay that same AudioSource, so a path set after the
    /// first load does not change it.
    /// </summary>
    public void PlayStaticSound()
    {
        if (IHelp.GetSound() == 0)
            return;
        if (mStaticSound == null)
        {

            string tempABName = ComTool.GetABNameByPath(mStaticSoundPath);
            UnityEngine.Object oj = IResManager.Instance.GetRes(mStaticSoundPath, tempABName);
            if (oj == null)
            {
                Debug.LogError("sound miss:" + mStaticSoundPath);
                return;
            }
            GameObject soundObj = Instantiate(oj) as GameObject;
            soundObj.transform.parent = this.gameObject.transform;
            mStaticSound = soundObj.GetComponent<AudioSource>();
            mStaticSound.maxDistance = 400;
            mStaticSound.minDistance = 13f;
            mStaticSound.loop = false;
            soundObj.transform.position = new Vector3(0, 0, 0);
            mStaticSound.Play();
        }else {
            mStaticSound.Play();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Destroys only pooled instances and the static sound; instances still playing are outside the
    /// pool and stay alive.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < mSoundPool.Count; ++i)
        {
            GameObject.Destroy(mSoundPool[i].gameObject);
            mSoundPool[i] = null;
        }
        mSoundPool.Clear();
        if (mStaticSound != null)
        {
            Object.Destroy(mStaticSound.gameObject);
            mStaticSound = null;
        }
    }
}
