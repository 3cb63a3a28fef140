/*
 * Moves the attached camera from touch or mouse input: on Android it reads one-finger drags and
 * two-finger pinches from the touch list, and elsewhere it reads left or right mouse drags from
 * the mouse axes. Drag input is added to a velocity vector whose y part shifts the camera height
 * each frame, then decays toward zero, and the height is clamped to the min/max range. Pinches
 * compute the change in finger spread and pass it to zoomFunction through the touchDiff field,
 * which steps the camera along z.
 */
using UnityEngine;

public class Camera2d : MonoBehaviour {
	
	public GameObject target;
	Vector2 prevDist = new Vector2(0,0);
	/// <summary>
	/// Finger-separation vectors (first touch minus second) for this frame and the previous frame.
	/// Only their magnitudes are compared.
	/// </summary>
	Vector2 curDist = new Vector2(0,0);
	
	float speed = 0.09f;
	
	/// <summary>
	/// Damping rate for the drag velocity. A higher value makes the camera stop sooner after the
	/// finger or mouse is released.
	/// </summary>
	public float Senstivity =3f;
	
	//initial rotation velocity
    Vector2 rotationVelocity;

	private Vector2 oldInputPosition;
	
	/// <summary>
	/// Height bounds applied after every frame's move. minHeight defaults to 0 unless set in the
	/// inspector.
	/// </summary>
	public float minHeight;
	public float maxHeight=4f;
	// Use this for initialization
	void Start () {
	}
	
	Vector2 midPoint;
	/// <summary>
	/// Change in finger spread for this frame, in pixels. It is negative when the fingers move
	/// closer and positive when they spread apart.
	/// </summary>
	float touchDiff;
	// Update is called once per frame
	void Update () {
		
		bool touchend=false;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
      		{
        		// 1 finger touches
        		foreach (Touch touch in Input.touches)
        		{
              		if(touch.phase == TouchPhase.Began && touch.fingerId == 0 && Input.touchCount == 1)
						{
						}
              		// These checks read the whole touch list rather than the loop variable, so
              		// with two touches they run once per touch and zoomFunction steps twice per
              		// frame.
              		if(Input.touchCount == 2)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Began)
						{
							if(Input.GetTouch(1).phase == TouchPhase.Began)
							{
								Debug.Log("pinching began");
							}
						}
					}
				
					if(Input.touchCount == 2)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Moved)
						{
							if(Input.GetTouch(1).phase == TouchPhase.Moved)
							{					
								midPoint=new Vector2((Input.GetTouch(0).position.x + Input.GetTouch(1).position.x)/2,( Input.GetTouch(0).position.y -Input.GetTouch(1).position.y)/2);
								curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
								// Each finger's previous position is rebuilt by subtracting its
								// deltaPosition. For example, a spread of 100 px now against 90 px
								// before gives touchDiff = 10.
								prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
								touchDiff = curDist.magnitude - prevDist.magnitude;
								zoomFunction();
							}
						}
					
				
					}// end for 2 finger touch
					
					if(Input.touchCount == 1)
					{
						if(Input.GetTouch(0).phase == TouchPhase.Moved)
						{
							 // The magnitude comes from the vertical drag raised to the power 0.7,
							 // and the sign comes from the horizontal drag direction.
							 rotationVelocity.x += Mathf.Pow( Mathf.Abs(touch.deltaPosition.y), 0.7f) * Mathf.Sign(touch.deltaPosition.x);
							
							 // Dragging up 50 px lowers y velocity by 0.5, so the camera moves
							 // down.
							 rotationVelocity.y -= touch.deltaPosition.y*0.01f;
						}
					}
        		}
      		}
		}else
			{
				if (Input.GetMouseButtonDown(0))
	            {
	                oldInputPosition = Input.mousePosition;
	            }
				
				 if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
	            {
	                // Horizontal rotation 
					float test=Input.mousePosition.y -oldInputPosition.y;
					
					// Horizontal mouse movement is raised to the power 1.5 with its sign kept, so
					// fast flicks add much more than slow drags.
					rotationVelocity.x += Mathf.Pow( Mathf.Abs(Input.GetAxis("Mouse X")), 1.5f) * Mathf.Sign(Input.GetAxis("Mouse X"));
					
					rotationVelocity.y -= Input.GetAxis("Mouse Y")*0.02f;       
	            }
			}
			
			  // camera control
			Vector3 temp;
			temp.x=transform.position.x;
			// Only the y part of the velocity moves the camera here.
			temp.y=transform.position.y+rotationVelocity.y;
			temp.z=transform.position.z;
			transform.position=temp;
			
            // Smooth both rotations
            rotationVelocity = Vector2.Lerp(rotationVelocity, Vector2.zero, Time.deltaTime*Senstivity);
			
			// Clamped after the move and after the velocity decay above, which uses t = deltaTime
			// * Senstivity. At 60 fps with the default of 3, t is 0.05, so about 95% of the
			// velocity remains each frame.
			transform.position=new Vector3(transform.position.x,Mathf.Clamp(transform.position.y,minHeight,maxHeight),transform.position.z);
			
			Vector3 direction=new Vector3(0,1,0);
		}
		
		/// <summary>
		/// Steps the camera 0.1 along z per call, choosing the direction from the sign of
		/// touchDiff. It only steps while the 3D distance to target is inside the fixed bounds.
		/// </summary>
		void zoomFunction(){
			
			float MinZoomRate=2.7f;
			float MaxZoomRate=5.7f;
			float Distance=Vector3.Distance(transform.position, target.transform.position);
		
			if (touchDiff < 0) 
			{
				
				Debug.Log("Pinch down"+Distance);
				// For example, a Distance of 3.0 exceeds 2.7, so z drops by 0.1. Once Distance
				// falls to 2.7 or below, pinching in stops having any effect.
				if(Distance>MinZoomRate)
				{
					Vector3 temp;
					temp.x=transform.position.x;
					temp.y=transform.position.y;
					temp.z=transform.position.z-0.1f;
					transform.position=temp;
				 
				// This clamps the z coordinate itself to 2.7–5.7, not the distance to the target.
				transform.position=new Vector3(transform.position.x,transform.position.y,Mathf.Clamp(transform.position.z,MinZoomRate,MaxZoomRate));
				}
			
			}
		 
		// A touchDiff of exactly 0 matches neither branch, so the camera stays put.
		if (touchDiff > 0) 
		{
			Debug.Log("Pinch Up"+Distance);
			if(Distance<MaxZoomRate)
			{
				Vector3 temp;
				temp.x=transform.position.x;
				temp.y=transform.position.y;
				temp.z=transform.position.z+0.1f;
				transform.position=temp;
			// clamping function to manage the range
			 transform.position=new Vector3(transform.position.x,transform.position.y,Mathf.Clamp(transform.position.z,MinZoomRate,MaxZoomRate));
			}
		}
	}
}
