/*
 * A balloon that carries one child object. Once activated, it pushes its rigidbody upward every
 * frame, and it ignores collisions with the enemies that exist at Start. When hit by an object
 * tagged Bullet or Spikes, it releases its first child. An Enemy gets physics and its ragdoll, a
 * Civilian gets unit scale, its collider and a new Rigidbody2D, and a PhysicsBody gets
 * activatePhysics. The balloon's parent object is then destroyed.
 */
using UnityEngine;

public class Ballon : MonoBehaviour {
	public float force;
	public bool isActive;
	public GameObject ragDollParent;
	public GameObject box;
	public GameObject ragdol;
		
	void Start () {
		// Only enemies present at Start are ignored; enemies spawned later still collide with the
		// balloon.
		GameObject [] enemies = GameObject.FindGameObjectsWithTag("enemy");
		foreach( GameObject enemy in enemies){
			Physics2D.IgnoreCollision(this.collider2D, enemy.collider2D);
		}
	}
	
	void Update () {
		if(isActive){
			// Lift is applied every frame once isActive is set, either by activateBaloon or
			// directly by BubbleShotBullet.
			this.rigidbody2D.AddForce(Vector3.up * force);
		}
	}
	
	void OnCollisionEnter2D(Collision2D colObj){
		if(colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Spikes")
		{
			//check if enemy or civilian.
			if(transform.GetChild(0) != null){
				if(transform.GetChild(0).gameObject.GetComponent<Enemy>() != null){
					GameObject childObj = transform.GetChild(0).gameObject;
					
					transform.GetChild(0).gameObject.GetComponent<Enemy>().enablePhysics(true);
					transform.GetChild(0).gameObject.GetComponent<Enemy>().ActivateRagDoll();
					// The child is unparented before the balloon's parent is destroyed so that it
					// is not destroyed along with the balloon.
					transform.GetChild(0).parent = null;
					// Removing the iTween stops any tween still moving the child, such as the one
					// BubbleShotBullet starts.
					Destroy(childObj.GetComponent<iTween>());
					Destroy(transform.parent.gameObject);
					if(GameObject.FindGameObjectWithTag("TutorialHandler") != null){
						// Popping an enemy's balloon completes tutorial 2 if it has not played yet
						// and the handler is on level 2; the handler is then hidden.
						if(PreferenceManager.getHasTutorialPlayed(2) == false ){
							if(GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2){
								PreferenceManager.setTutorialPlayed(2);
								GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);
							}
						}
					}
				}else if(transform.GetChild(0).gameObject.GetComponent<Civilian>() !=null){
					GameObject civilian = transform.GetChild(0).gameObject;
					transform.GetChild(0).parent = null;
					Destroy(civilian.GetComponent<iTween>());
					// Once detached from the enlarged balloon, the civilian goes back to unit
					// scale.
					civilian.transform.localScale = new Vector3(1f,1f,1f);
					civilian.collider2D.enabled=true;
					civilian.AddComponent<Rigidbody2D>();
					Destroy(transform.parent.gameObject);
				}else if(transform.GetChild(0).gameObject.GetComponent<PhysicsBody>() !=null){
					transform.GetChild(0).gameObject.GetComponent<PhysicsBody>().activatePhysics();
					transform.GetChild(0).parent = null;
					Destroy(transform.parent.gameObject);
				}
			}
		}
	}
	
	public void activateBaloon(){
		isActive = true;
	}
}
