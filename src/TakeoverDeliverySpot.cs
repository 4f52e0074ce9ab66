/*
 * Delivery spot of a takeover level. It can only be parked after its paired TakeoverPickupSpot in
 * the level is parked. It stays hidden until ShowSpot is called, and it supplies the level's
 * delivery text.
 */
using UnityEngine;

public class TakeoverDeliverySpot : ParkingSpot {
    [Header("TakeoverDeliverySpot")]
    public bool ShowOnPickup = true;
    public TakeoverPickupSpot Source;
	private TakeoverPickupSpot levelSource;

	public override void Reset()
	{
		base.Reset ();
		
		// Without a Source, levelSource stays null and CheckSpot never passes.
		if (Source == null) {
			Debug.LogError("TakeoverDeliverySpot " + name + " is missing the Source rDeliverySpot reference!");
			return;
		}
		if (levelSource == null) {
			// The reference is resolved by name among LevelData's children and cached, so later
			// resets skip the lookup.
			levelSource = GameManager.I.LevelData.transform.FindChild(Source.name)?.GetComponent<TakeoverPickupSpot>();
			if (levelSource == null) {
				Debug.LogError("LevelData has no active TakeoverPickupSpot with name "+Source.name+"!");
				return;
			} else Debug.Log("found instance: " + levelSource.ToString());
		}

		if (ShowOnPickup) {
			// The spot is hidden instantly at reset; ShowSpot fades it back in.
			ParkingChecker.FadeItem(gameObject, true, true, FadeOutOnPark);
		}
	}

	public override bool CheckSpot()
	{
		return levelSource != null && levelSource.Parked && base.CheckSpot ();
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
