using UnityEngine;

public class ScreenResolution : MonoBehaviour 
{
	//the threshold value between ratio and closes match, it contanins the udpated distance
	float closestMachingElement;


	//it contains the prefabs for repective resolutions man change values inspectro
	public  GameObject[] ratioPrefab;
	//this element (array) contains the  predefined 
	//scren ratio values for the resolutions
	public  float[] ratioArray = {1.33f,1.5f,1.67f,1.78f,1.6f};
	void Start () {
	
		findingScreenRatio();
	
	}
	
	//finding the ratio of screen
	void findingScreenRatio()
	{
		float screenWidth =  Screen.width;
		float screenHeight = Screen.height;
		
		float screenRatio = screenWidth/screenHeight;
		
		compareRatioWithPredefiedSets(screenRatio);
	}
	
	// compare the current screen ratio with preset ratios
	void compareRatioWithPredefiedSets(float currentRatio)
	{
		//how bigger the matching ratio is
		for (int i = 0; i < ratioArray.Length; i++) {

			// ratioArray is replaced in place by each preset's distance from the screen ratio, so
			// the presets are lost after Start.
			ratioArray[i] =Mathf.Abs(  ratioArray[i]-currentRatio);
		}
		
		//finding element index != singlenumber
		int elementIndex= 0;
		for (int i = 0; i < ratioArray.Length; i++) {
			
			// Strict less-than keeps the earliest index among equal distances; for example,
			// 1920x1080 picks index 3 (preset 1.78).
			if(ratioArray[i] < ratioArray[elementIndex])
			{
				elementIndex = i;
			}
				
		}

		// ratioPrefab needs at least as many entries as ratioArray.
		ratioPrefab[elementIndex].SetActive(true);
		
				
	}
}
