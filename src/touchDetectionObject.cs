/*
 * Drives a clickable button in the scene. The engine's mouse-down callback runs one action chosen
 * by CURRENT_MODE and then shows the pressed sprite, while mouse-up restores the idle sprite and,
 * for steering modes, tells the player object to clear its input. Actions include playing
 * animations, toggling or destroying objects, spawning prefabs, pausing time, opening URLs,
 * loading scenes and steering the player. Garage buttons share the static currentCar index and
 * persist the selection and purchases through PlayerPrefs keys, which Start, the car-switch
 * branches, the buy branch and IsCarPurchased all read or write.
 */
using UnityEngine;
using System.Collections;

public class touchDetectionObject : MonoBehaviour {
	/// <summary>
	/// Shared by every instance, so the next-car and previous-car buttons move through the same
	/// index.
	/// </summary>
	public static int currentCar= 0;
	
	
	/// <summary>
	/// Selects which branch of ClickAction runs for this button.
	/// </summary>
	public enum CurrentMode{
		PLAY_ANIMATION,
		RESUME_ANIMATION,
		INSTANTIATE_PREFAB,
		INTERIER,
		CALL_TO_FUNCTION,
		DESTROY,
		MATERIALCHANGE,
		ACTIVATEGAMEOBJECT,
		DEACTIVATEGAMEOBBJECT,
		ACTIVATE_DEACTIVATEGAMEOBBJECT,
		LOADSCENE,
		URL,
		PHONECALL,
		MAIL,
		VIDEOPLAY,
		SHOOT,
		COLOR,
		DOOR,
		DRIVE,
		WEBSITE,
		QUIT,
		CHANGETEXTURE,
		NEXT_CAR,
		PREVIOUS_CAR,
		PAUSE,
		RESUME,
		CAMERA_CHANGE,
		LEFT_DIRECTION,
		RIGHT_DIRECTION,
		LEFT_DRIFT,
		RIGHT_DRIFT,
		BUY_CAR,
		LOAD_RACE_SCENE,
		UI_MAP_CAMERA_UP,
		UI_MAP_CAMERA_DOWN,
	}
	
	/// <summary>
	/// Idle and pressed sprites. Each is swapped onto this object's SpriteRenderer only when
	/// assigned.
	/// </summary>
	public Sprite ButtonTextureDeactive ;
	
	public Sprite ButtonTextureActive ;
	
	Material originalMaterial ;
		
	MeshRenderer meshRenderer ;
	
	string objectName ;
	GameObject baseObject;
	
	[System.Serializable]
	public class actionArray{	
		public GameObject actionGameObject;
		public string animName=string.Empty;
	}
	
	[System.Serializable]
	public class interierArray{	
		public GameObject startingObject;
		public GameObject endingObject;
	}
	
    /// <summary>
    /// The main object list. Depending on the mode, it is played, activated, deactivated or
    /// toggled.
    /// </summary>
    public actionArray[] actionGameObjectsAry;
	/// <summary>
	/// The secondary list. It is deactivated by the toggle modes and its clips are set back to
	/// speed 1 in RESUME_ANIMATION.
	/// </summary>
	public actionArray[] actionGameObjectsAryResume;
	
	public actionArray[] DestroyActionGameObjects;
	
	/// <summary>
	/// Parallel arrays indexed by currentCar. Each car model pairs with the stats object at the
	/// same index.
	/// </summary>
	public GameObject[] carSet;
	public GameObject[] CarPreformance;
	public CurrentMode CURRENT_MODE = CurrentMode.PLAY_ANIMATION ;
	
	public AudioClip AudioFile;
	
	public GameObject mainPrefab;
	public GameObject parentPrefab;
	
	// Terrain mode materials change
	public GameObject charecterMoveObject;
	
	public GameObject [] gameobjectMaterialChange;
	public Color colortype;

	public string sceneName;
	public string Url;
	
	public GameObject ARCamEndPoint;

