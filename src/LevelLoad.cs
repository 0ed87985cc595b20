/*
 * Drives the level-select screen. On start it marks the completed levels of the current episode
 * with their unlocked sprite and earned stars, then slides in one of three pages of level buttons
 * (LevelUpTo10, LevelUpTo20, LevelUpTo30), chosen from saved episode 1 progress. Horizontal mouse
 * swipes in Update move between pages. The page index `current` (1–3) and the offset `down` (0–2)
 * change together, and isAnimationComplete blocks new swipes until the iTween callback
 * DoneAnimation hides and resets the outgoing page. LevelButtonPress raycasts under the pointer
 * and, for a completed level, stores it and loads the upgrade scene.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour {
	private GameObject LeveltoUnlock;
	/// <summary>
	/// Duration in seconds of each page-slide tween started by the swipe handlers.
	/// </summary>
	private float DOOR_OPEN_CLOSE_TIME=0.1f;
	public GameObject LevelUpTo30, LevelUpTo20, LevelUpTo10, nextButton, backButton;
	/// <summary>
	/// One-based index of the page on screen: 1 is LevelUpTo10, 2 is LevelUpTo20, 3 is LevelUpTo30.
	/// UpButtonPressed switches on it.
	/// </summary>
	int current = 1;
	public GameObject[] Levels;
	GameObject LevelHud;
	/// <summary>
	/// False while a page-slide tween runs; Update ignores all input until DoneAnimation sets it
	/// back to true.
	/// </summary>
	bool isAnimationComplete = true;
	/// <summary>
	/// Pages moved forward from the first. startAnimation and the swipe handlers set it alongside
	/// current, so down stays at current minus one.
	/// </summary>
	int down=0, up=0;
	/// <summary>
	/// Mouse x in screen pixels at button press, compared with the x at release to detect a swipe.
	/// </summary>
	float startPos;
	/// <summary>
	/// Page rest positions; DoneAnimation returns each outgoing page to Pos10.
	/// </summary>
	private Vector3 Pos10, Pos20, Pos30;
	// Use this for initialization
	void Start () {
		Constant.fromStoreToGamePlay = false;
        //Showing Levels according to current episode
        
        Constant.Current_Scene = Constant.Scenes.LevelSelect;

		// StartCoroutine runs startAnimation up to its first yield before the level loop below
		// executes.
		StartCoroutine(startAnimation());

		// For each made level i (0-based), the saved completion flag of level i+1 in the current
		// episode decides whether its button is shown unlocked; Levels needs at least LEVELS_MADE
		// entries.
		for (int i = 0; i < Constant.LEVELS_MADE; i++) {
						if (PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, i + 1)) {
								// Child 0 is shown for a completed level; children 1 to 3 are the
								// star slots.
								Levels [i].transform.GetChild (0).gameObject.SetActive (true);
								Levels [i].GetComponent<tk2dSprite> ().spriteId = 1;
								int starCount = PreferenceManager.getLevelStars (Constant.CURRENT_EPISODE, i + 1);
								// All three star slots are shown, but only the first starCount get
								// sprite id 5 + j. For example, with 2 stars, slots 1 and 2 get
								// ids 6 and 7 and slot 3 keeps its sprite.
								for (int j = 1; j <=3; j++) {
										Levels [i].transform.GetChild (j).gameObject.SetActive (true);
										if (j <= starCount) 
												Levels [i].transform.GetChild (j).gameObject.GetComponent<tk2dSprite> ().spriteId = 5 + j;
								}
						}
				}

		Pos10=LevelUpTo10.transform.position;
		Pos20=LevelUpTo20.transform.position;
		Pos30=LevelUpTo30.transform.position;
	}
	/// <summary>
	/// Picks the starting page from episode 1 progress. Level 1 done but not 11 gives the first
	/// page; level 10 done but not 21 gives the second; anything else, including level 1 not done,
	/// gives the third. The chosen page is pushed 850 units right and tweened back over 2 seconds.
	/// </summary>
	IEnumerator startAnimation() {
        //Showing the level for current episode as a background
		if (PreferenceManager.GetIsLevelComplete (1, 1) && !PreferenceManager.GetIsLevelComplete(1,11)) {
			LevelUpTo20.SetActive (false);
			LevelUpTo10.SetActive (true);
			LevelUpTo30.SetActive (false);

			// Yields until a later frame before the first page is offset and tweened.
			yield return new WaitForSeconds (0);
			Pos10=LevelUpTo10.transform.position;
			// Starts 850 units right of its place at z = 1, so the tween target (x - 850) lands on
			// the original x at z = -2.
			LevelUpTo10.transform.position=new Vector3(LevelUpTo10.transform.position.x+850 , LevelUpTo10.transform.position.y, 1);
			iTween.MoveTo (LevelUpTo10, new Vector3 (LevelUpTo10.transform.position.x-850 , LevelUpTo10.transform.position.y, -2), 2f);
			
			yield return new WaitForSeconds (2f);
		} else if (PreferenceManager.GetIsLevelComplete (1, 10) && !PreferenceManager.GetIsLevelComplete(1,21)) {
			LevelUpTo20.SetActive (true);
			LevelUpTo10.SetActive (false);
			LevelUpTo30.SetActive (false);
			// The second page counts as one step forward, keeping down one below current.
			down=1;
			current=2;
			Pos10=LevelUpTo20.transform.position;
			LevelUpTo20.transform.position=new Vector3(LevelUpTo20.transform.position.x+850 , LevelUpTo20.transform.position.y, 1);
			iTween.MoveTo (LevelUpTo20, new Vector3 (LevelUpTo20.transform.position.x-850 , LevelUpTo20.transform.position.y, -2), 2f);
			
			yield return new WaitForSeconds (2f);
		} else {
			LevelUpTo30.SetActive (true);
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			current=3;
			down=2;
			Pos10=LevelUpTo30.transform.position;
			LevelUpTo30.transform.position=new Vector3(LevelUpTo30.transform.position.x+850 , LevelUpTo30.transform.position.y, 1);
			iTween.MoveTo (LevelUpTo30, new Vector3 (LevelUpTo30.transform.position.x-850 , LevelUpTo30.transform.position.y, -2), 2f);
			yield return new WaitForSeconds (2f);
		}
	}
	// Update is called once per frame
	void Update () {
		//Check whether animation is completed or not
		if (!isAnimationComplete) {
						return;
				}
		// A press records the start x; a release compares against it; any other frame returns at
		// once.
		if (Input.GetMouseButtonDown (0)) {
						startPos = Input.mousePosition.x;
				} else if (Input.GetMouseButtonUp (0)) {
						//Check is the swipe up or down
						float endPos = Input.mousePosition.x;
						float diff = endPos - startPos;
						// A drag over 100 pixels right pages back and over 100 left pages forward.
						// Example: press at x 400, release at 250 gives diff -150, so
						// DownButtonPressed runs.
						if (diff > 100) {
								UpButtonPressed ();
						} else if (diff < -100) {
								DownButtonPressed ();
						}
				} else {
						return;
				}
	}
	void LevelButtonPress() {
		RaycastHit hit;
		// Casts from the main camera through the pointer; with no hit the method returns.
		if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
			Debug.Log (hit.collider.name);
		} else
			return;
		string myHit = hit.collider.name;
		// The hit collider's name must be a level number as decimal text, since int.Parse throws
		// otherwise.
		int levelPicked=int.Parse(myHit);
		// Only a level already marked complete in the current episode opens the upgrade scene.
		if(PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, levelPicked)){
			Constant.CURRENT_LEVEL=levelPicked;
            Constant.isLevelSelected = true;
            Application.LoadLevel(Constant.SceneNames.UpgradeScene);
	        //load upgrade scene for making new hero...
		}


	}
	/// <summary>
	/// Goes forward one page. From page 1, LevelUpTo10 slides out to local x -779.56 and
	/// LevelUpTo20 is shown. From page 2, LevelUpTo20 slides out and LevelUpTo30 is shown. On page
	/// 3, down rises to 3, is clamped to 2 and isLastPage skips both branches.
	/// </summary>
	void DownButtonPressed() {
		if(down<0)
			down=0;
		bool isLastPage=false;
		down=down+1;
		if(down>2){
			down=2;
			isLastPage=true;
		}
		if(down==1){
			LevelUpTo20.SetActive (false);
			LevelUpTo30.SetActive (false);
			// DoneAnimation, named as the tween's oncomplete, restores this flag and receives the
			// moving page as its parameter.
			isAnimationComplete=false;
			iTween.MoveTo (LevelUpTo10, iTween.Hash ("position", new Vector3 (-779.5649f, 0f, -5.56f), "islocal", true, "time", DOOR_OPEN_CLOSE_TIME,  "oncomplete", "DoneAnimation", "oncompletetarget", this.gameObject, "oncompleteparams", LevelUpTo10));
			LevelUpTo20.SetActive(true);
			current=current+1;
		}
		if(down==2 && isLastPage==false){
			LevelUpTo10.SetActive (false);
			LevelUpTo30.SetActive (false);
			isAnimationComplete=false;
			iTween.MoveTo (LevelUpTo20, iTween.Hash ("position", new Vector3 (-779.5649f, 0f, -5.56f), "islocal", true, "time", DOOR_OPEN_CLOSE_TIME,  "oncomplete", "DoneAnimation", "oncompletetarget", this.gameObject, "oncompleteparams", LevelUpTo20));
			LevelUpTo30.SetActive(true);
			current=current+1;
		}
		// Keeps current within the three pages.
		if(current>3)
			current=3;



	}
	/// <summary>
	/// Goes back one page by sliding the current page out to local x +779.56 and showing the
	/// previous one; on page 1 no case matches and nothing happens.
	/// </summary>
	void UpButtonPressed() {
		switch (current) {
		case 2:
			LevelUpTo10.SetActive (false);
			LevelUpTo30.SetActive (false);
			isAnimationComplete=false;
			iTween.MoveTo (LevelUpTo20, iTween.Hash ("position", new Vector3 (779.5649f,  0f, -5.56f), "islocal", true, "time", DOOR_OPEN_CLOSE_TIME,  "oncomplete", "DoneAnimation", "oncompletetarget", this.gameObject, "oncompleteparams", LevelUpTo20));
			LevelUpTo10.SetActive(true);
			current=current-1;
			down=down-1;
			break;
		case 3:
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			isAnimationComplete=false;
			iTween.MoveTo (LevelUpTo30, iTween.Hash ("position", new Vector3 (779.5649f, 0f, -5.56f), "islocal", true, "time", DOOR_OPEN_CLOSE_TIME,  "oncomplete", "DoneAnimation", "oncompletetarget", this.gameObject, "oncompleteparams", LevelUpTo30));
			LevelUpTo20.SetActive(true);
			current=current-1;
			down=down-1;
			break;
		}
	}
	/// <summary>
	/// Tween callback for a page slide: unblocks input, moves the page back to Pos10, hides it, and
	/// re-enables the collider on each navigation button.
	/// </summary>
	void DoneAnimation(GameObject page) {
		isAnimationComplete=true;
		page.transform.position=Pos10;
		page.SetActive(false);
		backButton.transform.collider.enabled = true;
		nextButton.transform.collider.enabled = true;
	}
	/// <summary>
	/// Records the main menu as the current scene before loading it.
	/// </summary>
	private void BackButtonPressed() {
        Constant.Current_Scene = Constant.Scenes.MainMenu;
		Application.LoadLevel (Constant.SceneNames.MainMenu);
	}
}
