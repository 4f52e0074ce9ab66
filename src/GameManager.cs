using UnityEngine;
using System.Collections;

public enum GameFailStatus { Health, Oponent }

public class GameManager : ALRORIOSingleton<GameManager> {
	public bool inGame;
	public bool PlayerEnabled;
	public GameObject LevelData;

	[Header("Damage")]
	public bool FloorDamage = true;
	public float FloorSoundTreshold = 0.1f;
	public float FloorDamagePerSecond = 10f;
	public int FloorLayerIndex = 8;
	public float MinDamage = 25f;
	public float DamageHealthFactor = 0.5f;
	public bool AddTimeOnBump = true;
	public bool ShowBumpingText = true;
	public float TimeBetweenDamage = 1f;

	public void StartGame()
	{
		Play(false);
	}

	public void RestartGame()
	{
		foreach (Player car in FindObjectsOfType(typeof(Player))) {
			car.transform.position = car.startingPos;
			car.transform.rotation = car.startingRot;
			StopObject(car.rigidbody, true);
		}
		Play(true);
	}

	private void Play(bool restart)
	{
		inGame = true;
		MinuteCounter.I.ResetCounter();
		foreach (IGameListener listener in FindObjectsOfType(typeof(IGameListener))) {
			if (restart) {
				listener.GameRestart();
			} else {
				listener.GameStart();
			}
		}
		ReferenceManager.I.player.ResetHealth();
		HintText.I.ShowHint();
	}

	public void EnablePlayer()
	{
		PlayerEnabled = true;
		ReferenceManager.I.player.GetComponent<CarStarter>().GameStart();
	}

	public void DisablePlayer()
	{
		PlayerEnabled = false;
		ReferenceManager.I.player.GetComponent<CarStarter>().GameStopped();
	}

	public static void StopObject(Rigidbody body, bool stopRotation)
	{
		body.velocity = Vector3.zero;
		if (stopRotation) {
			body.angularVelocity = Vector3.zero;
		}
	}

	public IEnumerator OnPark(ParkingSpot spot)
	{
		if (spot.AnimationStartForward()) {
			yield return new WaitForSeconds(spot.AnimationDuration);
			spot.AnimationStartBackward();
		}
		spot.FadeOutParkingSpot();
		PickupText.I.ShowPickup(spot.getText());
		if (ParkingChecker.I.CheckWin()) {
			OnWin();
		}
	}

	public void OnWin()
	{
		StopGame();
		Debug.Log("Level won");
		ReferenceManager.I.scoreSystem.roundScore = MinuteCounter.I.GetScoreTime();
		FinalScoreScreen.I.UpdateGUI();
	}

	public void OnFail(int status)
	{
		StopGame();
		Debug.Log("Level failed: " + (GameFailStatus)status);
		if (status == (int)GameFailStatus.Health && ReferenceManager.I.player.fire != null) {
			ReferenceManager.I.player.fire.SetActive(true);
		}
	}

	private void StopGame()
	{
		inGame = false;
		DisablePlayer();
		StopObject(ReferenceManager.I.player.rigidbody, true);
		foreach (IGameListener listener in FindObjectsOfType(typeof(IGameListener))) {
			listener.GameStopped();
		}
	}
}
