// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip): holders of what is played
// and how. No sound is made; a clip that does not loop counts as playing until its length (from
// the end of any delay) has passed in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		bool mPlaying;
		float mStartTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float minDistance = 1f;
		public float maxDistance = 500f;

		public bool isPlaying
		{
			get { return mPlaying && (loop || Time.time <= mStartTime + (clip != null ? clip.length : 0f)); }
		}

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { mPlaying = true; mStartTime = Time.time + delay; }
		public void Stop() { mPlaying = false; }
		public void Pause() { mPlaying = false; }
	}
}
