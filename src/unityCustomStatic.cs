using UnityEngine;

public class unityCustomStatic {

    //-----------resetting the position and rotation of the object-----------
	public static void ResetTransformation(Transform T){
		
		T.localPosition = Vector3.zero;
		// This is the same as Quaternion.identity.
		T.localRotation = Quaternion.Euler(0, 0, 0);
	}
	
	
	//-----------resetting the velocity and angular velocity of the Physis moving body-----------
	public static void ResetPhysisRigidBody(Rigidbody R){
		R.velocity = Vector3.zero; 
		R.angularVelocity = Vector3.zero;
	}
	
	
	//-----------increasing the X axis---------------- 
	public static void IncreseTransformPositionX(Transform T, float F){
		// T.position returns a Vector3 copy, so the whole vector is rebuilt and assigned back in
		// world space. A negative F moves the object the other way.
		Vector3 position;
		position.x = T.position.x + F;
		position.y = T.position.y;
		position.z = T.position.z;
		T.position = position;		
	}
	
	//-----------Decreasing the X axis---------------- 
	public static void DecreaseTransformPositionX(Transform T, float F){
		// Same world-space pattern. A negative F increases X.
		Vector3 position;
		position.x = T.position.x - F;
		position.y = T.position.y;
		position.z = T.position.z;
		T.position = position;		
	}
	
	
	//-----------Increasing the Y axis----------------
	public static void IncreseTransformPositionY(Transform T, float F){
		
		Vector3 position;
		position.x = T.position.x;
		position.y = T.position.y + F;
		position.z = T.position.z;
		T.position = position;
	}
	
	//-----------Decreasing the Y axis----------------
	public static void DecreaseTransformPositionY(Transform T, float F){
		
		Vector3 position;
		position.x = T.position.x;
		position.y = T.position.y - F;
		position.z = T.position.z;
		T.position = position;
	}
	
	
	//-----------Increasing the Z axis----------------
	public static void IncreseTransformPositionZ(Transform T, float F){
		
		Vector3 position;
		position.x = T.position.x;
		position.y = T.position.y;
		position.z = T.position.z + F;
		T.position = position;
	}
	
	//-----------Decreasing the Z axis----------------
	public static void DecreaseTransformPositionZ(Transform T, float F){
		
		Vector3 position;
		position.x = T.position.x;
		position.y = T.position.y;
		position.z = T.position.z - F;
		T.position = position;
	}
	
	
}
