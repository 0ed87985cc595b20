/*
 * Sets up the main menu. It caches the saved kill total, starts a staggered slide-in of the menu
 * buttons, logo and Play object, and makes the banner, interstitial and analytics calls through
 * AdManager. Pressing Play sends the player to level select in episode 1; the sound button toggles
 * sound through Constant.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	
	private GameObject DoorUp, DoorDown, PlayBtn, StoreBtn;
	public GameObject DialogPanel; 
	// Use this for initialization
	//Is click to start
	private static bool isPlayPressed = false;
	void Start () {
		Constant.totalKilledEnemiesCount=PreferenceManager.totalKilledEnemies();
        Constant.Current_Scene = Constant.Scenes.MainMenu;
		StartCoroutine (animateButtons ());
        AdManager.RequestAdmobBanner();     //Requesting Admob banner
        AdManager.ShowAdmobBanner();        //Showing Admob banner
        AdManager.LoadMopubInterstitial();  //Loading Mopub Interstitial
        // When the saved fuel value is -1, fuel is set to 1.0 and FillFuel runs.
        if (PreferenceManager.getFuelValue() == -1)
        {
            PreferenceManager.setFuelValue(1.0f);
            FuelManager.FillFuel();
        }
        // Islaunched is read through the AdManager type, so it lasts across scene loads. The first
        // menu visit sends launch analytics; later returns to the menu show the interstitial
        // instead.
        if (!AdManager.Islaunched)           //Checking whether the game has just been launched
        {
            AdManager.Islaunched = true;
            AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);//Analytics
        }
        else
            AdManager.ShowMopubInterstitial();     //Showing Mopub Interstitial on returning to the main menu
        AdManager.ShowPHContent(AdManager.PH_GAMEMAINMENU); //Analytics
        

	}
	/// <summary>
	/// Each object is first offset (the buttons 200 left and down, the logo 850 right, Play 600
	/// left), then tweened back to its original x and y at z = -2. The tweens run one after
	/// another, 2 seconds apart. The objects are looked up by name and must exist in the scene.
	/// </summary>
	public IEnumerator animateButtons(){
		GameObject.Find ("mainmenubtns").transform.position = new Vector3 (GameObject.Find ("mainmenubtns").transform.position.x - 200, GameObject.Find ("mainmenubtns").transform.position.y -200, 1);
		GameObject.Find ("Logo").transform.position = new Vector3 (GameObject.Find ("Logo").transform.position.x + 850, GameObject.Find ("Logo").transform.position.y, 1);
		GameObject.Find ("Play").transform.position = new Vector3 (GameObject.Find ("Play").transform.position.x -600, GameObject.Find ("Play").transform.position.y, -2 );

		iTween.MoveTo (GameObject.Find ("mainmenubtns"), new Vector3(GameObject.Find ("mainmenubtns").transform.position.x+200, GameObject.Find ("mainmenubtns").transform.position.y+200, -2), 2f);
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (GameObject.Find ("Logo"), new Vector3(GameObject.Find ("Logo").transform.position.x-850, GameObject.Find ("Logo").transform.position.y, -2), 2f);
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (GameObject.Find ("Play"), new Vector3(GameObject.Find ("Play").transform.position.x+600, GameObject.Find ("Play").transform.position.y, -2), 2f);
		yield return new WaitForSeconds (2f);
	}
	// Update is called once per frame
	void Update () {
		
	}



	/// <summary>
	/// Action When Play Is Pressed
	/// </summary>
	void ButtonPlayPresssed() {
		
		Constant.Current_Scene = Constant.Scenes.EpisodeSelect;
		Constant.isUserPlayedGame = true;
		// Level select reads CURRENT_EPISODE, so it is set before the scene loads.
		Constant.CURRENT_EPISODE = 1;
		Application.LoadLevel (Constant.SceneNames.Level_Select);
		
	}
	void ButtonSoundPresssed() {
		Constant.handleSound ();
		Debug.Log ("SoundPressed");
	}
	
	private void DestroyPrevGameState()
	{
		// Removes the object tagged GameState when one exists; with none found, nothing happens.
		GameObject gameState = GameObject.FindGameObjectWithTag("GameState");
		if(gameState != null)
		{
			Destroy(gameState);
		}
	}

	void OnLeaderBoardPressed() {
	}
}
