/*
 * Third-person chase camera. At orbit state 0 it circles the target at a fixed pitch Angle with
 * smoothed yaw, pulled in by a raycast when geometry blocks the view. Any other Switch value snaps
 * to a fixed transform from cameraSwitchView. Start picks height and Angle per car name stored in
 * PlayerPrefs. Update places the camera, scales FOV with speed and moves the radar cameras.
 * LateUpdate then adds a 20° downward pitch, roll from tiltAngle and a small shake above carSpeed
 * 120.
 */
using UnityEngine;
using System.Collections;

public class CarSmoothFollowPlayer : MonoBehaviour {
	
	
	
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float height = 1.0f;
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
	public Rigidbody parentRigidbody;
	
	public float minimumFOV=50;
	public float maximumFOV=70;
	public float maximumTilt=15;
	
	public Transform radarCamera;
	public Transform raderCameraOutline;
	
	private float radarYaw=0;
	
	public bool nitrogenActive=false;
	Vector3 cPos;
	
	
	public GameObject NitroEffectFog;
	
		private Vector3 vectShack;
	void shakeCamera(){

		
		vectShack.x = transform.position.x;
		// Raises the camera by up to 0.02 units. The next Update rebuilds the position from the
		// target, so each shake lasts one frame.
		vectShack.y = transform.position.y+Random.Range(0.02f, 0.00f);
		vectShack.z = transform.position.z;
		transform.position = vectShack;
		
	}
	
	
	
	void Awake(){
		StartCoroutine(cameraAnimation());
		
		
	}
	
	
	// Use this for initialization
	void Start () {
		distanceTemp=distance+1;
		
		// Default offset below the target pivot. Cars matched below override it, and any unmatched
		// name keeps -0.5 with Angle 28.
		height=-0.5f;
		
		
		
		if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerAUDI"){
			Angle=25;
		}else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerFORD"){
			height=-0.7f;
			Angle=28;
		}else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerBENZ"){	
			height=-0.7f;
			Angle=28;
		}
		
		
		else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerBUGATTI"){
			height=-0.5f;
			Angle=25;
		}
		
		
		
		else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerLAMBOGINI"){
			distance=5;
		}else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerSURVOLT"){
			height=-0.7f;
			Angle=28;
		}else if(PlayerPrefs.GetString("SelectedCarName") == "CarPlayerWHITE"){
			height=-0.7f;
			Angle=28;
		}else{
			Angle=28;
		}
		
	}
	
	
	void LateUpdate()
	{
		
		if (Switch == 0)
		{	
			// Runs after Update set pitch to Angle, so the rendered pitch is Angle minus 20: an
			// Angle of 28 gives 8°. Roll is clamped to ±40.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x  - 20 ,transform.eulerAngles.y,Mathf.Clamp(tiltAngle,-40.00f,40.00f));			
			// Captured here but applied to the radar in the next Update, so the radar yaw trails
			// the car by one frame.
			radarYaw=target.eulerAngles.y;
			
			
			if(PlayerPrefs.GetInt("carSpeed")>120){
				shakeCamera();
			}	
			
			if(PlayerPrefs.GetString("handBrakeInput")=="true"){
				smooth=0.3f;
				
			}else{
				
				smooth=0.3f;
			}
		}
		
		
	}
	
	void Update () {	
		
		// Target frame of roll: sideways velocity doubled and clamped to ±35, so 10 m/s sideways
		// aims for 20°.
		tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp((target.InverseTransformDirection(parentRigidbody.velocity).x*2.00f), -35.0f, 35.0f), Time.deltaTime * 3.0f);
		
		
		// Pitch 90 makes the radar look straight down, turned by the car's yaw.
		radarCamera.localRotation = Quaternion.Euler(90,radarYaw,0);
		
		// Both radar objects copy this camera's x and z but keep their own heights.
		cPos=transform.position;
		cPos.y=radarCamera.position.y;
		radarCamera.position=cPos;
		
		cPos.y=raderCameraOutline.position.y;
		raderCameraOutline.position=cPos;
		
		
		//--------------FOV Zoom In/Zoom Out------------
		camera.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV,parentRigidbody.velocity.magnitude*3.0f/100.0f);
		
		if (Switch == 0)
		{		
			
			
			// SmoothDampAngle eases yaw toward the car's heading over about smooth seconds,
			// keeping its rate in yVelocity between frames.
			float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
			float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x+Angle, ref xVelocity, smooth);
			
			Vector3 position = target.position;
			position += Quaternion.Euler(Angle, yAngle, 0) * new Vector3(0, 0, -distance);				
			
			
			
			transform.eulerAngles = new Vector3(Angle,yAngle,0);
			
			
			// A vector pointing backwards
			Vector3 direction = transform.rotation * -Vector3.forward;
			
			// Default when there is no need to adjust line of sight
			float sightDistance = AdjustLineOfSight(target.position+new Vector3(0,height,0), direction);			
			
			// The final spot is the raised or lowered pivot moved backward by the unblocked
			// length. With no hit, that is the full distance.
			transform.position = target.position+ new Vector3(0,height,0) + direction * sightDistance;						
		}
		
		
		else{
			// Switch counts from 1 here, so it reads element Switch-1. Position snaps, and
			// rotation eases at five times deltaTime.
			transform.position = cameraSwitchView[Switch - 1].position;
			transform.rotation = Quaternion.Lerp(transform.rotation,cameraSwitchView[Switch - 1].rotation,Time.deltaTime*5.00f);		
		}       
		
	}		
	
	
	
	
	/// <summary>
	/// Casts from the pivot backward for up to distance against lineOfSightMask and returns the hit
	/// distance, which puts the camera on the blocking surface. With the default mask 0, nothing is
	/// hit.
	/// </summary>
	private float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		RaycastHit hit;
		
		if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))		
			return hit.distance;		
		else
			return distance;
	}
	
	
	private void NitroApplied(){
		
		nitrogenActive=true;
		
		
		// The activeSelf checks make repeated calls leave the fog object as it is.
		if(!NitroEffectFog.activeSelf)
			NitroEffectFog.SetActive(true);
		
	}
	
	private void NitroFinished(){
		
		nitrogenActive=false;
		
		if(NitroEffectFog.activeSelf)
			NitroEffectFog.SetActive(false);
		
	}
	
	
	
	
	
	private IEnumerator cameraAnimation()
	{
		yield return new WaitForSeconds(4f);
		
		PlayerPrefs.SetString("RaceStart", "True");
		PlayerPrefs.SetString("playerCarEngine","ON");
		
	}
	
	/// <summary>
	/// With two views, Switch steps 0→1→2→0. The value 0 is the orbit, and values past the array
	/// length wrap to it.
	/// </summary>
	public void cameraSwap()
	{
		Switch++;
		
		if(Switch > cameraSwitchView.Length)	{
			Switch = 0;
		}
			
	}
	
}
