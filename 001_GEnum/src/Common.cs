using UnityEngine;

/// <summary>
/// Shared maths and object helpers. Angles are in degrees; Angle(x, y) measures from +x toward +y
/// (on the field, from +X toward +Z).
/// </summary>
public static class Common
{
	// Seconds of one logic step; the ball, runner and fielder speeds are scaled by it.
	public static float t = 0.02f;

	public static void Init()
	{
		SetFramePerSecond(0.02f);
	}

	public static void SetFramePerSecond(float frameTime)
	{
		t = frameTime;
	}

	public static void SettingQuality(int quality)
	{
		QualitySettings.SetQualityLevel(quality);
	}

	public static float Sin(float angle)
	{
		return Mathf.Sin(angle * Mathf.Deg2Rad);
	}

	public static float Cos(float angle)
	{
		return System.MathF.Cos(angle * Mathf.Deg2Rad);
	}

	public static float Angle(float x, float y)
	{
		return System.MathF.Atan2(y, x) * Mathf.Rad2Deg;
	}

	// Signed turn from angle a to angle b, in -180..180.
	public static float DiffAngle(float a, float b)
	{
		return Mathf.DeltaAngle(a, b);
	}

	// Turn of a direction of slope dirLinear when it reflects off a line of slope lineLinear.
	public static float AngleReflection(float lineLinear, float dirLinear)
	{
		return 2f * (System.MathF.Atan(lineLinear) - System.MathF.Atan(dirLinear)) * Mathf.Rad2Deg;
	}

	public static float Distance(Vector2 a, Vector2 b)
	{
		return DistanceXZ(new Vector3(a.x, 0f, a.y), new Vector3(b.x, 0f, b.y));
	}

	public static float DistanceXZ(Vector3 a, Vector3 b)
	{
		float x = a.x - b.x;
		float z = a.z - b.z;
		return System.MathF.Sqrt(x * x + z * z);
	}

	public static float Floor(float v, int digits)
	{
		float scale = System.MathF.Pow(10f, digits);
		return System.MathF.Floor(v * scale) / scale;
	}

	public static float GetArcMaxHeight(float v0, float angle, float gravity)
	{
		float vy = v0 * Sin(angle);
		return vy * vy / (2f * gravity);
	}

	// Launch speed that carries a ball thrown at angle over distance dis.
	public static float GetArcV0(float dis, float angle, float gravity)
	{
		return System.MathF.Sqrt(dis * gravity / Sin(angle * 2f));
	}

	// Logic steps a ball at speed v0 and angle needs to cover distance dis.
	public static int GetFrame(float v0, float angle, float dis)
	{
		return (int)(dis / (v0 * Cos(angle) * t));
	}

	/// <summary>
	/// Crossing of the line of slope a1 through p1 with the line of slope a2 through p2; a slope
	/// of -9999 stands for a vertical line.
	/// </summary>
	public static Vector2 GetIntersection(float a1, Vector2 p1, float a2, Vector2 p2)
	{
		if (a1 == -9999f)
		{
			return new Vector2(p1.x, a2 * (p1.x - p2.x) + p2.y);
		}
		if (a2 == -9999f)
		{
			return new Vector2(p2.x, a1 * (p2.x - p1.x) + p1.y);
		}
		float x = (a1 * p1.x - a2 * p2.x + p2.y - p1.y) / (a1 - a2);
		return new Vector2(x, a1 * (x - p1.x) + p1.y);
	}

	// One step of at most dis toward target; lands exactly on it when it is that close.
	public static Vector3 GetMoveTargetFrame(Vector3 pos, Vector3 target, float dis)
	{
		Vector3 d = target - pos;
		float len = d.magnitude;
		if (len <= dis)
		{
			return target;
		}
		return pos + d * (dis / len);
	}

	public static Vector3 GetMoveAngleFrame(Vector3 pos, float angle, float dis)
	{
		return new Vector3(pos.x + Cos(angle) * dis, pos.y, pos.z + Sin(angle) * dis);
	}

	public static float GetPercent(float v, float max)
	{
		return v / max * 100f;
	}

	public static float GetPercentage(float percent, float total)
	{
		return total * percent / 100f;
	}

	// Depth-first search of the children for a bone of that name; null when there is none.
	public static Transform GetBoneTrans(Transform root, string name)
	{
		for (int i = 0; i < root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = GetBoneTrans(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static void View(GameObject go)
	{
		if (go != null) go.SetActive(true);
	}

	public static void View(Transform trans)
	{
		if (trans != null) trans.gameObject.SetActive(true);
	}

	public static void Hide(GameObject go)
	{
		if (go != null) go.SetActive(false);
	}

	public static void Hide(Transform trans)
	{
		if (trans != null) trans.gameObject.SetActive(false);
	}

	public static void Delete(GameObject go)
	{
		if (go != null) Object.Destroy(go);
	}

	public static void Delete(Transform trans)
	{
		if (trans != null) Object.Destroy(trans.gameObject);
	}

	public static GameObject LoadResource(GameObject prefab, Vector3 pos)
	{
		return Object.Instantiate(prefab, pos, Quaternion.identity);
	}

	// min inclusive, max exclusive.
	public static int Rand(int min, int max)
	{
		return Random.Range(min, max);
	}

	// True with the given chance in percent.
	public static bool RandRatio(float percent)
	{
		return Random.Range(0f, 100f) < percent;
	}

	public static int RoundToInt(float v)
	{
		return (int)System.MathF.Round(v);
	}
}
