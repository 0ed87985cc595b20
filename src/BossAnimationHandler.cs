/*
 * Loops a boss animation. After a 3 s pause, it plays the clip for 1.2 s, stops it on sprite id 4,
 * waits 5 s and repeats until the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class BossAnimationHandler : MonoBehaviour {
    public tk2dSpriteAnimator anim;
    public GameObject enemy;
	// Use this for initialization
	void Start () {
        StartCoroutine("animRoutine");
	}

    IEnumerator animRoutine()
    {
        anim.Stop();
        yield return new WaitForSeconds(3.0f);
        while (true)
        {
            anim.Play();

            yield return new WaitForSeconds(1.2f);
            
            if (enemy != null)
            {
                enemy.GetComponent<tk2dSprite>().spriteId = 4;
            }
            
            anim.Stop();
            
            yield return new WaitForSeconds(5.0f);
            
            anim.Play();
        }
    }
}
