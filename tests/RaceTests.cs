/*
 * Runs whole races built by RaceScene.Build and checks setup and wiring, intro timing, ranking and
 * laps, crashes, resets, nitro, HUD buttons, speedometer and timer. Race keeps the scene in a
 * field that every helper reads. Drive feeds the player's input every frame, Place puts a car at a
 * spot with no speed, and Press and Tap click HUD objects through the 2D camera. Much of the race
 * state passes through PlayerPrefs keys, so tests set or read keys such as handBrakeInput,
 * GameOver and RaceStart to steer and observe the scripts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Set by Race and read by every helper.
	/// </summary>
	RaceScene race;

	RaceScene Race(int laps = 3)
	{
		race = RaceScene.Build(laps);
		return race;
	}

	// Runs until the countdown is over and the HUD buttons have slid in.
	void ToRaceStart() { Engine.Step(10.5f); }

	void Drive(float seconds, float speed = 30)
	{
		// One input and one frame step per frame time, seconds / FrameTime frames in all; the
		// input is given again before each frame.
		for (int i = 0; i < seconds / Engine.FrameTime; i++)
		{
			race.Drive(race.player, speed);
			Engine.Step(Engine.FrameTime);
		}
	}

	GameObject Child(GameObject car, string name) { return RaceScene.Find(car.transform, name); }

	void Place(GameObject car, Vector3 position, float yaw, float roll = 0)
	{
		// Velocity is cleared first so the moved car does not carry speed to its new spot.
		car.rigidbody.velocity = Vector3.zero;
		car.transform.position = position;
		car.transform.rotation = Quaternion.Euler(0, yaw, roll);
	}

	/// <summary>
	/// HUD buttons are hit through the 2D camera, not the main camera.
	/// </summary>
	void Press(string button) { RaceScene.Press(race.UI("2DCamera").GetComponent<Camera>(), race.UI(button)); }

	void Tap(string button)
	{
		// Press alone leaves the button held, which the steering test needs; Tap also releases it.
		Press(button);
		RaceScene.Release();
	}

	/// <summary>
	/// An empty selection falls back to the first car.
	/// </summary>
	[Theory]
	[InlineData("", "CarPlayerWHITE", "CarPlayerSPORTS")]
	[InlineData("CarPlayerSPORTS", "CarPlayerSPORTS", "CarPlayerWHITE")]
	public void RaceSetupEnablesTheSelectedCarAndWiresTheHudAndCameras(string selected, string active, string inactive)
	{
		PlayerPrefs.SetString("SelectedCarName", selected);
		Race();
		Engine.Step(0.1f);
		GameObject car = race.playerCars.Single(c => c.name == active);
		Assert.True(car.activeSelf);
		Assert.False(race.playerCars.Single(c => c.name == inactive).activeSelf);
		Assert.True(race.layouts[3].activeSelf);
		Assert.False(race.UI("resultScoreBoard").activeSelf);
		crashHaandler crash = car.GetComponent<crashHaandler>();
		Assert.Same(race.UI("WrongWay"), crash.wrongDirectionText);
		Assert.Same(race.mainCamera, crash.MainCamera);
		Assert.Same(Child(car, "Light"), crash.carBrakeLight);
		CarSmoothFollowPlayer follow = race.mainCamera.GetComponent<CarSmoothFollowPlayer>();
		Assert.Same(car.transform, follow.target);
		Assert.Same(Child(car, "cameraPivot2").transform, follow.cameraSwitchView[1]);
		Assert.Same(car, race.UI("nitroProgress").GetComponent<CiclularProgress>().PlayerCar);
		Assert.Same(car, race.UI("kmVal").GetComponent<DigitalTextMesh>().Player);
		Assert.Equal(3, race.ai.GetComponent<rankingCarWayPoint>().TOTAL_LAPS);
		// Best lap times for the level and for the AI car start as the placeholder --:--:---.
		Assert.Equal("--:--:---", PlayerPrefs.GetString(RaceScene.Level + "BestLapTime"));
		Assert.Equal("--:--:---", PlayerPrefs.GetString(RaceScene.Level + "AICar4BestLapTime"));
	}

	[Fact]
	public void IntroRunsStartCameraThenCountdownThenHud()
	{
		Race();
		GameObject label = Child(race.ai, "CarPositionText");
		// Timeline: the start camera at 1 s, the countdown with the main camera at 4 s, then the
		// car labels, HUD and mini map at 7.6 s.
		Engine.Step(1);
		Assert.False(race.miniMap.activeSelf);
		Assert.True(race.startCamera.activeSelf);
		Assert.False(race.mainCamera.activeSelf);
		Engine.Step(3);
		Assert.False(race.startCamera.activeSelf);
		Assert.True(race.countdown.activeSelf);
		Assert.True(race.mainCamera.activeSelf);
		Assert.False(label.activeSelf);
		Engine.Step(3.6f);
		Assert.True(label.activeSelf);
		Assert.True(race.UI("2DCamera").activeSelf);
		Assert.False(race.countdown.activeSelf);
		Assert.True(race.miniMap.activeSelf);
	}

	[Fact]
	public void RankingShowsEachCarsPlaceEverySecondUntilGameOver()
	{
		Race();
		ToRaceStart();
		Drive(3);
		// Five cars race; after 3 s of driving the player leads and the AI car's label reads 2.
		Assert.Equal("1/5", race.HUD("pos"));
		Assert.Equal("2", Child(race.ai, "CarPositionText").GetComponent<TextMesh>().text);
		PlayerPrefs.SetString("GameOver", "True");
		// Once GameOver is set, even an AI lap count of 5 must not change the player's shown
		// place.
		race.ai.GetComponent<rankingCarWayPoint>().LAP_VALUE = 5;
		Engine.Step(2);
		Assert.Equal("1/5", race.HUD("pos"));
	}

	[Fact]
	public void RankingGoesByLapThenWaypointThenDistance()
	{
		Race();
		Engine.Step(0.1f);
		rankingCarWayPoint me = race.player.GetComponent<rankingCarWayPoint>(), other = race.ai.GetComponent<rankingCarWayPoint>();
		rankingCarWayPoint[] cars = { other, me };
		// On the same lap, the player at z = 5 is ahead of the AI at z = -2. An AI lap of 2
		// outranks the player. Back on lap 1, the AI at a later waypoint still outranks the
		// player.
		Place(race.player, new Vector3(0, 0, 5), 0);
		Place(race.ai, new Vector3(4, 0, -2), 0);
		Engine.Step(0.1f);
		Assert.Equal(1, me.GetCarPosition(cars));
		Assert.Equal(2, other.GetCarPosition(cars));
		other.LAP_VALUE = 2;
		Assert.Equal(2, me.GetCarPosition(cars));
		other.LAP_VALUE = 1;
		Place(race.ai, new Vector3(50, 0, 50), 90);
		Engine.Step(0.1f);
		Assert.Equal(2, me.GetCarPosition(cars));
	}

	[Fact]
	public void LapsCountOnTheLastWaypointAndThePlayersFinishHidesTheCars()
	{
		Race(2);
		ToRaceStart();
		// Drives frame by frame until the lap display leaves 1/2, capped at 1000 frames so a
		// failing run ends.
		for (int i = 0; i < 1000 && race.HUD("LapVal") == "1/2"; i++) Drive(Engine.FrameTime);
		Assert.Equal("2/2", race.HUD("LapVal"));
		// Lap two starts at the last waypoint, WayPoint04.
		Assert.Equal("WayPoint04", PlayerPrefs.GetString("currentWayPoint"));
		Engine.Step(1.1f);
		Assert.False(race.lap2.activeSelf);
		Assert.True(race.finish.activeSelf);
		for (int i = 0; i < 2000 && race.player.activeSelf; i++) Drive(Engine.FrameTime);
		Assert.False(race.player.activeSelf);
		Assert.False(race.ai.activeSelf);
		// The finish time is expected between 20 and 29.999 s, written as minutes, seconds and
		// milliseconds.
		Assert.Matches(@"^00:2\d:\d\d\d$", race.player.GetComponent<rankingCarWayPoint>().timeTakenInLevel);
	}

	[Fact]
	public void AnAICarOnItsLastLapLeavesTheTrack()
	{
		Race(2);
		Engine.Step(0.1f);
		rankingCarWayPoint ai = race.ai.GetComponent<rankingCarWayPoint>();
		ai.LAP_VALUE = 2;
		// At (50, 0, -50) facing 270 the AI counter goes from 2 to 4. Passing z = -30 and coming
		// back takes it to 5, and the AI car is then hidden.
		Place(race.ai, new Vector3(50, 0, -50), 270);
		Engine.Step(0.1f);
		Assert.Equal(4, ai.LAP_VALUE);
		Assert.True(race.ai.activeSelf);
		Place(race.ai, new Vector3(0, 0, -30), 0);
		Engine.Step(0.1f);
		Place(race.ai, new Vector3(50, 0, -50), 270);
		Engine.Step(0.1f);
		Assert.Equal(5, ai.LAP_VALUE);
		Assert.False(race.ai.activeSelf);
	}

	[Fact]
	public void GameOverShowsTheResultAndMarksTheLevelCompleted()
	{
		Race(1);
		ToRaceStart();
		// With one lap, driving ends in game over. Time slows to 0.7, the game-over camera and
		// results replace the race cameras, scoreboard and mini map, and the level is marked
		// completed.
		for (int i = 0; i < 2000 && PlayerPrefs.GetString("GameOver") != "True"; i++) Drive(Engine.FrameTime);
		Assert.Equal("True", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0.7f, Time.timeScale);
		Assert.False(race.mainCamera.activeSelf);
		Assert.False(race.wreckCamera.activeSelf);
		Assert.False(race.UI("gameScoreBoard").activeSelf);
		Assert.False(race.miniMap.activeSelf);
		Assert.True(race.gameOverCamera.activeSelf);
		Assert.True(race.UI("resultScoreBoard").activeSelf);
		Assert.Equal("_Completed", PlayerPrefs.GetString(RaceScene.Level));
	}

	[Fact]
	public void WrongWayShowsWhileFacingAgainstAWaypointAndBackingOutOfTheFirstResets()
	{
		Race();
		ToRaceStart();
		// Facing 270 at (50, 0, 50) runs against the waypoint there and shows WrongWay; facing 90
		// hides it.
		Place(race.player, new Vector3(50, 0, 50), 270);
		Engine.Step(0.1f);
		Assert.True(race.UI("WrongWay").activeSelf);
		Place(race.player, new Vector3(50, 0, 50), 90);
		Engine.Step(0.1f);
		Assert.False(race.UI("WrongWay").activeSelf);
		// Reversing from z = 5 to z = -30, behind the first waypoint at the origin, is expected to
		// put the car back at the origin.
		Place(race.player, new Vector3(0, 0, 5), 180);
		Engine.Step(0.1f);
		Place(race.player, new Vector3(0, 0, -30), 180);
		Engine.Step(0.1f);
		Near(Vector3.zero, race.player.transform.position);
	}

	GameObject Wall(Vector3 position, string tag)
	{
		GameObject wall = Obj("Wall", position);
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 4, 1);
		wall.tag = tag;
		return wall;
	}

	[Fact]
	public void AFastCrashWrecksTheCarThenRestoresItAtTheWaypoint()
	{
		Race();
		ToRaceStart();
		Wall(new Vector3(0, 0, 20), "Collider");
		// Drives at 30 until the wreck camera appears, for at most 200 frames.
		for (int i = 0; i < 200 && !race.wreckCamera.activeSelf; i++) Drive(Engine.FrameTime);
		GameObject wreck = race.player.GetComponent<crashHaandler>().DamagedCar;
		Assert.True(wreck.activeSelf);
		Assert.False(Child(race.player, "Body").activeSelf);
		Assert.False(race.mainCamera.activeSelf);
		Assert.False(race.layouts[3].activeSelf);
		// The crash shows the wreck with time at 0.3. After 2 s the car body, the main camera and
		// normal time return, with the car back at the origin waypoint.
		Assert.Equal(0.3f, Time.timeScale);
		Engine.Step(2);
		Assert.False(wreck.activeSelf);
		Assert.True(Child(race.player, "Body").activeSelf);
		Assert.True(race.mainCamera.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Near(Vector3.zero, race.player.transform.position);
	}

	[Fact]
	public void ASlowCrashOnlyLogsAndHittingAnAICarTellsIt()
	{
		Race();
		ToRaceStart();
		Wall(new Vector3(0, 0, 20), "Collider");
		// At speed 10 the same wall only logs a message, and the car stays whole.
		Drive(3, 10);
		Assert.Contains(Engine.Log, line => line.StartsWith("crash with low speed"));
		Assert.False(race.wreckCamera.activeSelf);
		Assert.True(Child(race.player, "Body").activeSelf);

		// AIHit counts the OnCollisionWreackAI messages the AI car receives when the player drives
		// into it from 10 units behind.
		AIHit hit = race.ai.AddComponent<AIHit>();
		Place(race.ai, new Vector3(0, 0, -10), 0);
		Place(race.player, new Vector3(0, 0, -20), 0);
		Drive(1, 10);
		Assert.True(hit.hits > 0);
	}

	/// <summary>
	/// Receives the message sent to a hit AI car. Unity calls such methods by name, so the method
	/// can be private.
	/// </summary>
	public class AIHit : MonoBehaviour
	{
		public int hits;
		void OnCollisionWreackAI() { hits++; }
	}

	[Fact]
	public void AStoppedCarGoesBackToItsWaypointUnlessTheHandBrakeIsOn()
	{
		Race();
		// Standing before the first waypoint, it goes to that waypoint.
		Place(race.player, new Vector3(0, 0, -30), 0);
		ToRaceStart();
		Near(Vector3.zero, race.player.transform.position);
		Drive(1.5f);
		// While the hand brake string is "true", the stopped car stays where it is. Once it is
		// "false", the car goes back to the waypoint within 1.5 s.
		PlayerPrefs.SetString("handBrakeInput", "true");
		Place(race.player, new Vector3(0, 0, 30), 0);
		Engine.Step(1.5f);
		Near(new Vector3(0, 0, 30), race.player.transform.position);
		PlayerPrefs.SetString("handBrakeInput", "false");
		Engine.Step(1.5f);
		Near(Vector3.zero, race.player.transform.position);
	}

	/// <summary>
	/// Roll 180 is upside down and resets the car. Rolls of 10 and 350 (that is, -10) are small
	/// tilts and do not.
	/// </summary>
	[Theory]
	[InlineData(180, true)]
	[InlineData(10, false)]
	[InlineData(350, false)]
	public void AFlippedCarIsReset(float roll, bool reset)
	{
		Race();
		ToRaceStart();
		Drive(1.5f);
		PlayerPrefs.SetString("handBrakeInput", "true");
		Place(race.player, new Vector3(0, 0, 30), 0, roll);
		Engine.Step(1.5f);
		Assert.Equal(reset, Vector3.Distance(Vector3.zero, race.player.transform.position) < 0.01f);
	}

	[Fact]
	public void ANitroPickupHidesForASecondSpawnsTheEffectAndFillsTheRing()
	{
		Race();
		ToRaceStart();
		// Drives until the pickup disappears, for at most 200 frames. The ring's cutoff is then
		// 0.75, and the pickup returns after about a second.
		for (int i = 0; i < 200 && race.nitroPickup.activeSelf; i++) Drive(Engine.FrameTime);
		Assert.False(race.nitroPickup.activeSelf);
		Assert.False(race.nitroMesh.activeSelf);
		Assert.NotNull(Child(race.player, "NitroParticle(Clone)"));
		Assert.Equal(0.75f, race.UI("nitroProgress").renderer.material.GetFloat("_Cutoff"));
		Engine.Step(1.1f);
		Assert.True(race.nitroPickup.activeSelf);
		Assert.True(race.nitroMesh.activeSelf);
	}

	[Fact]
	public void TheNitroRingFillsUpToFull()
	{
		Race();
		Engine.Step(0.1f);
		CiclularProgress ring = race.UI("nitroProgress").GetComponent<CiclularProgress>();
		for (int i = 0; i < 6; i++) ring.nitroUp();
		// Six fills leave the cutoff at exactly 0.
		Assert.Equal(0f, ring.renderer.material.GetFloat("_Cutoff"));
	}

	[Fact]
	public void TheBrakeLightFollowsTheHandBrake()
	{
		Race();
		// At 1.2 s, before the start, the light is off; setting the hand brake string turns it on
		// within 0.2 s.
		Engine.Step(1.2f);
		GameObject light = Child(race.player, "Light");
		Assert.False(light.activeSelf);
		PlayerPrefs.SetString("handBrakeInput", "true");
		Engine.Step(0.2f);
		Assert.True(light.activeSelf);
	}

	[Fact]
	public void TheSpeedometerShowsAndStoresTheRearWheelsSpeed()
	{
		Race();
		Engine.Step(0.1f);
		race.player.rigidbody.velocity = new Vector3(0, 0, 25);
		Engine.Step(0.1f);
		WheelCollider wheel = Child(race.player, "DBRL Collider").GetComponent<WheelCollider>();
		// The value is truncated to an int. 6 x radius x rpm x 60 / 1000 comes to 85 at 25 m/s
		// along z, and the HUD and carSpeed must show the same.
		int kmh = (int)(6 * wheel.radius * wheel.rpm * 60 / 1000);
		Assert.Equal(85, kmh);
		Assert.Equal("85", race.HUD("kmVal"));
		Assert.Equal(85, PlayerPrefs.GetInt("carSpeed"));
	}

	[Fact]
	public void TheRaceTimerCountsFromTheStartUntilGameOver()
	{
		Race();
		// Steps until RaceStart is set, then 2 s more; the pattern accepts 1.950 to 2.049 s to
		// allow for frame rounding.
		for (int i = 0; i < 1000 && PlayerPrefs.GetString("RaceStart") != "True"; i++) Engine.Step(Engine.FrameTime);
		Engine.Step(2);
		Assert.Matches(@"^00:0(1:9[5-9]\d|2:0[0-4]\d)$", race.HUD("CurrentLapTime"));
		PlayerPrefs.SetString("GameOver", "True");
		string stopped = race.HUD("CurrentLapTime");
		// After GameOver the shown time must not move.
		Engine.Step(1);
		Assert.Equal(stopped, race.HUD("CurrentLapTime"));
	}

	[Fact]
	public void SteeringAndDriftButtonsTurnTheWheelsWhileHeld()
	{
		Race();
		ToRaceStart();
		WheelCollider wheel = Child(race.player, "DFR Collider").GetComponent<WheelCollider>();
		Press("RightButton");
		// Holding right steers the front wheel to 30 degrees and swaps the sprite, and releasing
		// returns it to 0. The drift button steers to -30 and sets the hand brake string while
		// held.
		Assert.Equal(30f, wheel.steerAngle);
		Assert.Equal("RightButtonPressed", race.UI("RightButton").GetComponent<SpriteRenderer>().sprite.name);
		RaceScene.Release();
		Assert.Equal(0f, wheel.steerAngle);
		Assert.Equal("RightButtonIdle", race.UI("RightButton").GetComponent<SpriteRenderer>().sprite.name);
		Press("DriftButton");
		Assert.Equal(-30f, wheel.steerAngle);
		Assert.Equal("true", PlayerPrefs.GetString("handBrakeInput"));
		RaceScene.Release();
		Assert.Equal("false", PlayerPrefs.GetString("handBrakeInput"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeGoesOn()
	{
		Race();
		ToRaceStart();
		Tap("PauseButton");
		// Pause stops time and sets RaceStart to "False"; resume restores both and brings back the
		// scoreboard in place of the pause menu.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("False", PlayerPrefs.GetString("RaceStart"));
		Assert.True(race.UI("PauseMenu").activeSelf);
		Assert.False(race.UI("gameScoreBoard").activeSelf);
		Tap("ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("True", PlayerPrefs.GetString("RaceStart"));
		Assert.False(race.UI("PauseMenu").activeSelf);
		Assert.True(race.UI("gameScoreBoard").activeSelf);
	}

	[Fact]
	public void TheCameraButtonCyclesChaseViewPivotOnePivotTwo()
	{
		Race();
		ToRaceStart();
		Transform camera = race.mainCamera.transform;
		Vector3 pivot1 = Child(race.player, "cameraPivot1").transform.position, pivot2 = Child(race.player, "cameraPivot2").transform.position;
		// The order is chase view, then the two pivots, then the chase view again.
		Assert.True(Vector3.Distance(camera.position, pivot1) > 0.5f);
		Tap("CameraButton");
		Near(pivot1, camera.position);
		Tap("CameraButton");
		Near(pivot2, camera.position);
		Tap("CameraButton");
		Assert.True(Vector3.Distance(camera.position, pivot1) > 0.5f && Vector3.Distance(camera.position, pivot2) > 0.5f);
	}

	[Fact]
	public void HudButtonsSlideInAfterTheIntro()
	{
		Race();
		Engine.Step(1);
		Transform button = race.UI("CameraButton").transform;
		// One second in, the camera button sits 800 units to the right; by 10.5 s it has slid to x
		// = 8.
		Near(new Vector3(808, 4, 0), button.localPosition);
		Engine.Step(9.5f);
		Near(new Vector3(8, 4, 0), button.localPosition);
	}
}
