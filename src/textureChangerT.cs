using UnityEngine;

public class textureChangerT : MonoBehaviour {

	public Texture2D[] frames;										//Creates an array to hold the textures
	public float fps = 10.0f;	
	
	public GameObject thisGameObject;
	private float j = 0;											//Helper variable to keep track of current frame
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
	private float delta1;
	void Update () {
		
		// The looped mode uses time to pick a frame, e.g. 2.35s at 10 fps with 8 frames gives
		// frame 7.
		if(PlayInLoop){
			if(name==thisGameObject.name){
			j = Time.time * fps;
			j %= frames.Length; 
			renderer.material.mainTexture = frames[(int)j];}
		}
		else if(!PlayInLoop && texturechangerEnable){
			
			if(delta1>singleloopSpeed){
				// Each instance counts its own frames; the count is also stored under "jOnce".
				jOnce = jOnce+1;//Detects current frame
				// When the last frame is reached the changer stops and can play an animation as it
				// ends.
				if(jOnce==totalFCountEnd){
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
					renderer.material.mainTexture = frames[Mathf.Min(jOnce, frames.Length-1)];
				}
				
				PlayerPrefs.SetInt("jOnce",jOnce);
				
				delta1 = 0;
			}
			else{
				delta1 += Time.deltaTime;
			}
		
		}
	
	}
	public int totalFCountEnd;
	public bool playAnimAtEnd;
	public GameObject gameobject;
	public string animName;
	int jOnce;
	/// <summary>
	/// Goes back to the first frame so the single play can run again.
	/// </summary>
	public void resetCount()
	{
			jOnce = 0;
		texturechangerEnable = true;
				PlayerPrefs.SetInt("jOnce",0);
		if(frames != null){
					renderer.material.mainTexture = frames[jOnce];
				}
	}
}
