// The host's part: Unity loads the race scene from its scene file; this builds the same objects in
// code, with the game's scripts attached and wired as that scene does, and plays it as a player
// would. The tests build the same scene.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every object the race scene needs and drives the two cars. Build hands Create to
/// Engine.Load, so all scripts are wired before any of them wakes. Drive tracks each car's next
/// corner in nextCorner.
/// </summary>
public class RaceScene
{
	/// <summary>
	/// Passed to Application.LoadLevel; Program also reads it as a PlayerPrefs key when the race
	/// ends.
	/// </summary>
	public const string Level = "LevelRajesthan";
	/// <summary>
	/// Used only to build the follow camera's line-of-sight mask: 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int ObstacleLayer = 8;
	// The track: a square loop driven clockwise; the waypoints stand on its sides, WayPoint04 last.
	public static readonly Vector3[] PlayerPath = { new Vector3(0, 0, 50), new Vector3(100, 0, 50), new Vector3(100, 0, -50), new Vector3(0, 0, -50) };
	/// <summary>
	/// The AI lane runs 4 units inside the player's square on every side (x 4 to 96, z -46 to 46),
	/// so the two cars never share a lane.
	/// </summary>
	public static readonly Vector3[] AIPath = { new Vector3(4, 0, 46), new Vector3(96, 0, 46), new Vector3(96, 0, -46), new Vector3(4, 0, -46) };

	public RaceManager manager;
	public GameObject player, ai, wayPoints, nitroPickup, nitroMesh, mainCamera, wreckCamera, startCamera, gameOverCamera, miniMap, countdown, lap2, finish;
	public GameObject[] playerCars, layouts;
	/// <summary>
	/// The index into the car's path of the corner it is heading for. Only the AI car and the
	/// selected player car get an entry, so Drive throws for any other car.
	/// </summary>
	readonly Dictionary<GameObject, int> nextCorner = new Dictionary<GameObject, int>();

