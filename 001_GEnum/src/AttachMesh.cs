using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The renderers attached to each equipment part of a character, keyed by part name.
/// </summary>
public class AttachMesh : MonoBehaviour
{
	public Dictionary<string, Renderer[]> currentMesh = new Dictionary<string, Renderer[]>();

	public void Set(string part, Renderer[] renderers)
	{
		currentMesh[part] = renderers;
	}
}
