/*
 * Patrols a living Enemy: wait 3.5 s, play the walk animation and tween movingOffset units right
 * in local space over 4 s, mirror the sprite, tween back over 4 s, mirror again and show the idle
 * sprite. Every move and flip checks Enemy.isAlive, and the loop ends once it is false.
 */
using UnityEngine;
using System.Collections;

public class CopAnimationHandler : MonoBehaviour {

	public GameObject enemy;
	public tk2dSpriteAnimator anim;
	public float movingOffset = 400.0f;
	
	void Start()
	{
		StartCoroutine ("animRoutine");
	}
	
	IEnumerator animRoutine()
	{
		anim.Stop ();
		if(enemy != null)
		{
			enemy.GetComponent<tk2dSprite>().spriteId = enemy.GetComponent<tk2dSprite>().GetSpriteIdByName("idle");
		}
		while(GetComponent<Enemy>().isAlive)
		{
			yield return new WaitForSeconds(3.5f);
			if(anim != null && GetComponent<Enemy>().isAlive)
			{
				anim.Play();
			}
			if(GetComponent<Enemy>().isAlive)
			{
				// The 4 s waits match the tween time, so each flip comes as a leg ends; one full
				// round trip takes 11.5 s.
				iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", 4.0f, "easetype", iTween.EaseType.linear, "oncomplete" , "flip" , "looptype" , iTween.LoopType.none, "islocal", true));
			}
			yield return new WaitForSeconds(4.0f);
			anim.Stop ();
			if(GetComponent<Enemy>().isAlive)
			{
				enemy.transform.localScale = new Vector3(enemy.transform.localScale.x*-1.0f, enemy.transform.localScale.y, enemy.transform.localScale.z);
			}
			anim.Play ();
			if(GetComponent<Enemy>().isAlive)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x-movingOffset, "time", 4.0f, "easetype", iTween.EaseType.linear, "looptype" , iTween.LoopType.none, "islocal", true));
			}
			yield return new WaitForSeconds(4.0f);
			anim.Stop();
			if(GetComponent<Enemy>().isAlive)
			{
				enemy.transform.localScale = new Vector3(enemy.transform.localScale.x*-1.0f, enemy.transform.localScale.y, enemy.transform.localScale.z);
			}
			if(enemy != null)
			{
				enemy.GetComponent<tk2dSprite>().spriteId = enemy.GetComponent<tk2dSprite>().GetSpriteIdByName("idle");
			}
		}
		
	}
}
