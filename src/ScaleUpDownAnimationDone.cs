/*
 * Pulses the object's x and y scale between 0.9 and 1.1, starting downward. The speed is intensity
 * per second, so at 0.5 one sweep of 0.2 takes 0.4 seconds.
 */
using UnityEngine;

public class ScaleUpDownAnimationDone : MonoBehaviour {

	// Use this for initialization
    private float scale;
    private float offset = -1f;
    public  float intensity = 0.5f;
	void Start () {
        scale = transform.localScale.y;
    }

    // Update is called once per frame
    void Update() {
        // A value that overshoots a bound is clamped to it, and the direction reverses on that
        // frame.
        scale = scale + offset * intensity * Time.deltaTime;
        if (scale > 1.1f)
        {
            scale = 1.1f;
            offset = -1f;
        }
        else if (scale < 0.9f)
        {
            scale = 0.9f;
            offset = 1f;
        }
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
	}
}
