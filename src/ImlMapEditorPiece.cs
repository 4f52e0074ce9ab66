using UnityEngine;

public class ImlMapEditorPiece : MonoBehaviour {
}
