/*
 * Places a target ring on the UI at the ball's end position while the local player bats. As the
 * pitch approaches, the outer ring shrinks, and the inner sprite turns red while the ball's z is
 * between 0 and 3. ShowIndicator and SetIndicator act only when IsAttack is true and m_aIPlay is
 * false, and FixedUpdate animates only after ShowIndicator sets m_bPlay.
 */
using UnityEngine;

public class HitterIndicator : MonoBehaviour
{
	public GameObject m_obj;

	public Transform m_inside;

	public Transform m_outside;

	private bool m_bPlay;

	private void Start()
	{
		this.InitIndicator();
	}

	private void FixedUpdate()
	{
		if (this.m_bPlay)
		{
			float pitcherZ = TootaManager.GetInstance().m_pitcherTrans.position.z;
			float margin = 3f;
			// The ball's distance covered is pathLength − (ballZ − margin); with pitcher z 18 and
			// ball z 10.5, path 15 and covered 7.5.
			float pathLength = pitcherZ - margin;
			float ballZ = TootaManager.GetInstance().m_tootaBallTrans.position.z;
			float maxScale = 1f;
			float minScale = 0.35f;
			float percent = Common.GetPercent(pathLength - (ballZ - margin), pathLength);
			percent = ((percent < 100f) ? percent : 100f);
			float extraScale = maxScale - minScale - Common.GetPercentage(percent, maxScale - minScale);
			// Once the ball is nearer than the margin, the outer ring is pinned to minScale.
			if (ballZ >= margin)
			{
				this.m_outside.localScale = new Vector3(minScale + extraScale, minScale + extraScale, minScale + extraScale);
			}
			else
			{
				this.m_outside.localScale = new Vector3(minScale, minScale, minScale);
			}
			if (ballZ > margin)
			{
				this.m_inside.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			else if (ballZ <= margin && ballZ >= 0f)
			{
				this.m_inside.GetComponent<UISprite>().color = new Color(1f, 0f, 0f, 1f);
			}
			else if (ballZ < 0f)
			{
				this.m_inside.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
	}

	private void InitIndicator()
	{
		this.m_bPlay = false;
		this.HideIndicator();
		this.SetIndicator(TootaManager.GetInstance().m_tootaBallControl.m_endPosition);
		this.m_inside.localScale = new Vector3(1f, 1f, 1f);
		this.m_outside.localScale = new Vector3(1f, 1f, 1f);
	}

	public void SetIndicator(Vector3 _pos)
	{
		if (TootaManager.GetInstance().IsAttack() && !TootaManager.GetInstance().m_aIPlay)
		{
			this.m_obj.transform.position = HitterIndicator.GetUIPos(_pos);
			this.m_inside.localScale = new Vector3(1f, 1f, 1f);
			this.m_outside.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public static Vector3 GetUIPos(Vector3 vec)
	{
		// Projects the world point to screen space through the main camera and back out through
		// the UI camera; z is zeroed to keep the result on the UI plane.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(vec);
		Vector3 uiPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
		uiPos.z = 0f;
		return uiPos;
	}

	public void ShowIndicator()
	{
		if (TootaManager.GetInstance().IsAttack() && !TootaManager.GetInstance().m_aIPlay)
		{
			this.m_bPlay = true;
			this.m_obj.SetActive(true);
		}
	}

	public void HideIndicator()
	{
		this.m_bPlay = false;
		this.m_obj.SetActive(false);
	}
}
