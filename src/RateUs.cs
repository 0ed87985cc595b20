/*
 * Handles the rate prompt's answers. Maybe only hides it, Yes opens the store listing, and both
 * Yes and No record the rating through PreferenceManager.hasRatedUs before hiding.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {
	

	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void onMayBePressed(){
		Debug.Log("MayBe");
		gameObject.SetActive (false);
	}
	
	void onYesPressed(){
		Debug.Log("Yes");
		Application.OpenURL ("market://details?id=com.example.police.cop.simulator");
		PreferenceManager.hasRatedUs ();
		gameObject.SetActive (false);
	
	}

	void onNoPressed(){
		Debug.Log("No");
		PreferenceManager.hasRatedUs();
		gameObject.SetActive (false);
		
	}
	
}
