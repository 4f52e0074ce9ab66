/*
 * Each frame while the player is enabled, tests every parking spot of the current level and
 * reports the first newly parked one to GameManager.OnPark. GameStart collects and resets the
 * spots. It picks the TargetSpot and the TargetPickupSpot with the lowest TimeToPark as the
 * current goals, which getCurrentSpot and IsPickedUp expose. CheckWin reports whether all spots
 * are parked. The static FadeItem shows or hides a whole object tree, fading through FadeScript
 * where one is present.
 */
using UnityEngine;

// Checks if player hits the spot
public class ParkingChecker : IGameListener {
	
	/// <summary>
	/// Set in Awake; TakeoverPickupSpot reads lastSpot through this instance.
	/// </summary>
	public static ParkingChecker I;

	TargetSpot targetSpot;
	TargetPickupSpot targetPickupSpot;

    [Tooltip("Turn this on if you want to see the players angle and distance from the parking spot")]
    public bool debug;
    /// <summary>
    /// The spot parked most recently; cleared on every start.
    /// </summary>
    public ParkingSpot lastSpot { get; private set; }

    public LevelData.LevelType CurrentParkingRequired { get { return P_Levels.I.GetCurrentLevelData().levelType; } }

    ParkingSpot[] parkingSpots;

    void Awake()
    {
		I = this;
    }
    
    public override void GameStart()
    {
		ParkingSpot[] currentSpots = GameManager.I.LevelData.GetComponentsInChildren<ParkingSpot>();
        
        // On this early return, the spots and targets from the previous run are left as they were.
        if (currentSpots == null || currentSpots.Length == 0)
        {
            Debug.LogError("No ParkingSpots found in game!");
            return;
        }

        lastSpot = null;
        parkingSpots = currentSpots;
		targetSpot = null;
		targetPickupSpot = null;

        foreach (ParkingSpot ps in currentSpots)
        {
            // Every spot is reset before targets are chosen, so Parked starts false for the new
            // run.
            ps.Reset();
            
            if (ps is TargetSpot)
            {
                // Keep the spot with the lowest time to park
                if (targetSpot == null || ps.TimeToPark < targetSpot.TimeToPark)
                {
                    targetSpot = ps as TargetSpot;
                }
            }
			if (ps is TargetPickupSpot)
			{
				// Ties keep the spot found first, since the comparison is strict.
				if (targetPickupSpot == null || ps.TimeToPark < targetPickupSpot.TimeToPark)
				{
					targetPickupSpot = ps as TargetPickupSpot;
				}
			}
        }
    }

    public override void GameRestart()
    {
        GameStart();
    }

    public void ResetChecker()
    {
    }

	public GameObject getCurrentSpot() {
		// Pickup, trailer and takeover levels point at the pickup spot until it is parked, then at
		// the target. A takeover pickup is a TargetSpot, so it is the target itself.
		if (CurrentParkingRequired == LevelData.LevelType.Pickup || CurrentParkingRequired == LevelData.LevelType.Trailer || CurrentParkingRequired == LevelData.LevelType.Takeover) {
			if (targetPickupSpot != null && !IsPickedUp ()) {
				return targetPickupSpot.gameObject;
			}
		}
		return targetSpot != null ? targetSpot.gameObject : null;
	}

	public TargetPickupSpot getCurrentTargetPickupSpot() {
		return targetPickupSpot;
	}

	/// <summary>
	/// Depth-first search by name: it checks the parent's direct children first, then recurses into
	/// each child in order, and returns null when no descendant matches.
	/// </summary>
	private GameObject FindChild(Transform parent, string name) {

		Transform childTransform = parent.FindChild(name);
		if (childTransform) {
			return childTransform.gameObject;
		}
		foreach (Transform child in parent) {
			GameObject go = FindChild(child, name);
			if (go) {
				return go;
			}
		}
		return null;
	}

	void Update ()
	{
		if (CurrentParkingRequired == LevelData.LevelType.Racing)
		{
			// Disabling stops later Update calls; the parking check below still runs in this
			// frame.
			enabled = false;
		}

		// Without a target spot, no parking is ever checked.
		if (targetSpot != null && GameManager.I.PlayerEnabled)
		{
			// Check if player is parked
			CheckParking();
		}
    }

    void CheckParking()
    {
        // No spot can be parked while the player's fire object is active.
        if (ReferenceManager.I.player.fire != null && ReferenceManager.I.player.fire.activeSelf)
            return;

		foreach (ParkingSpot spot in parkingSpots)
		{
			// Parked spots are skipped, so each spot is reported at most once per run.
			if (!spot.Parked) {
                if (spot.CheckSpot())
                {
					spot.Parked = true;
                    lastSpot = spot;
                    StartCoroutine(GameManager.I.OnPark(spot));
                    // At most one spot is parked per frame, the first in array order.
                    break;
				}
			}
		}
    }

	public bool CheckWin()
	{
		// Starts true and ANDs in each spot's Parked, so any unparked spot gives false and an
		// empty array gives true.
		bool return_value = true;

		foreach (ParkingSpot spot in parkingSpots) 
		{
			return_value &= spot.Parked;
		}

		return return_value;
	}

	public bool IsPickedUp() {
		if (targetPickupSpot == null) {
			return false;
		}
		return targetPickupSpot.Parked;
	}

	public static void FadeItem(GameObject go, bool fadeOut, bool instant, bool alphaFade)
	{
		if (go == null) {
			return;
		}
		// The collider is turned off while the object is hidden and back on when it is shown.
		if (go.GetComponent<BoxCollider>() != null) {
			go.GetComponent<BoxCollider>().enabled = !fadeOut;
		}
		// Children are handled first; each one uses its own FadeScript or SetActive.
		foreach (Transform child in go.transform) {
			FadeItem(child.gameObject, fadeOut, instant, alphaFade);
		}

		if (alphaFade && go.GetComponent<FadeScript>() == null)
		{
			// With alphaFade, a FadeScript is added when missing, so the object fades instead of
			// toggling active.
			go.AddComponent<FadeScript>();
		}

		FadeScript fade = go.GetComponent<FadeScript>();
		
		if (fade != null)
		{
			if (!go.activeSelf) {
				// An inactive object is activated before the fade call, in either direction.
				go.SetActive (true);
			}
			if (instant) {
				fade.FadeInstant(fadeOut);
			} else if (fadeOut) {
				fade.FadeOut();
			} else {
				fade.FadeIn();
			}
		} else {
			// Without a FadeScript, the object is simply deactivated or activated.
			if (fadeOut) {
				go.SetActive(false);
			} else {
				go.SetActive(true);
			}
		}
	}
}
