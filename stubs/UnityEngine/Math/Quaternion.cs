// Stand-in for the Unity engine (UnityEngine): Quaternion. Written from the project's callers; not Unity's code.
using System;

namespace UnityEngine
{
	// Left-handed, angles in degrees. Euler(x, y, z) turns about z, then x, then y.
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		// The angles Euler would take to give this rotation, each in 0..360.
		public Vector3 eulerAngles
		{
			get
			{
				float m10 = 2f * (x * y + z * w), m11 = 1f - 2f * (x * x + z * z);
				double cx = Math.Sqrt(m10 * m10 + m11 * m11);
				float ax = (float)Math.Atan2(2f * (x * w - y * z), cx), ay, az;
				if (cx < 1e-4)
				{
					ay = (float)Math.Atan2(2f * (y * w - x * z), 1f - 2f * (y * y + z * z));
					az = 0f;
				}
				else
				{
					ay = (float)Math.Atan2(2f * (x * z + y * w), 1f - 2f * (x * x + y * y));
					az = (float)Math.Atan2(m10, m11);
				}
				return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float a) => Mathf.Repeat(a, 360f) % 360f;

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		// Turns forward (z) onto the given direction with y as close to up as it can be.
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f)
				return identity;
			Vector3 r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1e-10f)
				r = Vector3.Cross(Vector3.forward * (Vector3.Dot(up, f) > 0f ? -1f : 1f), f);
			if (r.sqrMagnitude < 1e-10f)
				r = Vector3.right;
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		// Rotation whose matrix has the columns r, u, f.
		static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f)
		{
			float tr = r.x + u.y + f.z, s;
			if (tr > 0f)
			{
				s = (float)Math.Sqrt(tr + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
		}

		// a * b turns by b first, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}
}
