/*
 * Pushes the body's rigidbody along this object's forward on each enable, scaled by force and
 * frame time.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class damageCarHandler : MonoBehaviour 
{
	
	
	
	public GameObject body;
	public int force = 5;
	

	void Start () 
	{
	
	}
	void OnEnable()
	{
      Debug.Log("----------------me enabled");
      body.rigidbody.AddForce(transform.forward * force * Time.deltaTime , ForceMode.Acceleration);
	}
}
