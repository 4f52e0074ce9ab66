using UnityEngine;

public class BrakePedal : Pedala {
	void LateUpdate()
	{
		if (GameManager.I.inGame) {
			ReferenceManager.I.carControl.brakeInput = IsPressed() ? 1 : 0;
		}
	}
}
