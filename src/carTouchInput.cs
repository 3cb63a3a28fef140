using UnityEngine;

/// <summary>
/// On the player car: receives the steering and drift buttons. A direction turns the front wheels
/// to that side, a drift also holds the hand brake, and clearTouchInput straightens and releases.
/// </summary>
public class carTouchInput : MonoBehaviour {
	
	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public float maxSteerAngle = 30f;
	
	void Start () {
		PlayerPrefs.SetString("handBrakeInput","false");
	}
	
	void leftDirection(){
		steer(-maxSteerAngle);
	}
	
	void rightDirection(){
		steer(maxSteerAngle);
	}
	
	void leftDrift(){
		leftDirection();
		PlayerPrefs.SetString("handBrakeInput","true");
	}
	
	void rightDrift(){
		rightDirection();
		PlayerPrefs.SetString("handBrakeInput","true");
	}
	
	void clearTouchInput(){
		steer(0);
		PlayerPrefs.SetString("handBrakeInput","false");
	}
	
	void steer(float angle){
		frontLeftWheel.steerAngle = angle;
		frontRightWheel.steerAngle = angle;
	}
}
