/*
 * Each trigger entry adds 100 * m_iScore to GameManager's m_jum, so the default score of 2 adds
 * 200.
 */
using UnityEngine;

public class CheckTarget : MonoBehaviour
{
    public int m_iScore = 2;

    public CheckTarget()
    {
    }

    public void SetScore(int score)
    {
        m_iScore = score;
    }

    private void OnTriggerEnter(Collider col)
    {
        Debug.Log("Enter Ball");
        GameManager.GetInstance().m_jum += 100 * m_iScore;
    }
}
