/*
 * Run as a coroutine by SlidesTrigger. After one second, it moves the object linearly to the local
 * position over six seconds. On tutorial level 3, it advances the tutorial and marks step 3 as
 * played.
 */
using UnityEngine;
using System.Collections;

public class MoveAbleSlide : MonoBehaviour {

	public Vector3 position;
	// Use this for initialization
	void Start () {
	
	}
	
	public IEnumerator buttonPressed(){

		yield return new WaitForSeconds(1);
		iTween.MoveTo (gameObject, iTween.Hash ("position", position, "islocal", true, "time", 6.0f, "easetype", iTween.EaseType.linear));		
		
		if(!PreferenceManager.getHasTutorialPlayed(3)){
			if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level==3){
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
				PreferenceManager.setTutorialPlayed(3);
			}
		}
	}
}
