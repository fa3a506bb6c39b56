/*
 * Each time this component is enabled, turns every found Light on or off by whether its layer is
 * in cullingMask.
 */
using UnityEngine;

public class CameraLightMask : MonoBehaviour 
{
	public LayerMask cullingMask;

	void Start () 
	{
	
	}

	void OnEnable ()
	{
		Light[] lights = GameObject.FindObjectsOfType<Light>();
		for (int i = 0; i < lights.Length; ++i)
		{
			// 1 << layer isolates the layer bit, e.g. layer 3 gives 8, which survives the AND only
			// if cullingMask has 8 set.
			if ((1 << lights[i].gameObject.layer & cullingMask.value) == 1 << lights[i].gameObject.layer)
			{
				lights[i].enabled = true;
			}
			else
			{
				lights[i].enabled = false;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{		
	}
}
