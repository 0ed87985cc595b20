/*
 * On Start, blanks the TextMesh and types its original text back one character at a time,
 * spreading the characters evenly over time seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialText : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {
		TextMesh txt = gameObject.GetComponent<TextMesh> ();
		string text = txt.text;
		txt.text = string.Empty;
		AnimateTextString (txt,text,time);
	}

	public void AnimateTextString (TextMesh txt, string text, float time)
	{
		StartCoroutine (animateTextCoroutine (txt, text, time));
	}

	private IEnumerator animateTextCoroutine (TextMesh txt, string text, float time)
	{

		// 10 characters over 2 seconds wait 0.2 seconds after each character.
		float interval = time / text.Length;
		txt.text = string.Empty;	
		for (int i=0; i<text.Length; i++) {
			txt.text = txt.text + text [i];
			yield return new WaitForSeconds (interval);
		}
		txt.text = text;
	}
}
