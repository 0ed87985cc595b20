/*
 * Walks a living civilian back and forth: after a 5 s pause it plays the walk animation and tweens
 * movingOffset units right over 4 s, mirrors the sprite, tweens back left over 4 s, mirrors again
 * and returns to the idle sprite. Civilian.isAlive is checked before each move and flip, so a dead
 * civilian stops moving.
 */
using UnityEngine;
using System.Collections;


public class CivilianMoveAnimHandler : MonoBehaviour {
	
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
		while(GetComponent<Civilian>().isAlive)
		{
			yield return new WaitForSeconds(5.0f);
			if(anim != null && GetComponent<Civilian>().isAlive)
			{
				anim.Play();
			}
			if(GetComponent<Civilian>().isAlive)
			{
				// With the default offset of 400, local x goes from its start to start plus 400
				// and then back, so each loop ends where it began.
				iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", 4.0f, "easetype", iTween.EaseType.linear, "oncomplete" , "flip" , "looptype" , iTween.LoopType.none, "islocal", true));
			}
			yield return new WaitForSeconds(4.0f);
			anim.Stop ();
			if(GetComponent<Civilian>().isAlive)
			{
				enemy.transform.localScale = new Vector3(enemy.transform.localScale.x*-1.0f, enemy.transform.localScale.y, enemy.transform.localScale.z);
			}
			anim.Play ();
			if(GetComponent<Civilian>().isAlive)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x-movingOffset, "time", 4.0f, "easetype", iTween.EaseType.linear, "oncomplete" , "flip" , "looptype" , iTween.LoopType.none, "islocal", true));
			}
			yield return new WaitForSeconds(4.0f);
			anim.Stop();
			if(GetComponent<Civilian>().isAlive)
			{
				enemy.transform.localScale = new Vector3(enemy.transform.localScale.x*-1.0f, enemy.transform.localScale.y, enemy.transform.localScale.z);
			}
			if(enemy != null)
			{
				enemy.GetComponent<tk2dSprite>().spriteId = enemy.GetComponent<tk2dSprite>().GetSpriteIdByName("idle");
			}
		}
		
	}
	
	public void flip()
	{
	}
}
