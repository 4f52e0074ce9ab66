using UnityEngine;

/// <summary>
/// Pickup spot that reveals its linked delivery spot when parked in, and swaps the carried item
/// between the level copy and the copy on the player's car.
/// </summary>
public class TargetPickupSpot : TargetSpot
{
	[Header("TargetPickupSpot")]
	public TargetDeliverSpot Target;

	[Header("PickupItem")]
	public GameObject PickupItem;


	/// <summary>
	/// Copies under LevelData matched by name to the assigned references; looked up once and kept
	/// across resets.
	/// </summary>
	private TargetDeliverSpot Target1;
	private GameObject PickupItem1;
	
	public override void Reset()
	{
		base.Reset();
		
		if(Target == null)
		{
			Debug.LogError("TargetPickupSpot " + name + " is missing the Target DeliverySpot reference!");
			return;
		}
		
		if(Target1 == null)
		{
			Target1 = GameManager.I.LevelData.transform.FindChild(Target.name)?.GetComponent<TargetDeliverSpot>();
			if(Target1 == null)
			{
				Debug.LogError("LevelData has no active TargetDeliverSpot with name " + Target.name + "!");
				return;
			}
			else
			{
				Debug.Log("found instance: " + Target1);
			}
		}

		if(PickupItem1 == null && PickupItem != null)
		{
			PickupItem1 = GameManager.I.LevelData.transform.FindChild(PickupItem.name)?.gameObject;
			if(PickupItem1 == null)
			{
				Debug.LogError("LevelData has no active PickupItem with name " + PickupItem.name + "!");
				return;
			}
			else
			{
				Debug.Log("found instance: " + PickupItem1);
			}
		}
		
		
		
		if(PickupItem1 != null)
		{
			// The level item and the player's carried item of the same name always get opposite
			// fade flags; FadeOutParkingSpot swaps both.
			ParkingChecker.FadeItem(PickupItem1, false, true, FadeOutOnPark);
			PlayerPickedUpItem[] items = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
			foreach(PlayerPickedUpItem item in items)
			{
				if(item.PickupName.Equals(PickupItem1.name))
				{
					ParkingChecker.FadeItem(item.gameObject, true, true, FadeOutOnPark);
				}
			}
		}
	}


	public override bool CheckSpot()
	{
		// Counts only if the last parked spot was not a pickup spot, so two pickups cannot follow
		// each other directly.
		return (ParkingChecker.I.lastSpot == null || !(ParkingChecker.I.lastSpot is TargetPickupSpot)) && base.CheckSpot();
	}
	
	public override void FadeOutParkingSpot()
	{
		base.FadeOutParkingSpot();
		Target1.ShowSpot();
		
		if(PickupItem1 != null)
		{
			ParkingChecker.FadeItem(PickupItem1, true, false, FadeOutOnPark);
			PlayerPickedUpItem[] items = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
			foreach(PlayerPickedUpItem item in items)
			{
				if(item.PickupName.Equals(PickupItem1.name))
				{
					ParkingChecker.FadeItem(item.gameObject, false, false, FadeOutOnPark);
				}
			}
		}
	}
}
