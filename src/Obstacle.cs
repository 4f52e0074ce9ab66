/*
 * Damages the player when the player collides with this object. It then plays its animations from
 * the start, can disable its collider, activates the listed objects and destroys itself after a
 * delay. Collisions with anything other than the current player do nothing.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {
    public int Damage = 100;

    public bool DisableColliderOnHit = false;

    public bool DestroyOnHit = true;
    public float DestroyDelay = 1; // delay before destroying
    public GameObject[] EnableOnHit;

	[Header("Animation on collision")]
	public Animation[] Animation;
	public float AnimationSpeed = 1f;

	public void OnCollisionEnter(Collision hit)
	{
		// early out
		if (ReferenceManager.I.player.gameObject != hit.gameObject) {
			return;
		}

		// Play animation
		AnimationStartForward();

		// we hit the player
		ReferenceManager.I.player.HitPlayer(Damage);

		if (DisableColliderOnHit) {
			collider.enabled = false;
		}

		// do stuff on hit 
		foreach (GameObject go in EnableOnHit) 
		{
			go.SetActive(true);
		}
		if (DestroyOnHit) {
			StartCoroutine(DelayedDestroyOnHit()); // Blow up after delay
		}
	}
	
	public IEnumerator DelayedDestroyOnHit()
	{
		// With a delay of zero or less, the object is destroyed in the same frame the coroutine
		// starts.
		if (DestroyDelay > 0)
		{
			yield return new WaitForSeconds(DestroyDelay);
		}
		Destroy(gameObject);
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
				// Each state of each assigned Animation is rewound to 0 and played at
				// AnimationSpeed; returns true if any state was started, false for an empty or
				// all-null array.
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
}
