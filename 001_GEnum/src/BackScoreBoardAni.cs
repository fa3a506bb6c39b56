/*
 * Every two seconds of FixedUpdate time, fades the shared material out, swaps to the next texture
 * and fades back in over 91 steps; every renderer sharing that material changes too.
 */
using UnityEngine;

public class BackScoreBoardAni : MonoBehaviour
{
    public Texture[] texture;
    float time = 0.0f;
	int textureIdx = 0;
	int aniFrame = 0;
	bool aniFlag = false;

    void Start() {
 		if(texture.Length > 0) {
			gameObject.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture[0]);	
		}
    }
	
    void FixedUpdate() {
        time += Time.deltaTime;

        if(time > 2.0f) {
            time = 0.0f;
			aniFlag = true;
			aniFrame = 0;
        }

		if(aniFlag) {
			if(aniFrame < 40) {
				// Step 0 gives alpha 1, step 39 gives 0.025; steps 40–58 change nothing.
				gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f - (aniFrame*0.025f)));
			} else if(aniFrame < 60) {
				if(aniFrame == 59) {
					// Step 59 advances the texture, wrapping to 0 after the last.
					if(++textureIdx >= texture.Length) {
						textureIdx = 0;
					}
					if(textureIdx < texture.Length) {
						gameObject.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture[textureIdx]);
					}
				}
			} else {
				// Alpha rises from 0 at step 60 to 1 at step 90.
				gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, ((aniFrame-60)/30f)));
			}

			// After step 90, alpha is pinned to 1 and the two-second wait restarts.
			if(++aniFrame > 90) {
				gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
				aniFlag = false;
				time = 0.0f;
			}
		}
    }	
}
