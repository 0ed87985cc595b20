/*
 * A body that a balloon shot shrinks over two seconds and attaches to. activatePhysics later turns
 * on its collider and adds a Rigidbody2D.
 */
using UnityEngine;

public class PhysicsBody : MonoBehaviour {

	public bool enableBaloonShot;
	public float scaleFactorX=7;
	public float scaleFactorY=14;

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(enableBaloonShot && colObj.gameObject.tag=="BaloonShot"){
			// With the defaults this scales to 1/7 by 1/14.
			iTween.ScaleTo(gameObject, new Vector3(1/scaleFactorX,1/scaleFactorY,0),2.0f );				
			colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		}
	}

	public void activatePhysics(){
		collider2D.enabled = true;
		gameObject.AddComponent<Rigidbody2D>();
	}
}
