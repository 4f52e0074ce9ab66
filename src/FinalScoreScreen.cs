/*
 * Counts the round score up on this object's MenuText. UpdateGUI caches the label, then a
 * coroutine moves 2% of the remaining score into the shown value each frame and writes the exact
 * score once under 0.5 remains.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Any score system would display the score at the same GameObject
/// </summary>
public class FinalScoreScreen : ALRORIOSingleton<FinalScoreScreen> {
	private MenuText scoreLabel;
	
	public void UpdateGUI()
	{
					if (scoreLabel == null)
					{
									scoreLabel = gameObject.GetComponent<MenuText>();
					}
					StartCoroutine(CR_ShowFinalScore());
	}


	private IEnumerator CR_ShowFinalScore(){
					   float amount = ReferenceManager.I.scoreSystem.roundScore;
						float current = 0f;
						
						while(amount > 0.5f){
						yield return new WaitForEndOfFrame();
						// For a score of 100 the shown value goes 2, then 3.96, easing toward the
						// total.
						float add = amount * 0.02f;
						current += add;
						amount -= add;
						
						string postGameLabelNewText = current.ToString("000");
						if (postGameLabelNewText != scoreLabel.Text)
						scoreLabel.Text = postGameLabelNewText;
						}
						scoreLabel.Text = ReferenceManager.I.scoreSystem.roundScore.ToString("000");
	}
}
