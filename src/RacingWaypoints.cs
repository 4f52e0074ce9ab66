using UnityEngine;

public class RacingWaypoints : MonoBehaviour {
}
