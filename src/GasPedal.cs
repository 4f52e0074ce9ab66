using UnityEngine;

public class GasPedal : Pedala {
	void LateUpdate()
	{
		if (GameManager.I.inGame) {
			ReferenceManager.I.carControl.motorInput = IsPressed() ? 1 : 0;
		}
	}
}
