/*
 * Handles hits on a ragdoll head. Spikes kill the enemy; a bullet kills it, detaches the head and
 * counts a headshot unless a body shot landed first.
 */
using UnityEngine;

public class RagdollHead : MonoBehaviour {
	public Enemy enemyObj;
	void OnCollisionEnter2D(Collision2D colObj){
		if (colObj.gameObject.tag == "Spikes") {
			enemyObj.kill();
		}
		
		// bodyShotTaken is set by the body part, so a bullet that already hit the body is not
		// counted again here.
		if(colObj.gameObject.tag == "Bullet" && !enemyObj.bodyShotTaken){
			enemyObj.kill();

			// Disabling the joint lets the head separate from the body.
			transform.GetComponent<DistanceJoint2D>().enabled = false;
            // Advances tutorial step 7 once, then records it as played so it cannot fire again.
            if (GameObject.FindGameObjectWithTag("TutorialHandler") != null && PreferenceManager.getHasTutorialPlayed(7) == false)
            {
                if (GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 7)
                {
                    GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
                    PreferenceManager.setTutorialPlayed(7);
                }
            }
			enemyObj.disableBulletCollision(colObj.gameObject.collider2D);
            Constant.totalHeadShotsCount++;
		}
        if (colObj.gameObject.tag == "ReflectingWall")
        {
            // Each hit on a reflecting wall adds 10 to the head's mass.
            rigidbody2D.mass += 10;
        }
	}

}
