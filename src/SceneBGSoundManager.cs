using UnityEngine;

/// <summary>
/// The scene's background music: one looping AudioSource. Pause (music off, fight over) holds
/// until Resume; a track given by Play meanwhile starts on Resume.
/// </summary>
public class SceneBGSoundManager
{
	private static SceneBGSoundManager mInstance;

	public static SceneBGSoundManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new SceneBGSoundManager();
			}
			return mInstance;
		}
	}

	private AudioSource mSource;
	private float mVolume = 1f;
	private bool mPaused = false;

	private AudioSource GetSource()
	{
		if (mSource == null)
		{
			GameObject go = new GameObject("SceneBGSound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
			mSource.loop = true;
			mSource.volume = mVolume;
		}
		return mSource;
	}

	public void SetVolume(float volume)
	{
		mVolume = volume;
		GetSource().volume = volume;
	}

	public void Play(Object clip)
	{
		AudioSource source = GetSource();
		source.Stop();
		source.clip = clip as AudioClip;
		if (!mPaused)
		{
			source.Play();
		}
	}

	public void Pause()
	{
		mPaused = true;
		GetSource().Pause();
	}

	public void Resume()
	{
		mPaused = false;
		if (GetSource().clip != null)
		{
			GetSource().Play();
		}
	}

	public void Destroy()
	{
		if (mSource != null)
		{
			Object.Destroy(mSource.gameObject);
			mSource = null;
		}
	}
}
