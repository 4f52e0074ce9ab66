/*
 * Tracks the car's health as a float and reports a health failure to GameManager when it falls to
 * zero or below. Only the instance that ReferenceManager holds as the player takes offroad damage
 * each frame, collision damage and lap triggers. Collision damage grows with the squared impact
 * speed, then further hits are blocked for TimeBetweenDamage by a coroutine. ResetHealth refills
 * health from PlayerHealth and reopens hits.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This script contains health data for one player and has function to take damage from collisions and offroad driving.
/// </summary>
public class Player : MonoBehaviour
{
	[HideInInspector]
	public Vector3 startingPos;
	[HideInInspector]
	public Quaternion startingRot;
	public GameObject fire;
	
	//Debug data
	[Header("Debug Data")]
	public float MPlayerHealth;
	public int PlayerHealth = 300;
	public bool _canBeHit = true;
	
	
	void Start()
	{
		startingPos = transform.position;
		startingRot = transform.rotation;
	}
	
	void Update ()
	{
		if(GameManager.I == null || !GameManager.I.PlayerEnabled)
		{
			return;
		}
		
		if(this != ReferenceManager.I.player)
		{
			return;
		}
		
		var audio = ReferenceManager.I.player.GetComponent<CarSound>().OffroadAudio;
		
		if(GameManager.I.FloorDamage
		   && audio.volume > GameManager.I.FloorSoundTreshold 
		   && audio.isPlaying)
		{
			// Damage per second times frame time gives a per-frame amount, e.g. 10 per second at
			// 0.02 s frames takes 0.2 health.
			HitPlayer(GameManager.I.FloorDamagePerSecond * Time.deltaTime);
		}
	}
	

	public int CurrentHealth()
	{
		return (int) this.MPlayerHealth;
	}


	public void HitPlayer(float damage)
	{
		MPlayerHealth -= damage;
		
		// PlayerHealth above zero acts as a switch: at zero or below, health can drop without
		// failing the level.
		if(this.PlayerHealth > 0 && this.MPlayerHealth <= 0)
		{
			if(GameManager.I.inGame)
			{
				GameManager.I.OnFail((int) GameFailStatus.Health);
			}
		}
	}

	public void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag == "Player" || ReferenceManager.I.player != this)
		{
			return;
		}
		
		if(hit.gameObject.layer == GameManager.I.FloorLayerIndex || hit.gameObject.tag == "Floor")
		{
			return;
		}
		
		if(hit.relativeVelocity.sqrMagnitude >= GameManager.I.MinDamage)
		{
			if(_canBeHit)
			{
				_canBeHit = false;
				// Uses squared speed, truncated to int after scaling: relative speed 10 gives 100,
				// and a factor of 0.5 takes 50 health.
				this.HitPlayer((int)(hit.relativeVelocity.sqrMagnitude * GameManager.I.DamageHealthFactor));
				
				if(GameManager.I.AddTimeOnBump)
				{
					MinuteCounter.I.AddPenalty();
				}
				
				if(GameManager.I.ShowBumpingText)
				{
					if(PenaltyText.I != null)
					{
						PenaltyText.I.ShowPenalty();
					}
				}
				
				StartCoroutine(ResetCanBeHit());
			}
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(ReferenceManager.I.player == this)
		{
			RacingManager.Instance.PlayerLap(other);
		}
	}
	
	public IEnumerator ResetCanBeHit()
	{
		yield return new WaitForSeconds(GameManager.I.TimeBetweenDamage);
		_canBeHit = true;
	}
	
	public void ResetHealth()
	{
		this._canBeHit = true;
		MPlayerHealth = PlayerHealth;
		
		if(fire != null)
			fire.SetActive(false);
	}
}
