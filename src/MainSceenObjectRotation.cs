using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour {
	float rotation;
	float offset= 5;
	// Use this for initialization
	void Start () {
		rotation = this.transform.localRotation.z;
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
		this.transform.localRotation = Quaternion.Euler(new Vector3(this.transform.localRotation.x, this.transform.localRotation.y,rotation));
	}
}
