using UnityEngine;

public class MenuItem : MonoBehaviour {
	public Rect Position;
	public TextAnchor Alignment;

	public virtual void Init() {}

	public virtual void Draw() {}
}
