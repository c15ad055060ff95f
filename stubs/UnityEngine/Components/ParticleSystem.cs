// Stand-in for the Unity engine (UnityEngine.ParticleSystem): holds whether it plays. No particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		// As in Unity, the particle systems of the children play (stop) too.
		public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = true; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false; }
		// There are no particles to clear.
		public void Clear() { }
	}
}
