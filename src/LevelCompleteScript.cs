/*
 * Runs the level-complete screen once animateGameObjects is called. setLevelCompleteData records
 * progress, shows ads and possibly the rate-us panel, rates the level 1 to 3 stars from leftover
 * bullets, awards cash, saves the best rating and starts setTextMeshValues. That coroutine awards
 * gold for headshots and multikills, animates the two counters 0.8 s apart, then hands off to
 * showLevelStars, which colours the earned medals and pops all three in. Button handlers reset
 * shared counters in Constant and load the next, same or level-select scene. Most state lives in
 * static Constant and PreferenceManager values shared across scenes.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteScript : MonoBehaviour {
	
	[SerializeField] private GameObject RateUsPanel;
	
	public BoxCollider buttonsCollider;
	
	[SerializeField] private TextMesh missionBonusText;
	[SerializeField] private TextMesh timeBonusText;
	[SerializeField] private TextMesh headShotsText;
	[SerializeField] private TextMesh multikillsText;
	
	int goldGainedValue;
	int cashGainedValue;
	int tempEpi;
	int tempLevel;
	int levelStars;
	int missionBnus;
	int timeBonus;
	int headShots;
	int multikills;
	int goldSpriteId = 8;
	int gold1SpriteId = 2;
	int gold2SpriteId = 13;
	
	GameObject pauseButton;
	public tk2dSprite[] Medals;
	[SerializeField] private GameObject medalParent;
	[SerializeField] private GameObject Details;
	
	int headshots;
	int multiKill;
	
	// Use this for initialization
	void Start () {
	}
	
	void setLevelCompleteData(){
		
		// Stays enabled for the whole reveal and is switched off at the end of showLevelStars.
		buttonsCollider.enabled = true;
		
		PreferenceManager.setCurrentLevel();
		
		Constant.LEVEL_BONUS = Constant.CURRENT_LEVEL * 100;
		
		AdManager.showAdmob();
		
		Constant.leveCounter++;
		Constant.Current_Scene = Constant.Scenes.LevelComplete;
		// Rate-us appears only if not yet rated, on every third completion counted in leveCounter,
		// and once episode 1 level 5 is complete.
		if(!PreferenceManager.getRatedUs() && Constant.leveCounter%3 == 0 && PreferenceManager.GetIsLevelComplete(1, 5)){
			Debug.Log("showing rate us");
			RateUsPanel.SetActive(true);
		}
		
		int availableBullets = Constant.totalBullets;
		// Example with StarsMargin 2 and 5 enemies: 7 bullets give 7 - 2 = 5 <= 5, 3 stars; 8
		// bullets give 8 - 1 - 2 = 5, 2 stars; 9 or more give 1 star.
		if(availableBullets - Constant.StarsMargin <= Constant.totalEnemies)
			levelStars = 3;
		else if(availableBullets - 1 - Constant.StarsMargin == Constant.totalEnemies)
			levelStars = 2;
		else
			levelStars = 1;
		
		// Cleared after being read so the next level counts bullets from zero.
		Constant.totalBullets = 0;
		int oldScore = PreferenceManager.getLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL);
		int addCash = 0;
		// Cash is paid on every completion until the level is stored with 3 stars; e.g. 2 stars in
		// episode 3 pay 6.
		if(oldScore != 3) {
			addCash = levelStars * Constant.CURRENT_EPISODE;
			PreferenceManager.addGameCoins(addCash);
		}
		
		PreferenceManager.setLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL, levelStars > oldScore ? levelStars : oldScore);
		
		// Level 1 is overwritten to 3 stars after cash and the best rating were computed from the
		// real result.
		if(Constant.CURRENT_LEVEL == 1){
			levelStars = 3;
			PreferenceManager.setLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL, levelStars); //for tutorial level we will give 3 stars
		}
		
		PreferenceManager.setPlayedLevel();
		
		StartCoroutine(setTextMeshValues());
	}
	
	IEnumerator setTextMeshValues(){
		PreferenceManager.setTutorialPlayed(Constant.CURRENT_LEVEL); //Marking that all tut levels are played
		int missionBonus = getMissionBonus(Constant.CURRENT_LEVEL);
		int timeBonus = (int)getTimeBonus(Constant.CURRENT_LEVEL);
		
		// Gold is awarded only while the next level is not yet marked complete; the flag set below
		// stops repeats on replay, and headshots and multiKill then stay 0 so the counters animate
		// to 0.
		if(!PreferenceManager.GetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1)) {
			headshots = getHeadShots();
			multiKill = getMultiKillss();
			PreferenceManager.addGameGold(headshots);
			PreferenceManager.addGameGold(multiKill);
			if(PreferenceManager.getLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL) == 3) 
				PreferenceManager.addGameGold(1);	
		}
		
		PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1, true);
		
		headShotsText.gameObject.SetActive(true);
		iTween.ScaleTo(headShotsText.gameObject, new Vector3(1,1,1), 0.8f);
		Constant.AnimateText(this, headShotsText, 0, headshots, 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		multikillsText.gameObject.SetActive(true);
		iTween.ScaleTo(multikillsText.gameObject, new Vector3(1,1,1), 0.8f);
		Constant.AnimateText(this, multikillsText, 0, multiKill, 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		StartCoroutine(showLevelStars());
	}
	
	IEnumerator showRateUsPanelAnim() {
		yield return new WaitForSeconds(1);
		
		RateUsPanel.transform.position = new Vector3(RateUsPanel.transform.position.x, RateUsPanel.transform.position.y + 1000, RateUsPanel.transform.position.z);
		RateUsPanel.SetActive(true);
		
		iTween.MoveTo(RateUsPanel, new Vector3(RateUsPanel.transform.position.x, RateUsPanel.transform.position.y - 1000, RateUsPanel.transform.position.z), 0.5f);
		
		yield return new WaitForSeconds(0.5f);		
	}
	
	IEnumerator showLevelStars(){
		// Only the first levelStars medals get gold sprite ids; the rest keep their current sprite
		// but are still popped in below.
		for(int i = 0 ; i < levelStars; i++) {
			if(i == 0)
				Medals[0].spriteId = goldSpriteId;
			if(i == 1)
				Medals[1].spriteId = gold1SpriteId;
			if(i == 2)
				Medals[2].spriteId = gold2SpriteId;
		}
		
		Medals[0].gameObject.SetActive(true);
		iTween.ScaleTo(Medals[0].gameObject, new Vector3(1,1,1), 0.2f);
		yield return new WaitForSeconds(0.2f);
		
		Medals[1].gameObject.SetActive(true);
		iTween.ScaleTo(Medals[1].gameObject, new Vector3(1,1,1), 0.2f);
		yield return new WaitForSeconds(0.2f);
		
		Medals[2].gameObject.SetActive(true);
		iTween.ScaleTo(Medals[2].gameObject, new Vector3(1,1,1), 0.2f);
		yield return new WaitForSeconds(0.2f);
		
		AdManager.ShowPHContent (AdManager.PH_GAMELEVELCOMPLETE);
		AdManager.showChartBoost();
		
		buttonsCollider.enabled = false;
	}

	int getMissionBonus(int level){
		return 50;
	}
	
	/// <summary>
	/// Bonus is 120 minus seconds played, never below 1; e.g. 45 s gives 75 and 130 s gives 1,
	/// truncated to int by the caller.
	/// </summary>
	float getTimeBonus(int level){
		float time = Constant.secplayed;
		float timeBonus = getTimeToClearLevel(Constant.CURRENT_LEVEL);
		if((timeBonus - time) > 0)
			return timeBonus - time;
		return 1;
	}

	float getTimeToClearLevel(int level){
		return 120f;
	}
	
	int getHeadShots(){
		return Constant.totalHeadShotsCount;
	}
	
	int getMultiKillss(){
		return Constant.multiKillsCount;
	}
	
	public void animateGameObjects() {
		StartCoroutine(animateGameObjectData());
	}
	
	IEnumerator animateGameObjectData() {
		setLevelCompleteData();
		
		yield return new WaitForSeconds(0.2f);
	}
	void Update () {
	}
	
	public void onUpgradePressed() {
		AdManager.ShowAdmonInterstitial();
		Application.LoadLevel(Constant.SceneNames.Level_Select);
	}
	
	
	
	public void onBackPressed() {
		AdManager.ShowAdmonInterstitial();
		Constant.totalHeadShotsCount = 0;
		Application.LoadLevel(Constant.SceneNames.Level_Select);
	}
	public void onNextPressed() {
		Constant.totalHeadShotsCount = 0;
		// After the last level of an episode the next episode starts at level 1; on the final
		// episode the level wraps to 1 without changing episode. The scene name holds only the
		// level number.
		if(Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE && Constant.CURRENT_EPISODE != Constant.TOTAL_EPISODE){
			Constant.CURRENT_LEVEL = 1;
			Constant.CURRENT_EPISODE++;
		} else
			Constant.CURRENT_LEVEL = (Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE) ? 1 : Constant.CURRENT_LEVEL + 1;
		
			Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
	}
	public void onRetryPressed() {
		AdManager.ShowAdmonInterstitial();
		Constant.totalHeadShotsCount = 0;
		Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
	}
	
	/// <summary>
	/// Moves Details with a bounce; on completion onDoorOpenCloseComplete starts a punch rotation.
	/// </summary>
	public	void playAnimation() {
		Vector3 amount = new Vector3(-45,  50F, -1);
		Hashtable args = new Hashtable();
		args.Add("position", amount);
		args.Add("time", 1);
		args.Add("oncompletetarget", gameObject);
		args.Add("oncomplete", "onDoorOpenCloseComplete");
		args.Add("islocal", true);
		args.Add("easetype", iTween.EaseType.easeOutBounce);
		
		iTween.MoveTo(Details, args);
		
	}
	
	/// <summary>
	/// Registers itself as its own oncomplete callback, so the punch repeats until the tween is
	/// stopped.
	/// </summary>
	void onDoorOpenCloseComplete() {
		Vector3 amount = new Vector3(-45,  50F, -1);
		Hashtable args = new Hashtable();
		args.Add("amount", amount);
		args.Add("time", 1);
		args.Add("oncompletetarget", gameObject);
		args.Add("oncomplete", "onDoorOpenCloseComplete");
		args.Add("islocal", true);
		args.Add("easetype", iTween.EaseType.easeOutBounce);
		
		iTween.PunchRotation(Details, args);
	}
	
	/// <summary>
	/// The cast binds before the multiply, so 3.7 gives 3 * 10 = 30.
	/// </summary>
	int GetCashForRemaingTime(float time){
		return (int)time*10;
	}
}
