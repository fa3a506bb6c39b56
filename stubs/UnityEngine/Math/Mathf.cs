// Stand-in for the Unity engine (UnityEngine): Mathf. Written from the project's callers; not Unity's code.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Clamp01(float t) => t < 0f ? 0f : t > 1f ? 1f : t;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		// t wrapped into 0..length.
		public static float Repeat(float t, float length) => Math.Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);

		// Shortest signed difference from current to target in degrees (-180..180).
		public static float DeltaAngle(float current, float target)
		{
			float d = Repeat(target - current, 360f);
			return d > 180f ? d - 360f : d;
		}

		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);
	}
}
