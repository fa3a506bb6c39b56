/*
 * Lays out a scrolling strip of nine batter thumbnails and scrolls it toward the current hitter.
 * OnEnable builds the nine thumbnails once and wires them to the scroll view. Setting runs as a
 * coroutine: it re-sizes the panel if the strip has moved, places each thumbnail and sets its tag
 * from GameManager, then springs the panel into place.
 */
using UnityEngine;
using System.Collections;

public class InGameLineupUI : MonoBehaviour {

	public UIScrollView		m_scroll;
	public Transform		m_list;
	public GameObject		m_thumbnail;
	private GameObject[]	m_inGameLineUp;

	GEnum.HOMEAWAY			currentHomeAway;
	float					baseX;
	
	void Start () {
		baseX = this.transform.localPosition.x;

		// The scroll view is placed at |baseX| and clipped to a rect twice |baseX| wide and 300
		// high. Setting repeats this whenever the x position changes.
		m_scroll.transform.localPosition = new Vector3(Mathf.Abs(baseX), 130, 0);
		m_scroll.GetComponent<UIPanel>().SetRect(0, 0, Mathf.Abs(baseX) * 2, 300);
		m_scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
	}

	
	void OnEnable () {
		if (m_inGameLineUp == null)
		{
			m_inGameLineUp = new GameObject[9];
			for (int i = 0; i < 9; ++i)
			{
				GameObject thumbnail = Instantiate(m_thumbnail);
				thumbnail.transform.parent = m_list;
				m_inGameLineUp[i] = thumbnail;
				m_inGameLineUp[i].name = "" + i;
				m_inGameLineUp[i].AddComponent<BoxCollider>();
				m_inGameLineUp[i].AddComponent<UIDragScrollView>();
				m_inGameLineUp[i].GetComponent<BoxCollider>().size = new Vector3(100, 130, 1);
				m_inGameLineUp[i].GetComponent<UIDragScrollView>().scrollView = m_scroll;
			}

			m_scroll.GetComponent<UIScrollView>().onDragFinished = OnDragFinished;
		}
	}
	void OnDragFinished()
	{
	}
	public IEnumerator Setting()
	{
		yield return 0;
		var gm = GameManager.GetInstance();

		Vector3 localPos = transform.localPosition;
		if (localPos.x != baseX)
		{
			baseX = localPos.x;
			m_scroll.transform.localPosition = new Vector3(Mathf.Abs(baseX), 130, 0);
			m_scroll.GetComponent<UIPanel>().SetRect(0, 0, Mathf.Abs(baseX) * 2, 300);
			m_scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);
		}

		float x = baseX;
		// Each slot takes 92 units, half before its centre and half after; the current hitter
		// takes 128 and sits 20 higher. With baseX -300 and hitter 2, the centres run -254, -162,
		// -52, and so on, and x ends at 564.
		for (int i = 0; i < 9; ++i)
		{
			float y = 0;
			if (gm.GetNowHitterIndex() == i)
			{
				x += 64;
				y = 20;
			}
			else
			{
				x += 46;
			}

			if (gm.m_myHomeAway == gm.GetHomeAwayAttack()) { m_inGameLineUp[i].GetComponent<InGameThumbnailTemp>().Setting(i, gm.GetNowHitterIndex(), !gm.m_arrSelectPlayer[i]); }
			else { m_inGameLineUp[i].GetComponent<InGameThumbnailTemp>().Setting(i, gm.GetNowHitterIndex(), true); }

			m_inGameLineUp[i].transform.localPosition = new Vector3(x, y, 0);
			if (gm.GetNowHitterIndex() == i)
			{
				x += 64;
			}
			else
			{
				x += 46;
			}
		}

		if (!m_scroll.isDragging || currentHomeAway != gm.GetHomeAwayAttack())
		{
			// The scroll offset is the hitter index times 92, clamped to x minus |baseX|, or set
			// to 0 when |baseX| exceeds x. In the example, 184 stays under 264, so the target is
			// 300 - 184 = 116.
			float scrollPos = gm.GetNowHitterIndex() * 92;
				
			if (Mathf.Abs(baseX) > x)
			{
				scrollPos = 0;
			}else if(scrollPos > x - Mathf.Abs(baseX))
			{
				scrollPos = x - Mathf.Abs(baseX);
			}

			SpringPanel springPanel = m_scroll.GetComponent<SpringPanel>();
			if (springPanel == null) { 
				springPanel =  m_scroll.gameObject.AddComponent<SpringPanel>();
			}
			springPanel.enabled = true;
			springPanel.target = new Vector3(Mathf.Abs(baseX) - (scrollPos), 130, 0);
		}
		currentHomeAway = gm.GetHomeAwayAttack();
	}
}
