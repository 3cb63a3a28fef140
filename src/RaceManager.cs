using UnityEngine;
using System.Collections;

//shows the renderer only while something is inside the trigger
public class ToggleObjectTrigger : MonoBehaviour
{
	void Awake()
	{
		renderer.enabled = false;
	}
	
	void OnTriggerEnter()
	{
		renderer.enabled = true;
	}
	
	void OnTriggerExit()
	{
		renderer.enabled = false;
	}
}
 public class RaceManager : MonoBehaviour {

	//passed the car prefab from mainmenu to racemanager to racescene
   public  GameObject[] carPlayerSet ;
   public  GameObject[] carAISet;
   public GameObject[] AIPositionTextObj;
   public GameObject[] carObjects ;
   rankingCarWayPoint[] allCars;
   GameObject[]  tempARR;
  //passed the  finding the car name from the playerPref
   GameObject carPlayer;
	
	delegate void myDelegate();

	
	[System.Serializable]
	public class camerasRefrence
	{
		public CarSmoothFollowPlayer mainCameraRef;
		public CarSmoothFollowWreack wreakCameraRef;
		public GameObject GameOverCameraRef;
		public GameObject MiniMapRef;
		//this camera is used to start animation , after delay the animtion it shifts to MainCamera
		public GameObject  startCameraObj ;
		//UI1 2 3
		public GameObject  UI123Obj;
		[Range(1f,10f)]
		public float StartCameraAnimationTime=3.5f ;
	}
	public camerasRefrence	cameraRefrence  ;
	
	[System.Serializable]
	public class CarRefrences
	{
		[HideInInspector]
		public DigitalTextMesh positionTextRef;

		[HideInInspector]
		public GameObject wrongDirectionText;
		[HideInInspector]
		public GameObject ScoreBoardRef;

		[HideInInspector]
		public DigitalTextMesh LapvalRef;
		public DigitalTextMesh KMTextRef;
		[HideInInspector]
		public GameObject GameOverScoreBoardRef;
		// the nitrogen bonus power rings
		[HideInInspector]
		public CiclularProgress nitrogenProgessObjectRef;
		
		// the camera flaring 
		public GameObject nitrogenPraticleRef;
		//the nitrogen power up on road
		public GameObject nitrogenMeshOnRoad;
		

		public GameObject Lap2Obj;
		public GameObject FinishObj;

	}
	public CarRefrences carRefrences ;
	
	[System.Serializable]
	public class UIScreen
	{
		//the threshold value between ratio and closes match, it contanins the udpated distance
		float closestMachingElement;
		//this element (array) contains the  predefined 
		//scren ratio values for the resolutions
		
		//it contains the prefabs for repective resolutions man change values inspectro
		public  GameObject[] ratioPrefab;
		[HideInInspector]
		public GameObject UIParentObject;
		public  float[] ratioArray = {1.33f,1.5f,1.67f,1.78f,1.6f};
	}
	GameObject UI2DCamera;
	public UIScreen UIScreenResolutions ;
	
	public int  totalLaps ;

	myDelegate multiDelegate;
	DigitalTextMesh CurrentLapTimeRef ;
	public DigitalTextMesh playerTimeTakenRef;
	
	public void  Start()
	{

		// The screen ratio must be matched first, because it fills the UI references (position
		// text, nitro bar, lap text) that AssigningScriptRefrences later hands to the player car.
		findingScreenRatio();
		// Delegates run in the order they are added. SetPlayerPref must run before
		// FindingPlayerCar so that a selected car name exists. FindingPlayerCar must run before
		// the last two, because both read carPlayer.
		multiDelegate += SetPlayerPref;
		multiDelegate += FindingPlayerCar;
		multiDelegate += AssigningScriptRefrences ;
		multiDelegate += assigningArrayOfCars;
		if(multiDelegate != null)
			multiDelegate();
		//ranking method repeated method automatically invoked from start
		InvokeRepeating("UpdateCarRanking",1f,1f);
		// The car array is built in the delegate chain above, so it exists before the first
		// ranking call.
		StartCoroutine(initCameraMove());


	}
	
	// this function responsible for initalizing the camera to car
	IEnumerator  initCameraMove()
	{
		// The minimap stays hidden through the intro camera and the countdown, and is switched on
		// only at the end of this coroutine.
		cameraRefrence.MiniMapRef.SetActive(false);
		yield return new WaitForSeconds(cameraRefrence.StartCameraAnimationTime);
		cameraRefrence.startCameraObj.SetActive(false);
		cameraRefrence.UI123Obj.SetActive(true);
		cameraRefrence.mainCameraRef.gameObject.SetActive(true);
		// AI position labels are hidden while the countdown UI is shown, then restored after the
		// fixed 3.5 second wait.
		for (int i = 0; i < AIPositionTextObj.Length; i++) {
			AIPositionTextObj[i].SetActive(false);
		}
		yield return new WaitForSeconds(3.5f);
		for (int i = 0; i < AIPositionTextObj.Length; i++) {
			AIPositionTextObj[i].SetActive(true);
		}
		// UI2DCamera is set only if the active UI prefab has a child named "2DCamera".
		UI2DCamera.SetActive(true);
		cameraRefrence.UI123Obj.SetActive(false);
		cameraRefrence.MiniMapRef.SetActive(true);

	}
	void  SetPlayerPref(){

		// set default playerPref cars if not set default in scene 
		if (PlayerPrefs.GetString ("SelectedCarName") == string.Empty) {
						PlayerPrefs.SetString ("SelectedCarName", "CarPlayerWHITE");		
				}
		// setting player pref for route
		if (PlayerPrefs.GetString (Application.loadedLevelName + "BestLapTime") == string.Empty) {
			// The best-lap keys are per scene: the level name is prefixed to the key, so each
			// track keeps its own records for the player and four AI cars.
			PlayerPrefs.SetString (Application.loadedLevelName + "BestLapTime", "--:--:---");
		}

		// setting player pref for route and car Name"
		if (PlayerPrefs.GetString (Application.loadedLevelName +  "AICar1BestLapTime") == string.Empty) {
			PlayerPrefs.SetString (Application.loadedLevelName + "AICar1BestLapTime", "--:--:---");
				}

		// setting player pref for route and car Name"
		if (PlayerPrefs.GetString (Application.loadedLevelName +  "AICar2BestLapTime") == string.Empty) {
			PlayerPrefs.SetString (Application.loadedLevelName + "AICar2BestLapTime", "--:--:---");
				}
		// setting player pref for route and car Name"
		if (PlayerPrefs.GetString (Application.loadedLevelName +  "AICar3BestLapTime") == string.Empty) {
			PlayerPrefs.SetString (Application.loadedLevelName + "AICar3BestLapTime", "--:--:---");
				}
		// setting player pref for route and car Name"
		if (PlayerPrefs.GetString (Application.loadedLevelName  + "AICar4BestLapTime") == string.Empty) {
			PlayerPrefs.SetString (Application.loadedLevelName  + "AICar4BestLapTime", "--:--:---");
				}
		}
			

			
	// this method must be called Third
	void FindingPlayerCar()
	{
		
		// enabling the car on runtime which is slected from main menu scene
		for (int i = 0; i < carPlayerSet.Length; i++) {
			// Only cars whose GameObject name equals the stored name are enabled; the rest keep
			// their scene state.
			if(PlayerPrefs.GetString("SelectedCarName") == carPlayerSet[i].gameObject.name )
				carPlayerSet[i].SetActive(true);
				}
		
		// filling the data according to active player car
		
		for (int i = 0; i < carPlayerSet.Length; i++) {
			// If several cars are active, the last one in the array becomes carPlayer. If none is
			// active, carPlayer stays null.
			if(carPlayerSet[i].activeSelf){
				carPlayer = carPlayerSet[i];
			}
			}
		
		}
	// method to be called 4th
	void AssigningScriptRefrences()
	{
		// setting all the refrences in runtime
		//camera refrences
		// assigning the choice for this car by subsribing so its on the delegate Invoked (in update , in crashhaddleer(newly insert))
		
		//assigning the car script refrences at start according to the choice of the player (selectCar in the mainmenu)
		crashHaandler refreneceToScript = carPlayer.GetComponent("crashHaandler") as crashHaandler;
		//game objects refrence from the main menu
		refreneceToScript.wrongDirectionText = carRefrences.wrongDirectionText;
		//trakcing the car when it hits some object , car smothfollow should also be in the wreake camre so as to track the moving car
		refreneceToScript.wreackCamera = cameraRefrence.wreakCameraRef.gameObject;
		refreneceToScript.MainCamera = cameraRefrence.mainCameraRef.gameObject;
		refreneceToScript.GameOverCamera = cameraRefrence.GameOverCameraRef;
		//gameover minimap show
		refreneceToScript.MiniMap = cameraRefrence.MiniMapRef;
		// the points
		refreneceToScript.ScoreBorad = carRefrences.ScoreBoardRef;
		refreneceToScript.GameOverScoreBoard = carRefrences.GameOverScoreBoardRef;
		// square circle nitorgen type quanitity bar updating
		refreneceToScript.nitrogenProgessObject= 	carRefrences.nitrogenProgessObjectRef;	
		refreneceToScript.nitrogenPraticle = carRefrences.nitrogenPraticleRef;
		refreneceToScript.nitrogenMeshObj = carRefrences.nitrogenMeshOnRoad;
		//Lap TImer
		refreneceToScript.Lap2Obj = carRefrences.Lap2Obj;
		refreneceToScript.FinishObj = carRefrences.FinishObj;
		refreneceToScript.LapvalRef = carRefrences.LapvalRef;
		//applying camera follow controll on active car with the respective damaged car prefab
		cameraRefrence.wreakCameraRef.target= refreneceToScript.DamagedCar.transform.GetChild(0);

		refreneceToScript.UIGamePlay = UIScreenResolutions.UIParentObject;

		Transform[] trans1 = carPlayer.GetComponentsInChildren<Transform>();
		
		
		
		foreach(Transform T in trans1)
		{
			//searching the player particular child and allocating the cameras to the player and wreakcamera and also the minimap icons
			if(T.gameObject.name == "CarPositionText"){
				DigitalTextMesh tempDigitalTextMesh = T.GetComponent<DigitalTextMesh>();
				tempDigitalTextMesh.Player = T.gameObject;
				//it calculate the postion 1st ,2nd and so on
				carRefrences.positionTextRef.PlayerPosition = tempDigitalTextMesh;
				carRefrences.positionTextRef.Player = carPlayer.gameObject;
				carRefrences.positionTextRef.carRank = carPlayer.gameObject.GetComponent<rankingCarWayPoint>();
				carRefrences.KMTextRef.Player = carPlayer.gameObject;
				
			}else if(T.gameObject.name == "cameraPivot1"){
				// cameraSwitchView needs at least two slots for pivot 1 and pivot 2.
				cameraRefrence.mainCameraRef.cameraSwitchView[0] =T.transform;
				
			}
			else if(T.gameObject.name == "cameraPivot2"){
				cameraRefrence.mainCameraRef.cameraSwitchView[1] = T.transform ;
			}
			else if(T.gameObject.name =="Light"){
				refreneceToScript.carBrakeLight = T.gameObject;
			}
		}

		//allocating parent
		cameraRefrence.mainCameraRef.parentRigidbody = carPlayer.rigidbody;
		cameraRefrence.mainCameraRef.target = carPlayer.transform;
		//an obejct helping the circular progress bar to track the nitro bonus in the unity_bullet
		carRefrences.nitrogenProgessObjectRef.PlayerCar = carPlayer;
		carPlayer.GetComponent<rankingCarWayPoint>().currentLapTimer = CurrentLapTimeRef;

	}

	void assigningArrayOfCars()
	{

		////euqallizing the array size according to the available CAr
		tempARR =  new GameObject[carAISet.Length+1];

		//assigning the all ai cars throough ienumerator choice
		for (int j = 0; j < carAISet.Length; j++) {
			
			tempARR[j] = carAISet[j];
			
		}

		//assigning the carplayer also to the particular index
		tempARR[tempARR.Length - 1 ] = carPlayer;

		//equalizing both the arrays by adding the player car to the active car array
		//equalizing the array by aadjust the values from tempARR to AllCAr used for easy traversing
		carObjects = new GameObject [tempARR.Length];

		for (int i = 0; i < tempARR.Length; i++) {
						
						carObjects[i] = tempARR[i];
						
				}

		// Every car must carry a rankingCarWayPoint, because ranking and lap counts go through
		// this array.
		allCars = new rankingCarWayPoint[carObjects.Length];
		for (int i = 0; i < carObjects.Length; i++) {
			
			allCars[i]=carObjects[i].GetComponent<rankingCarWayPoint>();
		
		}
	
		//lap Array
		for (int i = 0; i < allCars.Length; i++) 
			allCars[i].TOTAL_LAPS = totalLaps;
			

	}

	void findingScreenRatio()
	{
		//finding the ratio of screen
		float screenWidth =  Screen.width;
		float screenHeight = Screen.height;
		
		// For example, 1920/1080 gives about 1.778. Against the presets the distances are 0.448,
		// 0.278, 0.108, 0.002 and 0.178, so index 3 is chosen.
		float screenRatio = screenWidth/screenHeight;
		
		compareRatioWithPredefiedSets(screenRatio);
	}
	
	// compare the current screen ratio with preset ratios
	void compareRatioWithPredefiedSets(float currentRatio)
	{
		//how bigger the matching ratio is
		float[] presets = (float[])UIScreenResolutions.ratioArray.Clone();
		for (int i = 0; i < UIScreenResolutions.ratioArray.Length; i++) {

			// The presets are overwritten in place with their distances, so after this call
			// ratioArray no longer holds ratios.
			UIScreenResolutions.ratioArray[i] =Mathf.Abs(  UIScreenResolutions.ratioArray[i]-currentRatio);
		}
		
		//finding element index != singlenumber
		int elementIndex= 0;
		for (int i = 0; i < UIScreenResolutions.ratioArray.Length; i++) {
			
			// Strict less-than means that on a tie the earlier preset wins.
			if(UIScreenResolutions.ratioArray[i] < UIScreenResolutions.ratioArray[elementIndex])
			{
				elementIndex = i;
			}
				
		}
		
		Debug.Log("pos val:"+elementIndex + "Closest Screen Ratio"+presets[elementIndex]);
		
		//activating the prefab with the close matching ratio
		UIScreenResolutions.ratioPrefab[elementIndex].SetActive(true);
		UIScreenResolutions.UIParentObject = UIScreenResolutions.ratioPrefab[elementIndex];
		//assigning the child elements of the active UI prefab to identifiers
		assignUIChildtoRefrences();
				
	}
	void assignUIChildtoRefrences()
	{
		Transform[] trans1 = UIScreenResolutions.UIParentObject.GetComponentsInChildren<Transform>();
		
		
		
		foreach(Transform T in trans1)
		{
			// Lookups go by exact child name inside the active UI prefab, so those names must
			// match the names used here.
			if(T.gameObject.name == "2DCamera"){
				UI2DCamera = T.gameObject;
				//activating only at 1 2 3 later
				UI2DCamera.SetActive(false);
			}
			//searching the UI particular child and allocating it to the refrences
			if(T.gameObject.name == "WrongWay"){
				carRefrences.wrongDirectionText = T.gameObject;
				
			}else if(T.gameObject.name == "pos"){
				DigitalTextMesh tempDigitalTextMesh = T.GetComponent<DigitalTextMesh>();
				carRefrences.positionTextRef = tempDigitalTextMesh;
			}
			else if(T.gameObject.name == "gameScoreBoard"){
				carRefrences.ScoreBoardRef = T.gameObject;
			}
			else if(T.gameObject.name == "resultScoreBoard"){
				carRefrences.GameOverScoreBoardRef = T.gameObject;
				// The result board starts hidden after its reference is stored.
				T.gameObject.SetActive(false);
			}
			else if(T.gameObject.name == "LapVal"){
				DigitalTextMesh tempDigitalTextMesh = T.GetComponent<DigitalTextMesh>();
				carRefrences.LapvalRef = tempDigitalTextMesh;
			}
			else if(T.gameObject.name == "kmVal"){
				DigitalTextMesh tempDigitalTextMesh = T.GetComponent<DigitalTextMesh>();
				carRefrences.KMTextRef = tempDigitalTextMesh;
			}
			else if(T.gameObject.name == "nitroProgress"){
				CiclularProgress tempCiclularProgressObj = T.GetComponent<CiclularProgress>();
				carRefrences.nitrogenProgessObjectRef = tempCiclularProgressObj;
			}
			else if(T.gameObject.name == "playerTimeTaken"){
				playerTimeTakenRef = T.GetComponent<DigitalTextMesh>();
			}else if(T.gameObject.name == "CurrentLapTime")
			{
				CurrentLapTimeRef = T.GetComponent<DigitalTextMesh>();
				// This loop reads carObjects while the UI is being wired, which happens before
				// assigningArrayOfCars rebuilds the array.
				for (int i = 0; i < carObjects.Length; i++) {
					carObjects[i].GetComponent<rankingCarWayPoint>().currentLapTimer = CurrentLapTimeRef;
				}
					
			}
			
			
		}

	}

	//calling the carWayPoint Function to rank the cars according to the waypoints
	void UpdateCarRanking()
	{

		// Ranking runs only while the stored "GameOver" value is exactly "false".
		if (PlayerPrefs.GetString ("GameOver") == "false") {
			foreach (rankingCarWayPoint T in allCars) {
			
			
				// Each car computes its own place by comparing itself against the full car array.
				int pos = T.GetCarPosition (allCars);
			
				// The label is searched among the car's children on every tick and matched by the
				// name "CarPositionText".
				Transform[] trans = T.GetComponentsInChildren<Transform> ();
			
			
				foreach (Transform P in trans) {
				
					if (P.gameObject.name == "CarPositionText") {
					
						DigitalTextMesh tempDigitalTextMesh = P.GetComponent<DigitalTextMesh> ();
											tempDigitalTextMesh.carPosition = pos;
									}
							}
					}
		}

	}
}
