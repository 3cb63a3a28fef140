/*
 * Draws a tachometer image and a needle rotated by the speed stored in PlayerPrefs under carSpeed,
 * inside a group near the top right of the screen.
 */
using UnityEngine;

public class VehicleGUI : MonoBehaviour {
	public Texture2D arrow;
	public Texture2D tachoMeter;
	public GUISkin TachometerSkin;
	public Texture2D shiftGUI;
	public Texture2D barShiftGUI;
	
	private float thisAngle = -150;
	
	void OnGUI ()
	{
		// The angle is the speed minus 165, clamped to the range -180 to 90. For example, 0 km/h
		// gives -165, 100 gives -65, and any speed of 255 or more stays at 90.
		thisAngle = PlayerPrefs.GetInt("carSpeed") - 165;
		thisAngle = Mathf.Clamp(thisAngle, -180, 90);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, .5f);
		
		GUI.color = Color.white;							
		GUI.BeginGroup(new Rect(Screen.width/1.3f, Screen.height/10, Screen.width/4f, Screen.width/4f));
		GUI.Label(new Rect(0, 0, Screen.height/3f, Screen.height/3f), tachoMeter);
		
	    Matrix4x4 matrixBackup = GUI.matrix;
		
        Vector2 pivot = new Vector2(Screen.height/5.8f, Screen.height/5.8f);
        GUIUtility.RotateAroundPivot(thisAngle, pivot);
		
		Rect pivotArea=new Rect(0, 0, Screen.width/5f, Screen.width/5f);						
		GUI.DrawTexture(pivotArea, arrow);

		// Putting the saved matrix back keeps the rotation off any GUI drawn after the needle.
		GUI.matrix = matrixBackup;
		
		GUI.skin = TachometerSkin;
		GUI.skin.label.fontSize = 45;
		Debug.Log(""+Screen.width/10 + "----" + Screen.height/5.5f);
		GUI.skin.label.fontSize = 10;
		
		GUI.EndGroup();
	}
}
