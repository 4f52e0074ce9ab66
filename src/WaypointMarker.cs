/*
 * Minimap arrow that points the player to a distant spot. While the player is farther than
 * MiniMap's ShowDistance from the spot, it is drawn DrawDistance units from the player toward the
 * spot and turned to face it; otherwise it is hidden. init binds it to its SpotMarker. It hides it
 * at once when the spot belongs to a delivery spot shown only after pickup.
 */
using UnityEngine;

public class WaypointMarker : MiniMapMarker {
	SpotMarker spot;
	public float RotateUpAngle = 180f;

	public void init(SpotMarker sm)
	{
		spot = sm;
		if (spot.GetComponentInParent<TargetDeliverSpot>() != null) {
			TargetDeliverSpot tds = spot.GetComponentInParent<TargetDeliverSpot>();
			if (tds.ShowOnPickup) {
				// Hidden instantly, matching the hidden start of its delivery spot.
				ParkingChecker.FadeItem(gameObject, true, true, tds.FadeOutOnPark);
			}
		}
		if (spot.GetComponentInParent<TakeoverDeliverySpot>() != null) {
			TakeoverDeliverySpot tds = spot.GetComponentInParent<TakeoverDeliverySpot>();
			if (tds.ShowOnPickup) {
				ParkingChecker.FadeItem(gameObject, true, true, tds.FadeOutOnPark);
			}
		}
	}

	// Update is called once per frame
	public override void Update () {
		// Does nothing until init has set the spot; this Update never calls base.Update, so
		// orientation comes from LookAt below.
		if (GameManager.I == null || !GameManager.I.inGame || spot == null) {
			return;
		}

		Vector3 dist = ReferenceManager.I.player.transform.position - spot.transform.position;
		float d = dist.magnitude;
		Vector3 pos = transform.position;
		float h = pos.y;

		if (d > MiniMap.Instance.ShowDistance) {
			renderer.enabled = true;
			// The fraction DrawDistance/d places the marker DrawDistance units from the player:
			// with d = 120 and DrawDistance 60, the fraction is 0.5. The fraction stays below 1
			// while ShowDistance is at least DrawDistance.
			pos = Vector3.Lerp(ReferenceManager.I.player.transform.position, spot.transform.position, MiniMap.Instance.DrawDistance/d);
			// Keeps the marker's own height instead of the interpolated one.
			pos.y = h;
			transform.position = pos;

			transform.LookAt(spot.transform);

			if (RotateUpAngle != 0f)
			{
				// After LookAt, the marker is turned about its up axis by RotateUpAngle, which
				// defaults to 180.
				transform.RotateAround(transform.position, transform.up, RotateUpAngle);
			}
		} else {
			renderer.enabled = false;
		}
	}
}
