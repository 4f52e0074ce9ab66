using UnityEngine;

public class CarStarter : MonoBehaviour {
	public void GameStart()
	{
		GetComponent<CarControl>().enabled = true;
		GetComponent<CarControl>().handbrakeInput = 0;
	}

	public void GameStopped()
	{
		GetComponent<CarControl>().enabled = false;
	}
}
