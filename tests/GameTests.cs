/*
 * Plays the game by handing text commands to Program.Run and then checks the scene objects and the
 * logged text that result. Play sends Console output to a buffer while its commands run, and in
 * the stubs Debug.Log and LogError write to Console, so each test can search the game's log. Every
 * test loads a level first, then mixes commands with direct edits to components, found by object
 * name, before its assertions. The tests share static singletons, static Time and the Console
 * writer, so parallel runs are turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scenes and commands, as a player would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Commands run in order, and the finally block restores the earlier Console writer even when a
	/// command throws. The returned text holds only what was written during this call.
	/// </summary>
	static string Play(params string[] commands)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			foreach (string command in commands) Program.Run(command);
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// Expects the named object to exist, because the component is read straight off what Find
	/// returns.
	/// </summary>
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// The tests read alpha 0 as a hidden prop or marker and 1 as a shown one.
	/// </summary>
	static float Alpha(string name) { return GameObject.Find(name).renderer.material.color.a; }
	/// <summary>
	/// Read afresh each time, because a takeover changes which car the player drives.
	/// </summary>
	static Player Car { get { return ReferenceManager.I.player; } }

	[Fact]
	public void ParkingInTheSpotWinsAndRestartBringsItBack()
	{
		// The two-second wait after driving gives the game time to register the parked car and to
		// report the win.
		string log = Play("level parking", "wait 1", "drive 0 20", "wait 2");
		TargetSpot spot = Get<TargetSpot>("Spot");
		Assert.True(spot.Parked);
		Assert.Equal(0f, Alpha("Spot"));
		Assert.Equal("Parked!", Get<MenuText>("Pickup").Text);
		Assert.Contains("Level won", log);
		// The score text is the score time in three digits, so a score time of 7 is shown as 007.
		Assert.Equal(MinuteCounter.I.GetScoreTime().ToString("000"), Get<MenuText>("Score").Text);

		// drive 5 5 moves the car off the origin first, so the last assertion shows that restart
		// puts it back.
		Play("drive 5 5", "restart", "wait 0.1");
		Assert.False(spot.Parked);
		Assert.Equal(1f, Alpha("Spot"));
		Assert.Equal(Vector3.zero, Car.transform.position);
	}

	[Theory]
	[InlineData("drive 0 17", 0, false, false)]
	[InlineData("drive 0 20 90", 0, false, false)]
	[InlineData("drive 0 20", 2, false, false)]
	[InlineData("drive 0 20", 0, true, false)]
	[InlineData("drive 0 20 180", 0, false, true)]
	public void ParkingNeedsDistanceAngleStopAndNoFire(string drive, float speed, bool burning, bool parked)
	{
		// Only the row with drive 0 20 180, speed 0 and no fire is expected to park within the 0.1
		// second wait. The other rows vary the distance, the third drive number, the speed or the
		// fire.
		Play("level parking", "wait 1", drive);
		// Speed and fire are set after the drive and before the wait, so the parking check during
		// the wait sees them.
		Car.rigidbody.velocity = Vector3.forward * speed;
		Car.fire.SetActive(burning);
		Play("wait 0.1");
		Assert.Equal(parked, Get<TargetSpot>("Spot").Parked);
	}

	[Fact]
	public void LowestTimeToParkIsTheTargetAndParkingPlaysTheAnimation()
	{
		Play("level parking", "wait 1");
		// The new spot sits under the level data with TimeToPark -1, lower than the scene's spot.
		// After the restart it is expected to become the current spot.
		GameObject other = new GameObject("OtherSpot");
		other.transform.parent = GameManager.I.LevelData.transform;
		other.AddComponent<TargetSpot>().TimeToPark = -1;
		TargetSpot spot = Get<TargetSpot>("Spot");
		Animation barrier = spot.gameObject.AddComponent<Animation>();
		barrier.states.Add(new AnimationState { name = "Open", length = 2 });
		spot.Animation = new[] { barrier };
		Play("restart");
		Assert.Equal(other, ParkingChecker.I.getCurrentSpot());

		// Parking is expected to play Open at speed 4. After 1.5 more seconds the state is
		// expected to be reversed at speed -4, with its time at 2, the state's length.
		Play("wait 1", "drive 0 20", "wait 0.1");
		Assert.Equal("Open", barrier.playing);
		Assert.Equal(4f, barrier.states[0].speed);
		Play("wait 1.5");
		Assert.Equal(-4f, barrier.states[0].speed);
		Assert.Equal(2f, barrier.states[0].time);
	}

	[Fact]
	public void PickingUpThenDeliveringWins()
	{
		Play("level pickup", "wait 1");
		Transform deliveryMarker = GameObject.Find("DeliverSpotMarker").transform;
		// At the start only the crate is visible, the delivery marker's child is hidden and the
		// pickup spot is the target.
		Assert.Equal(new[] { 0f, 0f, 0f, 1f }, new[] { Alpha("DeliverSpot"), Alpha("DeliveredCrate"), Alpha("Cargo"), Alpha("Crate") });
		Assert.Equal(0f, deliveryMarker.GetChild(0).renderer.material.color.a);
		Assert.Equal(GameObject.Find("PickupSpot"), ParkingChecker.I.getCurrentSpot());

		// Coming to the delivery spot before the pickup must not count as parked.
		Play("drive 20 40 0", "wait 1");
		Assert.False(Get<TargetDeliverSpot>("DeliverSpot").Parked);
		// A pickup hides the pickup spot and the crate, shows the cargo, the delivery spot and its
		// marker, and does not yet win.
		string log = Play("drive 0 20 0", "wait 2");
		Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { Alpha("PickupSpot"), Alpha("Crate"), Alpha("Cargo"), Alpha("DeliverSpot") });
		Assert.Equal(1f, deliveryMarker.GetChild(0).renderer.material.color.a);
		Assert.Equal("Parked!", Get<MenuText>("Pickup").Text);
		Assert.DoesNotContain("Level won", log);

		log = Play("drive 20 40 0", "wait 2");
		Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("DeliveredCrate"), Alpha("Cargo") });
		Assert.Equal("Delivered!", Get<MenuText>("Pickup").Text);
		Assert.Contains("Level won", log);

		Play("restart", "wait 0.1");
		Assert.Equal(new[] { 0f, 0f, 0f, 1f }, new[] { Alpha("DeliverSpot"), Alpha("DeliveredCrate"), Alpha("Cargo"), Alpha("Crate") });
		// One child after restart shows that restarting does not stack another marker under the
		// delivery marker.
		Assert.Equal(1, deliveryMarker.childCount);
	}

	[Fact]
	public void PickupNeverCountsTwiceInARowAndAMissingTargetIsLogged()
	{
		Play("level pickup", "wait 1", "drive 0 20 0", "wait 0.1");
		TargetPickupSpot pickup = Get<TargetPickupSpot>("PickupSpot");
		// Clearing Parked while the car still stands in the spot must not let a later frame set it
		// again.
		pickup.Parked = false;
		Play("wait 0.1");
		Assert.False(pickup.Parked);

		pickup.Target = null;
		// With Target cleared, the restart is expected to log the missing reference by name.
		Assert.Contains("PickupSpot is missing the Target DeliverySpot reference", Play("restart"));
	}

	[Fact]
	public void TakingOverAnotherCarThenDeliveringWins()
	{
		Play("level takeover", "wait 1");
		Player own = Car, other = Get<Player>("TakeoverCar");
		// Before the takeover the other car is hidden, its control is disabled with the handbrake
		// on, and the hint is off.
		Assert.Equal(new[] { 0f, 0f }, new[] { Alpha("TakeoverCar"), Alpha("TakeoverDelivery") });
		Assert.False(other.GetComponent<CarControl>().enabled);
		Assert.Equal(1f, other.GetComponent<CarControl>().handbrakeInput);
		Assert.True(own.GetComponent<CarControl>().enabled);
		Assert.False(Get<MenuText>("Hint").enabled);
		Assert.Equal(GameObject.Find("TakeoverPickup"), ParkingChecker.I.getCurrentSpot());

		Play("drive 0 20 0", "wait 2");
		// Picking up at the takeover spot is expected to make the other car the player's car. It
		// also takes over the car control and both camera targets, and the first car is parked
		// with its handbrake on.
		Assert.Equal(other, Car);
		Assert.Equal(other.GetComponent<CarControl>(), ReferenceManager.I.carControl);
		Assert.Equal(other.transform, Get<CamSmoothFollow>("MainCamera").target);
		Assert.Equal(other.transform, Get<CamSmoothFollow>("MiniMapCamera").target);
		Assert.False(own.GetComponent<CarControl>().enabled || own.GetComponent<CarVisuals>().enabled);
		Assert.Equal(1f, own.GetComponent<CarControl>().handbrakeInput);
		Assert.Equal(new[] { 0f, 1f, 1f }, new[] { Alpha("Cargo"), Alpha("TakeoverCar"), Alpha("TakeoverDelivery") });
		Assert.True(other.GetComponent<CarControl>().enabled);
		// Only the car now driven is expected to lose health; the car left behind keeps 300.
		Play("hit Wall 10");
		Assert.Equal(new[] { 300, 250 }, new[] { own.CurrentHealth(), other.CurrentHealth() });

		string log = Play("drive 20 40 0", "wait 2");
		Assert.Contains("Level won", log);
		Assert.Equal("Delivered!", Get<MenuText>("Pickup").Text);

		// Restart is expected to give back the first car at full health and to return the other
		// car, hidden and disabled, to (5, 0, 20).
		Play("restart", "wait 1.1");
		Assert.Equal(own, Car);
		Assert.True(own.GetComponent<CarControl>().enabled);
		Assert.False(other.GetComponent<CarControl>().enabled);
		Assert.Equal(0f, Alpha("TakeoverCar"));
		Assert.Equal(new Vector3(5, 0, 20), other.transform.position);
		Assert.Equal(300, own.CurrentHealth());
	}

	[Fact]
	public void RacingStartsOnTheSemaphoreAndTheSecondLapWins()
	{
		// Driving before the lights go green only logs that the car is not started. Parking checks
		// stay off and no spot is set during a race.
		string log = Play("level racing", "drive 0 10");
		RacingSemaphore semaphore = Get<RacingSemaphore>("Semaphore");
		Assert.Contains("The car is not started", log);
		Assert.Equal(0, semaphore.Index);
		Assert.True(Get<AudioSource>("StartSound").isPlaying);
		Assert.False(ParkingChecker.I.enabled);
		Assert.Null(ParkingChecker.I.getCurrentSpot());
		// The semaphore index steps up about once a second with a light sound. At index 3 the go
		// sound plays, the car control turns on and the opponent starts to move forward in z.
		Play("wait 1");
		Assert.Equal(1, semaphore.Index);
		Assert.True(Get<AudioSource>("LightSound").isPlaying);
		Assert.False(Get<AudioSource>("GoSound").isPlaying);
		Play("wait 2", "wait 0.1");
		Assert.Equal(3, semaphore.Index);
		Assert.True(Get<AudioSource>("GoSound").isPlaying);
		Assert.True(Car.GetComponent<CarControl>().enabled);
		Assert.True(GameObject.Find("Opponent").transform.position.z > 0);
		// One second after the green light the index is -1.
		Play("wait 1");
		Assert.Equal(-1, semaphore.Index);

		// The triggers are expected to count lap 1, show its time in whole seconds and win only on
		// the LapA that follows a second LapB.
		log = Play("trigger LapA", "trigger LapA", "wait 2", "trigger LapB");
		Assert.Contains("Analytics: lap 1", log);
		Assert.Matches(@"^Lap Time 00:0\d $", Get<MenuText>("Pickup").Text);
		Assert.DoesNotContain("Level won", Play("trigger LapB"));
		Assert.Contains("Level won", Play("trigger LapA"));

		Play("restart", "wait 0.1");
		Assert.Equal(0, semaphore.Index);
		// Restart is expected to reset the semaphore and to put the opponent back at (3, 0, 0).
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("Opponent").transform.position);
	}

	[Fact]
	public void WrongWayOrAFasterOpponentFailsTheRace()
	{
		// After a checkpoint the sign is expected to switch between index 1 and -1 as time passes.
		Play("level racing", "wait 3.1", "trigger Checkpoint");
		RacingSign sign = Get<RacingSign>("Sign");
		Assert.Equal(1, sign.Index);
		Play("wait 0.52");
		Assert.Equal(-1, sign.Index);
		Play("wait 1.5");
		Assert.Equal(1, sign.Index);

		Car.rigidbody.velocity = Vector3.forward * 7;
		ReferenceManager.I.carControl.gearInput = 1;
		// A wrong-way trigger is expected to fail the race under the message's own spelling. It
		// sets the gear input to 0 and leaves the velocity of 7 as it was.
		Assert.Contains("Level failed: Oponent", Play("trigger Wrong"));
		Assert.Equal(Vector3.forward * 7, Car.rigidbody.velocity);
		Assert.Equal(0, ReferenceManager.I.carControl.gearInput);
		Assert.Equal(-1, sign.Index);

		// After a restart with no laps driven, 45 seconds are enough for the opponent to win.
		Assert.Contains("Level failed: Oponent", Play("restart", "wait 45"));
	}

	[Fact]
	public void BumpsAndOffroadCostHealthUntilTheCarBurns()
	{
		// A hit at speed 10 takes 50 off 300, adds at least 5 to the score time and shows the
		// penalty. An immediate second hit does no harm.
		Play("level parking", "wait 1", "hit Wall 10");
		Assert.Equal(250, Car.CurrentHealth());
		Assert.True(MinuteCounter.I.GetScoreTime() >= 5);
		Assert.True(Get<MenuText>("Penalty").enabled);
		Play("hit Wall 10");
		Assert.Equal(250, Car.CurrentHealth());

		// One second offroad costs about 10 health. With the offroad audio volume lowered to 0.05,
		// a further second is expected to cost nothing.
		Play("wait 1", "offroad 1");
		Assert.InRange(Car.CurrentHealth(), 239, 240);
		Car.GetComponent<CarSound>().OffroadAudio.volume = 0.05f;
		Play("offroad 1");
		Assert.InRange(Car.CurrentHealth(), 239, 240);

		string log = Play("hit Wall 30", "wait 1", "hit Wall 30");
		// The failure line must appear exactly once, although the car is hit again after failing.
		Assert.Single(log.Split('\n'), line => line == "Level failed: Health");
		Assert.True(Car.fire.activeSelf);
	}

	[Theory]
	[InlineData(4, 0, "Untagged", 300)]
	[InlineData(10, 8, "Untagged", 300)]
	[InlineData(10, 0, "Floor", 300)]
	[InlineData(10, 0, "Player", 300)]
	[InlineData(30, 0, "Untagged", -150)]
	public void SomeBumpsDoNoHarmAndNoHealthLimitNeverFails(float speed, int layer, string tag, int health)
	{
		Play("level parking", "wait 1");
		GameObject.Find("Wall").layer = layer;
		GameObject.Find("Wall").tag = tag;
		// Health 0 is the no-limit case of the test name. At speed 30 the car is expected to lose
		// 450 from 300, yet the game is expected to go on.
		Car.PlayerHealth = 0;
		Car.MPlayerHealth = 300;
		Play("hit Wall " + speed);
		Assert.Equal(health, Car.CurrentHealth());
		Assert.True(GameManager.I.inGame);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void ObstaclesHurtOnlyThePlayer(float destroyDelay)
	{
		Play("level parking", "wait 1");
		Obstacle obstacle = Get<Obstacle>("Obstacle");
		obstacle.DestroyDelay = destroyDelay;
		// A collision sent directly from the wall to the obstacle must leave the player's health
		// alone.
		obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Wall"), Vector3.zero));
		Assert.Equal(300, Car.CurrentHealth());

		// Hitting the obstacle costs 100 health, plays Fall, turns on the first EnableOnHit object
		// and disables the collider. With delay 0 the obstacle goes at once, otherwise within 1.1
		// seconds.
		Play("hit Obstacle 1");
		Assert.Equal(200, Car.CurrentHealth());
		Assert.Equal("Fall", obstacle.GetComponent<Animation>().playing);
		Assert.True(obstacle.EnableOnHit[0].activeSelf);
		Assert.False(obstacle.collider.enabled);
		Assert.Equal(destroyDelay > 0, GameObject.Find("Obstacle") != null);
		Play("wait 1.1");
		Assert.Null(GameObject.Find("Obstacle"));
	}

	[Fact]
	public void MiniMapFitsThePlaceholderAndMarksFarSpots()
	{
		Play("level parking", "wait 1");
		Camera camera = Get<Camera>("MiniMapCamera");
		Rect r = Menu.TransformRect(new Rect(774, 10, 240, 240), TextAnchor.UpperRight);
		// The expected camera rect converts the placeholder's screen rect, given with y growing
		// down, to viewport fractions with y growing up: x / 1280 and 1 - (y + height) / 720.
		Assert.Equal(new Rect(r.x / 1280, 1 - r.y / 720 - r.height / 720, r.width / 1280, r.height / 720), camera.rect);
		Assert.True(camera.enabled);
		Assert.False(Get<Renderer>("WaypointMarker").enabled);
		Transform marker = GameObject.Find("SpotMarker").transform.GetChild(0);
		Assert.False(marker.renderer.enabled);

		// Far from the spot, the spot marker is expected to show at (0, 1, -40) facing yaw 180,
		// and the player marker to sit 50 above the car at z -100, level.
		Play("drive 0 -100", "wait 3");
		Assert.True(marker.renderer.enabled);
		Assert.True(Vector3.Distance(marker.position, new Vector3(0, 1, -40)) < 0.01f);
		Assert.Equal(180f, marker.eulerAngles.y, 2);
		Transform player = GameObject.Find("PlayerMarker").transform;
		Assert.True(Vector3.Distance(player.position, new Vector3(0, 50, -100)) < 0.01f);
		Assert.Equal(0f, player.eulerAngles.x, 3);

		Play("restart");
		Assert.Equal(1, GameObject.Find("SpotMarker").transform.childCount);
		// A hit at speed 40 ends the round, and the mini-map camera is expected to turn off. With
		// the placeholder disabled, restart logs that it is missing and leaves the camera off.
		Play("hit Wall 40");
		Assert.False(camera.enabled);

		Get<MiniMapPlaceholder>("MiniMapPlaceholder").enabled = false;
		Assert.Contains("MiniMapPlaceholder not found", Play("restart"));
		Assert.False(camera.enabled);
	}

	[Fact]
	public void ArrowPointsAtTheSpotWhileFarAndInGame()
	{
		// The arrow shows and points along +z while the car is 10 behind the spot. It hides when
		// the car is at the spot, and again after a speed-40 hit ends the round.
		Play("level parking", "wait 1", "drive 0 -10", "wait 0.02");
		Transform arrow = GameObject.Find("Arrow").transform;
		Assert.True(arrow.GetChild(0).renderer.enabled);
		Assert.True(arrow.forward.z > 0.99f);
		Play("drive 0 10", "wait 0.02");
		Assert.False(arrow.GetChild(0).renderer.enabled);
		Play("drive 0 -10", "hit Wall 40", "wait 0.02");
		Assert.False(arrow.GetChild(0).renderer.enabled);
	}

	[Fact]
	public void HudShowsTheHintTheClockAndTheCountingScore()
	{
		Play("level parking", "wait 1");
		MenuText hint = Get<MenuText>("Hint");
		Assert.True(hint.enabled);
		Assert.Equal("Park in the marked spot", hint.Text);
		// The clock shows whole seconds, so 2.1 seconds reads 00:02. The hint is gone by 300
		// seconds.
		Assert.Equal("00:00", Get<MenuText>("Clock").Text);
		Play("wait 2.1");
		Assert.Equal("00:02", Get<MenuText>("Clock").Text);
		Play("wait 297.9");
		Assert.False(hint.enabled);

		// After UpdateGUI the shown score counts up by 20 each 0.02-second frame, reaching the
		// 1000 round score. The "000" format still prints all four digits.
		ReferenceManager.I.scoreSystem.roundScore = 1000;
		FinalScoreScreen.I.UpdateGUI();
		Play("wait 0.02");
		Assert.Equal("020", Get<MenuText>("Score").Text);
		Play("wait 0.02");
		Assert.Equal("040", Get<MenuText>("Score").Text);
		Play("wait 10");
		Assert.Equal("1000", Get<MenuText>("Score").Text);
	}

	[Fact]
	public void TouchPedalsPressGasAndBrake()
	{
		// A touch at (1200, 100) is expected to press gas, one at (50, 100) to press the brake,
		// and one at the screen centre neither. A touch with no position releases the pedal.
		Play("level parking", "wait 1", "touch 1200 100", "wait 0.02");
		Assert.True(Get<GasPedal>("GasPedal").IsPressed());
		Assert.Equal(1f, ReferenceManager.I.carControl.motorInput);
		Assert.Equal(0f, ReferenceManager.I.carControl.brakeInput);
		Play("touch 50 100", "wait 0.02");
		Assert.Equal(0f, ReferenceManager.I.carControl.motorInput);
		Assert.Equal(1f, ReferenceManager.I.carControl.brakeInput);
		Play("touch 640 360", "wait 0.02");
		Assert.Equal(0f, ReferenceManager.I.carControl.brakeInput);
		Play("touch 1200 100", "wait 0.02", "touch", "wait 0.02");
		Assert.False(Get<GasPedal>("GasPedal").IsPressed());
	}
}