	public interierArray[] movementObject;
	
	public Texture2D changeTex;
	public GameObject oppButton1;
	public GameObject oppButton2;
	public GameObject oppButton3;
	
	public CarSmoothFollowPlayer cameraRef;
	
	/// <summary>
	/// Holds whichever instance ran Start last.
	/// </summary>
	public static touchDetectionObject staticInstance;
	
	public GameObject playerObj;
	
	public  GameObject playButton ;
	public GameObject buyButton ;
	
	public TotalCoins totalCoins;
	public GameObject NoCredicts;
	
	public GameObject UIMapCamera;
	// Use this for initialization
	void Start () {
		// Looks up an object by this object's own name. GameObject.Find returns the first active
		// match, which may be a different object when names repeat.
		staticInstance=this;
		objectName = gameObject.name ;
		if(objectName!=null)
		{
			baseObject=GameObject.Find(objectName);
			if(baseObject)
			{
				meshRenderer = baseObject.GetComponent<MeshRenderer>() ;
				if(meshRenderer)
				{
					originalMaterial = meshRenderer.material ;
					
					if(originalMaterial)
					{
						
					}
				}
			}
		}
		
		// Garage setup: the saved index is 0 when no value is stored and must be within both car
		// arrays.
		if(CURRENT_MODE==CurrentMode.NEXT_CAR)
		{
		currentCar =PlayerPrefs.GetInt("CurrentCarInGarriage");
		
		carSet[currentCar].SetActive(true);
		CarPreformance[currentCar].SetActive(true);
		
		// This one car is marked as purchased on every start, so it is always playable.
		PlayerPrefs.SetString("CarPlayerWHITEPurchased","purchased");
		
		// IsCarPurchased reads the previously saved SelectedCarName, not the car just shown, so
		// the buttons follow that stored name.
		IsCarPurchased();
		
		
		}
		
		
		if(CURRENT_MODE==CurrentMode.LOAD_RACE_SCENE)
		{
			// PlayerPrefs.GetString returns an empty string for a missing key, so a default race
			// scene is stored on first run.
			if(PlayerPrefs.GetString("CurrentRaceScene")==string.Empty)
				PlayerPrefs.SetString("CurrentRaceScene","LevelRajesthan");			
		}
		
	}
	
	// for charecter move to point object
	void charMoveTouched(RaycastHit hit){
	}
	
	// The engine sends these when the button is pressed and released: the action runs on press.
	void OnMouseDown(){
		// ClickAction sets the idle sprite first and changeButtonTexture runs after it, so the
		// pressed sprite stays visible until release.
		ClickAction();
		changeButtonTexture();
	}
	
	void OnMouseUp(){
		ClearButtonTexture();
	}
	
	
	
	public void  ClearButtonTexture() {
		if(ButtonTextureDeactive)
		{
		GetComponent<SpriteRenderer>().sprite = ButtonTextureDeactive ;
		}
		
		// Releasing a steering or drift button tells the player object to drop the steering input
		// that was sent on press.
		if(CURRENT_MODE==CurrentMode.LEFT_DIRECTION ||CURRENT_MODE==CurrentMode.RIGHT_DIRECTION ||CURRENT_MODE==CurrentMode.LEFT_DRIFT ||CURRENT_MODE==CurrentMode.RIGHT_DRIFT){
			
			playerObj.SendMessage("clearTouchInput");
		}
		
	}
	
