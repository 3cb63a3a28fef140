/*
 * Slides the result screen's red line, blue line and rank board into view, then hands over to
 * ResultScoreBoard. Awake saves the local positions and calls unityCustomStatic helpers with large
 * offsets. OnEnable starts the tweens back with iTween, and two seconds later the score board is
 * switched on and this object is switched off.
 */
using UnityEngine;
using System.Collections;

public class ResultScreenUIAnimation : MonoBehaviour {
	
	public GameObject redline;
	public GameObject rankBoard;
	public GameObject blueLine;
	/// <summary>
	/// Slots 0, 1 and 3 hold redline, rankBoard and blueLine, so the array needs at least four
	/// slots.
	/// </summary>
	public Vector3[] originalPositions;
	public GameObject ResultScoreBoard;
	
	void Awake () {
    	
		Animate();
	}
	/// <summary>
	/// The coroutine begins in OnEnable, which runs after Awake has saved the positions.
	/// </summary>
	void OnEnable()
	{
		// Awake runs only once, so when the object is enabled again the tweens start from where
		// the objects already are.
		StartCoroutine(showButtons());
	}
	void Animate()
	{
		Debug.Log("______**** Welcome to Score Board ***______");
		originalPositions[0] = redline.transform.localPosition;
		originalPositions[1] = rankBoard.transform.localPosition;
		originalPositions[3] = blueLine.transform.localPosition;
		
		unityCustomStatic.IncreseTransformPositionX(redline.transform,1800f);
		unityCustomStatic.DecreaseTransformPositionX(blueLine.transform,1800f);
		unityCustomStatic.IncreseTransformPositionY(rankBoard.transform,2000f);
		
		
	}
	IEnumerator showButtons()
	{
		
		iTween.MoveTo(rankBoard,iTween.Hash("position",originalPositions[1],"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
		iTween.MoveTo(redline,iTween.Hash("position",originalPositions[0],"time",0.3f,"easetype",iTween.EaseType.easeInBack,"islocal",true,"delay",0.6F));
		iTween.MoveTo(blueLine,iTween.Hash("position",originalPositions[3],"time",0.3f,"easetype",iTween.EaseType.easeInSine,"islocal",true,"delay",1.3F));
		// The 2 s wait covers the last tween, which starts after 1.3 s and lasts 0.3 s, before the
		// score board appears.
		yield return new WaitForSeconds(2);
			ResultScoreBoard.SetActive(true);
			gameObject.SetActive(false);
		
		
		
	
	}
	
}
