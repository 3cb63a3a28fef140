/*
 * Tests the garage, level map, scene loading and screen-ratio scripts. Each test builds the scene
 * objects inside Engine.Load, steps time, and checks which objects are active and what PlayerPrefs
 * hold. Garage and Map keep the built objects in fields or out parameters for the assertions, and
 * a loaded scene shows through Application.loadedLevelName. Prefs such as the selected car, coins
 * and completed levels are set before the scene is built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	Camera camera;
	/// <summary>
	/// Filled by Garage in the order of names, so index i in cars, panels and names refers to the
	/// same car.
	/// </summary>
	GameObject[] cars, panels;
	GameObject play, buy, noCredits, header;
	Vector3 headerAtStart;
	touchDetectionObject next, previous, buyButton, playButton;

	/// <summary>
	/// Three cars; the arrows wrap around after the last one.
	/// </summary>
	static string[] names = { "CarPlayerWHITE", "CarPlayerFORD", "CarPlayerSPORTS" };

	// The garage scene: cars with their performance panels, the arrows, buy and play.
	void Garage()
	{
		Engine.Load(delegate
		{
			camera = MainCamera(new Vector3(0, 0, -10));
			Obj("carSelection", Vector3.zero).AddComponent<carSelection>();
			cars = names.Select(n => Obj(n, new Vector3(0, -20, 0))).ToArray();
			panels = names.Select(n => Obj(n + "Panel", new Vector3(0, -30, 0))).ToArray();
			// Every car and panel starts hidden; the selection script is expected to show the
			// selected one.
			foreach (GameObject go in cars.Concat(panels)) go.SetActive(false);
			play = Obj("Play", new Vector3(0, -40, 0));
			buy = Obj("Buy", new Vector3(0, -40, 0));
			noCredits = Obj("NoCredits", new Vector3(0, -40, 0));
			noCredits.SetActive(false);
			TotalCoins coins = Obj("Coins", new Vector3(0, -40, 0)).AddComponent<TotalCoins>();
			next = RaceScene.Button("Next", null, new Vector3(3, 0, 0), touchDetectionObject.CurrentMode.NEXT_CAR);
			previous = RaceScene.Button("Previous", null, new Vector3(-3, 0, 0), touchDetectionObject.CurrentMode.PREVIOUS_CAR);
			buyButton = RaceScene.Button("BuyButton", null, new Vector3(0, -2, 0), touchDetectionObject.CurrentMode.BUY_CAR);
			playButton = RaceScene.Button("PlayButton", null, new Vector3(0, 2, 0), touchDetectionObject.CurrentMode.LOAD_RACE_SCENE);
			// The loading object starts hidden and is shown by the play button.
			playButton.mainPrefab = Obj("Loading", new Vector3(0, -40, 0));
			playButton.mainPrefab.SetActive(false);
			// The arrows and the buy button share one set of references to the cars, panels, play
			// and buy objects, the coins and the no-credits message.
			foreach (touchDetectionObject b in new[] { next, previous, buyButton })
			{
				b.carSet = cars;
				b.CarPreformance = panels;
				b.playButton = play;
				b.buyButton = buy;
				b.totalCoins = coins;
				b.NoCredicts = noCredits;
			}
			header = Obj("Header", new Vector3(0, 3, 0));
			carSelectionAnimationHandler slide = Obj("Animation", Vector3.zero).AddComponent<carSelectionAnimationHandler>();
			slide.headerBoard = header;
			slide.nextbtn = next.gameObject;
			slide.Previousbtn = previous.gameObject;
			slide.originalPositions = new Vector3[4];
		});
		Engine.Step(Engine.FrameTime);
		// Read one frame in, while the header is expected well above the screen, before the 2 s
		// slide brings it to (0, 3, 0).
		headerAtStart = header.transform.position;
		Engine.Step(2);
	}

	void Showing(int car)
	{
		// Only the given car and its panel are active, and both its name and its index are stored.
		for (int i = 0; i < cars.Length; i++)
		{
			Assert.Equal(i == car, cars[i].activeSelf);
			Assert.Equal(i == car, panels[i].activeSelf);
		}
		Assert.Equal(names[car], PlayerPrefs.GetString("SelectedCarName"));
		Assert.Equal(car, PlayerPrefs.GetInt("CurrentCarInGarriage"));
	}

	[Fact]
	public void GarageArrowsCycleTheCarsWithWrapAroundAndShowPlayOrBuy()
	{
		// A purchase flag for the third car is set, yet the garage is expected to clear it, so
		// that car still shows the buy button.
		PlayerPrefs.SetString("CarPlayerSPORTSPurchased", "purchased");
		PlayerPrefs.SetString("SelectedCarName", "CarPlayerWHITE");
		Garage();
		Assert.True(headerAtStart.y > 500);
		Near(new Vector3(0, 3, 0), header.transform.position);
		Near(new Vector3(3, 0, 0), next.transform.position);
		Assert.True(cars[0].activeSelf);
		Assert.True(play.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("CarPlayerSPORTSPurchased"));
		Click(camera, next.gameObject);
		Showing(1);
		Assert.True(buy.activeSelf);
		Assert.False(play.activeSelf);
		// From car 1, two more clicks pass car 2 and wrap to car 0; previous from 0 wraps back to
		// 2.
		Click(camera, next.gameObject);
		Click(camera, next.gameObject);
		Showing(0);
		Assert.True(play.activeSelf);
		Click(camera, previous.gameObject);
		Showing(2);
		Assert.True(buy.activeSelf);
		Click(camera, previous.gameObject);
		Showing(1);
	}

	[Fact]
	public void BuyingACarDeductsItsPriceAndTooFewCoinsBuyNothing()
	{
		// 20000 coins: buying car 1 leaves 10000, too few for car 2. Trying car 2 shows the
		// no-credits message and leaves the coins and its purchase flag unchanged.
		PlayerPrefs.SetInt("TotalCoins", 20000);
		Garage();
		Click(camera, next.gameObject);
		Click(camera, buyButton.gameObject);
		Assert.Equal(10000, buyButton.totalCoins.totalCoins);
		Assert.Equal(10000, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("purchased", PlayerPrefs.GetString("CarPlayerFORDPurchased"));
		Assert.True(play.activeSelf);
		Assert.False(buy.activeSelf);
		Assert.False(noCredits.activeSelf);

		Click(camera, next.gameObject);
		Click(camera, buyButton.gameObject);
		Assert.True(noCredits.activeSelf);
		Assert.Equal(10000, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("", PlayerPrefs.GetString("CarPlayerSPORTSPurchased"));
		Assert.True(buy.activeSelf);
	}

	[Fact]
	public void PlayLoadsTheRaceSceneAfterASecond()
	{
		Garage();
		Click(camera, playButton.gameObject);
		Assert.True(playButton.mainPrefab.activeSelf);
		// The click alone does not load the scene; the load comes one second later.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(1);
		Assert.Equal("LevelRajesthan", Application.loadedLevelName);
	}

	[Fact]
	public void LoadSceneWaitsTwoSecondsAndPauseFreezesTheWait()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		touchDetectionObject load = RaceScene.Button("Load", null, new Vector3(2, 0, 0), touchDetectionObject.CurrentMode.LOADSCENE);
		load.sceneName = "selectCar";
		touchDetectionObject pause = RaceScene.Button("Pause", null, new Vector3(-2, 0, 0), touchDetectionObject.CurrentMode.PAUSE);
		touchDetectionObject resume = RaceScene.Button("Resume", null, new Vector3(0, 2, 0), touchDetectionObject.CurrentMode.RESUME);
		Engine.Step(Engine.FrameTime);
		Click(cam, load.gameObject);
		Click(cam, pause.gameObject);
		// While paused, 5 s pass without loading. After resume the scene loads between 1.5 s and 2
		// s later, so the wait counts only unpaused time.
		Engine.Step(5);
		Assert.Equal("", Application.loadedLevelName);
		Click(cam, resume.gameObject);
		Engine.Step(1.5f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(0.5f);
		Assert.Equal("selectCar", Application.loadedLevelName);
	}

	[Fact]
	public void SplashLoadsTheGarage()
	{
		Obj("Splash", Vector3.zero).AddComponent<SplashScreen>();
		// The splash screen loads the garage as soon as its component is added, with no step.
		Assert.Equal("selectCar", Application.loadedLevelName);
	}

	// The level map: seven level buttons, opened at the furthest completed level.
	ScrollViewCamera Map(out GameObject[] buttons, Sprite lit)
	{
		ScrollViewCamera map = null;
		GameObject[] levels = null;
		Engine.Load(delegate
		{
			// Seven level buttons, all hidden; the map is expected to show the unlocked ones.
			levels = Enumerable.Range(0, 7).Select(i => RaceScene.Button("Level" + i, null, Vector3.zero, touchDetectionObject.CurrentMode.LOADSCENE).gameObject).ToArray();
			foreach (GameObject level in levels) level.SetActive(false);
			map = Obj("MapCamera", Vector3.zero).AddComponent<ScrollViewCamera>();
			map.unLockedButton = levels;
			map.activeButton = lit;
			// The map can scroll from y = 0 down to y = -1100.
			map.minHeight = -1100;
			map.maxHeight = 0;
		});
		// An out parameter cannot be used inside an anonymous method, so the levels are copied out
		// after loading.
		buttons = levels;
		Engine.Step(Engine.FrameTime);
		return map;
	}

	[Fact]
	public void LevelMapOpensAtTheFurthestCompletedLevelAndSpringsBackAfterASwipe()
	{
		PlayerPrefs.SetString("LevelRajesthan", "_Completed");
		PlayerPrefs.SetString("LevelMumbai", "_Completed");
		Sprite lit = new Sprite();
		ScrollViewCamera map = Map(out GameObject[] buttons, lit);
		// With two levels completed, the first three buttons are unlocked and the map opens at y =
		// -946.443. The third button, index 2, gets the lit sprite as its sprite and as its
		// inactive texture.
		Assert.Equal(-946.443f, map.transform.position.y, 3);
		Assert.Equal(new[] { true, true, true, false, false, false, false }, buttons.Select(b => b.activeSelf).ToArray());
		Assert.Same(lit, buttons[2].GetComponent<SpriteRenderer>().sprite);
		Assert.Same(lit, buttons[2].GetComponent<touchDetectionObject>().ButtonTextureDeactive);

		Engine.MouseButtons[0] = true;
		Engine.Axes["Mouse Y"] = 2;
		// Dragging for 1 s stops the map at its lower limit of -1100. After release it springs
		// back to -1000 within 4 s.
		Engine.Step(1);
		Assert.Equal(-1100f, map.transform.position.y);
		Engine.MouseButtons[0] = false;
		Engine.Step(4);
		Assert.Equal(-1000f, map.transform.position.y, 1);
	}

	[Theory]
	[InlineData(touchDetectionObject.CurrentMode.UI_MAP_CAMERA_UP, -200f)]
	[InlineData(touchDetectionObject.CurrentMode.UI_MAP_CAMERA_DOWN, -900f)]
	public void MapArrowsTweenTheMapCamera(touchDetectionObject.CurrentMode mode, float y)
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		touchDetectionObject arrow = RaceScene.Button("Arrow", null, Vector3.zero, mode);
		arrow.UIMapCamera = Obj("MapCamera", new Vector3(5, -500, 0));
		Engine.Step(Engine.FrameTime);
		Click(cam, arrow.gameObject);
		Engine.Step(1.1f);
		// From y = -500, the up arrow is expected to move the map camera to -200 and the down
		// arrow to -900, with x unchanged.
		Near(new Vector3(5, y, 0), arrow.UIMapCamera.transform.localPosition);
	}

	/// <summary>
	/// 1920 x 1080 is a ratio of about 1.78, 1024 x 768 about 1.33 and 1280 x 800 exactly 1.6; each
	/// is expected to show the layout given for it.
	/// </summary>
	[Theory]
	[InlineData(1920, 1080, 3)]
	[InlineData(1024, 768, 0)]
	[InlineData(1280, 800, 4)]
	public void TheLayoutForTheClosestScreenRatioIsShown(int width, int height, int shown)
	{
		Engine.ScreenWidth = width;
		Engine.ScreenHeight = height;
		GameObject[] layouts = Enumerable.Range(0, 5).Select(i => Obj("Layout" + i, Vector3.zero)).ToArray();
		foreach (GameObject layout in layouts) layout.SetActive(false);
		Obj("Resolution", Vector3.zero).AddComponent<ScreenResolution>().ratioPrefab = layouts;
		Engine.Step(Engine.FrameTime);
		Assert.Equal(shown, System.Array.FindIndex(layouts, l => l.activeSelf));
		// Only one layout may end active.
		Assert.Single(layouts, l => l.activeSelf);
	}

	[Fact]
	public void OnATieTheEarlierRatioWins()
	{
		GameObject[] layouts = Enumerable.Range(0, 3).Select(i => Obj("Layout" + i, Vector3.zero)).ToArray();
		foreach (GameObject layout in layouts) layout.SetActive(false);
		ScreenResolution resolution = Obj("Resolution", Vector3.zero).AddComponent<ScreenResolution>();
		resolution.ratioPrefab = layouts;
		// 1600 x 1000 is 1.6, which matches the second and third entries equally; the earlier one,
		// index 1, must win.
		resolution.ratioArray = new[] { 1.5f, 1.6f, 1.6f };
		Engine.ScreenWidth = 1600;
		Engine.ScreenHeight = 1000;
		Engine.Step(Engine.FrameTime);
		Assert.True(layouts[1].activeSelf);
		Assert.False(layouts[2].activeSelf);
	}
}
