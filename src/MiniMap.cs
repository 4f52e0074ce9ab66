/*
 * Sets up a corner minimap camera when a game starts. It sizes the camera's viewport to a
 * placeholder found in the active menu screen, and can make the camera follow the same target as
 * the main camera. It also spawns a waypoint marker under each spot marker in the level. Restart
 * repeats the whole setup, and stopping the game switches the camera off. Instance is set in Awake
 * and read by WaypointMarker for its distances.
 */
using UnityEngine;

public class MiniMap : IGameListener 
{
    public static MiniMap Instance;
	public bool FollowPlayer;
	private Rect r;

	[Header("Waypoints")]
	public bool CreateWaypoints = true; // Create markers for waypoint spots
	public int DrawDistance = 60; // Distance the marker is drawn at when the spot is far away
	public int ShowDistance = 70; // Distance to player to start showing marker

	void Awake()
	{
		Instance = this;
	}
	
	public override void GameStart () 
	{
		// The camera stays off if the placeholder check below fails, so no minimap appears on a
		// menu screen without one.
		camera.enabled = false;

        MiniMapPlaceholder placeholder = Menu.Instance.ActiveMenuScreen.gameObject.GetComponentInChildren<MiniMapPlaceholder>();

        if (placeholder == null || placeholder.enabled == false || placeholder.gameObject.activeInHierarchy == false)
		{
			Debug.LogError("MiniMapPlaceholder not found in menu or not enabled");
			return;
		}
		
		r = Menu.TransformRect(placeholder.Position, placeholder.Alignment);
		// Converts the pixel rect to a normalized viewport rect, flipping y because r.y is treated
		// as measured from the top while the viewport starts at the bottom; on a 1000x800 screen,
		// r = (700, 50, 200, 200) gives (0.7, 0.6875, 0.2, 0.25).
		camera.rect = new Rect((r.x / Screen.width), (1 - (r.y / Screen.height) - (r.height / Screen.height)), 
			(r.width / Screen.width), (r.height / Screen.height));
		
		camera.enabled = true;
		
		SetTarget();

		// Waypoint markers
		if (CreateWaypoints) {
			WaypointMarker wpm = transform.parent.GetComponentInChildren<WaypointMarker>();
			// The marker found under the parent is used as a template: it is hidden here and
			// cloned once per spot.
			wpm.renderer.enabled = false;

			SpotMarker[] sm = GameManager.I.LevelData.GetComponentsInChildren<SpotMarker>();
			if (sm != null || sm.Length > 0) {
				foreach (SpotMarker m in sm) {
					// Spots that already hold a marker are skipped, so a restart does not add a
					// second one.
					if (!m.GetComponentInChildren<WaypointMarker>()) {
						GameObject clone = Instantiate(wpm.gameObject, m.transform.position, m.transform.rotation) as GameObject;
						// Parenting the clone keeps it attached to its spot.
						clone.transform.parent = m.transform;
						clone.renderer.enabled = true;
						
						WaypointMarker new_wp = clone.GetComponent<WaypointMarker>();
						new_wp.init(m);
					}
				}
			}
		}

	}
	
	public void SetTarget()
	{
		CamSmoothFollow cam = GetComponent<CamSmoothFollow>();
		cam.enabled = FollowPlayer;
		if (FollowPlayer)
		{
			cam.target = CameraManager.I.GetComponent<CamSmoothFollow>().target;
			cam.reset = true;
		}
	}
	
	public override void GameRestart()
	{
		GameStart();
	}
	
	public override void GameStopped()
	{
		GetComponent<Camera>().enabled = false;
	}
}
