/*
 * A pressure button. The first hit from any listed tag sinks it one unit over half a second and
 * starts every linked slide.
 */
using UnityEngine;

public class SlidesTrigger : MonoBehaviour {

	public MoveAbleSlide[] moveAbleSlidesList;
	private bool isPressed = false;
	public int tutorialStep;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(!isPressed && (colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag=="Head" || colObj.gameObject.tag=="Hero" || colObj.gameObject.tag=="HangObject")){
			isPressed = true;
			iTween.MoveBy(gameObject,iTween.Hash("y",-1.0f,"islocal",true, "time", 0.5f, "easetype", iTween.EaseType.linear));
			foreach(MoveAbleSlide s in moveAbleSlidesList){				
				StartCoroutine(s.buttonPressed());
			}
		}
		// This tutorial check runs on every collision, not only the first one. It advances the
		// tutorial once, when the handler's level matches tutorialStep.
		if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null){
			if(!PreferenceManager.getHasTutorialPlayed(tutorialStep)){
				if(GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level==tutorialStep){					
					GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
				
					PreferenceManager.setTutorialPlayed(tutorialStep);
				}
			}
		}
	}
}
