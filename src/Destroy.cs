/*
 * Schedules its own GameObject for destruction lifetime seconds after waking.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	public float lifetime;
	void Awake()
	{
		Destroy (gameObject, lifetime);
	}
}
