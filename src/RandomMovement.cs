/*
 * Moves the object back and forth along local x with a linear ping-pong iTween, after restarting
 * its walking animation. The flip method is the tween's oncomplete callback.
 */
using UnityEngine;

public class RandomMovement : MonoBehaviour {

    public float time = 5;
    public float movingOffset = 400;
    public bool isFirstTime = true;
    public bool started = true;

    public bool startFromFirstPoint = true;

    public GameObject source;
    public float delay;
    public bool loop;

    Transform[] path;
    int pathSize;

    tk2dSpriteAnimator anim;

	void Start () {

        if (startFromFirstPoint)
        {
            anim = GetComponent<tk2dSpriteAnimator>();
            if (anim != null)
            {
                // A current clip named BossWalking is replayed; any other clip is replaced with
                // EmpWalking.
                if (anim.CurrentClip.name.Equals("BossWalking"))
                {
                    anim.Play("BossWalking");
                }
                else
                {
                    anim.Play("EmpWalking");
                }
            }
        }

        // The target x is the start plus movingOffset; for example, 100 + 400 gives a 400-unit
        // patrol from 100 to 500 over 5 seconds each way.
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", time, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.pingPong, "islocal", true));
    }

    /// <summary>
    /// Called by name through iTween's oncomplete, so renaming it stops the mirroring.
    /// </summary>
    public void flip()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }

}
