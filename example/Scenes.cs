using UnityEngine;

/// <summary>
/// What the level scene files would hold: the managers, the HUD, the cameras, the car and the
/// level's own objects, built in code. Places are (x, z) on the ground; the car starts at (0, 0)
/// facing +z.
/// </summary>
public static class Scenes
{
	public static void Load(string name)
	{
		foreach (Transform root in Transform.roots.ToArray()) Object.Destroy(root.gameObject);
		Input.touches = new Touch[0];
		LevelData data = new LevelData { hint = "Park in the marked spot", pickup = "Parked!", deliver = "Delivered!" };
		data.levelType = name == "pickup" ? LevelData.LevelType.Pickup : name == "takeover" ? LevelData.LevelType.Takeover
			: name == "racing" ? LevelData.LevelType.Racing : LevelData.LevelType.Parking;
		if (name == "takeover") data.hint = "";
		if (name == "racing") data.RacingLapCount = 2;

		GameObject managers = new GameObject("Managers");
		GameManager game = managers.AddComponent<GameManager>();
		managers.AddComponent<ReferenceManager>();
		managers.AddComponent<P_Levels>().Levels = new[] { data };
		VehicleSelection selection = managers.AddComponent<VehicleSelection>();
		managers.AddComponent<ParkingChecker>();
		managers.AddComponent<RacingManager>();
		managers.AddComponent<AnalyticsManager>();
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.SemaphoreStart = Make("StartSound", managers).AddComponent<AudioSource>();
		sound.SemaphoreLight = Make("LightSound", managers).AddComponent<AudioSource>();
		sound.SemaphoreGo = Make("GoSound", managers).AddComponent<AudioSource>();

		GameObject menu = new GameObject("Menu");
		GameObject hud = Make("HUD", menu);
		menu.AddComponent<Menu>().ActiveMenuScreen = hud;
		Text("Hint", hud, 312, 20).gameObject.AddComponent<HintText>();
		Text("Pickup", hud, 312, 80).gameObject.AddComponent<PickupText>();
		MenuText penalty = Text("Penalty", hud, 312, 140);
		penalty.Text = "+5 s";
		penalty.gameObject.AddComponent<PenaltyText>();
		Text("Clock", hud, 20, 20).gameObject.AddComponent<MinuteCounter>();
		Text("Score", hud, 412, 300).gameObject.AddComponent<FinalScoreScreen>();
		Make("Semaphore", hud).AddComponent<RacingSemaphore>().Textures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
		Make("Sign", hud).AddComponent<RacingSign>().Textures = new[] { new Texture(), new Texture() };
		MiniMapPlaceholder placeholder = Make("MiniMapPlaceholder", hud).AddComponent<MiniMapPlaceholder>();
		placeholder.Position = new Rect(774, 10, 240, 240);
		placeholder.Alignment = TextAnchor.UpperRight;
		Pedal<BrakePedal>("BrakePedal", hud, 10, TextAnchor.LowerLeft);
		Pedal<GasPedal>("GasPedal", hud, 904, TextAnchor.LowerRight);

		GameObject mainCamera = Make("MainCamera", null, 0, -10, 20);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CamSmoothFollow>();
		mainCamera.AddComponent<CameraManager>();
		GameObject miniMap = new GameObject("MiniMap");
		GameObject miniCamera = Make("MiniMapCamera", miniMap, 0, 0, 100);
		miniCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		miniCamera.AddComponent<Camera>();
		miniCamera.AddComponent<CamSmoothFollow>();
		miniCamera.AddComponent<MiniMap>().FollowPlayer = true;
		Rendered("PlayerMarker", miniCamera, 0, 0, 50).AddComponent<PlayerMarker>();
		Rendered("WaypointMarker", miniMap, 0, 0, 50).AddComponent<WaypointMarker>();
		MonoBehaviour.RunFrame();

		GameObject level = new GameObject("LevelData");
		game.LevelData = level;
		Player car = Car("Car", null, 0, 0);
		car.fire = Make("Fire", car.gameObject);
		car.fire.SetActive(false);
		Rendered("Cargo", car.gameObject, 0, 0, 1).AddComponent<PlayerPickedUpItem>().PickupName = name == "takeover" ? "TakeoverDelivery" : "Crate";
		if (name != "racing") {
			GameObject arrow = Make("Arrow", car.gameObject, 0, 0, 2);
			arrow.AddComponent<LookAtTargetSpot>();
			Rendered("ArrowMesh", arrow, 0, 1, 2);
		}
		selection.Vehicles = new[] { car };
		Make("Wall", null, -10, 10).AddComponent<BoxCollider>();

		if (name == "parking") {
			Spot<TargetSpot>("Spot", level, 0, 20);
			GameObject obstacle = Rendered("Obstacle", level, 10, 10);
			obstacle.AddComponent<BoxCollider>();
			Animation fall = obstacle.AddComponent<Animation>();
			fall.states.Add(new AnimationState { name = "Fall" });
			GameObject sparks = Make("Sparks", level, 10, 10);
			sparks.SetActive(false);
			Obstacle o = obstacle.AddComponent<Obstacle>();
			o.Animation = new[] { fall };
			o.EnableOnHit = new[] { sparks };
			o.DisableColliderOnHit = true;
		} else if (name == "pickup") {
			TargetPickupSpot pickup = Spot<TargetPickupSpot>("PickupSpot", level, 0, 20);
			TargetDeliverSpot deliver = Spot<TargetDeliverSpot>("DeliverSpot", level, 20, 40);
			pickup.Target = deliver;
			pickup.PickupItem = Rendered("Crate", level, 0, 22);
			deliver.Source = pickup;
			deliver.DeliverItem = Rendered("DeliveredCrate", level, 20, 42);
		} else if (name == "takeover") {
			TakeoverPickupSpot pickup = Spot<TakeoverPickupSpot>("TakeoverPickup", level, 0, 20);
			TakeoverDeliverySpot delivery = Spot<TakeoverDeliverySpot>("TakeoverDelivery", level, 20, 40);
			pickup.Target = delivery;
			pickup.Takeover = Car("TakeoverCar", level, 5, 20).gameObject.AddComponent<TakeoverCar>();
			delivery.Source = pickup;
		} else if (name == "racing") {
			Make("LapA", level, 0, 50).AddComponent<BoxCollider>();
			Make("LapB", level, 0, -50).AddComponent<BoxCollider>();
			Make("Checkpoint", level, 50, 0).AddComponent<BoxCollider>().gameObject.AddComponent<RacingPlayerWaypoint>().Index = 1;
			Make("Wrong", level, -50, 0).AddComponent<BoxCollider>().gameObject.AddComponent<WrongTrigger>();
			GameObject waypoints = Make("RacingWaypoints", level);
			waypoints.AddComponent<RacingWaypoints>();
			GameObject route = Make("AIWaypoints", waypoints);
			route.AddComponent<AIWaypoints>();
			Make("Waypoint1", route, 3, 100);
			Make("Waypoint2", route, 3, 0);
			GameObject opponent = Rendered("Opponent", level, 3, 0);
			opponent.AddComponent<Rigidbody>();
			opponent.AddComponent<RacingAI>().Speed = 5;
		}
		selection.SelectVehicle();
		game.StartGame();
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float z = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Rendered(string name, GameObject parent, float x, float z, float y = 0)
	{
		GameObject go = Make(name, parent, x, z, y);
		go.AddComponent<Renderer>();
		return go;
	}

	static MenuText Text(string name, GameObject hud, float x, float y)
	{
		MenuText text = Make(name, hud).AddComponent<MenuText>();
		text.Position = new Rect(x, y, 400, 50);
		return text;
	}

	static void Pedal<T>(string name, GameObject hud, float x, TextAnchor alignment) where T : Pedala, new()
	{
		T pedal = Make(name, hud).AddComponent<T>();
		pedal.Position = new Rect(x, 568, 110, 190);
		pedal.Alignment = alignment;
		pedal.Texture = new Texture();
	}

	static Player Car(string name, GameObject parent, float x, float z)
	{
		GameObject car = Rendered(name, parent, x, z);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		car.AddComponent<CarControl>();
		car.AddComponent<CarVisuals>();
		car.AddComponent<CarSound>().OffroadAudio = car.AddComponent<AudioSource>();
		car.AddComponent<CarStarter>();
		return car.AddComponent<Player>();
	}

	static T Spot<T>(string name, GameObject level, float x, float z) where T : ParkingSpot, new()
	{
		GameObject spot = Rendered(name, level, x, z);
		Rendered(name + "Marker", spot, x, z, 1).AddComponent<SpotMarker>();
		return spot.AddComponent<T>();
	}
}
