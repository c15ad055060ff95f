// Stand-in for the Unity engine (UnityEngine.Bounds): an axis-aligned box given by centre and size.
namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 mCenter;
		Vector3 mExtents;

		public Bounds(Vector3 center, Vector3 size) { mCenter = center; mExtents = size * 0.5f; }

		public Vector3 center { get { return mCenter; } set { mCenter = value; } }
		public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
		public Vector3 extents { get { return mExtents; } set { mExtents = value; } }
		public Vector3 min { get { return mCenter - mExtents; } }
		public Vector3 max { get { return mCenter + mExtents; } }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", mCenter, mExtents); }
	}
}
