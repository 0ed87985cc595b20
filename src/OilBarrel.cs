/*
 * A barrel that explodes delayBeforeExplode seconds after its first hit by an object tagged
 * Bullet, Head or enemy. isHit and isExploding both block any later hits from starting a second
 * explosion.
 */
using UnityEngine;
using System.Collections;

public class OilBarrel : MonoBehaviour {

	public float delayBeforeExplode;
	public Explosive explosive;
	public bool isExploding;
	private bool isHit = false;

	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(!isHit){
			if(colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag=="Head" || colObj.gameObject.tag=="enemy"){
				if(!isExploding){
					isHit = true;
					isExploding = true;
					StartCoroutine(bulletHit());
				}
			}
		}
	}

	private IEnumerator bulletHit(){
		yield return new WaitForSeconds(delayBeforeExplode);
		Destroy(rigidbody2D);
		// The sprite is hidden only if one exists, so barrels without a SpriteRenderer still
		// explode.
		if(gameObject.GetComponent<SpriteRenderer>()!=null){
			gameObject.GetComponent<SpriteRenderer>().enabled=false;		
		}
		
		explosive.gameObject.SetActive(true);	
		StartCoroutine(explosive.explode());
	}

}