	/// <summary>
	/// A null parent makes a root object. The position is set after parenting, so it is relative to
	/// the parent.
	/// </summary>
	public static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Waypoints and the nitro pickup are triggers. Car and button boxes are solid, so the raycast
	/// behind a mouse press can hit a button.
	/// </summary>
	static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, bool trigger)
	{
		GameObject go = Make(name, parent, localPosition);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// HUD reads the shown value from the TextMesh added here, not from DigitalTextMesh.
	/// </summary>
	public static DigitalTextMesh Text(string name, Transform parent, DigitalTextMesh.CurrentMode mode)
	{
		GameObject go = Make(name, parent, Vector3.zero);
		go.AddComponent<TextMesh>();
		DigitalTextMesh text = go.AddComponent<DigitalTextMesh>();
		text.CURRENT_MODE = mode;
		return text;
	}

	public static touchDetectionObject Button(string name, Transform parent, Vector3 localPosition, touchDetectionObject.CurrentMode mode)
	{
		// The 1.5 by 1.5 box is what a press through the layout's 2D camera has to hit.
		GameObject go = Box(name, parent, localPosition, new Vector3(1.5f, 1.5f, 0.2f), false);
		go.AddComponent<SpriteRenderer>();
		touchDetectionObject button = go.AddComponent<touchDetectionObject>();
		button.CURRENT_MODE = mode;
		button.ButtonTextureActive = new Sprite { name = name + "Pressed" };
		button.ButtonTextureDeactive = new Sprite { name = name + "Idle" };
		return button;
	}

	// Presses the left mouse button over the object, as the camera sees it, for one frame.
	public static void Press(Camera camera, GameObject target)
	{
		// Aims the mouse at the centre of the target as the given camera sees it, so that camera's
		// ray passes through the button.
		Engine.MousePosition = camera.WorldToScreenPoint(target.transform.position);
		Engine.MouseButtons[0] = true;
		// Takes one frame, so the engine sees the press edge that frame. The button then stays
		// held until Release, which is how Program holds drift for 0.2 s.
		Engine.Step(Engine.FrameTime);
	}

	public static void Release()
	{
		Engine.MouseButtons[0] = false;
		Engine.Step(Engine.FrameTime);
	}

	public static RaceScene Build(int laps)
	{
		RaceScene scene = new RaceScene();
		// The scene is loaded first, then built inside Engine.Load. Awake and OnEnable run only
		// after Create has finished all the wiring.
		Application.LoadLevel(Level);
		Engine.Load(delegate { scene.Create(laps); });
		return scene;
	}

	/// <summary>
	/// The order matters. The manager comes first because Layout reads its totalLaps and
	/// ratioArray. Waypoints come before any car, because Ranking and the crash handler read
	/// wayPoints.transform. The player is chosen before the layouts, whose steering buttons are
	/// bound to it.
	/// </summary>
	void Create(int laps)
	{
		manager = Make("RaceManager", null, Vector3.zero).AddComponent<RaceManager>();
		manager.totalLaps = laps;

		wayPoints = Make("WayPoints", null, Vector3.zero);
		// These are the midpoints of the four sides of PlayerPath's square.
		Vector3[] wayPointAt = { new Vector3(0, 0, 0), new Vector3(50, 0, 50), new Vector3(100, 0, 0), new Vector3(50, 0, -50) };
		for (int i = 0; i < wayPointAt.Length; i++)
		{
			// A 20-wide trigger box covers both lanes. At WayPoint01 the player is at x 0 and the
			// AI at x 4.
			GameObject wayPoint = Box("WayPoint0" + (i + 1), wayPoints.transform, wayPointAt[i], new Vector3(20, 6, 20), true);
			wayPoint.tag = "wayPoint";
			// Rotations of 0, 90, 180 and 270 degrees turn each waypoint along the clockwise
			// direction of travel. WayPoint01 faces +z, WayPoint02 +x, WayPoint03 -z and
			// WayPoint04 -x.
			wayPoint.transform.rotation = Quaternion.Euler(0, 90 * i, 0);
		}

		// Sits on the player's lane: the 4-wide box spans x -2 to 2, so the AI car at x 4 passes
		// it by.
		nitroPickup = Box("NitroPickup", null, new Vector3(0, 0, 30), new Vector3(4, 4, 4), true);
		nitroPickup.tag = "NITROGEN";
		nitroMesh = Make("NitroMesh", null, new Vector3(0, 0, 30));
		// Placed 100 units below the track.
		GameObject nitroParticle = Make("NitroParticle", null, new Vector3(0, -100, 0));

		startCamera = Make("StartCamera", null, new Vector3(0, 20, -60));
		startCamera.AddComponent<Camera>();
		miniMap = Make("MiniMap", null, new Vector3(50, 200, 0));
		Transform radar = Make("RadarCamera", miniMap.transform, Vector3.zero).transform;
		Transform radarOutline = Make("RadarOutline", miniMap.transform, new Vector3(0, 10, 0)).transform;
		mainCamera = Make("MainCamera", null, new Vector3(0, 3, -40));
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		CarSmoothFollowPlayer follow = mainCamera.AddComponent<CarSmoothFollowPlayer>();
		follow.radarCamera = radar;
		follow.raderCameraOutline = radarOutline;
		// Only colliders on layer 8 count as obstacles for the camera.
		follow.lineOfSightMask = 1 << ObstacleLayer;
		// The main, wreck and game-over cameras start inactive; the start camera is the only
		// active one.
		mainCamera.SetActive(false);
		wreckCamera = Make("WreackCamera", null, Vector3.zero);
		wreckCamera.AddComponent<Camera>();
		wreckCamera.AddComponent<CarSmoothFollowWreack>();
		wreckCamera.SetActive(false);
		gameOverCamera = Make("GameOverCamera", null, new Vector3(50, 50, 0));
		gameOverCamera.AddComponent<Camera>();
		gameOverCamera.SetActive(false);
		countdown = Make("UI123", null, Vector3.zero);
		countdown.SetActive(false);
		lap2 = Make("Lap2", null, Vector3.zero);
		finish = Make("Finish", null, Vector3.zero);
		finish.SetActive(false);

		string selected = PlayerPrefs.GetString("SelectedCarName");
		playerCars = new[] { PlayerCar("CarPlayerWHITE"), PlayerCar("CarPlayerSPORTS") };
		// If no built car carries the saved name, the first car, CarPlayerWHITE, stays the player.
		player = playerCars[0];
		foreach (GameObject car in playerCars)
			if (car.name == selected) player = car;
		// Starts on its own lane at x 4, 4 units behind the player cars at z -5. It gets ranking
		// but neither input nor a crash handler.
		ai = Car("AICar1", "AI", new Vector3(4, 0, -9));
		Ranking(ai);
		// Both cars start heading for corner 0 of their own path.
		nextCorner[player] = nextCorner[ai] = 0;

		// One layout for each screen ratio the manager chooses among.
		float[] ratios = manager.UIScreenResolutions.ratioArray;
		layouts = new GameObject[ratios.Length];
		// Layouts stand 100 units apart on x at height 500, so one layout's camera never sees
		// another's buttons.
		for (int i = 0; i < ratios.Length; i++) layouts[i] = Layout("UI_" + ratios[i], new Vector3(i * 100, 500, 0), follow);

		manager.carPlayerSet = playerCars;
		manager.carAISet = new[] { ai };
		// Child 2 is the CarPositionText, because Car adds collider1, collider2 and then the text,
		// in that order.
		manager.AIPositionTextObj = new[] { ai.transform.GetChild(2).gameObject };
		manager.carObjects = new[] { ai, playerCars[0], playerCars[1] };
		manager.cameraRefrence.mainCameraRef = follow;
		manager.cameraRefrence.wreakCameraRef = wreckCamera.GetComponent<CarSmoothFollowWreack>();
		manager.cameraRefrence.GameOverCameraRef = gameOverCamera;
		manager.cameraRefrence.MiniMapRef = miniMap;
		manager.cameraRefrence.startCameraObj = startCamera;
		manager.cameraRefrence.UI123Obj = countdown;
		manager.carRefrences.nitrogenPraticleRef = nitroParticle;
		manager.carRefrences.nitrogenMeshOnRoad = nitroMesh;
		manager.carRefrences.Lap2Obj = lap2;
		manager.carRefrences.FinishObj = finish;
		// UI reads its objects from whichever of these layouts the manager reports as
		// UIParentObject.
		manager.UIScreenResolutions.ratioPrefab = layouts;
	}

	// A car with two colliders (each waypoint is entered twice: the counters count double) and its
	// position label.
	GameObject Car(string name, string tag, Vector3 position)
	{
		GameObject car = Make(name, null, position);
		car.tag = tag;
		// The Rigidbody sits on the root, and Drive sets its velocity.
		car.AddComponent<Rigidbody>();
		Box("collider1", car.transform, new Vector3(0, 0.5f, 1.2f), new Vector3(1.8f, 1, 1.6f), false);
		Box("collider2", car.transform, new Vector3(0, 0.5f, -1.2f), new Vector3(1.8f, 1, 1.6f), false);
		Text("CarPositionText", car.transform, DigitalTextMesh.CurrentMode.CAR_POSITION);
		return car;
	}

	GameObject PlayerCar(string name)
	{
		// Both player cars are built at the same spot and left inactive.
		GameObject car = Car(name, "CarModel", new Vector3(0, 0, -5));
		Transform t = car.transform;
		GameObject body = Make("Body", t, Vector3.zero);
		body.AddComponent<MeshRenderer>();
		Make("cameraPivot1", t, new Vector3(0, 3, -8));
		Make("cameraPivot2", t, new Vector3(0, 1.2f, 0.5f));
		// Program reads this object's active state as the brake light.
		Make("Light", t, new Vector3(0, 0.6f, -2));
		// Input steers only the two front wheel colliders; this rear one is never referenced.
		Make("DBRL Collider", t, new Vector3(-0.8f, 0.3f, -1.3f)).AddComponent<WheelCollider>();
		carTouchInput input = car.AddComponent<carTouchInput>();
		input.frontLeftWheel = Make("DFL Collider", t, new Vector3(-0.8f, 0.3f, 1.3f)).AddComponent<WheelCollider>();
		input.frontRightWheel = Make("DFR Collider", t, new Vector3(0.8f, 0.3f, 1.3f)).AddComponent<WheelCollider>();

		// The wreck is a separate root object, built inactive and handed to the crash handler.
		GameObject wreck = Make(name + "Wreck", null, Vector3.zero);
		GameObject wreckBody = Make("Body", wreck.transform, Vector3.zero);
		wreckBody.AddComponent<Rigidbody>();
		wreck.AddComponent<damageCarHandler>().body = wreckBody;
		wreck.SetActive(false);

		crashHaandler crash = car.AddComponent<crashHaandler>();
		crash.wayPointGroup = wayPoints.transform;
		crash.DamagedCar = wreck;
		// Children 0 and 1 are collider1 and collider2 from Car. A child added ahead of them in
		// Car would shift these indices.
		crash.collider1 = t.GetChild(0).gameObject;
		crash.collider2 = t.GetChild(1).gameObject;
		crash.carMesh = new[] { body };
		Ranking(car);
		car.SetActive(false);
		return car;
	}

	void Ranking(GameObject car)
	{
		rankingCarWayPoint ranking = car.AddComponent<rankingCarWayPoint>();
		ranking.wayPointGroup = wayPoints.transform;
		// Ranking starts at WayPoint01, the first child.
		ranking.CurrentWayPoint = wayPoints.transform.GetChild(0);
	}

	// One UI layout: the children RaceManager looks up by name, the HUD buttons and the result board.
	GameObject Layout(string name, Vector3 position, CarSmoothFollowPlayer follow)
	{
		Transform ui = Make(name, null, position).transform;
		// The camera is 10 units behind the layout and looks along +z at the buttons at local z 0.
		// Depth 1 puts it first in the engine's mouse raycast order.
		Camera camera = Make("2DCamera", ui, new Vector3(0, 0, -10)).AddComponent<Camera>();
		camera.depth = 1;
		Make("WrongWay", ui, Vector3.zero);
		Text("pos", ui, DigitalTextMesh.CurrentMode.PLAYER_POSITION);
		Transform board = Make("gameScoreBoard", ui, Vector3.zero).transform;
		// The lap counter starts at "1/" plus the lap count; for 3 laps that is "1/3".
		Text("LapVal", board, DigitalTextMesh.CurrentMode.LAP_COMPLETED).GetComponent<TextMesh>().text = "1/" + manager.totalLaps;
		Text("kmVal", board, DigitalTextMesh.CurrentMode.KILOMETER_PERHOUR);
		Text("CurrentLapTime", board, DigitalTextMesh.CurrentMode.CURRENT_TIME);
		GameObject nitroRing = Make("nitroProgress", board, Vector3.zero);
		// A cutoff of 1 shows an empty ring, matching CiclularProgress with no steps filled.
		nitroRing.AddComponent<MeshRenderer>().material.SetFloat("_Cutoff", 1);
		nitroRing.AddComponent<CiclularProgress>();

		touchDetectionObject[] steering = {
			Button("LeftButton", board, new Vector3(-8, -4, 0), touchDetectionObject.CurrentMode.LEFT_DIRECTION),
			Button("RightButton", board, new Vector3(-5, -4, 0), touchDetectionObject.CurrentMode.RIGHT_DIRECTION),
			Button("DriftButton", board, new Vector3(5, -4, 0), touchDetectionObject.CurrentMode.LEFT_DRIFT) };
		// All three steering buttons are bound to the player chosen in Create.
		foreach (touchDetectionObject button in steering) button.playerObj = player;
		touchDetectionObject cameraButton = Button("CameraButton", board, new Vector3(8, 4, 0), touchDetectionObject.CurrentMode.CAMERA_CHANGE);
		cameraButton.cameraRef = follow;
		touchDetectionObject pause = Button("PauseButton", board, new Vector3(-8, 4, 0), touchDetectionObject.CurrentMode.PAUSE);
		GameObject pauseMenu = Make("PauseMenu", ui, Vector3.zero);
		touchDetectionObject resume = Button("ResumeButton", pauseMenu.transform, new Vector3(0, 0, 0), touchDetectionObject.CurrentMode.RESUME);
		pause.actionGameObjectsAry = new[] { new touchDetectionObject.actionArray { actionGameObject = pauseMenu } };
		pause.actionGameObjectsAryResume = new[] { new touchDetectionObject.actionArray { actionGameObject = board.gameObject } };
		// Pause and resume share the two arrays crosswise, as the same array objects: each one's
		// first array is the other's resume array.
		resume.actionGameObjectsAry = pause.actionGameObjectsAryResume;
		resume.actionGameObjectsAryResume = pause.actionGameObjectsAry;
		pauseMenu.SetActive(false);

		RacingSceneUIbuttonAnimation slide = ui.gameObject.AddComponent<RacingSceneUIbuttonAnimation>();
		slide.CameraButton = cameraButton.gameObject;
		slide.PauseButton = pause.gameObject;
		slide.DashBoardButton = Make("DashBoard", board, new Vector3(0, 4, 0));
		slide.NItrogenButton = Make("NitroButton", board, new Vector3(8, 0, 0));
		// Four zero entries.
		slide.originalPositions = new Vector3[4];

		// The rank text becomes a child of resultScoreBoard, the object that carries the returned
		// component.
		Text("playerTimeTaken", ResultBoard(ui).transform, DigitalTextMesh.CurrentMode.PLAYER_RANK);

		// Every layout is built inactive.
		ui.gameObject.SetActive(false);
		return ui.gameObject;
	}

	// The result panels, which slide in and then give way to the score board.
	public static ResultScreenUIAnimation ResultBoard(Transform ui)
	{
		GameObject scoreBoard = Make("ScoreBoard", ui, Vector3.zero);
		// The score board starts hidden; resultScoreBoard stays active inside its still-inactive
		// layout.
		scoreBoard.SetActive(false);
		GameObject result = Make("resultScoreBoard", ui, Vector3.zero);
		ResultScreenUIAnimation panels = result.AddComponent<ResultScreenUIAnimation>();
		panels.redline = Make("redline", result.transform, Vector3.zero);
		panels.rankBoard = Make("rankBoard", result.transform, Vector3.zero);
		panels.blueLine = Make("blueLine", result.transform, Vector3.zero);
		panels.ResultScoreBoard = scoreBoard;
		panels.originalPositions = new Vector3[4];
		return panels;
	}

	// Steers the car to the next corner of its lane and sets its speed along its heading.
	public void Drive(GameObject car, float speed)
	{
		// The AI car follows AIPath; any other car follows PlayerPath.
		Vector3[] path = car == ai ? AIPath : PlayerPath;
		Vector3 to = path[nextCorner[car]] - car.transform.position;
		// Height is ignored. Within 1 unit of the corner, the car moves on to the next one,
		// wrapping from 3 back to 0. At speed 30, one 0.02 s frame covers 0.6 units, which is less
		// than that 1-unit radius.
		if (new Vector3(to.x, 0, to.z).magnitude < 1f) nextCorner[car] = (nextCorner[car] + 1) % path.Length;
		// Facing the corner first means the velocity below points straight at it.
		car.transform.LookAt(path[nextCorner[car]]);
		car.rigidbody.velocity = car.transform.forward * speed;
	}

	// A child, active or not, of the UI layout RaceManager chose, by name.
	public GameObject UI(string name) { return Find(manager.UIScreenResolutions.UIParentObject.transform, name); }

	/// <summary>
	/// Depth first: each child's whole subtree is searched before its next sibling, and the first
	/// match wins. Duplicate names such as "Body" resolve to the earliest match in that order.
	/// </summary>
	public static GameObject Find(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			GameObject found = child.name == name ? child.gameObject : Find(child, name);
			// A destroyed or null object tests false here.
			if (found) return found;
		}
		return null;
	}

	/// <summary>
	/// Throws if the object is missing or has no TextMesh.
	/// </summary>
	public string HUD(string name) { return UI(name).GetComponent<TextMesh>().text; }
}
