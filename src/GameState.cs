/*
 * A controller that persists across scenes, maps the Android back key to a step back from the
 * scene or panel named by Constant.Current_Scene, and reacts to app pause, resume and quit. On
 * start it requests an AdMob banner and initialises TapJoy through AdManager. Pause and quit pass
 * FuelManager's time-to-fill to the FuelPushServiceHandler on the object tagged
 * FuelServiceManager, and resume notifies that handler. After the first pause callback, resumes
 * alternate between showing AdManager's PH_GAMERESUME content and not.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

	private bool isTouchEnabled = true;
	public float EXIT_TIME = 1.5f;
	/// <summary>
	/// Set by the first OnApplicationPause call, which therefore never shows resume content.
	/// </summary>
	private bool doneInit;
	/// <summary>
	/// Flips on each later resume, so content shows on the first, third, fifth resume and so on.
	/// </summary>
	private bool shownOnce;

    void Awake()
    {
        
    }

	// Use this for initialization
	void Start () {
		// Keeps this object, and so the back-key handling, alive across LoadLevel calls.
		DontDestroyOnLoad(gameObject);

        
		if(Application.platform == RuntimePlatform.Android)
		{
			print("Look for android");
			// Calls the handler directly as a resume: this uses up the doneInit first-call skip
			// and sends AppResume to the fuel handler.
			OnApplicationPause(false);
		}

		AdManager.RequestAdmobBanner();
		AdManager.initTapJoy();
	}

	private void unlockAllLevels()
	{
		for(int i=0; i<Constant.LEVELS_PER_EPISODE; i++)
		{
			// The zero-based index gives level numbers 1 to LEVELS_PER_EPISODE, each passed with 1
			// as the first argument.
			PreferenceManager.SetIsLevelComplete(1, (i+1), true);
		}
	}

	// Update is called once per frame
	void Update () {
		// Polled every frame because GetKeyUp is true only in the frame the key is released.
		onBackPressed();
	}
	
	public bool TouchEnabled
	{
		get
		{
			return isTouchEnabled;
		}
		set
		{
			isTouchEnabled = value;
		}
	}

	public void onBackPressed()
	{
		// Escape is what Unity reports for the Android back button.
		if(Application.platform == RuntimePlatform.Android)
		{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Each case sets Current_Scene to the state being returned to, so the next back press
			// continues from there.
			switch(Constant.Current_Scene)
			{
			case Constant.Scenes.MainMenu:
					Application.Quit();
				break;
			case Constant.Scenes.LevelSelect:
				Constant.Current_Scene = Constant.Scenes.MainMenu;
				Application.LoadLevel(Constant.SceneNames.MainMenu);
				break;
			case Constant.Scenes.UpgradeScene:
				Constant.Current_Scene = Constant.Scenes.LevelSelect;
				Application.LoadLevel(Constant.SceneNames.Level_Select);
				break;
			case Constant.Scenes.Gameplay:
				// State becomes GamePause before pausing, so a second back press resumes; with no
				// HUD tagged, the state still changes.
				Constant.Current_Scene = Constant.Scenes.GamePause;
				Debug.Log("in game play");
				if (GameObject.FindGameObjectWithTag ("HUD") != null) {
						GameObject hudObj = GameObject.FindGameObjectWithTag ("HUD").gameObject;
						if (hudObj) {
							hudObj.GetComponent<HUDScript> ().onPausePressed ();
						}
				}
				break;
			case Constant.Scenes.LevelFail:
					Constant.Current_Scene = Constant.Scenes.LevelSelect ;
					Application.LoadLevel(Constant.SceneNames.Level_Select);
					break;
			case Constant.Scenes.LevelComplete:
					Constant.Current_Scene = Constant.Scenes.LevelSelect ;
					Application.LoadLevel(Constant.SceneNames.Level_Select);
					break;
			case Constant.Scenes.StoreGunScene:
				Constant.Current_Scene = Constant.Scenes.Gameplay ;
				if (GameObject.FindGameObjectWithTag ("HUD") != null) {
						GameObject hudObj = GameObject.FindGameObjectWithTag ("HUD").gameObject;
						if (hudObj) {
							hudObj.GetComponent<HUDScript> ().BackPressedInLevelPlay ();
						}
				}
				break;
			case Constant.Scenes.Store:
				Constant.Current_Scene = Constant.Scenes.UpgradeScene;
				Application.LoadLevel(Constant.SceneNames.UpgradeScene);
				break;
			// Reverses the Gameplay case by resuming through the PausePanel's script.
			case Constant.Scenes.GamePause:
					Debug.Log("in game GamePause");
					Constant.Current_Scene = Constant.Scenes.Gameplay;
					Debug.Log("pause panel");
					if (GameObject.FindGameObjectWithTag ("PausePanel") != null) {
						GameObject pauseObj = GameObject.FindGameObjectWithTag ("PausePanel").gameObject;
						if (pauseObj) {
							pauseObj.GetComponent<PauseScript> ().onResumePressed ();
						}
					}
				break;
			case Constant.Scenes.BuyCash:
					Constant.Current_Scene = Constant.Scenes.Store;
					
					// GameObject.Find only sees active objects, so this runs only while the panel
					// is shown.
					if(GameObject.Find("InAppPanel")!=null)
					{
						GameObject panelObj = GameObject.Find("InAppPanel").gameObject;
						if(panelObj)
						{
							panelObj.GetComponent<InAppScreenHandler>().hideCashPanel();
							panelObj.SetActive(false);
						}
					}
				break;
			case Constant.Scenes.BuyGold:
					Constant.Current_Scene = Constant.Scenes.Store;
					
					if(GameObject.Find("InAppPanel")!=null)
					{
						GameObject panelObj = GameObject.Find("InAppPanel").gameObject;
						if(panelObj)
						{
							panelObj.GetComponent<InAppScreenHandler>().hideGoldPanel();
							panelObj.SetActive(false);
						}
					}
				break;
			// Any other scene loads the main menu without updating Current_Scene.
			default:
				Debug.Log("in game default");
				Application.LoadLevel(Constant.SceneNames.MainMenu);
				break;
			}
		}

		}
	}

	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(!doneInit)
		{
			doneInit = true;
		}
		else if(!pauseStatus)
		{
            if (!shownOnce)
            {
                shownOnce = true;
                AdManager.ShowPHContent(AdManager.PH_GAMERESUME);
            }
            else
            {
                shownOnce = false;
            }
		}

        // Runs on every call, the first included, and expects an object tagged FuelServiceManager
        // to exist.
        if (pauseStatus)
        {
			Debug.LogError("OnApplicationPause");
            GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppExit(FuelManager.getTimeToFill());
        }
        else
        {
			Debug.LogError("OnApplicationResume");
			GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
        }
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("in game OnApplicationQuit");
		// Quitting reports the same time-to-fill as pausing, so the handler gets AppExit either
		// way.
		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppExit(FuelManager.getTimeToFill());
	}

	public void exitApp()
	{
		Application.Quit();
	}
}
