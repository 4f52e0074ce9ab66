/*
 * A pickup spot tied by name to a delivery spot and an item inside the level data. Reset finds
 * those level copies once, caches them, and puts the level item and the matching items carried
 * under the player car into opposite fade states; fading this spot out after parking shows the
 * delivery spot and swaps those states. The spot only counts as parked when the last spot was not
 * another pickup spot.
 */
using UnityEngine;

public class TargetPickupSpot : TargetSpot
{
	[Header("TargetPickupSpot")]
	public TargetDeliverSpot Target;

	[Header("PickupItem")]
	public GameObject PickupItem;


	private TargetDeliverSpot levelTarget;
	private GameObject levelPickupItem;
	
	public override void Reset()
	{
		base.Reset();
		
		if(Target == null)
		{
			Debug.LogError("TargetPickupSpot " + name + " is missing the Target DeliverySpot reference!");
			return;
		}
		
		if(levelTarget == null)
		{
			// The lookup goes by Target's name among LevelData's direct children, so the
			// referenced object serves only as a name; caching spares later Resets the search.
			levelTarget = GameManager.I.LevelData.transform.FindChild(Target.name)?.GetComponent<TargetDeliverSpot>();
			if(levelTarget == null)
			{
				Debug.LogError("LevelData has no active TargetDeliverSpot with name " + Target.name + "!");
				return;
			}
			else
			{
				Debug.Log("found instance: " + levelTarget);
			}
		}

		if(levelPickupItem == null && PickupItem != null)
		{
			levelPickupItem = GameManager.I.LevelData.transform.FindChild(PickupItem.name)?.gameObject;
			if(levelPickupItem == null)
			{
				Debug.LogError("LevelData has no active PickupItem with name " + PickupItem.name + "!");
				return;
			}
			else
			{
				Debug.Log("found instance: " + levelPickupItem);
			}
		}
		
		
		
		if(levelPickupItem != null)
		{
			ParkingChecker.FadeItem(levelPickupItem, false, true, FadeOutOnPark);
			PlayerPickedUpItem[] items = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
			foreach(PlayerPickedUpItem item in items)
			{
				// Carried items match the level item by name, so every child with that PickupName
				// fades together.
				if(item.PickupName.Equals(levelPickupItem.name))
				{
					ParkingChecker.FadeItem(item.gameObject, true, true, FadeOutOnPark);
				}
			}
		}
	}


	public override bool CheckSpot()
	{
		// Blocks two pickups in a row: this spot counts only when nothing was parked yet or the
		// last spot was not a pickup.
		return (ParkingChecker.I.lastSpot == null || !(ParkingChecker.I.lastSpot is TargetPickupSpot)) && base.CheckSpot();
	}
	
	public override void FadeOutParkingSpot()
	{
		base.FadeOutParkingSpot();
		// levelTarget is set only by Reset, so Reset must have found it before this runs.
		levelTarget.ShowSpot();
		
		if(levelPickupItem != null)
		{
			ParkingChecker.FadeItem(levelPickupItem, true, false, FadeOutOnPark);
			PlayerPickedUpItem[] items = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
			foreach(PlayerPickedUpItem item in items)
			{
				if(item.PickupName.Equals(levelPickupItem.name))
				{
					ParkingChecker.FadeItem(item.gameObject, false, false, FadeOutOnPark);
				}
			}
		}
	}
}
