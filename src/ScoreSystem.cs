[System.Serializable]
public class ScoreSystem {
	public float roundScore;
}
