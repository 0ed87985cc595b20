/*
 * Moves a rigidbody along x from the horizontal axis, adding each frame only the velocity change
 * toward Speed times input.
 */
using UnityEngine;
using GameAnalyticsSDK;


public class GA_ExampleController : MonoBehaviour
{
	public float Speed = 1.0f;
	public float MaxVelocityChange = 10.0f; // Used to controll the handling of the board.
	
	void Update()
	{
		//Movement
		Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"),0,0);
		targetVelocity *= Speed;

		Vector3 velocity = rigidbody.velocity;
		Vector3 velocityChange = targetVelocity - velocity;
		// Example: target 10, current -5 gives 15, clamped to 10.
		velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
		velocityChange.y = 0;
		velocityChange.z = 0;	
		rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
	}
}
