/*
 * Follows target at a fixed offset with the camera height fixed by heightOfCamera. It eases toward
 * that point each frame and always looks at the target.
 */
using UnityEngine;

public class DungeonCamera : MonoBehaviour {
	public GameObject target;
	public Vector3 offset;
	public float damping=1;
	public float heightOfCamera=8;

	// Use this for initialization
	void Start () {
		
		offset=transform.position-target.transform.position;
		// The y offset is replaced, not added to, so the camera rides heightOfCamera above the
		// target whatever its start height.
		offset.y=heightOfCamera;
	}
	
	// Update is called once per frame
	void LateUpdate(){
		
		Vector3 position=target.transform.position + offset;
		// Closes deltaTime*damping of the gap per frame; at 1 and 60 fps, about 1.7%.
		Vector3 desiredPosition=Vector3.Lerp(transform.position,position,Time.deltaTime*damping);
		transform.position=desiredPosition;
		
		transform.LookAt(target.transform.position);
		
		
		
	}
}
