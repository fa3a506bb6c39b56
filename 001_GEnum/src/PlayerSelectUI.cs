/*
 * Holds the pre-game choices: which of nine players are on, one inning, one pitcher and one pitch
 * type. Each choice is made by a button whose GameObject name is its index. Here the chosen button
 * is white and the rest grey, the reverse of InningSelectUI.
 */
using UnityEngine;

public class PlayerSelectUI : MonoBehaviour {

	[HideInInspector]
	public int selectInning;
	[HideInInspector]
	public int selectPitcher;
	[HideInInspector]
	public int m_pitchType = 0;
	[HideInInspector]
	public bool[] bCheck = new bool[9];
	public UISprite[] PlayerBtn;
	public UISprite[] pitcherBtn;
	public UISprite[] inningBtn;
	public UISprite[] pitchTypeBtn;
	private int max = 9;

	/// <summary>
	/// Every player starts on, and pitcher, inning and pitch type all start at index 0.
	/// </summary>
	void Start () {
		int i = 0;
		for(i = 0;i<bCheck.Length;i++){
			bCheck[i] = true;
		}
		for(i = 0;i<bCheck.Length;i++){
			if (bCheck[i])
			{
				PlayerBtn[i].color = new Color(1f, 1f, 1f, 1f);
			}else{
				PlayerBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
		selectPitcher = 0;
		for(i = 0;i<pitcherBtn.Length;i++){
			pitcherBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		pitcherBtn[selectPitcher].color = new Color(1f, 1f, 1f, 1f);
		selectInning = 0;
		for(i = 0;i<inningBtn.Length;i++){
			inningBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		inningBtn[selectInning].color = new Color(1f, 1f, 1f, 1f);
		m_pitchType = 0;
		for(i = 0;i<pitchTypeBtn.Length;i++){
			if (m_pitchType == i)
			{
				pitchTypeBtn[i].color = Color.white;
			}else{
				pitchTypeBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}
	
	public void OnClickBtn(GameObject obj){
		int index = System.Convert.ToInt16(obj.name);
		// Turning a player on is refused when at least max players are already on, while turning
		// one off always goes through. All nine buttons are then recoloured from bCheck.
		if(!bCheck[index]){
			int count = 0;
			for(int i = 0;i<bCheck.Length;i++){
				if (bCheck[i])
				{
					count++;
				}
			}
			if(count >= max){ 
				return;
			}
		}
		bCheck[index] = !bCheck[index];
		for(int i = 0;i<bCheck.Length;i++){
			if (bCheck[i])
			{
				PlayerBtn[i].color = new Color(1f, 1f, 1f, 1f);
			}else{
				PlayerBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}

	void Update () {

	}
	public void OnClickInning(GameObject obj){
		int index = System.Convert.ToInt16(obj.name);
		// Unlike the pitcher buttons, clicking the chosen inning again keeps it, so selectInning
		// stays at that index rather than becoming -1.
		if (index != selectInning)
		{
			selectInning = index;
		}
		inningBtn[0].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		inningBtn[1].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		inningBtn[2].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		if (selectInning != -1)
		{
			inningBtn[selectInning].color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public void OnClickPitcher(GameObject obj){
		int index = System.Convert.ToInt16(obj.name);
		// A second click on the chosen pitcher clears the selection to -1, which leaves all three
		// buttons grey.
		if (index == selectPitcher)
		{
			selectPitcher = -1;
		}else{
			selectPitcher = index;
		}
		pitcherBtn[0].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		pitcherBtn[1].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		pitcherBtn[2].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		if (selectPitcher != -1)
		{
			pitcherBtn[selectPitcher].color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public void OnClickPitchType(GameObject obj){
		// Pitch type is exclusive and cannot be cleared, and the loop covers however many buttons
		// pitchTypeBtn holds.
		m_pitchType = System.Convert.ToInt16(obj.name);
		for(int i = 0;i<pitchTypeBtn.Length;i++){
			if (m_pitchType == i)
			{
				pitchTypeBtn[i].color = Color.white;
			}else{
				pitchTypeBtn[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}
}
