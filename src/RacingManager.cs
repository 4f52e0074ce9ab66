/*
 * Runs the race flow as a game listener. On start or restart it freezes the player and stops every
 * active, enabled RacingAI, then on racing levels plays the semaphore countdown before releasing
 * both; other level types just wait a second and enable the player. The player's triggers arrive
 * through PlayerLap, which counts laps, shows lap times and waypoint signs, and calls OnWin. An
 * opponent lap or a wrong-way trigger ends the race as a failure, and the over flag keeps the
 * first result final until the next start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RacingManager : IGameListener
{
	/// <summary>
	/// Set in Awake; the last instance to wake is the one other scripts reach.
	/// </summary>
	public static RacingManager Instance;

	[Header("Oponent settings")]
	public float ResetDistanceTreshold = 0.01f;
	public float ResetTimeout = 1.5f;
	
	public string LapTimePrefix = "Lap Time";
	public string LapTimeSuffix = string.Empty;

	private bool over;
	
	private int lap;
	private Collider lastLap;
	private LevelData currentLevel;

	private float lapTime;

	void Awake()
	{
		Instance = this;
	}

	public override void GameStart()
	{
		// Stopping first keeps a countdown from an earlier start from running alongside the new
		// one.
		StopAllCoroutines();
		StartCoroutine(StartRacing());
	}

	public override void GameRestart()
	{
		GameStart();
	}

	public override void GameStopped()
	{
		StopAllCoroutines();

		// hide semafor
		if(ParkingChecker.I.CurrentParkingRequired == LevelData.LevelType.Racing)
		{
			var semafor = Menu.Instance.GetComponentInChildren<RacingSemaphore>();
			semafor.HideSemafor();
		}

		var sign = Menu.Instance.GetComponentInChildren<RacingSign>();
		sign.HideSign();
	}

	public IEnumerator StartRacing()
	{
		// Per-race state is cleared before the first yield, so crossings during the countdown
		// start from lap 0 and no previous trigger.
		over = false;
		lap = 0;
		lastLap = null;
		lapTime = 0;

		currentLevel = P_Levels.I.GetCurrentLevelData();

		// disable player
		GameManager.I.DisablePlayer();

		// disable and reset oponents
		foreach(var ai in AllRacingAI())
		{
			ai.GameStopped();
			GameManager.StopObject(ai.rigidbody, true);
		}

		// do semaphore only for racing levels
		if(ParkingChecker.I.CurrentParkingRequired == LevelData.LevelType.Racing)
		{
			var semafor = Menu.Instance.GetComponentInChildren<RacingSemaphore>();
			if(semafor == null)
			{	
				Debug.LogError("HUD/Semaphore component not found!");
			}

			semafor.ShowSemafor();
			// Starts at 1 because ShowSemafor already shows texture 0; with 4 textures this waits
			// and advances three times, ending on the last light.
			for(int i = 1; i < semafor.Textures.Length; ++i)
			{
				yield return new WaitForSeconds(semafor.SemaphoreDelay);
				semafor.ShowNextLight();	
			}

			// enable player
			GameManager.I.EnablePlayer();

			// enable oponents
			foreach(var ai in AllRacingAI())
			{
				ai.RacingStart();
			}

			// The last light stays on one more delay after the racers are released.
			yield return new WaitForSeconds(semafor.SemaphoreDelay);
			semafor.HideSemafor();
		}
		else
		{
			var semafor = Menu.Instance.GetComponentInChildren<RacingSemaphore>();
			if(semafor != null)
			{
				semafor.HideSemafor();
			}
			yield return new WaitForSeconds(1);

			GameManager.I.EnablePlayer();
		}
	}

	public bool IsSemaforShown()
	{
		var semafor = Menu.Instance.GetComponentInChildren<RacingSemaphore>();
		if(semafor == null) return false;
		return semafor.enabled && semafor.gameObject.activeInHierarchy && semafor.Index >= 0 && semafor.Index < semafor.Textures.Length;
	}

	private List<RacingAI> AllRacingAI()
	{
		List<RacingAI> result = new List<RacingAI>();
		
		// Scans every GameObject in the scene on each call, keeping only active ones that carry an
		// enabled RacingAI.
		var ais = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach(var go in ais)
		{
			if(!go.activeInHierarchy) continue;
			
			var ai = go.GetComponent<RacingAI>();
			if(ai != null && ai.enabled)
			{
				result.Add(ai);
			}
		}

		return result;
	}

	public Transform GetOponentWaypoints()
	{
		var levelData = GameObject.Find("/LevelData");
		if(levelData.GetComponentsInChildren<RacingWaypoints>().Length != 1)
		{
			Debug.LogError("Only one RacingWaypoints instance allowed par level!");
		}
		return GameObject.Find("/LevelData").GetComponentInChildren<RacingWaypoints>().GetComponentInChildren<AIWaypoints>().transform;

	}


	public void OponentLap(RacingAI ai)
	{
		// Once a win or loss is set, later crossings from either side are ignored until
		// StartRacing clears the flag.
		if(over || !GameManager.I.inGame) return;
		over = true;

		// Velocity is saved around OnFail and put back, so the car keeps its speed whatever the
		// failure handling does to it.
		var velocity = ReferenceManager.I.player.rigidbody.velocity;
		GameManager.I.OnFail((int) GameFailStatus.Oponent);
		ReferenceManager.I.player.rigidbody.velocity = velocity;

		// prevent player going back before beeing destroyed
		ReferenceManager.I.carControl.gearInput = 0;
	}

	public void PlayerLap(Collider other)
	{
		if(over || !GameManager.I.inGame) return;

		if(other.gameObject.GetComponent<WrongTrigger>() != null)
		{
			// A WrongTrigger counts as losing, through the same path as an opponent finishing.
			OponentLap(null);
			return;
		}
		//RacingWaypoint
		if(other.gameObject.GetComponent<RacingPlayerWaypoint>() != null)
		{
			StartCoroutine(ShowSign(other.gameObject.GetComponent<RacingPlayerWaypoint>().Index));
			return;
		}

		// Only a valid crossing, through another trigger than the last, can reach RacingLapCount
		// and win. The first crossing and repeats of the last trigger are undone.
		bool valid = lastLap != null && lastLap != other;
		// Trace with RacingLapCount 2: crossing A first has no lastLap, so lap goes to 1 and back
		// to 0; crossing B next is valid and shows lap 1's time; crossing A again makes lap 2 and
		// wins.
		if(++lap >= currentLevel.RacingLapCount && valid)
		{
			// win

			over = true;
			var velocity = ReferenceManager.I.player.rigidbody.velocity;
			var angularVelocity = ReferenceManager.I.player.rigidbody.angularVelocity;
			GameManager.I.OnWin();
			ReferenceManager.I.player.rigidbody.velocity = velocity;
			ReferenceManager.I.player.rigidbody.angularVelocity = angularVelocity;
			
			// prevent player going back before beeing destroyed
			ReferenceManager.I.carControl.gearInput = 0;
		}
		else if(valid)
		{
			// valid lap
			AnalyticsManager.I.OnLap(lap);

			float time = MinuteCounter.I.GetScoreTime();
			// Lap time is score time minus the time stored at the previous valid lap; e.g. 125.7 s
			// gives mins 2, secs 5, shown as 02:05.
			float laptime = time - lapTime;
			lapTime = time;

			int mins = Mathf.FloorToInt(laptime / 60);
			int secs = Mathf.FloorToInt(laptime - mins * 60);

			PickupText.I.ShowPickup(LapTimePrefix + " " + string.Format("{0:00}:{1:00}",mins,secs) + " " + LapTimeSuffix);
			SoundManager.Instance.PlaySemaphoreGo();
		}
		else
		{
			// invalid lap
			lap--;
		}
		
		// Stored for every crossing that gets here, invalid ones included, so the next crossing is
		// judged against this trigger.
		lastLap = other;
	}


	private IEnumerator ShowSign(int Index)
	{
		var sign = Menu.Instance.GetComponentInChildren<RacingSign>();
		// Blinks the waypoint's sign three times, each on and off phase lasting SemaphoreDelay.
		for(int i = 0; i < 3; ++i)
		{
			sign.ShowSign(Index);
			yield return new WaitForSeconds(sign.SemaphoreDelay);
			sign.HideSign();
			yield return new WaitForSeconds(sign.SemaphoreDelay);
		}
	}
}
