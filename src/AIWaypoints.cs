using UnityEngine;

public class AIWaypoints : MonoBehaviour {
}
