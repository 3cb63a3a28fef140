using UnityEngine;

public class TextChanger : MonoBehaviour {
	public TextChanger PlayerPosition;
	TextMesh text;

	public int carPosition;
	public enum CurrentMode
	{
       LAP_COMPLETED,KILOMETER_PERHOUR,
       CAR_POSITION,PLAYER_POSITION,PLAYER_RANK
	}

	public WheelCollider wheelRL;
	
	public GameObject Player;
	public CurrentMode CURRENT_MODE;
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent(typeof (TextMesh)) as TextMesh;
	}
	
	/// <summary>
	/// Updates the text each physics step according to the chosen mode.
	/// </summary>
	void FixedUpdate ()
	{
	
		if(CURRENT_MODE == CurrentMode.KILOMETER_PERHOUR)
		{
			if(wheelRL == null){
			
				// The speed wheel is looked up lazily by child name; with no Player nothing is
				// shown yet.
				if(Player == null){
					return;
				}
				Transform[] transformChild = Player.GetComponentsInChildren<Transform>();
				foreach(Transform childTransForm in transformChild){
					if(childTransForm.gameObject.name == "DBRL Collider"){
						wheelRL = childTransForm.GetComponent<WheelCollider>();
					}
				}
			}else{
				// Speed is 6·radius·rpm·60/1000, e.g. radius 0.5 and 500 rpm gives 90; the value
				// is cut to an int and stored for the speedometer.
				double KMH = (6 * wheelRL.radius * wheelRL.rpm * 60)/1000;
				int Km = (int)(KMH);
				PlayerPrefs.SetInt("carSpeed",Km);
				text.text =  Km.ToString();
			}
		}
		if(CURRENT_MODE == CurrentMode.CAR_POSITION)
		{
			text.text = carPosition.ToString();
		}
		if(CURRENT_MODE == CurrentMode.PLAYER_POSITION) 
		{
			// Copies the position from the linked TextChanger and shows it out of five cars.
			carPosition = PlayerPosition.carPosition;
			text.text = carPosition.ToString()+"/5";
		}
		if(CURRENT_MODE == CurrentMode.PLAYER_RANK)
		{
			text.text = carPosition.ToString();
		}
	}

	
}
