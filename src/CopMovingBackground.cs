/*
 * Starts one ping-pong tween that moves the object movingOffset units along local x and back over
 * 5 s legs, and asks iTween to call flip on completion, which mirrors the enemy sprite by negating
 * its x scale.
 */
using UnityEngine;
using System.Collections;

public class CopMovingBackground : MonoBehaviour {

	public GameObject enemy;
	public tk2dSpriteAnimator anim;
	public float movingOffset = 400.0f;
	
	void Start()
	{
		StartCoroutine ("animRoutine");
	}
	
	IEnumerator animRoutine()
	{

			iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", 5.0f, "easetype", iTween.EaseType.linear, "oncomplete" , "flip" , "looptype" , iTween.LoopType.pingPong, "islocal", true));
			yield return new WaitForSeconds(5.0f);
	}
	
	public void flip()
	{
		enemy.transform.localScale = new Vector3(enemy.transform.localScale.x*-1.0f, enemy.transform.localScale.y, enemy.transform.localScale.z);
	}
}
