// Stand-in for the Unity engine (UnityEngine.NavMeshAgent): holds the destination and speed the
// code sets. There is no navigation: the agent does not move by itself.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 mDestination;
		bool mHasPath;

		public float speed = 3.5f;
		public bool isStopped;

		public Vector3 destination { get { return mDestination; } set { SetDestination(value); } }
		// Straight-line distance left to the destination.
		public float remainingDistance { get { return mHasPath ? Vector3.Distance(transform.position, mDestination) : 0f; } }

		public bool SetDestination(Vector3 target) { mDestination = target; mHasPath = true; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}
}
