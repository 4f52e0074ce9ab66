/*
 * Map editor piece whose loaded flag starts false on Awake.
 */
using UnityEngine;

public class TakeoverCar : ImlMapEditorPiece {
	public bool loaded { get; private set; }

	void Awake() {
		loaded = false;
	}
}
