/*
 * Moves the camera up and down from drag input and keeps it aimed at the world point (0,1,0). On
 * Android, a single moving finger feeds a velocity. On any other platform, holding the left or
 * right mouse button feeds it instead. Each frame the y component of that velocity is added to the
 * camera height. The velocity then decays toward zero, and the height is clamped between minHeight
 * and maxHeight.
 */
using UnityEngine;

public class CameraViewcs : MonoBehaviour {
	public GameObject target;
	private Vector2 rotationVelocity;
	public float maxHeight=4f;
	private Vector2 prevDist=new Vector2(0,0);
	private Vector2 curDist=new Vector2(0,0);
	private float speed=0.09f;
	#region Public Properties

	/// <summary>
	/// Sets how fast the drag velocity dies out, not how strongly input adds to it.
	/// </summary>
	public float Senstivity=3;

	#endregion
	private Vector2 oldInputPosition;
	public float minHeight;
	private Vector2 midPoint;
	private float touchDiff;
	
	void Start () {	
	}
	
	

	#region Local Methods

	void Update(){
		
		bool pinchingIn=false;
		if(Application.platform == RuntimePlatform.Android){
			if (Input.touchCount > 0)
			{
				foreach(Touch touch in Input.touches)
				{
					
					
					if (touch.phase == TouchPhase.Began && touch.fingerId == 0 && Input.touchCount == 1)
					{						
						
					}
					
					
					if (Input.touchCount == 2) {
						if(Input.GetTouch(0).phase == TouchPhase.Began){		
							if(Input.GetTouch(1).phase == TouchPhase.Began){		
								Debug.Log("pinching began");
							}
						}
					}					
					
					// The loop runs once per touch, but the move is only taken while exactly one
					// finger is down, so touch is that finger.
					if (Input.touchCount == 1) {
						if(Input.GetTouch(0).phase == TouchPhase.Moved){										
							
							
							// The size comes from the vertical drag and the sign from the
							// horizontal one. A 0.7 power dampens large swipes: a y delta of 8
							// pixels adds about 4.29.
							rotationVelocity.x += Mathf.Pow(Mathf.Abs(touch.deltaPosition.y), 0.7f) * Mathf.Sign(touch.deltaPosition.x);
							// Dragging up lowers the velocity, so a 10 pixel upward drag subtracts
							// 0.1 from the height velocity.
							rotationVelocity.y -= touch.deltaPosition.y*0.01f;
							
						}
					}					
				} //foreach
			} //if (Input.touchCount > 0)
			
		}else{
		if (Input.GetMouseButtonDown(0))
		{
			oldInputPosition = Input.mousePosition;		
		}		
		
		if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{
			float k=Input.mousePosition.y-oldInputPosition.y;		        			
			// A 1.5 power boosts fast mouse moves, so an axis value of 2 adds about 2.83 while 0.5
			// adds only about 0.35.
			rotationVelocity.x += Mathf.Pow(Mathf.Abs(Input.GetAxis("Mouse X")), 1.5f) * Mathf.Sign(Input.GetAxis("Mouse X"));
			rotationVelocity.y -= Input.GetAxis("Mouse Y")*0.02f;			
		}
		}
		Vector3 temp;
		temp.x=transform.position.x;
		temp.y=transform.position.y+rotationVelocity.y;
		temp.z=transform.position.z;		
		transform.position=temp;
		
		
		
		// Lerp to zero multiplies the velocity by (1 - deltaTime*Senstivity). At 0.02 s and 3, it
		// keeps 94% per frame. If the product reaches 1, it zeroes at once.
		rotationVelocity = Vector2.Lerp (rotationVelocity, Vector2.zero, Time.deltaTime * Senstivity);
		// The clamp runs after the move, so a large velocity can never leave the camera outside
		// the height band for a rendered frame.
		transform.position=new Vector3(transform.position.x,Mathf.Clamp(transform.position.y, minHeight,maxHeight),transform.position.z);
		
		Vector3 pos = new Vector3(0,1,0);		
			transform.LookAt(pos);
		
	
	}
	
	
	#endregion
}
