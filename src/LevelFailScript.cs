/*
 * Shows the level-fail screen as soon as the object starts: it marks the current scene as
 * LevelFail, then animates the headshot and multikill counts from Constant 0.8 s apart. Afterwards
 * it shows ads and disables buttonsCollider. Back clears the pause flag and loads the main menu;
 * retry reloads the "lvl" scene of the current level.
 */
using UnityEngine;
using System.Collections;

public class LevelFailScript : MonoBehaviour {
	
	
	int tempEpi;
	int tempLevel;
	
	[SerializeField]private TextMesh missionBonusText;
	[SerializeField]private TextMesh timeBonusText;
	[SerializeField]private TextMesh headShotsText;
	[SerializeField]private TextMesh multikillsText;
	int levelStars;
	
	public BoxCollider buttonsCollider;
	int missionBnus;
	int timeBonus;
	int headShots;
	int multikills;
	GameObject pauseButton;
	
	// Use this for initialization
	void Start () {
		Constant.Current_Scene = Constant.Scenes.LevelFail;
		animateGameObjects();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator setTextMeshValues(){
		
		// Enabled for the length of the counter animation and disabled once the ads are requested.
		buttonsCollider.enabled = true;
		headShots = Constant.totalHeadShotsCount;
		multikills = Constant.multiKillsCount;
		
		headShotsText.gameObject.SetActive(true);
		iTween.ScaleTo(headShotsText.gameObject, new Vector3(1,1,1), 0.8f);
		Constant.AnimateText(this, headShotsText, 0, headShots, 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		multikillsText.gameObject.SetActive(true);
		iTween.ScaleTo(multikillsText.gameObject, new Vector3(1,1,1), 0.8f);
		Constant.AnimateText(this, multikillsText, 0, multikills, 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		AdManager.ShowPHContent (AdManager.PH_GAMELEVELCOMPLETE);
		AdManager.showChartBoost();
		
		buttonsCollider.enabled = false;
	}
	
	public	void animateGameObjects() {
		StartCoroutine(setTextMeshValues());
	}

	public void onBackPressed() {
		Constant.isGamePaused = false;
		Application.LoadLevel(Constant.SceneNames.MainMenu);
	}

	/// <summary>
	/// The cast binds before the multiply, so 2.9 gives 20.
	/// </summary>
	int GetCashForRemaingTime(float time){
		return (int)time*10;
	}
	
	/// <summary>
	/// Leaves Constant counters such as totalHeadShotsCount as they are when reloading.
	/// </summary>
	public void onRetryPressed() {
	 Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
	}
}
