using UnityEngine;

public class textureChangerT : MonoBehaviour {

	public Texture2D[] frames;										//Creates an array to hold the textures
	public float fps = 10.0f;	
	
	public GameObject thisGameObject;
	private float loopFrame = 0;											//Helper variable to keep track of current frame
	private float k = 0;											
	
	void Start () {
	  PlayerPrefs.SetInt("jOnce",0);
	}
	
	//Takes each array frame and changes the objects current texture 
	[SerializeField]
	private bool PlayInLoop = true;
	 public float singleloopSpeed = 0.13f;
	private float e;
	public bool texturechangerEnable = true;
	private float stepTimer;
	void Update () {
		
		// The looped mode uses time to pick a frame, e.g. 2.35s at 10 fps with 8 frames gives
		// frame 7.
		if(PlayInLoop){
			if(name==thisGameObject.name){
			loopFrame = Time.time * fps;
			loopFrame %= frames.Length; 
			renderer.material.mainTexture = frames[(int)loopFrame];}
		}
		else if(!PlayInLoop && texturechangerEnable){
			
			if(stepTimer>singleloopSpeed){
				// Each instance counts its own frames; the count is also stored under "jOnce".
				singlePlayFrame = singlePlayFrame+1;//Detects current frame
				// When the last frame is reached the changer stops and can play an animation as it
				// ends.
				if(singlePlayFrame==totalFCountEnd){
					texturechangerEnable = false;
					if(playAnimAtEnd){
						if(animName!=string.Empty)
						{
							gameobject.animation.Play(animName);	
						}else{
							gameobject.animation.Play();
						}
					}
				}
				
				if(frames != null){
					// totalFCountEnd must not be more than frames.Length; at that length the last
					// frame is held for the final step.
					renderer.material.mainTexture = frames[Mathf.Min(singlePlayFrame, frames.Length-1)];
				}
				
				PlayerPrefs.SetInt("jOnce",singlePlayFrame);
				
				stepTimer = 0;
			}
			else{
				stepTimer += Time.deltaTime;
			}
		
		}
	
	}
	public int totalFCountEnd;
	public bool playAnimAtEnd;
	public GameObject gameobject;
	public string animName;
	int singlePlayFrame;
	/// <summary>
	/// Goes back to the first frame so the single play can run again.
	/// </summary>
	public void resetCount()
	{
			singlePlayFrame = 0;
		texturechangerEnable = true;
				PlayerPrefs.SetInt("jOnce",0);
		if(frames != null){
					renderer.material.mainTexture = frames[singlePlayFrame];
				}
	}
}
