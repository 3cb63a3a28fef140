using UnityEngine;

public class DigitalTextMesh : MonoBehaviour {
	public DigitalTextMesh PlayerPosition;
	TextMesh text;
	public rankingCarWayPoint carRank;
	// the "lap/total" text crashHaandler sets when a lap ends
	public string lapStr;
	// the race's running time, minutes:seconds:milliseconds
	public string currentTimeStr;
	float raceTime;

	public int carPosition;
	public enum CurrentMode
	{
       LAP_COMPLETED,KILOMETER_PERHOUR,
       CAR_POSITION,PLAYER_POSITION,PLAYER_RANK,CURRENT_TIME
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
	
		if(CURRENT_MODE == CurrentMode.LAP_COMPLETED)
		{
			// Keeps the text it holds until the first lap ends.
			if(!string.IsNullOrEmpty(lapStr))
				text.text = lapStr;
		}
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
			// Copies the position from the linked DigitalTextMesh and shows it out of five cars.
			carPosition = PlayerPosition.carPosition;
			text.text = carPosition.ToString()+"/5";
		}
		if(CURRENT_MODE == CurrentMode.PLAYER_RANK)
		{
			text.text = carPosition.ToString();
		}
		if(CURRENT_MODE == CurrentMode.CURRENT_TIME)
		{
			// Counts game time from the race start until the game is over.
			if(PlayerPrefs.GetString("RaceStart") == "True" && PlayerPrefs.GetString("GameOver") != "True")
				raceTime += Time.deltaTime;
			int ms = (int)(raceTime * 1000);
			currentTimeStr = (ms / 60000).ToString("00") + ":" + (ms / 1000 % 60).ToString("00") + ":" + (ms % 1000).ToString("000");
			text.text = currentTimeStr;
		}
	}

	
}
