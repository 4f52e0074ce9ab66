/*
 * Each frame after updates, turns this object to face the current parking spot, showing its first
 * child only in game and when farther than HideDistance from that spot.
 */
using UnityEngine;

public class LookAtTargetSpot : MonoBehaviour
{
	private float distance;

	public int HideDistance = 15;
	
	private void LateUpdate()
	{
		GameObject SpotObject = ParkingChecker.I.getCurrentSpot();
		
		if(SpotObject == null || !GameManager.I.inGame)
		{
			transform.GetChild(0).renderer.enabled=false;
			return;
		}
		
		distance = Vector3.Distance(this.transform.position, SpotObject.transform.position);
		
		if(distance > HideDistance)
		{
			this.transform.GetChild(0).renderer.enabled=true;
			this.transform.LookAt(SpotObject.transform.position);
		}
		else
		{
			this.transform.GetChild(0).renderer.enabled=false;
		}
	}
}
