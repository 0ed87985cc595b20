/*
 * Explodes when hit by a bullet: it shows the blast, detaches from its parent, shakes for
 * delayBeforeExplode seconds, then grows its circle collider to rediousOfImpact and destroys
 * itself. While it grows, live enemies it touches explode, and touching the hero opens the
 * level-fail panel.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour {

	public float rediousOfImpact;
	public float delayBeforeExplode;
	public float explodeTime;
	bool isExploding;
	public GameObject blast;
	void Start () {
	
	}

	public IEnumerator explode()
	{
		if(blast != null)
		{
			blast.SetActive(true);
		}
		transform.parent = null;
		iTween.ShakeRotation(gameObject, new Vector3(0,0, 1.0f), delayBeforeExplode);
		yield return new WaitForSeconds(delayBeforeExplode);

		// The radius grows by a fifth of the target every explodeTime/5 seconds; from a radius of
		// 0, a target of 5 and a time of 1 give +1 every 0.2 s over five steps.
		float integralIncrementInRadius = rediousOfImpact/5.0f;
		float explodeImpactTimeDelta = explodeTime/5.0f;
		float explodeDuration = 0.0f;
		CircleCollider2D collider = GetComponent<CircleCollider2D>();
		isExploding = true;
		while(collider.radius < rediousOfImpact)
		{
			collider.radius += integralIncrementInRadius;
			explodeDuration += explodeImpactTimeDelta;
			yield return new WaitForSeconds(explodeImpactTimeDelta);
		}
		Destroy(gameObject);
	}

	void OnCollisionEnter2D(Collision2D colObj)
	{
		if(colObj.gameObject.tag == "Bullet")
		{
			StartCoroutine(explode());
		}

		if(colObj.gameObject.tag == "enemy")
		{
			if(colObj.gameObject.GetComponent<Enemy>()!=null)
			{
			
				if(colObj.gameObject.GetComponent<Enemy>().isAlive && isExploding)
				{
					
					colObj.gameObject.GetComponent<Enemy>().explode();
					
				}
			}
		}
		if(colObj.gameObject.tag == "Hero" && isExploding)
		{
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
		}
	}
}
