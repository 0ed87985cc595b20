/*
 * Tracks a level's enemies and decides when the level is complete, keeping totals in the shared
 * static Constant fields that the HUD and reloaded scenes read. Start counts the children of
 * enemyContainer. Each kill reported to OnEnemyKilled recounts the living objects tagged "enemy",
 * updates the HUD count and the achievements, and after the last kill starts a delayed call to
 * HUDScript.showLevelCompletePanel. setGameplayData and getActiveEnemies save kills, bullets,
 * score and the names of active enemies into Constant.GameplayData. After a reload,
 * HUDScript.applyOldSettings replays that record through reduceTotalEnemies and deactivateEnemies.
 * LateUpdate turns Constant.isGamePaused into Time.timeScale every frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class GameplayScript : MonoBehaviour
{
    private TextMesh hummingMissileCount;
    public TextMesh totalCoins;
    public TextMesh totalFuel;
    tk2dSprite Background;
    public GameObject enemyContainer;
    /// <summary>
    /// Starts as the number of direct children of enemyContainer and drops with each
    /// onTankDestroyed or reduceTotalEnemies call. The difference from Constant.totalEnemies is
    /// reported as kills.
    /// </summary>
    int totalEnemies;
    /// <summary>
    /// Seconds between the final kill and the level-complete panel. Invoke and WaitForSeconds both
    /// run on scaled time, so this delay stalls while LateUpdate holds timeScale at 0.
    /// </summary>
    private const float LVLCOMPLETE_DELAY = 2f;
    public bool isLevelComplete;
    public bool hasLevelFaild = false;
    public HUDScript hud;

    void Start()
    {
        // Runs first and needs hud assigned, because each living enemy found pushes its count
        // straight to the HUD.
        updateEnemyCount();
        Constant.totalEnemyCount = 30;
        Constant.isGamePaused = false;
        calculateEnemiesCount();
        
    }
	/// <summary>
	/// Counts objects tagged "enemy" whose Enemy component reports isAlive, writing the running
	/// count to Constant.AliveEnemyCount as it goes. If none are alive, the stored count keeps its
	/// previous value.
	/// </summary>
	public void updateEnemyCount(){
		int count=0;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy")) {
			if(go.GetComponent<Enemy>()!=null && go.GetComponent<Enemy>().isAlive ){
				count=count+1;
				Constant.AliveEnemyCount=count;
				hud.setZombieCount();
			}
		}

	}
    public void onRetryPressed()
    {
        Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
    }
    public void onTankDestroyed(string objectName)
    {
        // Decremented before setGameplayData so the saved kill count already includes this tank.
        totalEnemies--;
        setGameplayData();
        if (Constant.totalEnemyCount == 0)
        {
            Debug.LogError("LevelCOmplere");
            isLevelComplete = true;
            Invoke("onLevelComplete", LVLCOMPLETE_DELAY);
        }
    }
	
	/// <summary>
	/// Called per kill. It adds to the lifetime kill total, then recounts living enemies; the HUD
	/// and achievement checks run once for each living enemy found.
	/// </summary>
	public void OnEnemyKilled(){
        int count = 0;
        Constant.totalKilledEnemiesCount++;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy")) {
			if(go.GetComponent<Enemy>()!=null && go.GetComponent<Enemy>().isAlive ){
				count=count+1;
                Debug.Log(count);
				Constant.AliveEnemyCount=count;
				hud.setZombieCount();
                showAchievements();
            }
		}
		// With no enemies alive the loop never writes the count, so 0 is set here. isLevelComplete
		// stops a later kill from starting a second dialog.
		if(count == 0 && !isLevelComplete)
		{
			isLevelComplete = true;
			Constant.AliveEnemyCount=0;
			hud.setZombieCount();
            showAchievements();
			StartCoroutine(showLevelCompleteDialog());
		}
	}
	/// <summary>
	/// Saves the lifetime kill total, then unlocks by range. For example, 7 kills falls only in the
	/// 5–9 band and unlocks A_KILLED5ENERMY.
	/// </summary>
	private void showAchievements()
	{
        PreferenceManager.setToTalKilledEnemies(Constant.totalKilledEnemiesCount);
        if (PreferenceManager.totalKilledEnemies() >= 1 && PreferenceManager.totalKilledEnemies() < 5)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLEDFIRSTENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 5 && PreferenceManager.totalKilledEnemies() < 10)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED5ENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 10 && PreferenceManager.totalKilledEnemies() < 20)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED10ENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 20 && PreferenceManager.totalKilledEnemies() < 50)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED20ENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 50 && PreferenceManager.totalKilledEnemies() < 100)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED50ENERMY);
        }
        // The top three tiers have no upper bound, so 300 kills unlocks both the 100 and the 250
        // achievement on every call.
        if (PreferenceManager.totalKilledEnemies() >= 100)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED100ENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 250)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED250ENERMY);
        }
        if (PreferenceManager.totalKilledEnemies() >= 500)
        {
            AchievementController.UnlockAchievement(AchievementController.A_KILLED500ENERMY);
        }

    }
	/// <summary>
	/// Waits LVLCOMPLETE_DELAY seconds, then shows the panel unless HUDScript.showLevelFailPanel
	/// has set hasLevelFaild in the meantime.
	/// </summary>
	private IEnumerator showLevelCompleteDialog()
	{
		yield return new WaitForSeconds(LVLCOMPLETE_DELAY);
        if (!hasLevelFaild)
        {
            hud.showLevelCompletePanel();
        }
	}

    public void setGameplayData()
    {
        // Kills are derived from the starting count. For example, 8 children at Start with 5 left
        // gives EnemiesKilled = 3.
        Constant.GameplayData.EnemiesKilled = (Constant.totalEnemies - totalEnemies);
        Constant.GameplayData.BulletsLeft = Constant.totalBullets;
        Constant.GameplayData.Score = Constant.totalScore;
        getActiveEnemies();
    }

    void LateUpdate()
    {
        // Reapplied every frame, so setting Constant.isGamePaused anywhere freezes or resumes
        // physics, Invoke timers and WaitForSeconds coroutines.
        Time.timeScale = Constant.isGamePaused == true ? 0 : 1;
    }

    public int getTotalEnemies()
    {
        return totalEnemies;
    }

    private void calculateEnemiesCount()
    {
        // Iterates only the direct children, and counts inactive ones too. totalEnemies starts at
        // 0 on each scene load.
        foreach (Transform child in enemyContainer.transform)
        {
            totalEnemies++;
        }
        Constant.totalEnemies = totalEnemies;
    }

    void OnDestroy()
    {
    }
    /// <summary>
    /// Used after a reload to subtract the kills recorded before it, so later kill counts stay
    /// measured against the full level.
    /// </summary>
    public void reduceTotalEnemies(int count)
    {
        totalEnemies = totalEnemies - count;
    }

    public void getActiveEnemies()
    {
        // Cleared first so the list holds only the children active right now, keyed by GameObject
        // name.
        Constant.GameplayData.EnemiesRemainingName.Clear();
        foreach (Transform child in enemyContainer.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Constant.GameplayData.EnemiesRemainingName.Add(child.gameObject.name);
            }
        }
    }

    public void deactivateEnemies()
    {
        foreach (Transform child in enemyContainer.transform)
        {
            // Matching is by name, so any child that shares a name with a recorded survivor also
            // stays active. The list is cleared afterwards, so this runs once per saved record.
            if (!Constant.GameplayData.EnemiesRemainingName.Contains(child.gameObject.name))
            {
                child.gameObject.SetActive(false);
            }
        }
        Constant.GameplayData.EnemiesRemainingName.Clear();
    }

    /// <summary>
    /// Swaps sprite ids on walls and doors, which must already carry a tk2dSprite, to the ids
    /// returned by Constant.ClassSpriteID. Objects without a sprite are skipped.
    /// </summary>
    public void changeGraphics()
    {
        GameObject[] ConcreteWalls = GameObject.FindGameObjectsWithTag("ConcreteWall");
        GameObject[] ReflectingWalls = GameObject.FindGameObjectsWithTag("ReflectingWall");
        GameObject[] woodenMovePieces = GameObject.FindGameObjectsWithTag("WoodenMovePieces");
        GameObject[] buttonWallDoors = GameObject.FindGameObjectsWithTag("ButtonWallDoor");

        foreach (GameObject go in ConcreteWalls)
        {
            tk2dSprite tkSprite = go.GetComponent<tk2dSprite>();
            if (tkSprite)
            {
                tkSprite.spriteId = Constant.ClassSpriteID.getConcreteBlockId();
            }
        }
        foreach (GameObject go in ReflectingWalls)
        {
            // Objects named exactly "StreetLight" keep their sprite even though they carry the
            // ReflectingWall tag.
            if (!go.name.Equals("StreetLight"))
            {
                tk2dSprite tkSprite = go.GetComponent<tk2dSprite>();
                if (tkSprite)
                {
                    tkSprite.spriteId = Constant.ClassSpriteID.getReflectiveBlockId();
                }
            }
        }

        foreach (GameObject go in buttonWallDoors)
        {
            tk2dSprite tkSprite = go.GetComponent<tk2dSprite>();
            if (tkSprite)
            {
                // A case-sensitive "left" anywhere in the name selects the left-door id; every
                // other door gets the right-door id.
                tkSprite.spriteId = ((go.name.Contains("left")) ? Constant.ClassSpriteID.getLeftDoorIds() : Constant.ClassSpriteID.getRightDoorIds());
            }
        }

        
    }

    public void setHummingMissileCount()
    {
        // Shows the stored hunter weapon count as, for example, "x 3".
        hummingMissileCount.text = "x " + PreferenceManager.getHunterWeaponCount();
    }

}
