/*
 * Pulses the object's x and y scale, starting from its y scale, between 0.8 and 1.1 at intensity
 * units per second, reversing at each bound and leaving z unchanged.
 */
using UnityEngine;

public class ScaleUpDownAnimation : MonoBehaviour
{

	private float scale;
	private float offset = -1;
	public float intensity = 0.5f;

	private void Start ()
	{
		scale = transform.localScale.y;
	}

	private void Update ()
	{
		scale += offset * intensity * Time.deltaTime;
		
		if (scale > 1.1f) {
			scale = 1.1f;
			offset = -1;
		} else if (scale < 0.8f) {
			scale = 0.8f;
			offset = 1;
		}
		transform.localScale = new Vector3 (scale, scale, transform.localScale.z);
	}
}
