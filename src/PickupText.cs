using UnityEngine;
using System.Collections;

public class PickupText : ALRORIOSingleton<PickupText> {
	public float ShowTime = 3f;

	public void Start()
	{
		gameObject.GetComponent<MenuText>().enabled = false;
	}

	public void ShowPickup(string text)
	{
		GetComponent<MenuText>().Text = text;
		StopAllCoroutines();
		StartCoroutine(pickup());
	}

	IEnumerator pickup()
	{
		gameObject.GetComponent<MenuText>().enabled = true;
		yield return new WaitForSeconds(ShowTime);
		gameObject.GetComponent<MenuText>().enabled = false;
	}
}
