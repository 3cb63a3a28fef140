/*
 * Turns a tap or left click on this object into one configured action. Update raycasts from the
 * main camera. A hit on either of two named planes is sent on as a message to that plane, and a
 * hit on this object's own transform calls OnMouseDownRayCast. That method picks its branch from
 * CURRENT_MODE and reads only the inspector fields that branch needs, such as
 * actionGameObjectsAry, carSet or sceneName. LOADSCENE, PAUSE and RESUME share activateDevativate.
 * After any mode, AudioFile plays once if it is set.
 */
using UnityEngine;
using System.Collections;

public class RaycastButtonClick : MonoBehaviour {
	/// <summary>
	/// INTERIER and CALL_TO_FUNCTION have empty branches, and DOOR, COLOR and DRIVE have no branch
	/// at all, so these modes only play AudioFile.
	/// </summary>
	public enum CurrentMode
	{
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
		LOADSCENE, URL, PHONECALL, MAIL,
		VIDEOPLAY,SHOOT,COLOR,DOOR,DRIVE,
		WEBSITE,QUIT,
		CHANGETEXTURE,SELECTCAR, PAUSE, RESUME, CAMERA_CHANGE
					
	}
	Material originalMaterial;
	MeshRenderer meshRenderer;
	string objectName;
	GameObject baseObject;
	// Use this for initialization
	void Start () {
	  objectName = gameObject.name;
		if(objectName != null)
		{
			// GameObject.Find returns an active object with this name, which is this object only
			// when the name is unique.
			baseObject = GameObject.Find(objectName);
			if(baseObject)
			{
				meshRenderer = baseObject.GetComponent<MeshRenderer>();
				if(meshRenderer)
				{
					// Reading .material gives this renderer its own material instance.
					originalMaterial = meshRenderer.material;
				}
			}
		}
	}

	/// <summary>
	/// Pairs a target object with an optional clip name. An empty animName means the object's
	/// default clip is played.
	/// </summary>
	[System.Serializable]
	public class actionArray
	{
		public GameObject actionGameObject;
		public string animName=string.Empty;
	}
	/// <summary>
	/// Main target list: the animation modes play it, and the activate modes and activateDevativate
	/// switch it on.
	/// </summary>
	public actionArray[] actionGameObjectsAry;

	/// <summary>
	/// Second list: RESUME_ANIMATION sets its named clips to speed 1, and activateDevativate
	/// switches its objects off.
	/// </summary>
	public actionArray[] actionGameObjectsAryResume;
	
	public actionArray[] DestroyActionGameObjects;
	public GameObject[] carSet;
	/// <summary>
	/// Index of the car in carSet shown now; SELECTCAR reads it and moves it forward.
	/// </summary>
	public int  currentCar;
	
	public CurrentMode CURRENT_MODE;
	
	public AudioClip AudioFile;

	public GameObject mainPrefab;
	public GameObject parentPrefab;
	
	public GameObject charecterMoveObject;
	
	public GameObject[] gameobjectMaterialChange;
	
	public Color colortype;
	
	public string sceneName;
	
	public string Url;
	
	public GameObject ARCamEndPoint;

	[System.Serializable]
	public class interierArray
	{
		public GameObject startingObject;
		public GameObject endingObject;
	}
	public interierArray[] movementObject;
	
	public Texture2D changeTex;
	
	public GameObject oppButton1;
	
	public GameObject oppButton2;
	
	public GameObject oppButton3;
	
