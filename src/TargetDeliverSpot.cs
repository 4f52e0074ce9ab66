/*
 * Delivery spot for a pickup level. It counts as parked only after its paired TargetPickupSpot is
 * parked. It starts hidden together with an optional delivery item. When parked, it shows that
 * item and fades out the matching item the player carries. ShowSpot fades the spot in, and getText
 * returns the level's delivery text.
 */
using UnityEngine;

public class TargetDeliverSpot : ParkingSpot {
	[Header("TargetDeliverSpot")]
	public bool ShowOnPickup = true;
	public TargetPickupSpot Source;
	private TargetPickupSpot levelSource;

	[Header("DeliverItem")]
	public GameObject DeliverItem;
	private GameObject levelDeliverItem;

	public override void Reset()
	{
		base.Reset ();
		
		if (Source == null) {
			Debug.LogError("TargetDeliverSpot " + name + " is missing the Source PickupSpot reference!");
			return;
		}
		if (levelSource == null) {
			// Source and DeliverItem are resolved by name among LevelData's children and cached
			// across resets.
			levelSource = GameManager.I.LevelData.transform.FindChild(Source.name)?.GetComponent<TargetPickupSpot>();
			if (levelSource == null) {
				Debug.LogError("LevelData has no active TargetPickupSpot with name "+Source.name+"!");
				return;
			} else Debug.Log("found instance: " + levelSource.ToString());
		}

		// DeliverItem is optional; a failed lookup returns before the hide steps below, leaving
		// the spot visible.
		if (levelDeliverItem == null && DeliverItem != null) {
			levelDeliverItem = GameManager.I.LevelData.transform.FindChild(DeliverItem.name)?.gameObject;
			if (levelDeliverItem == null) {
				Debug.LogError("LevelData has no active DeliverItem with name "+DeliverItem.name+"!");
				return;
			} else Debug.Log("found instance: " + levelDeliverItem.ToString());
		}

		if (ShowOnPickup) {
			ParkingChecker.FadeItem(gameObject, true, true, FadeOutOnPark);
		}
		if (levelDeliverItem != null) {
			ParkingChecker.FadeItem(levelDeliverItem, true, true, FadeOutOnPark);
		}
	}
	
	public override bool CheckSpot() {
		return levelSource != null && levelSource.Parked && base.CheckSpot ();
	}
	
	public override void FadeOutParkingSpot() 
	{
		base.FadeOutParkingSpot();

		if (levelDeliverItem != null) {
			ParkingChecker.FadeItem(levelDeliverItem, false, false, FadeOutOnPark);

			PlayerPickedUpItem[] pp = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
			foreach (PlayerPickedUpItem ppui in pp) {
				// The carried item is found by matching its PickupName against the name of the
				// pickup spot's PickupItem.
				if (ppui.PickupName.Equals(levelSource.PickupItem.name)) {
					ParkingChecker.FadeItem(ppui.gameObject, true, false, FadeOutOnPark);
				}
			}
		}
	}

	public void ShowSpot() {
		if (ShowOnPickup) {
			ParkingChecker.FadeItem(gameObject, false, false, FadeOutOnPark);
		}
	}

    public override string getText()
    {
        return P_Levels.I.GetCurrentLevelData().deliver;
    }
}
