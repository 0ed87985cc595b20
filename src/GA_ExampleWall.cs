/*
 * Sets its material colour to gray when it starts.
 */
using UnityEngine;
using GameAnalyticsSDK;


public class GA_ExampleWall : MonoBehaviour 
{
	void Start()
	{
		renderer.material.color = Color.gray;
	}
}
