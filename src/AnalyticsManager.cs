using UnityEngine;

/// <summary>
/// The analytics service is not part of this build; events are only logged.
/// </summary>
public class AnalyticsManager : ALRORIOSingleton<AnalyticsManager> {
	public void OnLap(int lap)
	{
		Debug.Log("Analytics: lap " + lap);
	}
}
