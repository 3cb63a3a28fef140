/*
 * On Start, stores the local positions of four racing HUD buttons, calls unityCustomStatic helpers
 * on them with offsets of 800 and 300, and after waitTime seconds tweens each button back to its
 * stored position with iTween.
 */
using UnityEngine;
using System.Collections;

public class RacingSceneUIbuttonAnimation : MonoBehaviour {
	
	public GameObject CameraButton;
	public GameObject DashBoardButton;
	public GameObject PauseButton;
	public GameObject NItrogenButton;
	/// <summary>
	/// Animate fills these slots: 0 for the camera button, 1 for the dashboard, 2 for nitrogen and
	/// 3 for pause. It writes into the array without creating it, so the array needs at least four
	/// slots.
	/// </summary>
	public Vector3[] originalPositions;
	
	public float waitTime = 7.5f;
	
	public static event System.EventHandler showFullScreenAd;
	
	void Start () {
    	Animate();
		StartCoroutine(showButtons());
	}
	void Animate()
	{
		// The positions are saved before any offset is applied, so the tweens bring each button
		// back to where it sits in the scene.
		originalPositions[0] = CameraButton.transform.localPosition;
		originalPositions[1] = DashBoardButton.transform.localPosition;
		originalPositions[2] = NItrogenButton.transform.localPosition;
		
		originalPositions[3] = PauseButton.transform.localPosition;
		
		unityCustomStatic.IncreseTransformPositionX(CameraButton.transform,800f);
		unityCustomStatic.IncreseTransformPositionX(NItrogenButton.transform,800f);
		
		unityCustomStatic.DecreaseTransformPositionX(PauseButton.transform,800f);
		unityCustomStatic.IncreseTransformPositionY(DashBoardButton.transform,300f);
			
	}
	IEnumerator showButtons()
	{
		
		// WaitForSeconds counts scaled time, so the buttons stay off their spots for 7.5 s by
		// default, and they stay there for as long as Time.timeScale is 0.
		yield return new WaitForSeconds(waitTime);
		// The dashboard tween starts at once and lasts 2 s, nitrogen starts after 0.3 s, and
		// camera and pause start after 0.6 s. All targets are local, so the tweens land where the
		// buttons started relative to their parents.
		iTween.MoveTo(DashBoardButton,iTween.Hash("position",originalPositions[1],"time",2.0f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
		iTween.MoveTo(CameraButton,iTween.Hash("position",originalPositions[0],"time",1f,"easetype",iTween.EaseType.easeInBack,"islocal",true,"delay",0.6F));
		iTween.MoveTo(PauseButton,iTween.Hash("position",originalPositions[3],"time",1f,"easetype",iTween.EaseType.easeInSine,"islocal",true,"delay",0.6F));
		iTween.MoveTo(NItrogenButton,iTween.Hash("position",originalPositions[2],"time",1,"easetype",iTween.EaseType.easeInOutBounce,"islocal",true,"delay",0.3F));
		
		
		
	
	}
	
}
