// Stand-in for the Unity engine (UnityEngine.Random): one System.Random with a fixed seed, so that
// runs repeat; InitState/seed reseed it.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random mRandom = new System.Random(12345);
		static int mSeed = 12345;

		public static int seed { get { return mSeed; } set { InitState(value); } }
		public static void InitState(int seed) { mSeed = seed; mRandom = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value { get { return mRandom.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }
		// min included, max excluded; a max below min gives max+1..min, equal bounds give min.
		public static int Range(int min, int max)
		{
			if (min < max)
				return min + mRandom.Next(max - min);
			if (min > max)
				return max + 1 + mRandom.Next(min - max);
			return min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = (float)(mRandom.NextDouble() * 2.0 * System.Math.PI);
				float r = (float)System.Math.Sqrt(mRandom.NextDouble());
				return new Vector2(r * (float)System.Math.Cos(angle), r * (float)System.Math.Sin(angle));
			}
		}
	}
}
