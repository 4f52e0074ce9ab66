/*
 * Base class for parking spots. ParkingChecker calls CheckSpot each frame, and it counts the spot
 * as reached when the player is close, aligned and nearly still; subclasses add conditions on top
 * of this. Reset clears Parked, shows the spot instantly and rewinds its animations to the first
 * frame. The Animation helpers play them forward or in reverse, and getText returns the level's
 * pickup text unless a subclass overrides it.
 */
using UnityEngine;

public abstract class ParkingSpot : MonoBehaviour {
	[Tooltip("For pickup and Trailer, if true pickup spot will fade out and dissapear on pickup")]
	public bool FadeOutOnPark = true;

    [Tooltip("This is the distance we want to achieve before we can park")]
    public float DistThreshold = 2.5f;
    [Tooltip("This is the angle we are aiming for, if we are within this range then we are parked aslong as we are within distance also")]
    public float AngleThreshold = 15f;
    public bool AllowUpsideDown = true;
    
	[Header("Parking animation")]
	public Animation[] Animation;
    public bool AnimationReverse = true;
    public float AnimationSpeed = 4f;
    public float AnimationDuration = 1.5f; // animation duration in secs for linear anims (depends a bit on the animation)
    
	[Header("Saved in Level")]
	public float TimeToPark;

	[Header("Live Debug Data")]
	[SerializeField]
	public bool Parked;
    /// <summary>
    /// CurrentDistance and CurrentAngle are rewritten by every CheckSpot call so they can be
    /// watched in the inspector.
    /// </summary>
    [SerializeField]
    public float CurrentDistance;
    [SerializeField]
    public float CurrentAngle;

    public virtual void Reset()
    {	
		Parked = false;
		if (FadeOutOnPark) {
			// An instant fade-in, undoing the fade-out from the previous run.
			ParkingChecker.FadeItem(gameObject, false, true, FadeOutOnPark);
		}
		if (Animation != null) 
		{
			foreach (Animation am in Animation) 
			{
				if (am == null) {
					Debug.LogError("Animation assigned but not found in " + name);
					continue;
				}
				foreach (AnimationState state in am) 
				{
					state.time = 0;
				}
				// Sample applies the pose at time 0 before Stop, so the object snaps back to its
				// first frame.
				am.Sample();
				am.Stop();
			}
		}
    }

	public virtual void FadeOutParkingSpot() 
	{
		if (FadeOutOnPark) {
			ParkingChecker.FadeItem(gameObject, true, false, FadeOutOnPark);
		}
	}
    
	public bool AnimationStartForward()
	{
		bool return_value = false;
		
		if (Animation != null)
		{
			foreach (Animation am in Animation)
			{
				if (am == null) {
					continue;
				}
				foreach (AnimationState state in am)
				{
					state.time = 0;
					state.speed = AnimationSpeed;
					
					am.Play(state.name);
					return_value = true;
				}
			}
		}

		return return_value;
	}
	
	public bool AnimationStartBackward()
	{
		bool return_value = false;
		
		if (Animation != null && AnimationReverse)
		{
			foreach (Animation am in Animation)
			{
				if (am == null) {
					continue;
				}
				foreach (AnimationState state in am)
				{
					// Each state starts at its end and plays at negative speed, running back to
					// the start; nothing plays unless AnimationReverse is set.
					state.time = state.length;
					state.speed = -AnimationSpeed;
					
					am.Play(state.name);
					return_value = true;
				}
			}
		}
		
		return return_value;
	}

    public virtual bool CheckSpot()
    {
        // check conditions to count as parking
        Transform playerTransform = ReferenceManager.I.player.transform;
        
        // get angle of player and spot
        CurrentAngle = Vector3.Angle(transform.forward, playerTransform.forward);

        // get distance to spot
        CurrentDistance = Vector3.Distance(playerTransform.position, transform.position);

        // All tests are strict: a distance equal to DistThreshold fails, and the speed must be
        // under 1 unit per second.
        if (CurrentDistance < DistThreshold)
        {
            // Accepts the player facing the same way as the spot or, with AllowUpsideDown, the
            // opposite way: with AngleThreshold 15, angles of 10 and 170 both pass (170 is 10 from
            // 180), but 90 does not.
            if (CurrentAngle < AngleThreshold || (AllowUpsideDown && Mathf.Abs(CurrentAngle - 180) < AngleThreshold))
            {
                // Check velocity
                if (ReferenceManager.I.player.rigidbody.velocity.magnitude < 1)
                {
                    return true;
                }
            }
        }

        return false;
    }
    public virtual string getText() {
        return P_Levels.I.GetCurrentLevelData().pickup;
    }
}
