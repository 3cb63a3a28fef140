using UnityEngine;

/// <summary>
/// The nitro ring of the HUD. Each pickup fills it one step, up to full; the ring's material shows
/// the fill through its alpha cutoff (1 empty, 0 full).
/// </summary>
public class CiclularProgress : MonoBehaviour {
	
	public GameObject PlayerCar;
	public int totalSteps = 4;
	int filledSteps;
	
	public void nitroUp()
	{
		if(filledSteps < totalSteps)
			filledSteps++;
		renderer.material.SetFloat("_Cutoff", 1f - (float)filledSteps / totalSteps);
	}
}
