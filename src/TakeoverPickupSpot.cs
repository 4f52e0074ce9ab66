/*
 * Pickup spot of a takeover level, where the player parks, leaves their car and drives on in a
 * second car placed in the level. Reset restores the level: it hides the takeover car, shows the
 * carried item, then brakes and stops the takeover car. It then selects a player vehicle and
 * starts it. When this spot is parked, FadeOutParkingSpot reveals the paired delivery spot, swaps
 * the visible items and hands control to the takeover car. As a TargetSpot, it can be chosen by
 * ParkingChecker as the level's target.
 */
using UnityEngine;

public class TakeoverPickupSpot : TargetSpot {
	public bool TakeoverFadeIn = true;
	
	[Header("TakeoverPickupSpot")]
	public TakeoverDeliverySpot Target;
	private TakeoverDeliverySpot levelTarget;
	public TakeoverCar Takeover;
	private TakeoverCar Car;

	public override void Reset()
	{
		base.Reset ();
		
		// A missing reference ends the reset after the base part, leaving both cars untouched.
		if (Target == null) {
			Debug.LogError("TakeoverPickupSpot " + name + " is missing the Takeover DeliverySpot reference!");
			return;
		} else if (Takeover == null) {
			Debug.LogError("Takeover Car must be set!");
			return;
		}

		if (levelTarget == null) {
			// Target and Takeover are resolved by name among LevelData's children and cached
			// across resets.
			levelTarget = GameManager.I.LevelData.transform.FindChild(Target.name)?.GetComponent<TakeoverDeliverySpot>();
			if (levelTarget == null) {
				Debug.LogError("LevelData has no active TakeoverDeliverySpot with name "+Target.name+"!");
				return;
			} else Debug.Log("found instance: " + levelTarget.ToString());
		}
		if (Car == null) {
			Car = GameManager.I.LevelData.transform.FindChild(Takeover.name)?.GetComponent<TakeoverCar>();
			if (Car == null) {
				Debug.LogError("LevelData has no active Car with name "+Takeover.name+", no car found in level for TakeoverDeliverySpot!");
				return;
			} else Debug.Log("Found takeover car instance: " + Car.ToString());
		}

		if (TakeoverFadeIn) {
			ParkingChecker.FadeItem(Car.gameObject, true, true, FadeOutOnPark);

			// If the player object itself carries PlayerPickedUpItem, the whole player is faded;
			// otherwise only children whose PickupName equals the delivery spot's name.
			if (ReferenceManager.I.player.GetComponent<PlayerPickedUpItem> () != null) {
				ParkingChecker.FadeItem (ReferenceManager.I.player.gameObject, false, true, FadeOutOnPark);
			} else {
				PlayerPickedUpItem[] pp = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
				foreach (PlayerPickedUpItem ppui in pp) {
					if (ppui.PickupName.Equals(levelTarget.name)) {
						ParkingChecker.FadeItem (ppui.gameObject, false, true, FadeOutOnPark);
					}
				}
			}
		}

		// The takeover car is stopped with its handbrake on, so it waits in place until the
		// takeover.
		Car.GetComponent<CarVisuals>().enabled = false;
		Car.GetComponent<Player>().ResetHealth();
		Car.GetComponent<CarControl>().handbrakeInput = 1;
		GameManager.StopObject(Car.rigidbody, true);
		Car.GetComponent<CarStarter>().GameStopped();
		
		// ReferenceManager.I.player is read only after SelectVehicle, so newCar is whichever
		// vehicle the selection made active.
		VehicleSelection.I.SelectVehicle();
		Player newCar = ReferenceManager.I.player;

		newCar.GetComponent<CarVisuals>().enabled = true;
		newCar.GetComponent<Player>().ResetHealth();
		GameManager.StopObject(newCar.rigidbody, true);
		newCar.GetComponent<CarStarter>().GameStart();
		GameManager.I.EnablePlayer();
	}

	public override bool CheckSpot()
	{
		// Does not count while the last parked spot is a TakeoverPickupSpot, so one pickup cannot
		// directly follow another.
		return ((ParkingChecker.I.lastSpot == null || !(ParkingChecker.I.lastSpot is TakeoverPickupSpot)) && base.CheckSpot());
	}

	public override void FadeOutParkingSpot() 
	{
		base.FadeOutParkingSpot();

		levelTarget.ShowSpot();

		if (TakeoverFadeIn) {
			
			ParkingChecker.FadeItem (Car.gameObject, false, false, FadeOutOnPark);
			
			// These fades read the current player before DoTakeover runs, so the carried item is
			// faded on the car being left.
			if (ReferenceManager.I.player.GetComponent<PlayerPickedUpItem> () != null) {
				ParkingChecker.FadeItem (ReferenceManager.I.player.gameObject, true, false, FadeOutOnPark);
			} else {
				PlayerPickedUpItem[] pp = ReferenceManager.I.player.GetComponentsInChildren<PlayerPickedUpItem>();
				foreach (PlayerPickedUpItem ppui in pp) {
					if (ppui.PickupName.Equals(levelTarget.name)) {
						ParkingChecker.FadeItem (ppui.gameObject, true, false, FadeOutOnPark);
					}
				}
			}
		}

		// Runs last because it changes the active car, which the lines above still read as the old
		// one.
		DoTakeover ();
	}

	private void DoTakeover() {
		Player oldCar = ReferenceManager.I.player;
		oldCar.GetComponent<CarVisuals>().enabled = false;
		oldCar.GetComponent<CarControl>().handbrakeInput = 1;
		GameManager.StopObject(oldCar.rigidbody, true);
		oldCar.GetComponent<CarStarter>().GameStopped();

		Car.GetComponent<CarVisuals>().enabled = true;
		Car.GetComponent<CarStarter>().GameStart();

		ReferenceManager.I.SetActiveCar(Car.GetComponent<Player>());
	}
}
