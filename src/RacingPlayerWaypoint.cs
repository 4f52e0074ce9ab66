using UnityEngine;

public class RacingPlayerWaypoint : MonoBehaviour {
	public int Index;
}
