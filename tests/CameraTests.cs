/*
 * Checks the game's camera scripts by building a car or target, attaching a camera script,
 * stepping engine time and comparing positions, rotations, field of view and stored settings.
 * Chase and OldChase build the rigs and set the car and follow fields that the tests read
 * afterwards, so each chase test calls one of them first. The selected car and the speed reach the
 * scripts through PlayerPrefs, set before stepping.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	/// <summary>
	/// Set by Chase and OldChase and read by the tests after them.
	/// </summary>
	GameObject car;
	CarSmoothFollowPlayer follow;
	Transform radar;

	CarSmoothFollowPlayer Chase()
	{
		car = Obj("Car", Vector3.zero);
		car.AddComponent<Rigidbody>();
		// The follow script sits on the main camera, 10 units behind the car and 2 above it.
		follow = MainCamera(new Vector3(0, 2, -10)).gameObject.AddComponent<CarSmoothFollowPlayer>();
		follow.target = car.transform;
		follow.parentRigidbody = car.rigidbody;
		// The radar starts at height 50; it is expected to keep that height while taking the
		// camera's x.
		follow.radarCamera = radar = Obj("Radar", new Vector3(0, 50, 0)).transform;
		follow.raderCameraOutline = Obj("Outline", new Vector3(0, 60, 0)).transform;
		return follow;
	}

	[Fact]
	public void ChaseCameraFollowsTheCarsYawAndSpeedAndStartsTheRace()
	{
		PlayerPrefs.SetString("SelectedCarName", "CarPlayerWHITE");
		Chase();
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Step(2);
		Assert.Equal(28f, follow.Angle);
		Assert.Equal(-0.7f, follow.height);
		// The camera should settle at height -0.7 plus the offset (0, 0, -5) turned by pitch 28
		// and the car's yaw of 90.
		Vector3 expected = new Vector3(0, -0.7f, 0) + Quaternion.Euler(28, 90, 0) * new Vector3(0, 0, -5);
		Near(expected, follow.transform.position, 0.05f);
		Assert.Equal(follow.transform.position.x, radar.position.x);
		Assert.Equal(50f, radar.position.y);
		Assert.NotEqual("True", PlayerPrefs.GetString("RaceStart"));
		// The race-start and engine-on flags are expected only after about 4.1 s in all, not at 2
		// s.
		Engine.Step(2.1f);
		Assert.Equal("True", PlayerPrefs.GetString("RaceStart"));
		Assert.Equal("ON", PlayerPrefs.GetString("playerCarEngine"));

		car.rigidbody.velocity = new Vector3(10, 0, 0);
		PlayerPrefs.SetInt("carSpeed", 130);
		Engine.Step(Engine.FrameTime);
		// At a stored speed of 130 the field of view is expected to be 56.
		Assert.Equal(56f, follow.camera.fieldOfView, 3);
		// Shake is the camera's height above its settled height; it must stay between 0 and about
		// 0.02.
		float shake = follow.transform.position.y - (car.transform.position.y + expected.y);
		Assert.InRange(shake, 0f, 0.0201f);
	}

	[Theory]
	[InlineData("CarPlayerLAMBOGINI", 20f, -0.5f)]
	[InlineData("CarPlayerSURVOLT", 28f, -0.7f)]
	public void ChaseCameraAngleAndHeightArePerCar(string car, float angle, float height)
	{
		PlayerPrefs.SetString("SelectedCarName", car);
		Chase();
		Engine.Step(Engine.FrameTime);
		Assert.Equal(angle, follow.Angle);
		Assert.Equal(height, follow.height);
	}

	[Fact]
	public void ChaseCameraPullsInBeforeAnObstacle()
	{
		Chase();
		// Until the wall is on this layer it does not block the line of sight, so the first check
		// sees the full distance of 5.
		follow.lineOfSightMask = 1 << RaceScene.ObstacleLayer;
		GameObject wall = Obj("Wall", new Vector3(0, 0, -2.5f));
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 10, 0.5f);
		Engine.Step(1);
		Assert.Equal(5f, Vector3.Distance(follow.transform.position, new Vector3(0, -0.5f, 0)), 2);
		wall.layer = RaceScene.ObstacleLayer;
		Engine.Step(Engine.FrameTime);
		// Once the wall counts, the camera is pulled in to between 2 and 3 units from the pivot at
		// height -0.5, nearer than the wall at z = -2.5.
		Assert.InRange(Vector3.Distance(follow.transform.position, new Vector3(0, -0.5f, 0)), 2f, 3f);
	}

	[Fact]
	public void WreckCameraFollowsItsTarget()
	{
		Transform target = Obj("Wreck", new Vector3(5, 0, 5)).transform;
		target.rotation = Quaternion.Euler(0, 180, 0);
		GameObject camera = Obj("WreackCamera", Vector3.zero);
		camera.AddComponent<CarSmoothFollowWreack>().target = target;
		Engine.Step(2);
		// The wreck camera is expected at its target lowered by 1, plus (0, 0, -7) turned by pitch
		// 20 and the target's yaw of 180.
		Near(new Vector3(5, -1, 5) + Quaternion.Euler(20, 180, 0) * new Vector3(0, 0, -7), camera.transform.position, 0.05f);
	}

	CarSmoothFollowOld OldChase(out Transform[] views)
	{
		car = Obj("Car", Vector3.zero);
		car.AddComponent<Rigidbody>();
		views = new[] { car.transform, Obj("View2", new Vector3(0, 5, 5), car.transform).transform, Obj("View3", new Vector3(0, 9, 0), car.transform).transform };
		GameObject camera = Obj("Camera", new Vector3(0, 5, -20));
		camera.AddComponent<Camera>();
		// The camera stays inactive while its fields are set, so it is activated only once they
		// are in place.
		camera.SetActive(false);
		CarSmoothFollowOld old = camera.AddComponent<CarSmoothFollowOld>();
		old.parentRigidbody = car.rigidbody;
		old.camera1 = views[0];
		old.camera2 = views[1];
		old.camera3 = views[2];
		camera.SetActive(true);
		return old;
	}

	[Fact]
	public void OldChaseCameraFollowsDampsByViewAndSpeedAndCyclesItsViews()
	{
		CarSmoothFollowOld old = OldChase(out Transform[] views);
		car.rigidbody.velocity = new Vector3(0, 0, 25);
		PlayerPrefs.SetInt("carSpeed", 130);
		Engine.Step(1.1f);
		// At speed 130 the old camera keeps a field of view of 60 and a rotation damping of 0.8;
		// at speed 50 the damping rises to 3.
		Assert.Equal(60f, old.camera.fieldOfView, 3);
		Assert.Equal(0.8f, old.rotationDamping);
		Assert.True(old.transform.position.z < car.transform.position.z - 15);
		Assert.Equal(car.transform.position.y + old.height, old.transform.position.y, 1);
		PlayerPrefs.SetInt("carSpeed", 50);
		Engine.Step(1);
		Assert.Equal(3f, old.rotationDamping);

		Transform[] seen = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			old.cameraSwap();
			seen[i] = old.target;
		}
		// Each swap must move the target to the next view in the order car, View2, View3, wrapping
		// from the last back to the first.
		for (int i = 0; i < 2; i++)
			Assert.Same(views[(System.Array.IndexOf(views, seen[i]) + 1) % 3], seen[i + 1]);
		old.cameraSwap();
		Engine.Step(1);
		Assert.NotSame(views[0], old.target);
		// After a fourth swap the target is not the car itself, and the damping for that view is
		// 10.
		Assert.Equal(10f, old.rotationDamping);

		old.Drifting();
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Step(1);
		// While drifting, the camera keeps its yaw although the car turned to 90, and stays 20.1
		// units behind in the horizontal plane. After NoDrifting it turns past 80.
		Assert.True(old.transform.eulerAngles.y < 10);
		Vector3 behind = old.target.position - old.transform.position;
		Assert.Equal(20.1f, new Vector2(behind.x, behind.z).magnitude, 3);
		old.NoDrifting();
		Engine.Step(1);
		Assert.True(old.transform.eulerAngles.y > 80);
	}

	[Fact]
	public void OldChaseCameraSwingsRoundWhenReversing()
	{
		CarSmoothFollowOld old = OldChase(out _);
		car.rigidbody.velocity = new Vector3(0, 0, -5);
		Engine.Step(4);
		// Driving backwards, the camera is expected to swing round in front of the car, more than
		// 15 units ahead along z.
		Assert.True(old.transform.position.z > car.transform.position.z + 15);
	}

	[Fact]
	public void DungeonAndAdvancedCamerasFollowTheirTarget()
	{
		GameObject target = Obj("Target", Vector3.zero);
		DungeonCamera dungeon = Obj("Dungeon", new Vector3(5, 3, 5)).AddComponent<DungeonCamera>();
		dungeon.target = target;
		SmoothCameraAdvanced advanced = Obj("Advanced", new Vector3(1, 7, 1)).AddComponent<SmoothCameraAdvanced>();
		advanced.target = target.transform;
		Engine.Step(Engine.FrameTime);
		target.transform.position = new Vector3(10, 0, 0);
		Engine.Step(12);
		// The dungeon camera keeps its x and z offset from the target, ends at height 8 and looks
		// at the target. The advanced camera ends above the target at its own height of 7.
		Near(new Vector3(15, 8, 5), dungeon.transform.position);
		Near((target.transform.position - dungeon.transform.position).normalized, dungeon.transform.forward);
		Near(new Vector3(10, 7, 0), advanced.transform.position);
	}

	[Fact]
	public void DragMovesTheCameraHeightWithinItsLimits()
	{
		Camera2d camera2d = Obj("Camera2d", new Vector3(0, 2, 4)).AddComponent<Camera2d>();
		CameraViewcs view = Obj("CameraView", new Vector3(0, 2, -4)).AddComponent<CameraViewcs>();
		Engine.MouseButtons[0] = true;
		Engine.Axes["Mouse Y"] = -100;
		Engine.Step(1);
		// Dragging down stops both cameras at height 4 and dragging up stops them at 0, however
		// large the axis value.
		Assert.Equal(4f, camera2d.transform.position.y);
		Assert.Equal(4f, view.transform.position.y);
		Near((new Vector3(0, 1, 0) - view.transform.position).normalized, view.transform.forward);
		Engine.Axes["Mouse Y"] = 100;
		Engine.Step(1);
		Assert.Equal(0f, camera2d.transform.position.y);
		Assert.Equal(0f, view.transform.position.y);
	}

	[Theory]
	[InlineData(10f, 5.7f)]
	[InlineData(-10f, 2.7f)]
	public void PinchZoomsTheCamera2dWithinItsRange(float spread, float z)
	{
		Engine.Platform = RuntimePlatform.Android;
		Camera2d camera2d = Obj("Camera2d", new Vector3(0, 0, 4)).AddComponent<Camera2d>();
		camera2d.target = Obj("Target", Vector3.zero);
		Engine.Touches.Add(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(600, 360), deltaPosition = new Vector2(spread, 0) });
		Engine.Touches.Add(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(400, 360), deltaPosition = new Vector2(-spread, 0) });
		Engine.Step(1);
		// Starting at z = 4, fingers spreading by 10 each move the camera to 5.7; pinching by 10
		// moves it to 2.7.
		Assert.Equal(z, camera2d.transform.position.z, 3);
	}
}
