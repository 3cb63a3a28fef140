/*
 * Tracks the player car through the race: it collects the ordered waypoints under wayPointGroup,
 * records the last waypoint triggered, counts laps and starts the game-over sequence. It puts the
 * car back on the current waypoint after a fast crash, a backward exit from WayPoint01, a stall or
 * a flip. State shared with other scripts goes through PlayerPrefs keys, and timed sequences run
 * as coroutines that change cameras, meshes and Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class crashHaandler : MonoBehaviour {
	
	GameObject player;
	Transform myTransform;
	public Transform wayPointGroup;
	Transform CurrentWayPoint;
	Transform NextwayPoints;
	Transform lastWayPoint;
	List <Transform> wayPoint = new List<Transform>();
	bool wrongWay;
	Vector3 trackDir;
	
	[HideInInspector]
	public GameObject wrongDirectionText,wreackCamera,wreackEffect,MainCamera,GameOverCamera,GameOverScoreBoard,ScoreBorad,MiniMap;
	
	private int currentWayPointValue,waitTimeForWrongDir;
	/// <summary>
	/// Starts at 1 and gains 1 each time the last waypoint is triggered; the lap label shows
	/// LapCount / 2 + 1 with integer division.
	/// </summary>
	int LapCount = 1;
  [HideInInspector]
  public CiclularProgress nitrogenProgessObject;
  [HideInInspector]
  public GameObject nitrogenPraticle;
	
  rankingCarWayPoint playerRankingScript;
	
	[HideInInspector]
  public DigitalTextMesh LapvalRef;
  [HideInInspector]
  public GameObject nitrogenMeshObj, Lap2Obj, FinishObj;
	public GameObject DamagedCar;
  public GameObject collider1, collider2;
  public GameObject[] carMesh;
  [HideInInspector]
  public GameObject UIGamePlay;


  [HideInInspector]
  public GameObject carBrakeLight;

  GameObject AI;
	
	void Awake()
    {
		// Awake runs before any Start, so these keys are reset before Start stores the first
		// waypoint name.
		AssignPlayerPrefs();
    }
    void Start()
    {
        player = gameObject;
        myTransform = transform;
        damagedCarBody = DamagedCar.transform.GetChild(0).transform;
        GetWayPoint();
        // Needs at least two waypoints because index 1 is read next; storing the first name lets a
        // reset work before any waypoint trigger.
        CurrentWayPoint = wayPoint[0];
        PlayerPrefs.SetString("currentWayPoint", CurrentWayPoint.name);
        NextwayPoints = wayPoint[1];
        playerRankingScript = GetComponent("rankingCarWayPoint") as rankingCarWayPoint;
        StartCoroutine(AssignWheelMesh());
        // InvokeRepeating calls methods by name, so renaming these methods silently stops the
        // checks.
        InvokeRepeating("ResetCarDueToSlowSpeed", 6.0f, 1f);
        InvokeRepeating("Check_If_Car_Is_Flipped", 10f, 1f);
		InvokeRepeating("CheckForHandBrake", 1f, 0.1f);
    }
    void AssignPlayerPrefs()
    {
		PlayerPrefs.SetString("currentWayPoint",string.Empty);
		PlayerPrefs.SetString("RaceStart","false");
		PlayerPrefs.SetString("GameOver","false");
		PlayerPrefs.SetString("playerCarEngine","OFF");
		PlayerPrefs.SetString("nitrogenStatus","FULL");

    }
    void OnTriggerEnter(Collider coll)
    {
		if(coll.gameObject.tag == "wayPoint")
		{
			wayPointAssign(coll.transform);
		}
		
		
		if(coll.gameObject.tag == "NITROGEN")
		{
			StartCoroutine(nitroEffect(coll.gameObject));
      nitrogenProgessObject.nitroUp();
		}
		

    }
	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.name == "WayPoint01")
		{
			
			// Vector3.Angle gives 0 to 180 degrees; 90 or more means the car leaves the first
			// waypoint heading against its forward direction.
			float angle = Vector3.Angle(coll.transform.forward, myTransform.forward);
			if(angle >= 90)
			{
				carReset();
				Debug.LogError("WRONG WAY RESET");
			}
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "wayPoint")
		{
	
			float angle = Vector3.Angle(other.transform.forward, myTransform.forward);
			if(angle >= 90)
			{
				wrongDirectionText.SetActive(true);
			}
			else
			{
					if(wrongDirectionText.activeSelf)
					{
						wrongDirectionText.SetActive(false);
					}
			}
		}
	}
	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so the one-second hide of pickup and nitrogen mesh
	/// stretches when time is slowed.
	/// </summary>
	IEnumerator nitroEffect(GameObject obj)
	{
		nitrogenMeshObj.SetActive(false);
		obj.SetActive(false);
			GameObject effect = Instantiate(nitrogenPraticle) as GameObject;
			effect.transform.position = obj.transform.position;
			effect.transform.parent = transform;
			yield return new WaitForSeconds(1);
      obj.SetActive(true);
			nitrogenMeshObj.SetActive(true);
	}
	void GetWayPoint()
	{
		// The result holds the group itself and all descendants, so the group is skipped and
		// nested children also become waypoints.
		Transform[] allChildren = wayPointGroup.GetComponentsInChildren<Transform>();
		foreach(Transform child in allChildren )
		{
			if(child != wayPointGroup)
			{
				if(wayPoint.Count < allChildren.Length )
					wayPoint.Add(child);
			}
		}
	}
	/// <summary>
	/// Matching is by name, so waypoints sharing a name are each processed as matches.
	/// </summary>
	void wayPointAssign(Transform cWaypoint)
	{
        CurrentWayPoint = cWaypoint;
        PlayerPrefs.SetString("currentWayPoint", CurrentWayPoint.name);
		for(int a = 0; a < wayPoint.Count;a++)
		{
			
			if(wayPoint[a].name == cWaypoint.name)
			{
				// game over
				if(LapCount == (playerRankingScript.TOTAL_LAPS * 2) && a > (wayPoint.Count - 2))
				{
			
					// Reached on the last waypoint when LapCount already equals TOTAL_LAPS * 2;
					// with 3 laps that is LapCount 6, checked before the increment below.
					StartCoroutine(GameOverFuntion());
					
				}
				// Other waypoints advance the next pointer; the first waypoint leaves lastWayPoint
				// unchanged.
				if(a < (wayPoint.Count -1))
				{
					currentWayPointValue = a;
					NextwayPoints = wayPoint[a+1];
					if(a > 0)
					{
						lastWayPoint = wayPoint[a-1];
					}
				}
				else
				{
					
						LapCount += 1;
						// Example: with TOTAL_LAPS 3, LapCount going from 1 to 2 gives 2 / 2 + 1,
						// so "2/3".
						LapvalRef.lapStr = ((LapCount / 2) + 1).ToString() +"/"+ playerRankingScript.TOTAL_LAPS.ToString();
            if( Lap2Obj )
              StartCoroutine(ChangeLapTextToFinishText());
							
				}
			}
		}
	}
	IEnumerator ChangeLapTextToFinishText()
	{
		yield return new WaitForSeconds(1);
		Lap2Obj.SetActive(false);
		FinishObj.SetActive(true);
	}
	IEnumerator GameOverFuntion()
	{
		CarSmoothFollowPlayer csf = MainCamera.GetComponent("CarSmoothFollowPlayer") as CarSmoothFollowPlayer;
		csf.enabled = false;
		// At timeScale 0.7 the 0.5 s wait lasts about 0.71 real seconds before the game-over
		// camera and board replace the race view.
		Time.timeScale = 0.7f;
		yield return new WaitForSeconds(0.5f);
		MainCamera.SetActive(false);
		wreackCamera.SetActive(false);
		ScoreBorad.SetActive(false);
		MiniMap.SetActive(false);
		GameOverCamera.SetActive(true);
		GameOverScoreBoard.SetActive(true);
		PlayerPrefs.SetString("GameOver","True");
		PlayerPrefs.SetString(Application.loadedLevelName,"_Completed");
	}
	void OnCollisionEnter(Collision collision)
	{
		OnCollisionWreack(collision.transform);
	}
	public void OnCollisionWreack(Transform collisionTransform)
	{
		if(collisionTransform.tag == "Collider")
		{
      
			int speed = PlayerPrefs.GetInt("carSpeed");
			// Only hits above 70 on Collider-tagged objects swap in the wrecked model; slower ones
			// are logged.
			if(speed > 70)
			{
				
				carMeshOff();
				damagedCarEnable();
				

				StartCoroutine(slowMotionCamera());
				
				
			}
			else
			{
				Debug.Log("crash with low speed" + speed);
			}
		}
		else 
		if(collisionTransform.tag == "AI")
		{
			// Takes the rigidbody owning the hit collider; SendMessage with default options logs
			// an error if no component handles the message.
			AI = collisionTransform.rigidbody.gameObject;
			print("collisionTransform" + AI);
			AI.SendMessage("OnCollisionWreackAI");
		}
	}
	IEnumerator slowMotionCameraAICrash()
	{
		Vector3 camVect;
		camVect.x = MainCamera.transform.position.x ;
		camVect.y = MainCamera.transform.position.y ;
		camVect.z = MainCamera.transform.position.z ;
		
		wreackCamera.transform.position = camVect;
		MainCamera.SetActive(false);
			wreackCamera.SetActive(true);
			yield return new WaitForSeconds(2);
			
			MainCamera.SetActive(true);
		wreackCamera.SetActive(false);
		Time.timeScale = 1f;
	}
	IEnumerator slowMotionCamera()
	{
		Vector3 camVect;
		// The wreck camera starts 50 units toward negative x; at timeScale 0.3 the first 0.5 s
		// wait lasts about 1.67 real seconds.
		camVect.x = MainCamera.transform.position.x -50 ;
		camVect.y = MainCamera.transform.position.y ;
		camVect.z = MainCamera.transform.position.z ;
		
		wreackCamera.transform.position = camVect;
		MainCamera.SetActive(false);
			wreackCamera.SetActive(true);
			UIGamePlay.SetActive(false);
			Time.timeScale = 0.3f;
			yield return new WaitForSeconds(0.5f);
			Time.timeScale = 1f;
			yield return new WaitForSeconds(0.2f);
			MainCamera.SetActive(true);
			wreackCamera.SetActive(false);
		Time.timeScale = 1f;
		UIGamePlay.SetActive(true);
		
			damagedCarDisable();
			carMeshOn();
			carReset();
	}

	void damagedCarEnable()
	{
    // Trigger colliders stop the car colliding physically until CarOnOffMesh makes them solid
    // again.
    collider1.collider.isTrigger = true;
    collider2.collider.isTrigger = true;
		DamagedCar.SetActive(true);
    unityCustomStatic.ResetTransformation(damagedCarBody);
    DamagedCar.transform.position = myTransform.position;
    DamagedCar.transform.rotation = myTransform.rotation;
	}
	void damagedCarDisable()
	{
    DamagedCar.SetActive(false);
		
	}

  public void ResetCarDueToSlowSpeed()
  {
	
  // The else below pairs with the speed test, so resetCar clears only when both flags are set and
  // speed is at least 1, allowing one reset per stop.
  if( PlayerPrefs.GetString("playerCarEngine") == "ON" && PlayerPrefs.GetString("RaceStart") == "True" )
	if(PlayerPrefs.GetInt("carSpeed") < 1)
	{
	  if( !resetCar && PlayerPrefs.GetString ("handBrakeInput") == "false" )
	  {
		// Before the first waypoint trigger, "currentWayPoint" holds the first waypoint, set in Start.
		GameObject resetPoint = GameObject.Find(PlayerPrefs.GetString("currentWayPoint"));
		transform.position = resetPoint.transform.position;
		transform.rotation = resetPoint.transform.rotation;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetCar = true;
		StartCoroutine(CarOnOffMesh(0.08f));
	  }
	}else{
		resetCar = false;
	}

  }
	/// <summary>
	/// Eleven waits of timer seconds between toggles, ending visible; with 0.08 that is 0.88 s,
	/// then 2 more seconds before the colliders stop being triggers.
	/// </summary>
	IEnumerator CarOnOffMesh(float timer)
	{
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(timer);
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(timer);
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(timer);
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(timer);
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(timer);
	  carMeshOff();
	  yield return new WaitForSeconds(timer);
	  carMeshOn();
	  yield return new WaitForSeconds(2);
    collider1.collider.isTrigger = false;
    collider2.collider.isTrigger = false;
  }
  void carMeshOn()
  {
    for(int i = 0 ; i < carMesh.Length; i++)
     carMesh[i].SetActive(true);
  }
  void carMeshOff()
  {
    for(int i = 0 ; i < carMesh.Length; i++)
    carMesh[i].SetActive(false);
    
  }
  Transform damagedCarBody;
  bool resetCar;
  private void carReset()
  {
    
	// GameObject.Find only locates active objects, so the stored waypoint must be active.
	GameObject resetPoint = GameObject.Find(PlayerPrefs.GetString("currentWayPoint"));
    myTransform.position = resetPoint.transform.position;
    myTransform.rotation = resetPoint.transform.rotation;
    unityCustomStatic.ResetPhysisRigidBody(rigidbody);
    StartCoroutine(CarOnOffMesh(0.08f));
  }
  IEnumerator AssignWheelMesh()
  {
    yield return new WaitForSeconds(2);
  }
  void Check_If_Car_Is_Flipped()
  {
  // localEulerAngles.z lies in 0 to 360; strictly between 80 and 280, such as 180 upside down,
  // means a roll past 80 degrees either way.
  if(transform.localEulerAngles.z > 80)
  if(transform.localEulerAngles.z < 280)
   {carReset();}
  }
  void CheckForHandBrake()
  {
    // Checking activeSelf first avoids calling SetActive every 0.1 s when nothing changes.
    if(PlayerPrefs.GetString("handBrakeInput")== "true")
    {
        if(!carBrakeLight.activeSelf)
        carBrakeLight.SetActive(true);
    }
    else
    {
      if(carBrakeLight.activeSelf) 
       carBrakeLight.SetActive(false);
    }
  }

}
