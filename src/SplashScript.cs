using UnityEngine;

public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("loadScene", 2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void loadScene(){
		Application.LoadLevel(Constant.Scenes.MainMenu.ToString());
	}
}
