/*
 * A yellow target spun by torque; when Ball hits it, it adds ten points with its name and the
 * ball's position, then turns green and stops adding torque for half a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;


public class GA_ExampleTarget : MonoBehaviour
{
	public float SpinSpeed = 0.5f;
	
	private bool _hit = false;
	
	void Start()
	{
		renderer.material.color = Color.yellow;
	}
	
	void Update()
	{
		if(!_hit)
		{
			rigidbody.AddTorque(Vector3.forward * SpinSpeed);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// The _hit check ignores repeat hits during the flash, so one hit scores once.
		if(collision.gameObject.name.Equals("Ball") && _hit == false)
		{
			GA_ExampleHighScore.AddScore(10, gameObject.name, collision.transform.position);
			
			StartCoroutine(FlashColor(0.5f));
		}
	}
	
	System.Collections.IEnumerator FlashColor(float duration)
	{
		_hit = true;
		
		renderer.material.color = Color.green;
		
		yield return new WaitForSeconds(duration);
		
		_hit = false;
		
		renderer.material.color = Color.yellow;
	}
}
