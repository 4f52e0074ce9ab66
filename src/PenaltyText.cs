using UnityEngine;
using System.Collections;

public class PenaltyText : ALRORIOSingleton<PenaltyText> {
	public float ShowTime = 2f;

	public void Start()
	{
		gameObject.GetComponent<MenuText>().enabled = false;
	}

	public void ShowPenalty()
	{
		StopAllCoroutines();
		StartCoroutine(penalty());
	}

	IEnumerator penalty()
	{
		gameObject.GetComponent<MenuText>().enabled = true;
		yield return new WaitForSeconds(ShowTime);
		gameObject.GetComponent<MenuText>().enabled = false;
	}
}
