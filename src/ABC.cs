/*
 * Turns this shot into a balloon tether. attachBaloon removes the shot's own physics, moves it
 * under parent, shows the balloon, and joins the given body to parent's body with a distance
 * joint.
 */
using UnityEngine;

public class ABC : MonoBehaviour {

	public float speed;
	public GameObject baloonShot;
	public Transform parent;

	void Start () {
	}
	
	void OnCollisionEnter2D (Collision2D colObj) {
		if(colObj.gameObject.tag == "enemy"){
		}
	}

	public void attachBaloon (Rigidbody2D rigBody){
		Destroy(rigidbody2D);
		collider2D.enabled = false;
		// This is read before the reparenting below, so the balloon takes the shot's old local
		// position.
		baloonShot.transform.localPosition = transform.localPosition;
		transform.parent = parent;
		transform.localPosition = new Vector3(0,0,0);
		baloonShot.SetActive(true);
		DistanceJoint2D joint = rigBody.gameObject.AddComponent<DistanceJoint2D>();
		joint.connectedBody= parent.rigidbody2D;
	}
}
