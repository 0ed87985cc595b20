/*
 * Hides this step and shows nextStep, or hides the whole tutorial when this is the last step.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour {
	public GameObject nextStep;

	public void moveNext(){
		gameObject.SetActive(false);
		if(nextStep!=null){			
			nextStep.SetActive(true);
		}else {
			transform.parent.gameObject.SetActive(false);
		}
	}
}
