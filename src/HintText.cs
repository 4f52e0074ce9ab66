/*
 * Shows the current level's hint for 300 seconds. The MenuText starts disabled in Start, and
 * ShowHint only sets the text and runs the timed coroutine when the hint is non-empty.
 */
using UnityEngine;
using System.Collections;

public class HintText : ALRORIOSingleton<HintText> {
	public void Start()
	{
		gameObject.GetComponent<MenuText>().enabled = false;
	}
	
	public void ShowHint()
	{
		if(P_Levels.I.GetCurrentLevelData().hint != null && P_Levels.I.GetCurrentLevelData().hint.Length > 0)
		{
			GetComponent<MenuText>().Text = P_Levels.I.GetCurrentLevelData().hint;
			Debug.Log(P_Levels.I.GetCurrentLevelData());
			StartCoroutine(hint());
		}
	}
	
	IEnumerator hint()
	{
		gameObject.GetComponent<MenuText>().enabled = true;
		yield return new WaitForSeconds(300.0f);
		gameObject.GetComponent<MenuText>().enabled = false;
	}
}
