// Stand-in for the Unity engine (UnityEngine): Random. Written from the project's callers; not Unity's code.
namespace UnityEngine
{
	// One seeded generator (seed 0 until InitState), so runs repeat.
	public static class Random
	{
		static System.Random s_rng = new System.Random(0);

		public static void InitState(int seed) { s_rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value => (float)(s_rng.Next() / (double)(int.MaxValue - 1));

		public static float Range(float min, float max) => min + (max - min) * value;

		// max excluded; with max below min the result lies in max+1..min.
		public static int Range(int min, int max) =>
			min < max ? s_rng.Next(min, max) : min > max ? s_rng.Next(max + 1, min + 1) : min;

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
