/*
 * Keeps a single selection among three inning buttons and among three pitcher buttons, each
 * button's GameObject name giving its index. Clicking the selected button again clears the
 * selection to -1.
 */
using UnityEngine;

public class InningSelectUI : MonoBehaviour {

	[HideInInspector]
	public int selectInning;
	[HideInInspector]
	public int selectPitcher;
	public UILabel lblInning;
	public UISprite[] pitcherBtn;
	public UISprite[] inningBtn;

	void Start () {
		selectPitcher = 0;
		selectInning = 0;
		lblInning.text = selectInning.ToString();
		pitcherBtn[selectPitcher].color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	void Update () {
	
	}
	public void OnClickInning(GameObject obj){
		// Convert.ToInt16 throws on a non-numeric name, and only indices 0 to 2 have buttons.
		// Every button is reset to white and only the selection is dimmed grey.
		int index = System.Convert.ToInt16(obj.name);
		if (index == selectInning)
		{
			selectInning = -1;
		}else{
			selectInning = index;
		}
		inningBtn[0].color = new Color(1f, 1f, 1f, 1f);
		inningBtn[1].color = new Color(1f, 1f, 1f, 1f);
		inningBtn[2].color = new Color(1f, 1f, 1f, 1f);
		if (selectInning != -1)
		{
			inningBtn[selectInning].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	public void OnClickPitcher(GameObject obj){
		int index = System.Convert.ToInt16(obj.name);
		if (index == selectPitcher)
		{
			selectPitcher = -1;
		}else{
			selectPitcher = index;
		}
		pitcherBtn[0].color = new Color(1f, 1f, 1f, 1f);
		pitcherBtn[1].color = new Color(1f, 1f, 1f, 1f);
		pitcherBtn[2].color = new Color(1f, 1f, 1f, 1f);
		if (selectPitcher != -1)
		{
			pitcherBtn[selectPitcher].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}
}
