/*
 * Wreck-view camera that orbits target at a fixed pitch Angle and smoothed yaw, like the player
 * chase camera. It uses fixed private values: distance 7 and a height offset of -1. A backward
 * raycast pulls the camera in when geometry blocks it. LateUpdate adds a 20° downward pitch and
 * roll from tiltAngle. Non-zero Switch values snap to transforms in cameraSwitchView instead.
 */
using UnityEngine;

public class CarSmoothFollowWreack : MonoBehaviour {

	public float smooth = 0.3f;
	private float distance = 7.0f;
	private float height = -1.0f;
	public Transform target;
	public float Angle = 20.0f;
	private float distanceTemp;
	
	public GUISkin GUISkin;
	
	private float yVelocity;
	private float xVelocity;
	private int Switch;
	
	
	public Transform[] cameraSwitchView = new Transform[2];
	public LayerMask lineOfSightMask = 0;
	
	public float tiltAngle=0;
	
	public float minimumFOV=50;
	public float maximumFOV=70;
	public float maximumTilt=15;
	


	// Use this for initialization
	void Start () {
	distanceTemp=distance+1;		
	}
	
	
	
	void LateUpdate()
	{
		if (Switch == 0)
		{		
			// Update sets pitch to Angle first, so with the default 20 the rendered pitch is
			// level. Roll is clamped to ±40.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x  - 20 ,transform.eulerAngles.y,Mathf.Clamp(tiltAngle,-40.00f,40.00f));	
			
			
		}
	}
	void Update () {	
		
			if (Switch == 0)
		{		
			
			
				float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
				float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x+Angle, ref xVelocity, smooth);
				
				Vector3 position = target.position;
				position += Quaternion.Euler(Angle, yAngle, 0) * new Vector3(0, 0, -distance);				
				
				
				
				transform.eulerAngles = new Vector3(Angle,yAngle,0);
				
				
				// A vector pointing backwards
				Vector3 direction = transform.rotation * -Vector3.forward;
			
				// Default when there is no need to adjust line of sight
				float sightDistance = AdjustLineOfSight(target.position+new Vector3(0,height,0), direction);			
				
				// Places the camera behind the pivot along the backward vector at the unblocked
				// length.
				transform.position = target.position+ new Vector3(0,height,0) + direction * sightDistance;						
		}
		
		
			else{
				transform.position = cameraSwitchView[Switch - 1].position;
				transform.rotation = Quaternion.Lerp(transform.rotation,cameraSwitchView[Switch - 1].rotation,Time.deltaTime*5.00f);		
			}       
			
	}		
	

	

	/// <summary>
	/// Returns the distance to the first hit on lineOfSightMask along the ray, or the full distance
	/// when nothing is hit.
	/// </summary>
	private float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		RaycastHit hit;
		
		if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))		
			return hit.distance;		
		else
			return distance;
	}

}
