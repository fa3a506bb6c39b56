// Stand-in for the Unity engine (UnityEngine): Color. Written from the project's callers; not Unity's code.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color red => new Color(1f, 0f, 0f);
		public static Color green => new Color(0f, 1f, 0f);
		public static Color blue => new Color(0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f);
		public static Color yellow => new Color(1f, 1f, 0f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	}
}
