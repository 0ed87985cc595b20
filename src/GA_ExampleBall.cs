using System;
using UnityEngine;
using GameAnalyticsSDK;


public class GA_ExampleBall : MonoBehaviour 
{
	public float Speed = 1;
	
	void Start()
	{
		// Starts mostly downward with a random sideways drift from -0.1 to 0.1, scaled by Speed.
		rigidbody.velocity = new Vector3(UnityEngine.Random.value*0.2f-0.1f,-1,0) * Speed;
	}
	
	void Update()
	{
		rigidbody.AddForce(Vector3.down * 0.0001f); // Fix since we have not gravity so this doesn't become horizontal in X axis.
		
		//ALWAYS add this! This makes sure our ball will never look like it's going to fall asleep as it will always have the same speed and will bounce over time. If the collider has a bouncyness of 0, this could be removed.
		rigidbody.velocity = rigidbody.velocity.normalized * Speed;
	}
}
