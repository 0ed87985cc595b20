/*
 * Turns red; on collision with an object named Ball, reports game over at the ball's position and
 * destroys it.
 */
using System;
using UnityEngine;
using GameAnalyticsSDK;


public class GA_ExampleFloor : MonoBehaviour
{
	
	void Start()
	{
		renderer.material.color = Color.red;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name.Equals("Ball"))
		{
			GA_ExampleHighScore.GameOver(collision.transform.position);
			
			Destroy(collision.gameObject);
		}
	}
}
