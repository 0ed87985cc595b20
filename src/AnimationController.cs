/*
 * Patrols an enemy back and forth while the Enemy component on the same object reports it alive.
 * Each cycle waits 5 s, tweens the object right by movingOffset over 4 s, and mirrors the enemy
 * sprite. It then tweens back left, mirrors again and resets the sprite id. The walk clip replayed
 * is BossWalking if that is the current clip, otherwise WomenWalk.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {

    public GameObject enemy;
    public tk2dSpriteAnimator anim;
    public float movingOffset = 400f;
	// Use this for initialization
	void Start () {
        StartCoroutine("animRoutine");
	}

    IEnumerator animRoutine()
    {
        // The walk clip is stopped and the enemy shows sprite id 28 while it stands.
        anim.Stop();
        if (enemy != null)
        {
            enemy.GetComponent<tk2dSprite>().spriteId = 28;
        }

        // isAlive is checked at the top of the loop and before each clip change, move and mirror,
        // so a death during a wait stops further movement at the next check.
        while (this.GetComponent<Enemy>().isAlive)
        {
            
            yield return new WaitForSeconds(5.0f);
            if (anim != null)
            {
                if (anim.CurrentClip.name.Equals("BossWalking"))
                {
                    if (this.GetComponent<Enemy>().isAlive)
                    {
                        anim.Play("BossWalking");
                    }
                }
                else if (this.GetComponent<Enemy>().isAlive)
                {
                    anim.Play("WomenWalk");
                }
            }
            if (this.GetComponent<Enemy>().isAlive)
            {
                // This is a 4 s linear tween of local x, for example from 100 to 500 with the
                // default offset of 400. The 4 s wait below matches its length, so the mirror
                // happens when the move ends.
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", 4.00f, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
       
            yield return new WaitForSeconds(4.0f);
            anim.Stop();
           
            if (this.GetComponent<Enemy>().isAlive)
            {
                // Negating scale x mirrors the enemy so it faces the direction of the next move.
                enemy.transform.localScale = new Vector3(enemy.transform.localScale.x * -1, enemy.transform.localScale.y, enemy.transform.localScale.z);
            }
            
            // After the mirror, the clip is chosen the same way but without an isAlive check.
            if (anim.CurrentClip.name.Equals("BossWalking"))
            {
                anim.Play("BossWalking");
            }
            else
            {
                anim.Play("WomenWalk");
            }

            if (this.GetComponent<Enemy>().isAlive)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x - movingOffset, "time", 4.00f, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
           
            yield return new WaitForSeconds(4.0f);
            anim.Stop();
            
            if (this.GetComponent<Enemy>().isAlive)
            {
                enemy.transform.localScale = new Vector3(enemy.transform.localScale.x * -1, enemy.transform.localScale.y, enemy.transform.localScale.z);
            }
            if (enemy != null)
            {
                enemy.GetComponent<tk2dSprite>().spriteId = 28;
            }
        }

    }

    /// <summary>
    /// This is named as the iTween oncomplete callback; the mirroring itself is done in
    /// animRoutine.
    /// </summary>
    public void flip()
    {

    }
}