	public CarSmoothFollowPlayer cameraRef;
	/// <summary>
	/// On Android, each touch that begins this frame is raycast, so two fingers landing at once can
	/// run the action twice. On other platforms the mouse ray is cast every frame but acted on only
	/// on the frame the left button goes down.
	/// </summary>
	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			RaycastHit hit = new RaycastHit();
			for (int i = 0; i < Input.touchCount; ++i) {
	            if ( Input.GetTouch(i).phase.Equals(TouchPhase.Began) ) {
		        // Construct a ray from the current touch coordinates
		        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
		        // Only the nearest collider is hit, so anything in front of this object blocks its
		        // action.
		        if (Physics.Raycast(ray, out hit)) {
		        	// These two plane names get their own messages; a tap on this button runs its action.
		        	if(hit.transform.gameObject.name == "charecterMovePlane"){
		        		hit.transform.gameObject.SendMessage("charMoveTouched", hit);
		        	}else if(hit.transform.gameObject.name == "Celeb Plane(Clone)"){
		        		hit.transform.gameObject.SendMessage("objectTouched");
		        	}else if(hit.transform == transform){
		        		OnMouseDownRayCast();
		        	}
		        }
	       		} 
	        }
		}
		else{
			RaycastHit hit = new RaycastHit();
        	Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        	if (Physics.Raycast(ray, out hit)) {
        		if(Input.GetMouseButtonDown(0)){
		        	if(hit.transform.gameObject.name == "charecterMovePlane"){
		        		hit.transform.gameObject.SendMessage("charMoveTouched", hit);
		        	}else if(hit.transform.gameObject.name == "Celeb Plane(Clone)"){
		        		hit.transform.gameObject.SendMessage("objectTouched");
		        	}else if(hit.transform == transform){
		        		OnMouseDownRayCast();
		        	}
        		}
		    }
		}
	}
	void OnMouseDownRayCast()
	{
		
		if(CURRENT_MODE == CurrentMode.PLAY_ANIMATION)
		{
			for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
			{
				// A target whose clip is already playing is skipped, so a repeated tap does not
				// restart it.
				if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
				{
				if(actionGameObjectsAry[i].animName!=string.Empty)
				{
					actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName);	
				}else{
					actionGameObjectsAry[i].actionGameObject.animation.Play();
				}
				}
			}
		}else if (CURRENT_MODE == CurrentMode.RESUME_ANIMATION)
		{
			// Plays the main list the same way as PLAY_ANIMATION, then sets the resume list's
			// clips to normal speed, so a clip whose speed is 0 runs again.
			for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
			{
				if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
				{
				if(actionGameObjectsAry[i].animName!=string.Empty)
				{
					actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName);	
				}else{
					actionGameObjectsAry[i].actionGameObject.animation.Play();
				}
				}
			}
			for(int i = 0 ; i < actionGameObjectsAryResume.Length; i++)
			{
				// Entries with an empty animName are skipped, because the animation indexer needs
				// a clip name.
				if(actionGameObjectsAryResume[i].animName!=string.Empty)
				{
					actionGameObjectsAryResume[i].actionGameObject.animation[actionGameObjectsAryResume[i].animName].speed = 1;
				}
			}
		}else if (CURRENT_MODE == CurrentMode.INSTANTIATE_PREFAB)
		{
			instantiate_prefab();
		}else if (CURRENT_MODE == CurrentMode.INTERIER )
		{
			
		}else if (CURRENT_MODE == CurrentMode.CALL_TO_FUNCTION)
		{
			
		}else if (CURRENT_MODE == CurrentMode.DESTROY)
		{
			Debug.Log("destroy called-------------");
			for(int i = 0 ; i < DestroyActionGameObjects.Length; i++)
			{
				Destroy(DestroyActionGameObjects[i].actionGameObject);
			}
		}else if (CURRENT_MODE == CurrentMode.MATERIALCHANGE)
		{
			// Plays the main list's animations, then sets colortype on every material of each
			// listed renderer. The materials property gives per-renderer copies, so other objects
			// that share a material keep their colour.
			playAnimation();
				for(int i=0;i<gameobjectMaterialChange.Length;i++){
				  for(int j=0;j<gameobjectMaterialChange[i].renderer.materials.Length;j++){
		              gameobjectMaterialChange[i].renderer.materials[j].color = colortype;
				  	}	
				}	
		}else if (CURRENT_MODE == CurrentMode.ACTIVATEGAMEOBJECT)
		{
			
			for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
			{
				actionGameObjectsAry[i].actionGameObject.SetActive(true);
			}
		}else if (CURRENT_MODE == CurrentMode.DEACTIVATEGAMEOBBJECT)
		{
			
			for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
			{
				actionGameObjectsAry[i].actionGameObject.SetActive(false);
			}
		}else if (CURRENT_MODE == CurrentMode.ACTIVATE_DEACTIVATEGAMEOBBJECT)
		{
			
			// The main list is switched on before the second list is switched off, so an object
			// that is in both lists ends up inactive.
			for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
			{
				actionGameObjectsAry[i].actionGameObject.SetActive(true);
			}
			for(int i = 0 ; i < actionGameObjectsAryResume.Length; i++)
			{
				actionGameObjectsAryResume[i].actionGameObject.SetActive(false);
			}
		}else if (CURRENT_MODE == CurrentMode.WEBSITE)
		{
			
			Application.OpenURL("http://www.carbrand.example/");
			
		} else if (CURRENT_MODE == CurrentMode.LOADSCENE)
		{
			Debug.Log("--------------Before loading Scene "+sceneName);
			
				// The lists switch at once, and the scene load waits two seconds in LoadSceneWait.
				activateDevativate();

			Debug.Log("--------------loading Scene "+sceneName);
			StartCoroutine(LoadSceneWait());
		} 
		else if (CURRENT_MODE == CurrentMode.URL)
		{
			Application.OpenURL(Url);
		}else if (CURRENT_MODE == CurrentMode.PHONECALL)
		{
			 Application.OpenURL("tel://5550100");
		}else if (CURRENT_MODE == CurrentMode.MAIL)
		{
			SendMail();
		}else if (CURRENT_MODE == CurrentMode.PAUSE)
		{
			Debug.Log("Game Pause");
			
				activateDevativate();

			// Time.timeScale 0 stops scaled time and physics steps. The UI lists are switched
			// before that.
			Time.timeScale = 0;
		}else if (CURRENT_MODE == CurrentMode.RESUME)
		{
			// Brings back normal speed, so waits on scaled time, such as WaitForSeconds, run
			// again.
			Time.timeScale = 1;
			
				activateDevativate();

		}else if (CURRENT_MODE == CurrentMode.VIDEOPLAY)
		{
			// In this mode Url is a file name under persistentDataPath, not a full address.
			Application.OpenURL(Application.persistentDataPath+"/" + Url);
		}else if (CURRENT_MODE == CurrentMode.SHOOT)
		{
		  	// Spawns the projectile under parentPrefab with a reset local pose. Its velocity is
		  	// then 100 units per second along this object's local -Z, turned into world space.
		  	// mainPrefab needs a Rigidbody.
		  	GameObject bullet = Instantiate(mainPrefab) as GameObject;
		  	bullet.transform.parent = parentPrefab.transform;
		  	bullet.transform.localPosition = Vector3.zero;
        	bullet.transform.localEulerAngles = Vector3.zero;
        	bullet.transform.localScale = Vector3.one;
		  	Rigidbody instantiatedProjectile = bullet.rigidbody;
		 	instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, -100));
		}else if (CURRENT_MODE == CurrentMode.QUIT)
		{
			Application.Quit();
		}else if (CURRENT_MODE == CurrentMode.CAMERA_CHANGE)
		{
			Debug.Log("Camera clicked -------------------");
			// cameraRef has to be set in the inspector for this mode.
			cameraRef.cameraSwap();
		}else if (CURRENT_MODE == CurrentMode.CHANGETEXTURE)
		{
			changeTexture();
		}else if (CURRENT_MODE == CurrentMode.SELECTCAR)
		{
			// Steps to the next car and wraps from the last back to 0. With three cars and
			// currentCar 2, car 2 is hidden, currentCar becomes 0 and car 0 is shown.
			for(int i=0;i<carSet.Length;i++)
			{
				if(i==currentCar)
				{
					if(i<carSet.Length-1)
					{
						currentCar++;
						carSet[i].SetActive(false);
						carSet[currentCar].SetActive(true);
						
					}else{
						
						currentCar=0;
						carSet[i].SetActive(false);
						carSet[currentCar].SetActive(true);
					}
					
					// Stores the chosen car's object name under SelectedCarName in PlayerPrefs.
					PlayerPrefs.SetString("SelectedCarName",carSet[currentCar].gameObject.name);
					// Pushing i past the end stops the loop. Without this, the raised currentCar
					// would match again on the next index and advance a second time in the same
					// tap.
					i=carSet.Length;
				}
			}
		}
		
		// Runs after every mode. The clip plays at the world origin, so how loud it sounds depends
		// on how far the listener is from that point.
		if(AudioFile)
			AudioSource.PlayClipAtPoint(AudioFile , new Vector3(0, 0, 0));
	}
	/// <summary>
	/// Same spawn as SHOOT but with no velocity. The parent is set first, so the zero position,
	/// angles and unit scale are taken in parentPrefab's space.
	/// </summary>
	void instantiate_prefab()
	{
	        GameObject bullet = Instantiate(mainPrefab) as GameObject;
		  	bullet.transform.parent = parentPrefab.transform;
		  	bullet.transform.localPosition = Vector3.zero;
        	bullet.transform.localEulerAngles = Vector3.zero;
        	bullet.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// Switches the main list on and the second list off. LOADSCENE, PAUSE and RESUME use it.
	/// </summary>
	void activateDevativate()
	{
		for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
		{
			actionGameObjectsAry[i].actionGameObject.SetActive(true);
		}
		for(int i = 0 ; i < actionGameObjectsAryResume.Length; i++)
		{
			actionGameObjectsAryResume[i].actionGameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each of the three buttons is optional, and unset ones are skipped.
	/// </summary>
	void changeTexture()
	{
		if(oppButton1!=null)
		oppButton1.renderer.material.mainTexture = changeTex;
		if(oppButton2!=null)
		oppButton2.renderer.material.mainTexture = changeTex;
		if(oppButton3!=null)
		oppButton3.renderer.material.mainTexture = changeTex;
	}
	void playAnimation()
	{
		for(int i = 0 ; i < actionGameObjectsAry.Length; i++)
		{
			if(!actionGameObjectsAry[i].actionGameObject.animation.IsPlaying(actionGameObjectsAry[i].animName))
			{
			if(actionGameObjectsAry[i].animName!=string.Empty)
			{
				actionGameObjectsAry[i].actionGameObject.animation.Play(actionGameObjectsAry[i].animName);	
			}else{
				actionGameObjectsAry[i].actionGameObject.animation.Play();
			}
			}
		}
	}
	
	IEnumerator LoadSceneWait()
	{
		// WaitForSeconds uses scaled time, so while PAUSE holds timeScale at 0 the scene load does
		// not start.
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel(sceneName);
		
		
	}
	
	void SendMail()
	{
		Application.OpenURL("mailto:feedback@carracing.example?subject=CARRACING&body=FeedBack: ---");
	}
}
