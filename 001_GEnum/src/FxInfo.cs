using System;
using UnityEngine;

/// <summary>
/// One effect of a character, ready to spawn: prefab key, life, scale and placement.
/// </summary>
[Serializable]
public class FxInfo
{
	// None keeps the prefab's scale; otherwise the effect is scaled to its owner.
	public enum eScaleType { None, Owner }
	public enum eAxisType { Object, Linker, Forward }

	public string m_name;
	public string m_prefab;
	public float m_lifeTime;
	public eScaleType m_scaleType;
	public float m_scaleFactor;
	public bool m_attach;
	public GameObject m_link;
	public eAxisType m_axisType;
	public Vector3 m_offPos;
	public Vector3 m_offRot;
	public int m_poolCount;
}

/// <summary>
/// FxInfo as stored in the effect data file; the link is a bone name and the enums are numbers.
/// </summary>
[Serializable]
public class FxData
{
	public string m_name;
	public string m_prefab;
	public float m_lifeTime;
	public int m_scaleType;
	public float m_scaleFactor;
	public bool m_attach;
	public string m_link;
	public int m_axisType;
	public Vector3 m_offPos;
	public Vector3 m_offRot;
	public int m_poolCount;
}

[Serializable]
public class FxDataForJson
{
	public FxData[] data;
}

/// <summary>
/// A loaded effect prefab and the number of users holding its pool.
/// </summary>
public class FxListData
{
	public int refCnt;
	public GameObject prefab;

	public FxListData(int refCnt, GameObject prefab)
	{
		this.refCnt = refCnt;
		this.prefab = prefab;
	}
}
