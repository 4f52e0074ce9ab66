using UnityEngine;

public class WrongTrigger : MonoBehaviour {
}
