using UnityEngine;

public class FireGernade : MonoBehaviour {


	public GameObject gernade;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onGernadePressed()
	{
		gernade.SetActive(true);
		GameObject hero = GameObject.FindGameObjectWithTag("Hero");
		gernade.transform.localPosition = hero.transform.localPosition;
	}
}
