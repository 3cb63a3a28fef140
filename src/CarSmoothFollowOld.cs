/*
 * Chase camera that trails target from behind at distance. It damps yaw and height, faces the
 * car's nose side when the rigidbody reverses, and rolls by tiltAngle. Drifting, NoDrifting,
 * nitroApplyed and the wreck coroutine all write one shared distanceTemp, so the last writer wins.
 * LateUpdate copies that value into distance every frame. While enabled, ChangingRotationDamping
 * runs once a second to retune yaw damping. cameraSwap cycles target through camera1 to camera3
 * using a static index shared by every instance.
 */
using UnityEngine;
using System.Collections;

public class CarSmoothFollowOld : MonoBehaviour
{
	public delegate void nitroClickAction();
	public static event nitroClickAction nitroOnClicked;
	
	public Transform target;
	public Transform camera1;
	public Transform camera2;
	public Transform camera3;
	
	public float distance = 20.0f;
	public float height = 5.0f;
	
	public float heightDamping = 2.0f;
	public float rotationDamping = 2.0f;
	public float rotationDampingTemp = 2.0f;
	
	public float rotationSnapTime = 0.3f;
	
	public float distanceSnapTime;
	public float distanceMultiplier;
	
	private float zoomRacio = 0.5f;
	private float zoomRatioTemp=0.2f;	
	
	public float lookAtHeight = 0.0f;
	public Rigidbody parentRigidbody;
	
	private Vector3 lookAtVector;
	
	
	private float usedDistance;
	private float wantedRotationAngle;
	private float wantedHeight;
	
	private float currentRotationAngle;
	private float currentHeight;
	
	private Quaternion currentRotation;
	private Vector3 wantedPosition;
	
	private float yVelocity = 0.0f;
	private float zVelocity = 0.0f;
	
	private Vector3 rotationVector;
	private float distanceStatic;
	
	private float distanceTemp = 4.2f;
	/// <summary>
	/// Static, so the cycle position is shared by all instances and survives this object being
	/// disabled or recreated.
	/// </summary>
	private static int camIndex=1;
	private Vector3 tempPosition;	
	private bool nitroStatus=false;
	
	private float cameraFieldView;
	private float DefaultFOV=55.0f;
	public float tiltAngle=0;
	
	public float heightOffset=0.75f;
	
	public float minimumFOV=50;
	public float maximumFOV=70;
	public float maximumTilt=15;
	
	private string thisName;
	private Transform myTransform;
	
	private bool DriftMode;
	
	void Awake(){			
		// After 4 seconds, cameraAnimation writes the RaceStart and playerCarEngine flags to
		// PlayerPrefs.
		StartCoroutine(cameraAnimation());
	}
	private MotionBlur motionBlur;
	private DesaturateEffect desaturateEffect;
	
	void Start()
	{	
		// Start runs after the first OnEnable, so on first activation this replaces the rigidbody
		// target with camera1 when camera1 is set.
		if(camera1!=null){
			target=camera1;
		}
				
		// distanceStatic keeps the inspector distance as the base that drift, nitro and wreck
		// offsets are measured from.
		distanceStatic=distance;		
		distanceTemp=distance;
		
		lookAtVector = new Vector3(0,lookAtHeight,0);
	}
	
	void OnEnable(){
		if(myTransform==null){
			myTransform=transform;
		}
		thisName=gameObject.name;	
		motionBlur=transform.GetComponent<MotionBlur>();
		desaturateEffect=transform.GetComponent<DesaturateEffect>();
		
		
		// The wreck distance change only starts for a GameObject with this exact name.
		if(thisName=="WreackCamera"){	
			StartCoroutine(WreackCameraDistance());
		}
		
		// parentRigidbody must be assigned before the object is enabled, since its transform
		// becomes the target here.
		target=parentRigidbody.transform;	
		InvokeRepeating("ChangingRotationDamping", 1, 1);	
	}
	
	void OnDisable()
	{
		// Restores the base distance, and stops the once-a-second damping update so it does not
		// run while disabled.
		distance=distanceStatic;
		CancelInvoke("ChangingRotationDamping");
	}
	
