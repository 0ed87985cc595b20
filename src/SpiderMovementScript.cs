/*
 * Patrols the object to endPos and back with a linear ping-pong iTween of random duration,
 * mirroring it through the flip callback.
 */
using UnityEngine;

public class SpiderMovementScript : MonoBehaviour {

	public Transform endPos;
	public Transform startPos;
	float movingTime = 15;
	// Use this for initialization
	void Start () {
		moveTime ();
		iTween.MoveTo (gameObject, iTween.Hash ("position", endPos.position, "time", movingTime, "easetype", iTween.EaseType.linear, "oncomplete", "flip","looptype",iTween.LoopType.pingPong, "islocal", true));
	}
	
	void moveTime(){
		// The int overload of Random.Range returns a whole number from 15 to 24.
		movingTime = Random.Range (15, 25);
	}

	public void flip(){
		gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x*-1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
	}
}
