/*
 * Marks a pooled sound instance with its path and, once its AudioSource stops playing, hands
 * itself back to FightSoundManager.AddPool.
 */
using UnityEngine;

public class SoundCheck : MonoBehaviour {


    public AudioSource AUS;
    string _path;
    public bool IsPooled;

    void Awake()
    {
        IsPooled = false;
    }

    public string path
    {
        get
        {
            return _path;
        }
        set
        {
            _path = value;
        }
    }

    void Update()
    {
        if (AUS == null)
            return;
        // AddPool deactivates this object, so the hand-back happens once per playback.
        if (!AUS.isPlaying)
        {
            FightSoundManager.Instance.AddPool(this);
        }
    }
}
