/*
 * On Awake, stores the local positions of the header board and the next and previous buttons and
 * calls unityCustomStatic helpers on them. It then tweens them back with iTween: the header at
 * once, and the next and previous buttons after 0.5 s and 0.6 s.
 */
using UnityEngine;
using System.Collections;

public class carSelectionAnimationHandler : MonoBehaviour {
	
	public GameObject headerBoard;
	public GameObject nextbtn;
	public GameObject Previousbtn;
	
	
	/// <summary>
	/// Slots 0, 1 and 3 hold the header, next and previous positions, so the array needs at least
	/// four slots.
	/// </summary>
	public Vector3[] originalPositions;
	void Awake () {
		originalPositions[0] = headerBoard.transform.localPosition;
		originalPositions[1] = nextbtn.transform.localPosition;
		originalPositions[3] = Previousbtn.transform.localPosition;
		unityCustomStatic.IncreseTransformPositionY(headerBoard.transform,600f);
		
		unityCustomStatic.DecreaseTransformPositionX(Previousbtn.transform,800f);
		unityCustomStatic.IncreseTransformPositionX(nextbtn.transform,800f);
		StartCoroutine(showButtons());
	}
	
	IEnumerator showButtons()
	{
		
		iTween.MoveTo(headerBoard,iTween.Hash("position",originalPositions[0],"time",1f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
		iTween.MoveTo(nextbtn,iTween.Hash("position",originalPositions[1],"time",1.1f,"easetype",iTween.EaseType.easeInOutBounce,"islocal",true,"delay",0.5F));
		iTween.MoveTo(Previousbtn,iTween.Hash("position",originalPositions[3],"time",1.1f,"easetype",iTween.EaseType.easeInOutBounce,"islocal",true,"delay",0.6F));
		
		
		
	
		// The tweens are already queued before this line, so the zero-second wait only ends the
		// coroutine.
		yield return new WaitForSeconds(0);
	}
	
}
