using UnityEngine;

public class MiniMapMarker : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		renderer.enabled = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Make sure marker always faces up, not rotating with parent
		if (GameManager.I != null && GameManager.I.inGame)
		{
			// Keeps only yaw, dropping pitch and roll inherited from the parent.
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		}
	}
}
