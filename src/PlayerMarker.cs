using UnityEngine;

public class PlayerMarker : MiniMapMarker {
	public float RotateUpAngle = 180f;

	// Update is called once per frame
	public override void Update () {
		if (GameManager.I != null && GameManager.I.inGame)
		{
			Transform player_transform = ReferenceManager.I.player.transform;

			// Simply follow player, as long as the marker is child of camera we are fine on rotation
			transform.position = new Vector3(player_transform.position.x, transform.position.y, player_transform.position.z);
			transform.rotation = player_transform.rotation;

			if (RotateUpAngle != 0f)
			{
				// Turns about the marker's own up axis. The default 180 flips it to the opposite
				// heading, and 0 skips the turn.
				transform.RotateAround(transform.position, transform.up, RotateUpAngle);
			}
		}

		// Runs last, so the yaw-only flattening applies after the copied player rotation.
		base.Update();
	}
}
