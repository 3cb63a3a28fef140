/*
 * Drives the touch buttons, raycast buttons and several small scene scripts through the shared
 * engine. Each test builds its objects, steps one frame so their start-up code runs, then clicks,
 * taps or steps time and checks the scene. Button and RaycastButton create the main camera on
 * first use and keep it in a field, and every click is cast from that camera, so one of them must
 * run before Click. Buttons sit at different x positions on the z = 0 plane so a click reaches
 * only the intended one. Their targets sit far below them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ButtonTests : GameTest
{
	/// <summary>
	/// Shared by every helper here; it stays null until the first Button or RaycastButton call
	/// creates it.
	/// </summary>
	Camera camera;

	touchDetectionObject Button(touchDetectionObject.CurrentMode mode, float x, float y = 0)
	{
		// Unity's bool conversion is false for a missing camera, so the camera is made only once
		// per test, at z = -10 facing the buttons on the z = 0 plane.
		if (!camera) camera = MainCamera(new Vector3(0, 0, -10));
		// The mode's name doubles as the object name, so two buttons of one mode in a test would
		// share a name.
		return RaceScene.Button(mode.ToString(), null, new Vector3(x, y, 0), mode);
	}

	static touchDetectionObject.actionArray[] Actions(params GameObject[] objects)
	{
		// Each object becomes one action entry bound to the clip "open", in argument order.
		return objects.Select(o => new touchDetectionObject.actionArray { actionGameObject = o, animName = "open" }).ToArray();
	}

	void Click(touchDetectionObject button) { Click(camera, button.gameObject); }

	[Fact]
	public void AnimationButtonsPlayWithoutRestartingAndResumeSetsTheSpeedBack()
	{
		GameObject door = Obj("Door", new Vector3(0, -50, 0));
		// Adding the Animation and reading its "open" state sets that clip's speed to 0, so the
		// resume check can see it change to 1.
		door.AddComponent<Animation>()["open"].speed = 0;
		touchDetectionObject play = Button(touchDetectionObject.CurrentMode.PLAY_ANIMATION, -3);
		touchDetectionObject resume = Button(touchDetectionObject.CurrentMode.RESUME_ANIMATION, 3);
		play.actionGameObjectsAry = Actions(door);
		resume.actionGameObjectsAryResume = Actions(door);
		// One frame lets the buttons start before any click.
		Engine.Step(Engine.FrameTime);
		Click(play);
		Assert.True(door.animation.IsPlaying("open"));
		// The second click, 0.6 s in, must not restart the clip: 0.4 s after it the clip is
		// expected to have stopped.
		Engine.Step(0.6f);
		Click(play);
		Engine.Step(0.4f);
		Assert.False(door.animation.IsPlaying("open"));
		Click(resume);
		// Resume is expected to set the clip speed from 0 back to 1.
		Assert.Equal(1f, door.animation["open"].speed);
	}

	[Fact]
	public void ObjectButtonsInstantiateDestroyShootColourSwitchAndRetexture()
	{
		// Prefab and bullet act as templates; the parent collects every clone, so the order of its
		// children can be checked.
		GameObject prefab = Obj("Prefab", new Vector3(0, -50, 0)), parent = Obj("Parent", new Vector3(0, -60, 0));
		GameObject bullet = Obj("Bullet", new Vector3(0, -50, 0));
		bullet.AddComponent<Rigidbody>();
		GameObject target = Obj("Target", new Vector3(0, -70, 0)), shown = Obj("Shown", new Vector3(0, -70, 0)), both = Obj("Both", new Vector3(0, -70, 0));
		target.AddComponent<MeshRenderer>();
		shown.SetActive(false);
		Texture2D texture = new Texture2D();

		touchDetectionObject instantiate = Button(touchDetectionObject.CurrentMode.INSTANTIATE_PREFAB, -8);
		instantiate.mainPrefab = prefab;
		instantiate.parentPrefab = parent;
		touchDetectionObject shoot = Button(touchDetectionObject.CurrentMode.SHOOT, -6);
		shoot.mainPrefab = bullet;
		shoot.parentPrefab = parent;
		// Turned 90 degrees about y; the shot is expected to leave with velocity (-100, 0, 0).
		shoot.transform.rotation = Quaternion.Euler(0, 90, 0);
		touchDetectionObject colour = Button(touchDetectionObject.CurrentMode.MATERIALCHANGE, -4);
		colour.gameobjectMaterialChange = new[] { target };
		colour.colortype = new Color(1, 0, 0, 1);
		touchDetectionObject retexture = Button(touchDetectionObject.CurrentMode.CHANGETEXTURE, -2);
		retexture.oppButton2 = target;
		retexture.changeTex = texture;
		touchDetectionObject activate = Button(touchDetectionObject.CurrentMode.ACTIVATEGAMEOBJECT, 0);
		activate.actionGameObjectsAry = Actions(shown);
		touchDetectionObject swap = Button(touchDetectionObject.CurrentMode.ACTIVATE_DEACTIVATEGAMEOBBJECT, 2);
		swap.actionGameObjectsAry = Actions(both);
		// Both is in the activation list and in the deactivation list and must end active, so
		// activation wins; Target is only deactivated.
		swap.actionGameObjectsAryResume = Actions(both, target);
		touchDetectionObject deactivate = Button(touchDetectionObject.CurrentMode.DEACTIVATEGAMEOBBJECT, 4);
		deactivate.actionGameObjectsAry = Actions(shown);
		touchDetectionObject destroy = Button(touchDetectionObject.CurrentMode.DESTROY, 6);
		destroy.DestroyActionGameObjects = Actions(prefab);
		Engine.Step(Engine.FrameTime);

		// Instantiate is clicked before shoot, so the parent's children are the prefab clone at
		// index 0 and the bullet clone at index 1.
		foreach (touchDetectionObject b in new[] { instantiate, shoot, colour, retexture, activate }) Click(b);
		Assert.Equal(new[] { "Prefab(Clone)", "Bullet(Clone)" }, Enumerable.Range(0, 2).Select(i => parent.transform.GetChild(i).name).ToArray());
		// The instantiated clone is expected at the parent's own position.
		Near(parent.transform.position, parent.transform.GetChild(0).position);
		Near(new Vector3(-100, 0, 0), parent.transform.GetChild(1).GetComponent<Rigidbody>().velocity);
		// Red (1, 0, 0) was set, so a green channel of 0 shows the colour took effect.
		Assert.Equal(0f, target.renderer.material.color.g);
		Assert.Same(texture, target.renderer.material.mainTexture);
		Assert.True(shown.activeSelf);
		Click(swap);
		Assert.True(both.activeSelf);
		Assert.False(target.activeSelf);
		Click(deactivate);
		Click(destroy);
		Assert.False(shown.activeSelf);
		// Unity's overloaded == reports a destroyed object as null, so this shows the destroy
		// happened.
		Assert.True(prefab == null);
	}

	[Fact]
	public void LinkButtonsOpenTheirAddressQuitAsksToQuitAndEveryTapClicks()
	{
		AudioClip click = new AudioClip();
		touchDetectionObject url = Button(touchDetectionObject.CurrentMode.URL, -6);
		url.Url = "http://example.com/";
		// Only the URL button gets a clip. The video button has none, and after its click the last
		// clip played is still this one.
		url.AudioFile = click;
		touchDetectionObject video = Button(touchDetectionObject.CurrentMode.VIDEOPLAY, 6);
		video.Url = "intro.mp4";
		Engine.Step(Engine.FrameTime);
		Click(url);
		Assert.Equal("http://example.com/", Engine.LastURL);
		Assert.Same(click, Engine.LastClip);
		Click(video);
		// A video name is opened as a file under the persistent data path, joined with a slash.
		Assert.Equal(Application.persistentDataPath + "/intro.mp4", Engine.LastURL);
		Assert.Same(click, Engine.LastClip);
		// Each button is made, given a frame to start, and clicked, and the address it opened is
		// collected; x = -3, 0 and 3 at y = 3 keeps them apart.
		string[] opened = new[] { touchDetectionObject.CurrentMode.WEBSITE, touchDetectionObject.CurrentMode.PHONECALL, touchDetectionObject.CurrentMode.MAIL }
			.Select((mode, i) => { touchDetectionObject b = Button(mode, -3 + 3 * i, 3); Engine.Step(Engine.FrameTime); Click(b); return Engine.LastURL; }).ToArray();
		Assert.StartsWith("http://", opened[0]);
		Assert.StartsWith("tel://", opened[1]);
		Assert.StartsWith("mailto:", opened[2]);
		// Nothing has asked to quit before the quit button is clicked.
		Assert.False(Engine.QuitAsked);
		touchDetectionObject quit = Button(touchDetectionObject.CurrentMode.QUIT, 0, -3);
		Engine.Step(Engine.FrameTime);
		Click(quit);
		Assert.True(Engine.QuitAsked);
	}

	RaycastButtonClick RaycastButton(RaycastButtonClick.CurrentMode mode, float x)
	{
		if (!camera) camera = MainCamera(new Vector3(0, 0, -10));
		// Mode plus x gives each raycast button its own name.
		GameObject go = Obj(mode + "Raycast" + x, new Vector3(x, 0, 0));
		// The collider is what a ray from the camera can hit.
		go.AddComponent<BoxCollider>();
		RaycastButtonClick button = go.AddComponent<RaycastButtonClick>();
		button.CURRENT_MODE = mode;
		return button;
	}

	void Tap(GameObject target)
	{
		// A single Began touch at the target's screen point, followed by two frame steps.
		Engine.Touches.Add(new Touch { phase = TouchPhase.Began, position = camera.WorldToScreenPoint(target.transform.position) });
		Engine.Step(Engine.FrameTime);
		Engine.Step(Engine.FrameTime);
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor)]
	[InlineData(RuntimePlatform.Android)]
	public void ATapRunsOnlyThatRaycastButtonsActionOnce(RuntimePlatform platform)
	{
		// The platform picks the input path: a touch on Android, a mouse click otherwise.
		Engine.Platform = platform;
		GameObject prefab = Obj("Prefab", new Vector3(0, -50, 0));
		RaycastButtonClick a = RaycastButton(RaycastButtonClick.CurrentMode.INSTANTIATE_PREFAB, -3), b = RaycastButton(RaycastButtonClick.CurrentMode.INSTANTIATE_PREFAB, 3);
		a.mainPrefab = b.mainPrefab = prefab;
		a.parentPrefab = Obj("ParentA", new Vector3(0, -60, 0));
		b.parentPrefab = Obj("ParentB", new Vector3(0, -60, 0));
		Engine.Step(Engine.FrameTime);
		if (platform == RuntimePlatform.Android) Tap(a.gameObject);
		else Click(camera, a.gameObject);
		// Exactly one clone under A's parent and none under B's shows the input hit one button and
		// ran its action once.
		Assert.Equal(1, a.parentPrefab.transform.childCount);
		Assert.Equal(0, b.parentPrefab.transform.childCount);
	}

	[Fact]
	public void RaycastSelectCarCyclesTheCarsAndCameraChangeSwapsTheView()
	{
		GameObject[] cars = { Obj("CarPlayerWHITE", new Vector3(0, -50, 0)), Obj("CarPlayerFORD", new Vector3(0, -50, 0)) };
		cars[1].SetActive(false);
		RaycastButtonClick select = RaycastButton(RaycastButtonClick.CurrentMode.SELECTCAR, -3);
		// The second car starts hidden. Each click is expected to switch to the other car and
		// store its name under SelectedCarName.
		select.carSet = cars;

		GameObject car = Obj("Car", new Vector3(0, -100, 0));
		car.AddComponent<Rigidbody>();
		GameObject chase = Obj("Chase", new Vector3(0, -100, -10));
		chase.AddComponent<Camera>();
		CarSmoothFollowPlayer follow = chase.AddComponent<CarSmoothFollowPlayer>();
		follow.target = car.transform;
		follow.parentRigidbody = car.rigidbody;
		follow.radarCamera = follow.raderCameraOutline = Obj("Radar", Vector3.zero).transform;
		// Pivot for the first switch view; the camera change button is expected to move the chase
		// camera onto it.
		follow.cameraSwitchView[0] = Obj("Pivot1", new Vector3(3, -97, -5)).transform;
		RaycastButtonClick change = RaycastButton(RaycastButtonClick.CurrentMode.CAMERA_CHANGE, 3);
		change.cameraRef = follow;
		Engine.Step(Engine.FrameTime);

		Click(camera, select.gameObject);
		Assert.False(cars[0].activeSelf);
		Assert.True(cars[1].activeSelf);
		Assert.Equal("CarPlayerFORD", PlayerPrefs.GetString("SelectedCarName"));
		Click(camera, select.gameObject);
		Assert.True(cars[0].activeSelf);
		Assert.Equal("CarPlayerWHITE", PlayerPrefs.GetString("SelectedCarName"));
		Click(camera, change.gameObject);
		Near(new Vector3(3, -97, -5), chase.transform.position);
	}

	[Fact]
	public void TextureChangerLoopsByTimeOrPlaysOnceThenTheEndAnimation()
	{
		Texture2D[] frames = Enumerable.Range(0, 8).Select(i => new Texture2D { name = "frame" + i }).ToArray();
		GameObject loop = Obj("Loop", Vector3.zero);
		loop.AddComponent<MeshRenderer>();
		textureChangerT looped = loop.AddComponent<textureChangerT>();
		looped.frames = frames;
		looped.thisGameObject = loop;
		// With default settings, after 0.36 s the loop is expected on the fourth frame, index 3.
		Engine.Step(0.36f);
		Assert.Same(frames[3], loop.renderer.material.mainTexture);

		GameObject once = Obj("Once", Vector3.zero), end = Obj("End", Vector3.zero);
		once.AddComponent<MeshRenderer>();
		end.AddComponent<Animation>();
		textureChangerT single = once.AddComponent<textureChangerT>();
		// PlayInLoop is private, so it is set by reflection.
		SetSerialized(single, "PlayInLoop", false);
		single.frames = frames;
		// Limited to 4 frames at 0.1 s each; the 1.5 s step runs well past the end.
		single.totalFCountEnd = 4;
		single.singleloopSpeed = 0.1f;
		single.playAnimAtEnd = true;
		single.gameobject = end;
		single.animName = "fade";
		// A second changer in the same scene, set to run through all the frames.
		GameObject whole = Obj("Whole", Vector3.zero);
		whole.AddComponent<MeshRenderer>();
		textureChangerT all = whole.AddComponent<textureChangerT>();
		SetSerialized(all, "PlayInLoop", false);
		all.frames = frames;
		all.totalFCountEnd = frames.Length;
		all.singleloopSpeed = 0.1f;
		Engine.Step(1.5f);
		// The limited changer stops on index 4, disables itself and starts the end object's "fade"
		// clip. The full one stops on the last frame, index 7, without logging an error.
		Assert.Same(frames[4], once.renderer.material.mainTexture);
		Assert.False(single.texturechangerEnable);
		Assert.True(end.animation.IsPlaying("fade"));
		Assert.Same(frames[7], whole.renderer.material.mainTexture);
		Assert.False(all.texturechangerEnable);
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error"));
		// resetCount is expected to put frame 0 back and re-enable the changer.
		single.resetCount();
		Assert.Same(frames[0], once.renderer.material.mainTexture);
		Assert.True(single.texturechangerEnable);
	}

	[Fact]
	public void TriggerToggleStartPositionPushAndMoveHelpers()
	{
		GameObject zone = Obj("Zone", Vector3.zero);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<MeshRenderer>();
		zone.AddComponent<ToggleObjectTrigger>();
		GameObject mover = Obj("Mover", new Vector3(0, 0, -5));
		mover.AddComponent<BoxCollider>();
		mover.AddComponent<Rigidbody>();
		// The trigger's renderer is hidden from the start, before any step.
		Assert.False(zone.renderer.enabled);
		// Moving the body into the trigger and then out again turns the renderer on and then off,
		// with one 0.1 s step each.
		mover.transform.position = Vector3.zero;
		Engine.Step(0.1f);
		Assert.True(zone.renderer.enabled);
		mover.transform.position = new Vector3(0, 0, 5);
		Engine.Step(0.1f);
		Assert.False(zone.renderer.enabled);

		GameObject ui = Obj("CarUI", new Vector3(1, 2, 3));
		ui.AddComponent<carUIPhysics>();
		unityCustomStatic.IncreseTransformPositionX(ui.transform, 5);
		unityCustomStatic.DecreaseTransformPositionY(ui.transform, 2);
		unityCustomStatic.IncreseTransformPositionZ(ui.transform, 1);
		// (1, 2, 3) moved +5 in x, -2 in y and +1 in z gives (6, 0, 4).
		Near(new Vector3(6, 0, 4), ui.transform.position);
		ui.SetActive(false);
		ui.SetActive(true);
		// Deactivating and reactivating is expected to put the object back at its starting point
		// (1, 2, 3).
		Near(new Vector3(1, 2, 3), ui.transform.position);

		GameObject wreck = Obj("Wreck", Vector3.zero), body = Obj("Body", Vector3.zero, wreck.transform);
		body.AddComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
		unityCustomStatic.ResetPhysisRigidBody(body.rigidbody);
		// After the 90 degree turn the wreck faces +x. Once it is reactivated, the body must move
		// along +x with no z speed.
		wreck.transform.rotation = Quaternion.Euler(0, 90, 0);
		wreck.SetActive(false);
		wreck.AddComponent<damageCarHandler>().body = body;
		Engine.Step(Engine.FrameTime);
		wreck.SetActive(true);
		Assert.True(body.rigidbody.velocity.x > 0);
		Assert.Equal(0f, body.rigidbody.velocity.z, 5);
	}

	[Fact]
	public void ResultPanelsSlideInThenTheScoreBoardReplacesThem()
	{
		ResultScreenUIAnimation panels = null;
		Engine.Load(delegate
		{
			panels = RaceScene.ResultBoard(Obj("UI", Vector3.zero).transform);
			panels.rankBoard.transform.localPosition = new Vector3(0, 50, 0);
			panels.blueLine.transform.localPosition = new Vector3(0, -50, 0);
		});
		GameObject result = panels.gameObject, board = panels.ResultScoreBoard;
		Engine.Step(Engine.FrameTime);
		// The first frame moves the rank board far up, above 1900. From there it slides back
		// within 1.9 s.
		Assert.True(panels.rankBoard.transform.localPosition.y > 1900);
		Engine.Step(1.9f);
		Near(new Vector3(0, 50, 0), panels.rankBoard.transform.localPosition);
		Near(new Vector3(0, -50, 0), panels.blueLine.transform.localPosition);
		Assert.True(result.activeSelf);
		// Shortly after the slide, the score board is shown and the result panel hidden.
		Engine.Step(0.2f);
		Assert.True(board.activeSelf);
		Assert.False(result.activeSelf);
	}

	/// <summary>
	/// Speed 90 lies inside the range and maps to -75 degrees. Speeds 300 and -20 lie beyond its
	/// two ends and are expected at 90 and -180 degrees.
	/// </summary>
	[Theory]
	[InlineData(90, -75f)]
	[InlineData(300, 90f)]
	[InlineData(-20, -180f)]
	public void TheSpeedNeedleTurnsWithTheSpeedWithinItsRange(int speed, float angle)
	{
		Texture2D arrow = new Texture2D();
		Obj("Tacho", Vector3.zero).AddComponent<VehicleGUI>().arrow = arrow;
		PlayerPrefs.SetInt("carSpeed", speed);
		Engine.Step(Engine.FrameTime);
		Assert.Same(arrow, Engine.LastDrawnTexture);
		// The draw matrix's first column holds the cosine and sine of the needle's turn about z,
		// so m00 and m10 give the angle.
		Assert.Equal(Math.Cos(angle * Math.PI / 180), Engine.LastDrawnMatrix.m00, 4);
		Assert.Equal(Math.Sin(angle * Math.PI / 180), Engine.LastDrawnMatrix.m10, 4);
	}
}
