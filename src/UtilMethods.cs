/*
 * Static helpers for angles, tag checks, collision ignoring and TextMesh animations; the
 * coroutines need a MonoBehaviour to run them, which AnimateTextString takes as a parameter.
 */
using UnityEngine;
using System.Collections;

public class UtilMethods
{

	public UtilMethods ()
	{
	}

	public static float getAngle (Vector2 destVect, Vector2 startVect)
	{
		float dX = destVect.x - startVect.x;
		float dY = destVect.y - startVect.y;
		// Atan2 gives the direction from start to dest in radians, from -π to π; dest directly
		// above start gives π/2.
		float angle = Mathf.Atan2 (dY, dX);
		return angle;
	}

	public static bool checkTag (GameObject[] objectArray, string pTag)
	{
		Debug.Log ("in check tag");
		foreach (GameObject objectToCheck in objectArray) {
			// Matches substrings, so a tag "EnemyTank" passes a check for "Enemy".
			if (objectToCheck.tag.Contains (pTag)) {
				return true;
			}
		}
		return false;
	}

	public static bool checkTag (GameObject objectToCheck, string pTag)
	{
		if (objectToCheck.tag.Contains (pTag)) {
			return true;
		}
		return false;
	}

	public static void ignoreCollision (GameObject currentObject, string tag)
	{
		GameObject[] objectArray = GameObject.FindGameObjectsWithTag (tag);
		foreach (GameObject objToIgnore in objectArray) {
			// Skips currentObject itself so it is not paired with its own collider.
			if (objToIgnore != currentObject) {
				Physics.IgnoreCollision (currentObject.collider, objToIgnore.collider);
			}
		}
	}

	public static void ignoreCollisionForTanks (GameObject currentObject, string tag, GameObject dontIgnore)
	{
		GameObject[] objectArray = GameObject.FindGameObjectsWithTag (tag);
		foreach (GameObject objToIgnore in objectArray) {
			// Only dontIgnore is skipped, so currentObject keeps colliding with that one object
			// while ignoring the rest of the tag.
			if (objToIgnore != dontIgnore) {
				Physics.IgnoreCollision (currentObject.collider, objToIgnore.collider);
			}
		}
	}

	public static IEnumerator animateTextCoroutine (TextMesh txt, float from, float to, float time)
	{
		// Counts the shown number from from to to over time seconds: 0 to 100 in 2 seconds moves
		// 50 per second. The text is written after each frame's yield and finally set to exactly
		// to; when from equals to, speed is 0 and only that final write happens.
		float speed = (to - from) / time;
		if (speed > 0) {
			while (from < to) {
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString ();
			}
		} else {
			while (from > to) {
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString ();
			}
		}
		txt.text = ((int)to).ToString ();
	}

	public static void AnimateTextString (MonoBehaviour mono, TextMesh txt, string text, float time)
	{
		mono.StartCoroutine (animateTextCoroutine (txt, text, time));
	}

	private static IEnumerator animateTextCoroutine (TextMesh txt, string text, float time)
	{
		// Same per-character reveal as TutorialText, run on the MonoBehaviour passed in.
		float interval = time / text.Length;
		txt.text = string.Empty;	
		for (int i = 0; i < text.Length; i++) {
			txt.text = txt.text + text [i];
			yield return new WaitForSeconds (interval);
		}
		txt.text = text;
	}
}
