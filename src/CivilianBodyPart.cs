/*
 * Forwards collisions on one civilian ragdoll part to its Civilian: spikes, bullets and live
 * enemies call die, and a balloon shot calls attachBallon.
 */
using UnityEngine;

public class CivilianBodyPart : MonoBehaviour {

	public Civilian civilian;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D colObj)
	{
		if(colObj.gameObject.tag == "enemy")
		{
			// A dead enemy's body or ragdoll touching this part does not kill the civilian.
			if((colObj.gameObject.GetComponent<Enemy>()!=null && colObj.gameObject.GetComponent<Enemy>().isAlive) ||
			(colObj.gameObject.GetComponent<RagDollBodyPart>()!=null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive) ||
			(colObj.gameObject.GetComponent<RagdollHead>()!=null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
			{
				civilian.die ();

			}
		}


		if(colObj.gameObject.tag == "Spikes")
		{
			civilian.die ();
		}

		if(colObj.gameObject.tag == "Bullet")
		{
			civilian.die ();
		}

		if(colObj.gameObject.tag == "BaloonShot")
		{
			civilian.attachBallon(colObj);
		}
	}
}
