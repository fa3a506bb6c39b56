using System.Collections;
using UnityEngine;

/// <summary>
/// A number on the UILabel of this object; SetAni counts it to the new value one step a frame.
/// </summary>
public class NumberUI : MonoBehaviour
{
	int m_number;

	public void SetView(int number)
	{
		StopAllCoroutines();
		m_number = number;
		GetComponent<UILabel>().text = m_number.ToString();
	}

	public void SetAni(int number)
	{
		StopAllCoroutines();
		StartCoroutine(CountTo(number));
	}

	IEnumerator CountTo(int number)
	{
		while (m_number != number)
		{
			m_number += m_number < number ? 1 : -1;
			GetComponent<UILabel>().text = m_number.ToString();
			yield return null;
		}
	}
}
