using UnityEngine;

/// <summary>
/// Counts game time while the player is enabled and shows it as mm:ss.
/// </summary>
public class MinuteCounter : ALRORIOSingleton<MinuteCounter> {
	public float PenaltySeconds = 5f;
	private float seconds;

	void Update()
	{
		if (GameManager.I.PlayerEnabled) {
			seconds += Time.deltaTime;
		}
		GetComponent<MenuText>().Text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(seconds / 60), Mathf.FloorToInt(seconds % 60));
	}

	public void AddPenalty()
	{
		seconds += PenaltySeconds;
	}

	public float GetScoreTime()
	{
		return seconds;
	}

	public void ResetCounter()
	{
		seconds = 0;
	}
}
