using UnityEngine;

public class P_Levels : ALRORIOSingleton<P_Levels> {
	public LevelData[] Levels;
	public int CurrentLevel;

	public LevelData GetCurrentLevelData()
	{
		return Levels[CurrentLevel];
	}
}
