/*
 * Handles a civilian whose death fails the level: hits from live enemies, bullets, other civilians
 * or spikes kill it, and a balloon shot shrinks it and hands it to the bullet. Death swaps the
 * animated sprite for a ragdoll, shows the blast and opens the level-fail panel.
 */
using UnityEngine;

public class Civilian : MonoBehaviour {

	public GameObject animatedEnemy;
	public GameObject Chair, table;
	public GameObject ragdoll;
	public GameObject blast;
	public GameObject eye;
	public bool isAlive = true;
	public float scaleFactorX = 7.0f, scaleFactorY = 14.0f;
	/// <summary>
	/// Collisions are turned off only against objects already tagged Civilian or enemy when this
	/// starts; objects that appear later still collide.
	/// </summary>
	void Start () {
		GameObject[] civilians = GameObject.FindGameObjectsWithTag("Civilian");

		foreach(GameObject civilian in civilians)
		{
			Physics2D.IgnoreCollision(collider2D, civilian.GetComponent<Collider2D>());
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		
		foreach(GameObject enemy in enemies)
		{
			Physics2D.IgnoreCollision(collider2D, enemy.GetComponent<Collider2D>());
		}
	
	}
	void OnCollisionEnter2D(Collision2D colObj)
	{
		// An enemy hit counts only if the touched object, or the enemy owning that ragdoll part or
		// head, is still alive.
		if(colObj.gameObject.tag == "enemy")
		{
			if((colObj.gameObject.GetComponent<Enemy>()!=null && colObj.gameObject.GetComponent<Enemy>().isAlive) ||
			   (colObj.gameObject.GetComponent<RagDollBodyPart>()!=null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive) ||
			   (colObj.gameObject.GetComponent<RagdollHead>()!=null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
			{
				die ();

			}
		}

		if(colObj.gameObject.tag == "BaloonShot")
		{
			// In level 6 the tutorial advances one step on the first balloon hit and is marked
			// played, so it never repeats.
			if(!PreferenceManager.getHasTutorialPlayed(6) && GameObject.FindGameObjectWithTag("TutorialHandler")!=null && 
			   GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 6)
			{
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
				PreferenceManager.setTutorialPlayed(6);
			}


			attachBallon(colObj);
		}
	
		// An enemy has killed the civilian only where the check above found it alive.
		if(colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Civilian" || (colObj.gameObject.tag == "enemy" && !isAlive))
		{
			if(Chair != null)
			{
				Chair.SetActive(true);
			}

			if(table != null)

			{
				table.SetActive(true);
			}
			die ();
		}
		if(colObj.gameObject.tag == "Spikes")
		{
			if(Chair != null)
			{
				Chair.SetActive(true);
			}
			
			if(table != null)
				
			{
				table.SetActive(true);
			}
			die ();
		}
	
	}

	public void attachBallon(Collision2D colObj)
	{
		// With the default factors the scale tweens to 1/7 by 1/14 over two seconds, while the
		// bullet's attachBaloon receives this civilian.
		iTween.ScaleTo(gameObject, new Vector3(1.0f/scaleFactorX, 1.0f/scaleFactorY , 0), 2.0f);

		colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		enablePhysics(false);
		ActivateRagDoll();
	}

	public void die()
	{
		// The isAlive guard means hits from several body parts at once show the fail panel only
		// once.
		if(isAlive)
		{
			ActivateRagDoll();
			isAlive = false;
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
		
			blast.SetActive(true);
		}
	}

	public void ActivateRagDoll()
	{
		rigidbody2D.isKinematic = true;
		rigidbody2D.gravityScale = 0;
		collider2D.enabled = false;
		ragdoll.SetActive(true);
		blast.SetActive(true);
		animatedEnemy.SetActive(false);
	}

	public void enablePhysics(bool status)
	{
		for(int i=0; i < ragdoll.transform.childCount; i++)
		{
			ragdoll.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
			ragdoll.transform.GetChild(i).gameObject.collider2D.enabled = status;
		}
	}
}
