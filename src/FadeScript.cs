using UnityEngine;

/// <summary>
/// Fades the object's renderer alpha to 0 or 1; the object stays active.
/// </summary>
public class FadeScript : MonoBehaviour {
	public float FadeTime = 1f;
	private float targetAlpha = 1f;

	public void FadeInstant(bool fadeOut)
	{
		targetAlpha = fadeOut ? 0f : 1f;
		Fade(1f);
	}

	public void FadeOut()
	{
		targetAlpha = 0f;
	}

	public void FadeIn()
	{
		targetAlpha = 1f;
	}

	void Update()
	{
		Fade(Time.deltaTime / FadeTime);
	}

	private void Fade(float step)
	{
		// FadeItem adds this to every object of a tree, and some of them draw nothing.
		if (renderer != null) {
			Color c = renderer.material.color;
			c.a = Mathf.MoveTowards(c.a, targetAlpha, step);
			renderer.material.color = c;
		}
	}
}
