/*
 * A grenade that explodes by one of two paths. The first is a timer of DefaultTimeToexplode
 * started in Start. The second is sticking to a Hero, a Ballon or an enemy-tagged object that has
 * no Enemy component, then exploding after delayBeforeExplode. isHit makes sure only one path
 * leads to an explosion.
 */
using UnityEngine;
using System.Collections;

public class Gernade : MonoBehaviour {

	public float delayBeforeExplode;
	public Explosive explosive;
	public bool isExploding;
	private bool isHit = false;

	// Use this for initialization
	void Start () {
		StartCoroutine (normalExplode());
	}

	public float DefaultTimeToexplode;
	private IEnumerator normalExplode (){
		yield return new WaitForSeconds(DefaultTimeToexplode);
		// The timer path is skipped if a hit has already started the sticking path.
		if(!isHit){
			defaultExplode();
		}
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(!isHit){
			if(colObj.gameObject.tag == "Hero" || colObj.gameObject.tag=="enemy" || colObj.gameObject.GetComponent<Ballon>()!=null){
				// Hitting an Enemy only turns on its ragdoll and never sets isHit, so the grenade
				// keeps moving and the timer still applies. This hit also finishes tutorial level
				// 5 once.
				if(colObj.gameObject.GetComponent<Enemy>()!=null){
					colObj.gameObject.GetComponent<Enemy> ().ActivateRagDoll ();
					if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null && !PreferenceManager.getHasTutorialPlayed(5)){
						if(GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level==5){
							PreferenceManager.setTutorialPlayed(5);
							GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);
						}
					}
				}else if(!isHit) {
					isHit=true;
					isHit=true;
					Destroy(rigidbody2D);
					collider2D.enabled = false;
					StartCoroutine(bulletHit());
					StartCoroutine(stop (colObj.transform,0.1f));			
				}
			}
		}
	}

	private IEnumerator stop(Transform parent, float delay){
		yield return new WaitForSeconds(delay);
		isHit=true;
		Destroy (rigidbody2D);
		collider2D.enabled = false;
		transform.parent=parent;			
		if(parent.gameObject.GetComponent<Ballon>()!=null){
			// Undoes the balloon's scale; for example, a parent scale of 2×0.5 gives a local scale
			// of 0.5×2.
			transform.localScale = new Vector3(1/parent.transform.localScale.x,1/parent.transform.localScale.y,1);
		}		
	}

	private IEnumerator bulletHit(){
		if(isHit){
			yield return new WaitForSeconds(delayBeforeExplode);
			Destroy(rigidbody2D);
			gameObject.GetComponent<SpriteRenderer>().enabled=false;	
			explosive.gameObject.SetActive(true);	
			// Detaching from a balloon parent keeps the explosion from moving with the balloon.
			if(this.transform.parent.gameObject.GetComponent<Ballon>()!=null){
				this.transform.parent = null;
			}
			StartCoroutine(explosive.explode());
		}
	}

	private void defaultExplode(){
		isHit=true;
		Destroy(rigidbody2D);
		collider2D.enabled = false;
		gameObject.GetComponent<SpriteRenderer>().enabled=false;	
		explosive.gameObject.SetActive(true);	
		StartCoroutine(explosive.explode());
	}
	

}
