/*
 * Each Start sets nine per-car purchase keys in PlayerPrefs to an empty string. Any value saved
 * earlier under those keys is overwritten every time this component starts.
 */
using UnityEngine;

public class carSelection : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	PlayerPrefs.SetString("CarPlayerAVENTADORPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerAUDIPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerBENZPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerBUGATTIPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerFORDPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerSPORTSPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerLAMBOGINIPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerFARRARIPurchased",string.Empty);
	PlayerPrefs.SetString("CarPlayerSURVOLTPurchased",string.Empty);
		
	}
	
	
}