	private float LastRotationAngle;
	
	
	void Update()
	{
		
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			// In the Windows editor, roll follows sideways velocity in the target's local space,
			// doubled and clamped to ±35. On devices it follows a stored accelerometer value times
			// -20, with faster easing.
			tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp((target.InverseTransformDirection(parentRigidbody.velocity).x*2.00f), -35.0f, 35.0f), Time.deltaTime * 1.0f);
		} else {													
			tiltAngle = Mathf.Lerp(tiltAngle,-PlayerPrefs.GetFloat("InputAccelerometer")*20, Time.deltaTime * 10.0f);
		}
		//-------------------Zoom/out while camera is in track-------------
		if(target==camera1){
			// FOV grows with speed. At 25 m/s the blend is 0.5, giving 60 with the defaults, and
			// it saturates at 50 m/s.
			camera.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV,parentRigidbody.velocity.magnitude*3.0f/150.0f);
		}	
		
		
	}
	
	
	
	void LateUpdate ()
	{
		if(!target || !parentRigidbody){
			return;
		}
		
		// Local forward speed times 3. Below -2, meaning reversing faster than about 0.67 m/s, the
		// camera swings 180° to the nose side.
		float localVelocityZ = parentRigidbody.transform.InverseTransformDirection(parentRigidbody.velocity).z * 3.0f;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;				
		
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		if (localVelocityZ < -2)
		{
			wantedRotationAngle =  target.eulerAngles.y+180;            
		}			
		
		// Damp the rotation around the y-axis
		
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, (DriftMode ? rotationDampingTemp : rotationDamping) * Time.deltaTime);
		// Damp the height
		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		// Convert the angle into a rotation
		
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target, as the drift, nitro and wreck views last set it
		distance=distanceTemp;
		// The camera is placed at the target and then pushed back along the damped yaw. The height
		// is replaced afterward.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt(new Vector3(target.position.x,(target.position.y+heightOffset),target.position.z));
		// Pitches 20° further down than LookAt gives, and sets roll from tiltAngle limited to ±20.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x-20,transform.eulerAngles.y,Mathf.Clamp(tiltAngle,-20.00f,20.00f));
		LastRotationAngle = wantedRotationAngle;
		
	}
	
	/// <summary>
	/// Runs once a second. On the camera1 view, a saved carSpeed above 120 loosens the damping to
	/// 0.8, otherwise it is 3. Every other view uses 10. While drifting, rotationDampingTemp is used.
	/// </summary>
	void ChangingRotationDamping()
	{
			if(target==camera1){
			
			if(PlayerPrefs.GetInt("carSpeed")>120){
				rotationDamping=0.8f;
			}else{
				rotationDamping=3;
			}
		}else{
				rotationDamping=10;
		}
		
	}
	
	
	private IEnumerator cameraAnimation()
	{
		yield return new WaitForSeconds(4f);
		
		Debug.Log("--------------call to start Game ---------");						
		PlayerPrefs.SetString("RaceStart", "True");
		PlayerPrefs.SetString("playerCarEngine","ON");
		
	}
	
	/// <summary>
	/// Each call steps 1→camera2, 2→camera3, 3→camera1. Because Start begins on camera1 with the
	/// index at 1, the first swap goes to camera2.
	/// </summary>
	public void cameraSwap()
	{
		if(camIndex==1){
			target=camera2;
		}else if(camIndex==2){
			target=camera3;
		}else if(camIndex==3){
			target=camera1;
		}
		
		if(camIndex<3){
			camIndex++;
		}else{
			camIndex=1;
		}
		
		
	}
	
	public void Drifting(){
		
		// The guard keeps repeated calls while already drifting from resetting the values. The
		// 0.051 damping makes yaw follow the car very slowly, and LateUpdate uses it only while
		// DriftMode is true.
		if(!DriftMode)
		{
			DriftMode = true;
			zoomRatioTemp = 0.8f;
			rotationDampingTemp = 0.051f;		
			distanceTemp=distanceStatic+0.1f;
		}
	}
	
	public void NoDrifting(){
		if(DriftMode)
		{
			zoomRatioTemp = 0.5f;
			rotationDampingTemp = 3f;
			distanceTemp=distanceStatic;
			DriftMode = false;
			
		}
		
	}
	
	
	/// <summary>
	/// Pulls the camera back 0.05 beyond base. Each call starts its own coroutine, so every call
	/// schedules its own change 4 seconds later.
	/// </summary>
	public void nitroApplyed(){
		
		nitroStatus=true;
		
		zoomRatioTemp=1.00f;		
		
		distanceTemp=distanceStatic+0.05f;	
		StartCoroutine(nitroApplied());
	}
	
	private IEnumerator nitroApplied(){
		
		yield return new WaitForSeconds(4);
		
		// After the boost, the camera sits 0.2 closer than base. Nothing here restores it, so it
		// stays until drift, wreck or another call overwrites distanceTemp.
		distanceTemp=distanceStatic-0.2f;
		zoomRatioTemp=0.30f;
		
	}
	
	private IEnumerator WreackCameraDistance(){
		
		distanceTemp=distanceStatic;
		
		yield return new WaitForSeconds(0.5f);		
		
		// Half a second after enabling, the camera moves 5 units closer than base; with distance
		// 20 that is 15.
		distanceTemp=distanceStatic-5f;		
	}
	
}
