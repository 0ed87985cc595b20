/*
 * Flies a pooled missile toward a target. launchMissile records the target and the starting
 * distance, plays the launch audio, resets reused state and starts followShot. Each frame,
 * followShot speeds the missile up along its local x axis and turns it toward the target at a
 * capped rate. Meanwhile, Update shrinks the missile in proportion to the distance left. Dummy
 * missiles have no collider and play a blast near the end of their flight. The blast's frame
 * events then hide the missile and later the blast itself.
 */
using UnityEngine;
using System.Collections;

public class AirstrikeMissileScript : MonoBehaviour
{
    /// <summary>
    /// Speed grows by 8 each second and is capped at 20. Because followShot translates by speed
    /// once per frame with no deltaTime, the cap is 20 units per frame.
    /// </summary>
    private const float SPEED_STEP = 8.0f;
    private const float MAX_SPEED = 20.0f;

    /// <summary>
    /// This starts just above zero and is reset to the same value on every launch.
    /// </summary>
    private float speed = 0.0001f;
    private float X_SPEED = 15.0f;
    /// <summary>
    /// This is the turn rate in degrees per second given to MoveTowardsAngle.
    /// </summary>
    private float tolerance = 180f;

    private GameObject TargetEnemy;
    private bool isLaunched = false;
	private bool initailOutOfBounds = true;

    /// <summary>
    /// This is the distance at launch, the denominator of the shrink ratio in Update.
    /// </summary>
    private float maxDistance;
    private float currentDistance;

    private float currentScale;
    private float lastAngle;

    public tk2dSpriteAnimator BlastAnim;
    private bool isDummyMissile = false;
    private bool isBlastPlayed = false;

    void Start()
    {

    }

    public void launchMissile(GameObject target, bool isDummy)
    {
        TargetEnemy = target;
		
	    isDummyMissile = isDummy;
		// Only real missiles can collide; dummy missiles fly for show with their collider off.
		gameObject.collider.enabled = !isDummyMissile;
		
        if (gameObject != null)
        {
            Debug.LogError("Going to play audio");
            gameObject.audio.Play();
            Debug.LogError("Audio played");
		
        }
		
        maxDistance = Vector3.Distance(this.gameObject.transform.position, TargetEnemy.transform.position);
        isLaunched = true;
		
        if (!isDummyMissile)
        {      
        }

        // Missiles come from a pool and are reused, so any earlier flight coroutine is stopped and
        // the speed, the blast and the scale reset before this flight starts.
        StopAllCoroutines();
        speed = 0.0001f;
        isBlastPlayed = false;
        transform.localScale = Vector3.one;
        StartCoroutine(followShot());

    }

    void Update()
    {

        if (isLaunched && TargetEnemy != null)
        {
            currentDistance = Vector3.Distance(gameObject.transform.position, TargetEnemy.transform.position);
            // For example, a missile launched 400 units away has scale 0.1 when 40 units remain,
            // which is when a dummy missile starts its blast.
            currentScale = currentDistance / maxDistance;
            
            //Object has been shot , shrink twards the target
            transform.localScale = new Vector3(currentScale, currentScale, 1.0f);

            // isBlastPlayed limits the blast to one play per flight; launchMissile clears it so a
            // reused missile can blast again.
            if (isDummyMissile && currentScale <= 0.1f && !isBlastPlayed)
            {
                if (audio != null)
                {
                    audio.Play();
                }
                isBlastPlayed = true;
                
                BlastAnim.gameObject.SetActive(true);
                BlastAnim.PlayFrom(0.0f);
                BlastAnim.AnimationEventTriggered = HandleAnimationEvent;
            }
        }
    }

    IEnumerator followShot()
    {
       
		while (true)
		{
			yield return new WaitForEndOfFrame();
			
			initailOutOfBounds = false;

            // A destroyed target ends the flight, and the missile is deactivated so the pool can
            // reuse it.
            if (TargetEnemy == null)
            {
                this.gameObject.SetActive(false);
                StopAllCoroutines();
                yield break;
            }

            // For example, at 60 fps speed rises by about 0.13 per frame and reaches the cap of 20
            // after about 2.5 seconds.
            speed += SPEED_STEP * Time.deltaTime;
            speed = (speed > MAX_SPEED) ? MAX_SPEED : speed;
            this.gameObject.transform.Translate(new Vector3(speed, 0.0f, 0.0f));
            
			float pAngle = UtilMethods.getAngle(TargetEnemy.transform.position, transform.position);
			// The angle from getAngle is converted with Rad2Deg. The heading then moves toward it
			// by at most tolerance times deltaTime (3 degrees at 60 fps), so the missile curves
			// instead of snapping.
			float angle = Mathf.MoveTowardsAngle(lastAngle, pAngle*Mathf.Rad2Deg, tolerance * Time.deltaTime);
			transform.localRotation = Quaternion.Euler(0, 0, angle);
			// The heading is kept for the next frame. It is not reset in launchMissile, so a
			// reused missile turns from its previous heading.
			lastAngle = angle;
			
            yield return this._sync();
        }

    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        //animation is blast then make it false;

        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        // The blast is detached before the missile is hidden, so it stays active and keeps playing
        // while its former parent is inactive.
        if (frame.eventInfo.Equals("DisbleRenderOfParent"))
        {
            print("game object false");
            BlastAnim.gameObject.transform.parent = null;
            gameObject.SetActive(false);
        }
        else if (frame.eventInfo.Equals("AnimationEnded"))
        {
            BlastAnim.gameObject.SetActive(false);
            // The hidden missile has not moved since, so the blast goes back to its place on it.
            BlastAnim.gameObject.transform.parent = transform;
            print("in end");
        }
    }
}
