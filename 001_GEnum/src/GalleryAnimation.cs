/*
 * Bounces the renderer's shared material texture back and forth through tex, moving one step every
 * 0.2 to 0.3 seconds and reversing at each end.
 */
using UnityEngine;

public class GalleryAnimation : MonoBehaviour {

	public Texture2D[] tex;
	float rTime;
	int index;
	int max;
	bool dir;

	private void Awake() {
		gameObject.GetComponent<Renderer>().sharedMaterial.SetTexture ("_MainTex", tex[0]);

		rTime = Random.Range(0.2f, 0.3f);

		max = tex.Length;
		dir = false;
	}

	private void Update() {

		rTime -= Time.deltaTime;
		if (rTime <= 0) {

			if (dir == false) {
				index += 1;
				// With four textures the index runs 0,1,2,3,2,1,0.
				if (index >= (max-1)) {
					dir = true;
				}
			} else {
				index -= 1;
				if (index <= 0) {
					dir = false;
				}
			}
			rTime = Random.Range(0.2f, 0.3f);
			gameObject.GetComponent<Renderer>().sharedMaterial.SetTexture ("_MainTex", tex[index % max]);
		}
	}
}
