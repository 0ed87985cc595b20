/*
 * Forwards hits on a ragdoll limb to its Enemy. Spikes or a bullet kill it, and a bullet also sets
 * bodyShotTaken, which stops the head from counting a headshot.
 */
using UnityEngine;

public class RagDollBodyPart : MonoBehaviour {

	public Enemy enemyObj;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D colObj){
		if (colObj.gameObject.tag == "Spikes") {
			enemyObj.kill();
		}
		
		if(colObj.gameObject.tag == "Bullet"){
            enemyObj.kill();
			enemyObj.bodyShotTaken = true;
			enemyObj.disableBulletCollision(colObj.gameObject.collider2D);
		}
	}
}
