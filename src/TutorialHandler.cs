/*
 * Shows a tutorial panel whose steps are children named step1, step2 and so on, each with a
 * TutorialStep. The panel shows at Start only if this level has not been played yet.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	public int level;
	public GameObject tutorialPanel;
	
	// Use this for initialization
	void Start () {
		if(!PreferenceManager.getHasTutorialPlayed(level)){
			tutorialPanel.SetActive(true);
		}
	}

	public void moveNext(int level){
		if(transform.FindChild("step"+level)!=null && transform.FindChild("step"+level).gameObject.activeSelf && transform.FindChild("step"+level).gameObject.GetComponent<TutorialStep>()!=null){			
			transform.FindChild("step"+level).gameObject.GetComponent<TutorialStep>().moveNext();
		}
	}

	/// <summary>
	/// Returns the number of the first active step, or 1 if none is active. Every child index needs
	/// a matching stepN child.
	/// </summary>
	public int getCurrentStep(){
		int current_step = 1;
		for(int i=0;i<transform.childCount;i++){
			if(transform.FindChild("step"+(i+1)).gameObject.activeSelf && transform.FindChild("step"+(i+1)).gameObject.GetComponent<TutorialStep>()!=null){
				current_step = i+1;
				break;
			}
		}
		return current_step;
	}
	
	/// <summary>
	/// Hides every child, then shows step1 again.
	/// </summary>
	public void reset(){
		for(int i=0;i<transform.childCount;i++){			
			transform.GetChild(i).gameObject.SetActive(false);			
		}
		transform.FindChild("step1").gameObject.SetActive(true);
	}
}
