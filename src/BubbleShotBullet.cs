/*
 * Traps what it hits inside the balloon object. A hit on an "enemy" with an Enemy component, or a
 * call to attachBaloon, hides the bullet and removes both rigidbodies. The balloon then grows to
 * scale 15 over 2 s at the target, and the target is parented to it. After 1 s, a coroutine
 * switches on the balloon's lift. For enemies, it also hands the ragdoll to the balloon and
 * activates it.
 */
using UnityEngine;
using System.Collections;

public class BubbleShotBullet : MonoBehaviour {
	
	public float speed;
	public GameObject baloonShot;
	public Transform parent;
	
	void Start () {
	}
	
	void OnCollisionEnter2D (Collision2D colObj) {
		if(colObj.gameObject.tag == "enemy" && colObj.gameObject.GetComponent<Enemy>() != null){
			// The bullet is hidden and its physics removed instead of being destroyed, so the
			// coroutine started below can still run on it.
			collider2D.enabled=false;
			Destroy(rigidbody2D);
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			
			Destroy(colObj.gameObject.rigidbody2D);
			colObj.gameObject.collider2D.enabled=false;
			baloonShot.collider2D.enabled=true;
			
			baloonShot.transform.position = colObj.gameObject.transform.position;
			iTween.ScaleTo (baloonShot,  new Vector3(15, 15, 0),2.0f);
			baloonShot.SetActive(true);
			// Parenting makes the enemy rise with the balloon. The local MoveTo below eases it to
			// the balloon's centre at z 10 over 1 s.
			colObj.transform.parent = baloonShot.transform;
			
			iTween.MoveTo(colObj.gameObject, iTween.Hash("position" , new Vector3 (0, 0, 10), "islocal",true,  "time", 1.00f, "easetype", iTween.EaseType.linear));
			StartCoroutine(activateBubbleAndRagDoll(colObj));
		}
	}
	
	IEnumerator activateBubbleAndRagDoll(Collision2D colObj){
		// The 1 s wait matches the MoveTo, so the ragdoll starts once the enemy is centred.
		yield return new WaitForSeconds(1.0f);
		colObj.gameObject.GetComponent<Enemy>().enablePhysics(false);
		baloonShot.GetComponent<Ballon>().ragdol = colObj.gameObject.GetComponent<Enemy>().ragDol;
		colObj.gameObject.GetComponent<Enemy>().ActivateRagDoll();
		baloonShot.GetComponent<Ballon>().activateBaloon();
	}
	
	IEnumerator activateBubble(){
		yield return new WaitForSeconds(1.0f);
		// Only the lift is switched on here; the carried object is freed later by Ballon when the
		// balloon is hit.
		baloonShot.GetComponent<Ballon>().isActive = true;
	}
	
	public void attachBaloon (GameObject physicsObj){
		collider2D.enabled = false;
		Destroy(rigidbody2D);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		
		Destroy(physicsObj.rigidbody2D);
		physicsObj.collider2D.enabled=false;
		baloonShot.collider2D.enabled=true;
		
		baloonShot.transform.position = physicsObj.transform.position;
		iTween.ScaleTo (baloonShot,  new Vector3(15, 15, 0),2.0f);
		
		baloonShot.SetActive(true);
		physicsObj.transform.parent = baloonShot.transform;
		StartCoroutine(activateBubble());
	}
}
