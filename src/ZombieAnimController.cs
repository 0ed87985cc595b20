/*
 * Plays a random move animation for this zombie every two seconds while its Enemy is alive.
 */
using UnityEngine;
using System.Collections;

public class ZombieAnimController : MonoBehaviour {

	public tk2dSpriteAnimator spriteAnims;
	public Enemy enemyObj;
	public int zombieId;
	// Use this for initialization
	void Start () {
		StartCoroutine (playAnim ());
	}

	private IEnumerator playAnim(){
		while(enemyObj.isAlive){			
			spriteAnims.Play(getRandomAnim());
			yield return new WaitForSeconds(2.0f);
		}
	}

	private string getRandomAnim(){
		// Range(0,99) gives 0 to 98, and dividing by 25 gives 0 to 3, so the result is 1 to 4. For
		// example, 74 gives 3.
		int randomAnim = (Random.Range(0,99)/25)+1;

		return "z"+zombieId+"Move"+randomAnim;
	}
	
}
