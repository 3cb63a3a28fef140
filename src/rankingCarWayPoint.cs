/*
 * Tracks a car's progress through trigger waypoints and ranks it against other cars. Awake fills
 * wayPoint with the children of wayPointGroup in hierarchy order. OnTriggerEnter passes each
 * "wayPoint"-tagged collider to wayPointAssign, which matches it by name and advances
 * currentWayPointValue and LAP_VALUE. GetCarPosition then orders cars by lap, then waypoint index,
 * then GetDistance. When LAP_VALUE equals TOTAL_LAPS*2 at the last waypoint, the race ends for
 * this car.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rankingCarWayPoint : MonoBehaviour
{
	
	private static int WAYPOINT_VALUE=24;
	
	private int currentWayPointValue;
	
	public Transform wayPointGroup;
	public Transform CurrentWayPoint;	
	public Transform NextwayPoints;
	
	
	public List<Transform> wayPoint = new List<Transform>(); //game object of all way points
		
	[HideInInspector]
	public int LAP_VALUE=1;
	[HideInInspector]
	public int TOTAL_LAPS;
	public Transform myTransform;
	
	private RaceManager raceMgr;
	
	public DigitalTextMesh currentLapTimer;
	public string timeTakenInLevel = "--:--:---";
	
	
	void Awake()
	{
		myTransform = transform;
		GetWayPoint();
		
		if(gameObject.tag == "CarModel")
		{
			raceMgr = GameObject.Find("RaceManager").GetComponent<RaceManager>();
		}
	}
	
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag == "wayPoint")
		{
			wayPointAssign(coll.transform);
		}		
	}
	
	
	void GetWayPoint()
	{
		var children = wayPointGroup.GetComponentsInChildren<Transform>();
		foreach (var child in children)
		{
			if(child != wayPointGroup)
			{
				if(wayPoint.Count<children.Length)
				{
					wayPoint.Add(child);
				}
			}
			
		}
	}
	
	
	//--------------Assigning the way points for helping the AI to move around the track-----------------
	void wayPointAssign(Transform cWaypoint)
	{
		CurrentWayPoint = cWaypoint;
		for(int i=0; i<wayPoint.Count; i++)
		{
			// Matching is by name, so waypoints with duplicate names would each run this block.
			if(wayPoint[i].name == cWaypoint.name)
			{
				if(i<wayPoint.Count-1)
				{
					currentWayPointValue = i;					
					NextwayPoints = wayPoint[i+1];
				}
				else if(LAP_VALUE == TOTAL_LAPS*2)
				{
					if(myTransform.tag == "AI")
					{
						LAP_VALUE++;
						gameObject.SetActive(false);
					}
					else
					{
						StartCoroutine(hideAllCar());
					}
					
					// The finish time is copied from the lap timer's current text at the moment
					// the last waypoint is hit.
					timeTakenInLevel = currentLapTimer.currentTimeStr;
				}
				else
				{
					LAP_VALUE++;
					// Below waypoint 0's index, so a car that has passed waypoint 0 ranks ahead.
					currentWayPointValue = -1;
					NextwayPoints = wayPoint[0];
				}

			}
		}	
	}
	
	IEnumerator hideAllCar()
	{
		Debug.Log("-------Hinding All the Cars------------");
		// Waits half a second before deactivating every car whose tag differs from this one, then
		// this car itself.
		yield return new WaitForSeconds(.5f);
		for(int i=0; i<raceMgr.carObjects.Length; i++)
		{
			if(raceMgr.carObjects[i].tag != transform.tag)
			{
				raceMgr.carObjects[i].SetActive(false);	
			}
		}
		gameObject.SetActive(false);
	}
	
	//--------------------This function calculates the distance between way points-----------------
	public float GetDistance()
	{
		float Distance = (myTransform.position - CurrentWayPoint.transform.position).magnitude;
		// Adds the waypoint index to the distance, e.g. index 3 at 2.5 units gives 5.5.
		return Distance+currentWayPointValue;
	}
	
	public int GetCarPosition(rankingCarWayPoint[] allCars)
	{
		//--------------------------------
		//Calculating the Cars according to lap
		//--------------------------------
		
		float Distance = GetDistance();
	    int carPosition = 1;
			
		for(int k=0; k<allCars.Length; k++)
		{
			// Cars are told apart by name, so each car needs a distinct name.
			if(allCars[k].name != name)
			{
			    if(allCars[k].LAP_VALUE == LAP_VALUE)
				{
			    	if(allCars[k].currentWayPointValue == currentWayPointValue )
				    {
					    // Within the same lap and waypoint, a rival with a larger GetDistance
					    // moves this car back one place.
					    if(allCars[k].GetDistance() > Distance && carPosition != allCars.Length)
					    {
					    	carPosition++;
				    	}
				    }
				    else if(allCars[k].currentWayPointValue < currentWayPointValue)
				    {
				    }
				    else
				    {
					    if(carPosition != allCars.Length)
					    {
					    	carPosition++;
					    }
				    }
					
				}
				else if(allCars[k].LAP_VALUE > LAP_VALUE)
				{
					// The place never rises past allCars.Length.
					if(carPosition != allCars.Length)
					{
						carPosition++;
					}
				}
				else
				{
				}
			}
		}
		
		return carPosition;
	}
	

}
