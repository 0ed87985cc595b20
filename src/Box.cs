/*
 * Receives 2D collisions on a box and does nothing with them.
 */
using UnityEngine;

public class Box : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D colObj)
	{
	}
}
