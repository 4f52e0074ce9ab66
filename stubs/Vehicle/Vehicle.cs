// Stand-ins for the vehicle-physics package's parts that the scripts call. They hold the inputs
// and references; nothing is simulated, and the camera follow only moves over its target.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float motorInput, brakeInput, handbrakeInput;
	public int gearInput;
}

public class CarVisuals : MonoBehaviour { }

public class CarSound : MonoBehaviour
{
	public AudioSource OffroadAudio;
}

public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	public bool reset;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 over = target.position;
		over.y = transform.position.y;
		transform.position = reset ? over : Vector3.Lerp(transform.position, over, 5 * Time.deltaTime);
		reset = false;
	}
}
