/*
 * Handles an enemy whose death is reported to GameplayScript: any collision except with a
 * ConcreteWall plays its sound, stops its tween, reveals any linked props and calls kill. kill and
 * explode both swap the animated sprite for the ragdoll and show the blast; only kill guards with
 * isAlive and adds to Constant.enemyKilledCountInOneBullet.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	public GameObject ragDol, table, Chair, Phone, Lamp;
	public GameObject animatedEnemy;
	public bool bodyShotTaken;
	public GameObject blast;
	public bool isAlive = true;
	public Constant.PrisnoerRunDirection prisonerDir = Constant.PrisnoerRunDirection.LEFT;
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter2D(Collision2D colObj)
	{
		// Contact with another enemy or a head switches to the ragdoll at once; because those tags
		// are not ConcreteWall, kill below also runs in the same call.
		if(colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Head")
		{
			animatedEnemy.audio.Play();
			
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
			collider2D.enabled = false;
			ragDol.SetActive(true);
			animatedEnemy.SetActive(false);
		}

		if(colObj.gameObject.tag!= "ConcreteWall")
		{
			animatedEnemy.audio.Play();
			Destroy(gameObject.GetComponent<iTween>());
			if(table != null)
			{
				table.SetActive(true);
			}
			if(Chair != null)
			{
				Chair.SetActive(true);
			}
			if(Phone != null)
			{
				Phone.SetActive(true);
			}
			if(Lamp != null)
			{
				Lamp.SetActive(true);
			}

			kill ();
		}

		if(colObj.gameObject.tag == "BaloonShot")
		{
			// A balloon shot also reaches kill above, then the enemy shrinks to 0.05 scale over
			// two seconds.
			iTween.ScaleTo(gameObject, new Vector3(0.05f, 0.05f, 0), 2.0f);
		}
	}

	public void kill()
	{
		if(isAlive)
		{
			isAlive = false;
			blast.SetActive(true);
			Constant.enemyKilledCountInOneBullet++;
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
			collider2D.enabled = false;
			ragDol.SetActive(true);
			animatedEnemy.SetActive(false);

			OnEnemyKilled();
		}
	}

	public void explode()
	{
		isAlive = false;
		blast.SetActive(true);

		collider2D.enabled = false;
		transform.GetComponent<Rigidbody2D>().gravityScale = 0;
		ragDol.SetActive(true);
		animatedEnemy.SetActive(false);


		rigidbody2D.isKinematic = true;
		rigidbody2D.gravityScale = 0;

		OnEnemyKilled();
	}

	IEnumerator hideBlood()
	{
		yield return new WaitForSeconds(1.0f);
	}
	public void ActivateRagDoll()
	{
		// A bubble shot has already taken the enemy's body away.
		if(rigidbody2D != null)
		{
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
		}
		collider2D.enabled = false;
		ragDol.SetActive(true);
		animatedEnemy.SetActive(false);
	}

	/// <summary>
	/// Passing true makes every ragdoll part dynamic with its collider on; false freezes the parts
	/// and turns their colliders off.
	/// </summary>
	public void enablePhysics(bool status)
	{
		for(int i=0; i < ragDol.transform.childCount; i++)
		{
			ragDol.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
			ragDol.transform.GetChild(i).gameObject.collider2D.enabled = status;
		}
	}

	public void OnEnemyKilled()
	{
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().OnEnemyKilled();
	}

	public void disableBulletCollision(Collider2D bulletCollider)
	{
		for(int i=0; i < ragDol.transform.childCount; i++)
		{
			Physics2D.IgnoreCollision(bulletCollider, ragDol.transform.GetChild(i).collider2D);
		}
	}
}
