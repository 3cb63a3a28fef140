/*
 * Vertical scroll camera for a level map. Start jumps to the stored level progress and marks that
 * level's button active. FixedUpdate then turns drags into a velocity that moves y, decays, and is
 * clamped to the minHeight–maxHeight range. After release, it eases back inside the narrower
 * MinDist–MaxDist band. OnTouch links input to the spring-back: it stays true while dragging so
 * the camera can overshoot into the margins.
 */
using UnityEngine;

public class ScrollViewCamera : MonoBehaviour {
	
	public GameObject target;
	
	
	#region Public Properties	
	public float maxHeight=4f;
	public float Senstivity=3;
	public float Distance=100;
	
	#endregion
	
	private Vector2 rotationVelocity;
	
	public float minHeight;
	private Transform myTransform;
	private bool OnTouch=false;
	
	public Vector3 pos;
	
	public GameObject[] LockedButton;
	public GameObject[] unLockedButton;
	public Sprite activeButton;
	
	
	void Start () {
		myTransform=transform;
		
		pos.y=-170.34f;
		unLockedButton[0].SetActive(true);
		
		// The checks run in a fixed order and each match overwrites pos.y and levelCompleted. The
		// last completed key in this order decides the start point and the highlighted button.
		if(PlayerPrefs.GetString("LevelRajesthan")=="_Completed"){
			pos.y=-412.89f;
			unLockedButton[1].SetActive(true);
			levelCompleted=1;
		}
		
		if(PlayerPrefs.GetString("LevelMumbai")=="_Completed"){
			pos.y=-946.443f;
			unLockedButton[2].SetActive(true);
			levelCompleted=2;
		}
		if(PlayerPrefs.GetString("LevelKarnataka")=="_Completed"){
			pos.y=-946.4432f;
			unLockedButton[3].SetActive(true);
			levelCompleted=3;
		}
		if(PlayerPrefs.GetString("LevelTamilNadu")=="_Completed"){
			pos.y=-946.4432f;
			unLockedButton[4].SetActive(true);
			levelCompleted=4;
		}
		if(PlayerPrefs.GetString("LevelKerala")=="_Completed"){
			pos.y=-110.6f;
			unLockedButton[5].SetActive(true);
			levelCompleted=5;
		}
		if(PlayerPrefs.GetString("LevelDelhi")=="_Completed"){
			pos.y=-110.6f;
			unLockedButton[6].SetActive(true);
			levelCompleted=6;
		}
		
		
		if(PlayerPrefs.GetString("LevelHimalaya")=="_Completed"){
		}
		
		Debug.Log("levelCompleted"+levelCompleted);
		// levelCompleted is an index into unLockedButton, so the array needs an entry for each
		// level that can be reached.
		touchDetectionObject tempScript=unLockedButton[levelCompleted].transform.GetComponent("touchDetectionObject") as touchDetectionObject;
		tempScript.ButtonTextureDeactive=activeButton;
		unLockedButton[levelCompleted].GetComponent<SpriteRenderer>().sprite=activeButton;
		
		pos.x=myTransform.position.x;
		pos.z=myTransform.position.z;
		myTransform.position=pos;
		PlayerPrefs.SetString("UIlevelSwipe","true");
		
		// The band sits Distance inside the hard limits. For example, minHeight -1000, maxHeight 0
		// and Distance 100 give -900 to -100, leaving 100-unit margins to overshoot into.
		MinDist=Distance+minHeight;
		MaxDist=maxHeight-Distance;
	}
	private float MaxDist;
	private float MinDist;
	private int levelCompleted=0;
	/// <summary>
	/// Input and movement run in FixedUpdate, where Time.deltaTime returns the fixed step.
	/// </summary>
	void FixedUpdate(){
		platformCheck();		
	}
	
	
	
	void platformCheck(){
		if(Application.platform == RuntimePlatform.Android){
			androidSwipe();	
		}else{
			unityEditorSwipe();	
		}
		TouchSmooth();
		
	}
	
	void androidSwipe(){
		if (Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				
				if (Input.touchCount == 1) {
					if(Input.GetTouch(0).phase == TouchPhase.Moved){											
						// A power of 1 keeps the drag linear: the finger's y delta is added as is.
						rotationVelocity.y += Mathf.Pow(Mathf.Abs(touch.deltaPosition.y), 1f) * Mathf.Sign(touch.deltaPosition.y);
						OnTouch=true;
					}
				}
				
				// Release is checked on touch 0 whatever touch the loop is on.
				if(Input.GetTouch(0).phase == TouchPhase.Ended){				
					OnTouch=false;					
				}
			} 
		}else{
			// No finger is down, also when the ended phase fell between two fixed steps.
			OnTouch=false;
		} 
	}
	
	void unityEditorSwipe(){
		if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{			
			// A cubic curve: axis 2 adds 8, while 0.5 adds only 0.125, so slow mouse moves barely
			// scroll.
			rotationVelocity.y += Mathf.Pow(Mathf.Abs(Input.GetAxis("Mouse Y")), 3f) * Mathf.Sign(Input.GetAxis("Mouse Y"));
			OnTouch=true;				
			
		}else{
			OnTouch=false;
		}
	}
	
	
	
	void TouchSmooth(){
		
		pos.x=myTransform.position.x;
		// The velocity is subtracted, so dragging up moves the camera down and the map follows the
		// finger.
		pos.y=myTransform.position.y-rotationVelocity.y;
		pos.z=myTransform.position.z;		
		myTransform.position=pos;
		
		rotationVelocity = Vector2.Lerp (rotationVelocity, Vector2.zero, Time.deltaTime * Senstivity);
		
		
		myTransform.position=new Vector3(myTransform.position.x,Mathf.Clamp(myTransform.position.y, minHeight,maxHeight),myTransform.position.z);
		
		
		
		// The spring-back runs only after release.
		if(!OnTouch){
		
			if(myTransform.position.y<MinDist){			
				// Each fixed step closes ten times deltaTime of the gap, so about 20% at a 0.02
				// step.
				myTransform.position=new Vector3(myTransform.position.x,Mathf.Lerp(myTransform.position.y, MinDist, Time.deltaTime*10),myTransform.position.z);
			} 	
			
			if(myTransform.position.y>MaxDist){
				myTransform.position=new Vector3(myTransform.position.x,Mathf.Lerp(myTransform.position.y, MaxDist, Time.deltaTime*10),myTransform.position.z);			
			}
			
		
			
		}
			
		
	}

	public void upArrowCliked(){
		
	}
}
