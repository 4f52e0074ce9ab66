using UnityEngine;

/// <summary>
/// Opponent that drives the route's waypoints in order once the race starts.
/// </summary>
public class RacingAI : MonoBehaviour {
	public float Speed = 10f;

	private Vector3 startPos;
	private Quaternion startRot;
	private Transform route;
	private int next = -1;

	void Awake()
	{
		startPos = transform.position;
		startRot = transform.rotation;
	}

	public void RacingStart()
	{
		route = RacingManager.Instance.GetOponentWaypoints();
		next = 0;
	}

	void Update()
	{
		if (next < 0) {
			return;
		}
		Vector3 target = route.GetChild(next).position;
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
		if (transform.position == target && ++next == route.childCount) {
			next = -1;
			RacingManager.Instance.OponentLap(this);
		}
	}

	public void GameStopped()
	{
		next = -1;
		transform.position = startPos;
		transform.rotation = startRot;
	}
}
