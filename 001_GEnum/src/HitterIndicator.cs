using UnityEngine;

/// <summary>
/// On-screen marker at the ball's end point that shrinks as the pitch approaches and turns red near
/// the plate.
/// </summary>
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
			float z = TootaManager.GetInstance().m_pitcherTrans.position.z;
			float num = 3f;
			float num2 = z - num;
			float z2 = TootaManager.GetInstance().m_tootaBallTrans.position.z;
			float num3 = 1f;
			float num4 = 0.35f;
			// Share of the path from 3 units in front of the pitcher down to z = 3 that the ball
			// has covered, capped at 100. Example: pitcher at z 18, ball at z 10.5, gives
			// (15-7.5)/15 = 50%.
			float num5 = Common.GetPercent(num2 - (z2 - num), num2);
			num5 = ((num5 < 100f) ? num5 : 100f);
			// The outer ring shrinks from scale 1 to 0.35 as that share goes from 0 to 100; at 50%
			// it is 0.35 + 0.325 = 0.675.
			float num6 = num3 - num4 - Common.GetPercentage(num5, num3 - num4);
			if (z2 >= num)
			{
				this.m_outside.localScale = new Vector3(num4 + num6, num4 + num6, num4 + num6);
			}
			else
			{
				this.m_outside.localScale = new Vector3(num4, num4, num4);
			}
			// Red only while the ball is between z 0 and 3; before and past that it is
			// half-transparent white.
			if (z2 > num)
			{
				this.m_inside.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			else if (z2 <= num && z2 >= 0f)
			{
				this.m_inside.GetComponent<UISprite>().color = new Color(1f, 0f, 0f, 1f);
			}
			else if (z2 < 0f)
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

	/// <summary>
	/// Only placed for a human attacker; with AI play or on defense the marker keeps its position.
	/// </summary>
	public void SetIndicator(Vector3 _pos)
	{
		if (TootaManager.GetInstance().IsAttack() && !TootaManager.GetInstance().m_aIPlay)
		{
			this.m_obj.transform.position = HitterIndicator.GetUIPos(_pos);
			this.m_inside.localScale = new Vector3(1f, 1f, 1f);
			this.m_outside.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Projects a world point through the main camera and back through the NGUI camera, flattening
	/// z to 0 for the UI plane.
	/// </summary>
	public static Vector3 GetUIPos(Vector3 vec)
	{
		Vector3 position = Camera.main.WorldToScreenPoint(vec);
		Vector3 zero = Vector3.zero;
		zero = UICamera.mainCamera.ScreenToWorldPoint(position);
		zero.z = 0f;
		return zero;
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
