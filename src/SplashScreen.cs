/*
 * Loads the selectCar scene as soon as this object is enabled.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	void OnEnable()
	{
		Application.LoadLevel("selectCar");
	}
}
