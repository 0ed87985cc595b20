/*
 * Rocks the object about its z axis between roughly -10 and +10 degrees, at 5 × intensity degrees
 * per second, reversing at each end.
 */
using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour {
	float rotation;
	float offset= 5;
	// Use this for initialization
	void Start () {
		// DeltaAngle maps the starting z angle into -180..180, so 350° starts as -10.
		rotation = Mathf.DeltaAngle(0, this.transform.localEulerAngles.z);
	}

	public float intensity = 0.5f;
	// Update is called once per frame
	void Update () {
		rotation = rotation + offset * intensity * Time.deltaTime;
		if (rotation > 10) {
			offset=-5;
		}else if(rotation < -10){
			offset=5;
		}
		this.transform.localRotation = Quaternion.Euler(new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y,rotation));
	}
}