	void changeButtonTexture() {
		if(ButtonTextureActive)
		{
		GetComponent<SpriteRenderer>().sprite = ButtonTextureActive ;
		}
	}
	
	
	void ClickAction(){
		
		if(ButtonTextureDeactive)
		{
		GetComponent<SpriteRenderer>().sprite = ButtonTextureDeactive ;
		}
		
		if(CURRENT_MODE==CurrentMode.PLAY_ANIMATION)
		{
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
				// A clip that is already playing is not restarted, so repeated taps do not reset
				// it.
				if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
				{
					if(actionGameObjectsAry[i].animName!= string.Empty)
						actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName) ;
					else
						actionGameObjectsAry[i].actionGameObject.animation.Play() ;					
				}
			}		
		}else if(CURRENT_MODE==CurrentMode.RESUME_ANIMATION)
		{
			// playing animation
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
				if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
				{
					if(actionGameObjectsAry[i].animName!= string.Empty)
						actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName) ;
					else
						actionGameObjectsAry[i].actionGameObject.animation.Play() ;					
				}
			}	
			
			// changing animations speed
			for(int i=0;i<actionGameObjectsAryResume.Length;i++)
			{
				// Entries with an empty name are skipped, because the speed change needs a named
				// animation state.
				if(actionGameObjectsAryResume[i].animName!= string.Empty)
					actionGameObjectsAryResume[i].actionGameObject.animation[actionGameObjectsAryResume[i].animName].speed=1f ;					
			}
		}else  if(CURRENT_MODE==CurrentMode.INSTANTIATE_PREFAB)
		{
			// creating prefab
			instantiate_prefab() ;
			
		}else if (CURRENT_MODE==CurrentMode.INTERIER) {
			
		}else if (CURRENT_MODE==CurrentMode.CALL_TO_FUNCTION) {
			
		}else if (CURRENT_MODE==CurrentMode.DESTROY) {
			Debug.Log("destroy called-------------") ;
			for (int i=0;i<DestroyActionGameObjects.Length ; i++ )
			{
					// Each listed object is destroyed. Destroy takes effect at the end of the
					// current frame.
					Destroy(DestroyActionGameObjects[i].actionGameObject);					
			}
			
		}else  if(CURRENT_MODE==CurrentMode.MATERIALCHANGE)
		{
			// Plays the main list's animations first, then tints every material on each listed
			// renderer with colortype.
			playAnimation() ;
			for (int i=0;i<gameobjectMaterialChange.Length ; i++ )
			{
				for(int j=0;j<gameobjectMaterialChange[i].renderer.materials.Length;j++){
					
					gameobjectMaterialChange[i].renderer.materials[j].color =colortype;
				}
			}
			
		}else if(CURRENT_MODE==CurrentMode.ACTIVATEGAMEOBJECT)
		{
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
				actionGameObjectsAry[i].actionGameObject.SetActive(true);					
			}
			
		}else if(CURRENT_MODE==CurrentMode.DEACTIVATEGAMEOBBJECT)
		{
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
					actionGameObjectsAry[i].actionGameObject.SetActive(false);					
			}
		}else if(CURRENT_MODE==CurrentMode.ACTIVATE_DEACTIVATEGAMEOBBJECT)
		{
			// The secondary list is switched off before the main list is switched on, so an object
			// in both lists ends up active.
			for (int i=0;i<actionGameObjectsAryResume.Length ; i++ )
			{
				actionGameObjectsAryResume[i].actionGameObject.SetActive(false);	
			}
			
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
					actionGameObjectsAry[i].actionGameObject.SetActive(true);					
			}
		}else if(CURRENT_MODE==CurrentMode.WEBSITE){
			
			Application.OpenURL("http://www.carshowroom.example/");
			
		}else if(CURRENT_MODE==CurrentMode.LOADSCENE)
		{
			Debug.Log("--------------Before loading Scene "+sceneName);
			activateDevativate() ;
			Debug.Log("--------------loading Scene "+sceneName);
		  	// WaitForSeconds counts scaled time, so this two-second delay does not elapse while
		  	// Time.timeScale is 0.
		  	StartCoroutine(LoadSceneWait());
			
		}else if (CURRENT_MODE == CurrentMode.URL){
			Application.OpenURL(Url);
		}else if (CURRENT_MODE == CurrentMode.PHONECALL){
			Application.OpenURL("tel://5550100");
		}else if (CURRENT_MODE == CurrentMode.MAIL){
			
		    SendMail();
		}else if (CURRENT_MODE == CurrentMode.PAUSE) 
		{
			Debug.Log("Game Pause");
			activateDevativate() ;
			// A time scale of 0 freezes physics, scaled-time coroutines and Time.deltaTime-driven
			// motion until RESUME sets it back to 1.
			Time.timeScale=0f;
			
			// The race state is stored as the string "False" or "True" for other scripts to read.
			PlayerPrefs.SetString("RaceStart","False");
		}else if (CURRENT_MODE == CurrentMode.RESUME){
			Time.timeScale=1f;
			
			activateDevativate() ;
			
			PlayerPrefs.SetString("RaceStart","True");
		}else if (CURRENT_MODE == CurrentMode.VIDEOPLAY){
			
			// Opens a file named by Url inside the app's persistent data folder.
			Application.OpenURL(Application.persistentDataPath+"/"+Url);
			
		}else if (CURRENT_MODE == CurrentMode.SHOOT){
			
			GameObject tempGo=(GameObject)Instantiate(mainPrefab);
			tempGo.transform.parent=parentPrefab.transform;
			tempGo.transform.localPosition=Vector3.zero;
			tempGo.transform.localEulerAngles=Vector3.zero;
			tempGo.transform.localScale=Vector3.one;
			Rigidbody instantiatedProjectile = tempGo.rigidbody;
			// Launches the spawned object at 100 units per second along this object's local -z
			// axis, converted to world space. The prefab needs a Rigidbody.
			instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, -100));
			
		}else if (CURRENT_MODE == CurrentMode.QUIT){
			 Application.Quit();
			
		}else if (CURRENT_MODE == CurrentMode.CAMERA_CHANGE){
			
			 Debug.Log("Camera clicked -------------------") ;
			cameraRef.cameraSwap();
			
		}else if (CURRENT_MODE == CurrentMode.CHANGETEXTURE){
			
			changeTexture() ;
			
		}else if(CURRENT_MODE==CurrentMode.LOAD_RACE_SCENE){
			
			// mainPrefab is shown only when assigned, during the one-second wait before the race
			// scene loads.
			if(mainPrefab)
			mainPrefab.SetActive(true) ;
			
			StartCoroutine(LoadRacingScene());
		}else if (CURRENT_MODE == CurrentMode.NEXT_CAR){
			
			// The loop looks for the current index, advances it with wraparound, and then ends
			// itself by setting i to the array length. For example, with 3 cars, index 2 becomes
			// 0. If currentCar matches no index, nothing changes.
			for(int i=0;i<carSet.Length;i++)
			{
				if(i==currentCar)
				{
					if(i<(carSet.Length-1))
					{
						currentCar++;
					carSet[i].SetActive(false);
					carSet[currentCar].SetActive(true);
						
					}else{
						
						currentCar=0;
					carSet[i].SetActive(false);
					carSet[currentCar].SetActive(true);
					}
					
					CarPreformance[i].SetActive(false);
					CarPreformance[currentCar].SetActive(true);
					
					
					// Saving the new car's name is what lets IsCarPurchased and BUY_CAR act on it.
					PlayerPrefs.SetString("SelectedCarName",carSet[currentCar].gameObject.name);
					
			i=carSet.Length;
				}
				
				// This runs on every pass up to and including the match, so the last value saved
				// is the new index.
				PlayerPrefs.SetInt("CurrentCarInGarriage",currentCar);
			}
			
			IsCarPurchased();
			
		}else if (CURRENT_MODE == CurrentMode.PREVIOUS_CAR){
			// This is the mirror of NEXT_CAR. For example, with 3 cars, index 0 wraps to 2.
			for(int i=0;i<carSet.Length;i++)
			{
				if(i==currentCar)
				{
					if(i>0)
					{
						currentCar--;
						carSet[i].SetActive(false);
					carSet[currentCar].SetActive(true);
					}else{
					currentCar=carSet.Length-1;
						carSet[i].SetActive(false);
					carSet[currentCar].SetActive(true);
					}
					
					CarPreformance[i].SetActive(false);
					CarPreformance[currentCar].SetActive(true);
					
					PlayerPrefs.SetString("SelectedCarName",carSet[currentCar].gameObject.name);
					
					i=carSet.Length;
				}
				
				PlayerPrefs.SetInt("CurrentCarInGarriage",currentCar);
			}
			
			IsCarPurchased();
		}else if (CURRENT_MODE == CurrentMode.LEFT_DIRECTION){
			// SendMessage calls the named method on any script attached to playerObj.
			playerObj.SendMessage("leftDirection");
		}else if (CURRENT_MODE == CurrentMode.RIGHT_DIRECTION){
			playerObj.SendMessage("rightDirection");
		}else if (CURRENT_MODE == CurrentMode.LEFT_DRIFT){
			playerObj.SendMessage("leftDrift");
		}else if (CURRENT_MODE == CurrentMode.RIGHT_DRIFT){
			playerObj.SendMessage("rightDrift");
		}else if (CURRENT_MODE == CurrentMode.BUY_CAR){
			Debug.Log(PlayerPrefs.GetString("SelectedCarName"));
			
			// Each recognised car name has a fixed coin price. If the coins fall short, the
			// no-credits panel is shown and the method returns, which skips the purchase record
			// and the click sound.
			if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerAUDI"){
				// 28000
				if(totalCoins.totalCoins>=28000)
				{
					totalCoins.deductCoins(28000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerAVENTADOR"){
				// 65000
				if(totalCoins.totalCoins>=65000)
				{
					totalCoins.deductCoins(65000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerBENZ"){
				// 38000
				if(totalCoins.totalCoins>=38000)
				{
					totalCoins.deductCoins(38000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerBUGATTI"){
				
				// 105000
				if(totalCoins.totalCoins>=105000)
				{
					totalCoins.deductCoins(105000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerSURVOLT"){
				// 115000
				if(totalCoins.totalCoins>=115000)
				{
					totalCoins.deductCoins(115000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerFARRARI"){
				// 85000
				if(totalCoins.totalCoins>=85000)
				{
					totalCoins.deductCoins(85000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerFORD"){
				// 10000
				if(totalCoins.totalCoins>=10000)
				{
					totalCoins.deductCoins(10000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerLAMBOGINI"){
				// 52000
				if(totalCoins.totalCoins>=52000)
				{
					totalCoins.deductCoins(52000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}else if(PlayerPrefs.GetString("SelectedCarName")=="CarPlayerSPORTS"){
				//75000
				if(totalCoins.totalCoins>=75000)
				{
					totalCoins.deductCoins(75000);
				}else{
					NoCredicts.SetActive(true);
					return;
				}
				
			}
			
			// Reached after a successful charge, and also for a name that matches none of the
			// listed cars, which is then recorded as purchased with no charge.
			playButton.SetActive(true);
			buyButton.SetActive(false);
			string carIs=PlayerPrefs.GetString("SelectedCarName");
			
			// The key is the car name with "Purchased" appended. IsCarPurchased checks this same
			// key.
			PlayerPrefs.SetString(carIs+"Purchased","purchased");
		}
		
		//UI map camera move
		if (CURRENT_MODE == CurrentMode.UI_MAP_CAMERA_UP){
			
			// This check is separate from the chain above, so it runs after any earlier branch. It
			// tweens the map camera's local y to -200 over one second with an overshooting ease,
			// keeping x and z.
			Vector3 destinationPos=new Vector3(UIMapCamera.transform.localPosition.x,-200,UIMapCamera.transform.localPosition.z);
				
			if(destinationPos.y<-90)
			iTween.MoveTo(UIMapCamera, iTween.Hash("position",destinationPos,"time",1.0f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
			
		}else if (CURRENT_MODE == CurrentMode.UI_MAP_CAMERA_DOWN){
			
			Vector3 destinationPos=new Vector3(UIMapCamera.transform.localPosition.x,-900,UIMapCamera.transform.localPosition.z);
				
			if(destinationPos.y>-1010)
			iTween.MoveTo(UIMapCamera, iTween.Hash("position",destinationPos,"time",1.0f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
			
		}
		
		if(AudioFile){
			
			// The clip plays at the world origin after every branch except a BUY_CAR attempt that
			// returned early.
			AudioSource.PlayClipAtPoint(AudioFile, new Vector3(0,0,0));
		}
		
	}
	
	IEnumerator LoadRacingScene()
    {
        // The wait uses scaled time, like LoadSceneWait.
        yield return new WaitForSeconds(1.0f);
        // The scene name comes from PlayerPrefs, which Start gives a default value.
        Application.LoadLevel(PlayerPrefs.GetString("CurrentRaceScene"));
    }
	
	/// <summary>
	/// Shows the play button when the selected car's purchase key holds "purchased", and the buy
	/// button otherwise. Exactly one of the two is active after each call.
	/// </summary>
	void IsCarPurchased(){
		
		string selectedCarName=PlayerPrefs.GetString("SelectedCarName");
				
		if(PlayerPrefs.GetString(selectedCarName+"Purchased")=="purchased")
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}else{
			
			buyButton.SetActive(true);
			playButton.SetActive(false);
		}
		
		
	}
	
	
	
	void instantiate_prefab(){
		
		// Spawns the prefab as a child of parentPrefab with zero local position and rotation and
		// unit scale.
		GameObject tempGo=(GameObject)Instantiate(mainPrefab);
		tempGo.transform.parent=parentPrefab.transform;
		tempGo.transform.localPosition=Vector3.zero;
		tempGo.transform.localEulerAngles=Vector3.zero;
		tempGo.transform.localScale=Vector3.one;
	}
	
	/// <summary>
	/// Activates the main list and then deactivates the secondary list, so an object in both lists
	/// ends up inactive. This is the opposite order to ACTIVATE_DEACTIVATEGAMEOBBJECT.
	/// </summary>
	void activateDevativate(){
		
		for (int i=0;i<actionGameObjectsAry.Length ; i++ )
		{
			actionGameObjectsAry[i].actionGameObject.SetActive(true);					
		}
			
		for (int i=0;i<actionGameObjectsAryResume.Length ; i++ )
		{
			actionGameObjectsAryResume[i].actionGameObject.SetActive(false);		
		}
	}
	
	void changeTexture(){
		
		if(oppButton1!=null)
		{
			// Buttons that are not assigned are skipped, so one to three of them can be given.
			oppButton1.renderer.material.mainTexture=changeTex;
		}
		if(oppButton2!=null)
		{
			oppButton2.renderer.material.mainTexture=changeTex;
		}
		if(oppButton3!=null)
		{
			oppButton3.renderer.material.mainTexture=changeTex;
		}
	}

	/// <summary>
	/// Uses the same rule as PLAY_ANIMATION: it skips clips that are already playing and plays the
	/// default clip when no name is given.
	/// </summary>
	void playAnimation()
	{
		// playing animation
			for (int i=0;i<actionGameObjectsAry.Length ; i++ )
			{
				if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
				{
					if(actionGameObjectsAry[i].animName!= string.Empty)
						actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName) ;
					else
						actionGameObjectsAry[i].actionGameObject.animation.Play() ;					
				}
			}	
	}

	IEnumerator LoadSceneWait(){
		                  yield return new WaitForSeconds(2.0f);
		                  // Loads the scene named in sceneName once the two-second scaled wait has
		                  // passed.
		                  Application.LoadLevel(sceneName);
		                  }
	
	void SendMail(){
		// Opens the device's mail handler with a fixed recipient, subject and body.
		Application.OpenURL("mailto:"+"feedback@carracing.example"+"?subject=CARRACING&body=FeedBack: ---");
	}
	
}
