/*
 * playAnimation plays the box's sound, disables its collider and starts the blast animation, whose
 * frame events first detach the blast and hide the box, then hide the blast when it finishes.
 */
using UnityEngine;

public class WoodenBoxScript : MonoBehaviour
{
	public tk2dSpriteAnimator BlastAnim;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void playAnimation ()
	{
		audio.Play ();
		collider.enabled = false;
		BlastAnim.gameObject.SetActive (true);
		BlastAnim.PlayFrom (0f);
		BlastAnim.AnimationEventTriggered = HandleAnimationEvent;
	}

	private void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){

		tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
		if (frame.eventInfo.Equals ("DisbleRenderOfParent")) {
			// Detaching first keeps the blast object active and playing after its parent box is
			// deactivated.
			BlastAnim.gameObject.transform.parent = null;
			this.gameObject.SetActive (false);
		} else if (frame.eventInfo.Equals ("AnimationEnded")) {
			BlastAnim.gameObject.SetActive (false);
		}
	}
}
