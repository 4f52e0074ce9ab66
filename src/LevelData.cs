[System.Serializable]
public class LevelData {
	public enum LevelType { Parking, Pickup, Trailer, Takeover, Racing }

	public LevelType levelType;
	public string hint;
	public string pickup;
	public string deliver;
	public int RacingLapCount = 1;
}
