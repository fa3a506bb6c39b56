using UnityEngine;

public class TrainJumUI : MonoBehaviour {

    public UILabel TrainScore;
 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetDistance(float distance)
    {
        GameManager gm = GameManager.GetInstance();
        TrainScore.text =  "+ "+distance+" 点";

    }
}
