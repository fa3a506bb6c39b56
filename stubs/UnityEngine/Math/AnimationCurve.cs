// Stand-in for the Unity engine (UnityEngine): AnimationCurve. Written from the project's callers; not Unity's code.
namespace UnityEngine
{
	// Keys in time order; between two keys the value eases in and out (flat tangents at each key),
	// outside them it holds the first or last value.
	public class AnimationCurve
	{
		public Keyframe[] keys { get; set; }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time < b.time)
				{
					float u = (time - a.time) / (b.time - a.time);
					return a.value + (b.value - a.value) * u * u * (3f - 2f * u);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
