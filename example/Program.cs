// The start: does the host's part for the race scene. It builds the scene, waits through the intro,
// then drives the player car (and the AI car, a little slower) round the track for the race's laps,
// printing the HUD each second, and at the end the game-over state.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		RaceScene race = RaceScene.Build(3);
		for (int frame = 0; PlayerPrefs.GetString("GameOver") != "True" && frame < 6000; frame++)
		{
			if (PlayerPrefs.GetString("RaceStart") == "True")
			{
				if (race.player.activeSelf) race.Drive(race.player, 30);
				if (race.ai.activeSelf) race.Drive(race.ai, 25);
			}
			Engine.Step(Engine.FrameTime);
			if (frame == 600) Buttons(race);
			if (frame % 50 == 0)
				Console.WriteLine("HUD t=" + Time.time.ToString("0.0") + "s  speed " + race.HUD("kmVal") + " km/h  position " + race.HUD("pos")
					+ "  lap " + race.HUD("LapVal") + "  time " + race.HUD("CurrentLapTime"));
		}
		Engine.Step(0.1f);
		Console.WriteLine("final HUD: position " + race.HUD("pos") + ", lap " + race.HUD("LapVal") + ", time " + race.HUD("CurrentLapTime"));
		Console.WriteLine("GameOver " + PlayerPrefs.GetString("GameOver") + ", result board shown " + race.UI("resultScoreBoard").activeSelf
			+ ", game-over camera " + race.gameOverCamera.activeSelf + ", time taken " + race.player.GetComponent<rankingCarWayPoint>().timeTakenInLevel
			+ ", " + RaceScene.Level + " " + PlayerPrefs.GetString(RaceScene.Level));
	}

	// Once the HUD buttons have slid in: the camera button, then the drift button held a moment.
	static void Buttons(RaceScene race)
	{
		Camera hud = race.UI("2DCamera").GetComponent<Camera>();
		RaceScene.Press(hud, race.UI("CameraButton"));
		RaceScene.Release();
		Vector3 pivot = RaceScene.Find(race.player.transform, "cameraPivot1").transform.position;
		Console.WriteLine("camera button: main camera at pivot 1: " + (Vector3.Distance(race.mainCamera.transform.position, pivot) < 0.01f));
		RaceScene.Press(hud, race.UI("CameraButton"));
		RaceScene.Release();
		RaceScene.Press(hud, race.UI("CameraButton"));
		RaceScene.Release();
		RaceScene.Press(hud, race.UI("DriftButton"));
		Engine.Step(0.2f);
		Console.WriteLine("drift held: front wheel at " + RaceScene.Find(race.player.transform, "DFL Collider").GetComponent<WheelCollider>().steerAngle
			+ " degrees, hand brake " + PlayerPrefs.GetString("handBrakeInput") + ", brake light " + RaceScene.Find(race.player.transform, "Light").activeSelf);
		RaceScene.Release();
		Engine.Step(0.2f);
		Console.WriteLine("drift released: hand brake " + PlayerPrefs.GetString("handBrakeInput") + ", brake light " + RaceScene.Find(race.player.transform, "Light").activeSelf);
	}
}
