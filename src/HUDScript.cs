/*
 * Drives the in-level HUD and its dialogs: bullet and zombie counters, the play timer, pause,
 * retry, the fail and complete panels, fuel and bullet-refill purchases, and the in-level gun
 * store. Start finds the GameplayScript on the object tagged "GameRoot" and the
 * PlayerControlScript on the object tagged "PlayerScript". That same object is kept as
 * TopCenterObj for reading and resetting each gun component's counters. Most actions write shared
 * static state in Constant and PreferenceManager, such as the scene state and the pause flag, then
 * toggle panels or load a scene. GameplayScript calls back into setZombieCount and
 * showLevelCompletePanel. showLevelFailPanel sets GPScript.hasLevelFaild so that the delayed
 * complete dialog is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System;
public class HUDScript : MonoBehaviour {
    /// <summary>
    /// Seconds played in this level. Update advances it only while isTiming is true, and pausing,
    /// failing, completing or leaving for the store clears that flag.
    /// </summary>
    float timer;
    bool isTiming;
	public GameObject PurchaseEnergyDialog;
	public GameObject StorePanel;

    [SerializeField]private GameObject PausePanel;
    [SerializeField]private GameObject SelectedGun;
    [SerializeField]private GameObject LevelFailPanel;
    [SerializeField] private GameObject LevelCompletePanel;
    [SerializeField]private GameObject DialogPanel;
    [SerializeField] private GameObject GameTopbarPanel;
    [SerializeField] private GameObject StoreScenePanel;
    [SerializeField]private GameObject TopCenterObj;
    [SerializeField] private GameObject PurchasePanel;
    [SerializeField] private TextMesh txtBullets;
    [SerializeField] private TextMesh textLevel;
	[SerializeField] private TextMesh txtZombieCount;
    [SerializeField] private tk2dTextMesh purchaseText;
    bool isKnifeGunSelected;
    bool isBubbleGunSelected;
    bool isPistolGunSelected;
    bool isGernadeGunSelected;
    bool isShotGunSelected;
    private PlayerControlScript PlayerScript;
    bool isFading;
    [SerializeField]private GameObject TextSprite;
    /// <summary>
    /// Number of TextSprite toggles in the current blink; fadeEffect resets it to 0 after the
    /// tenth.
    /// </summary>
    int fadeCount;
    [SerializeField]private GameObject Overlay;
 GameplayScript GPScript;
    /// <summary>
    /// Never read in this class; firing state is tracked in HeroTankScript.
    /// </summary>
    bool isFireActive = true;


    void Start()
    {
        Debug.Log("1");
        AdManager.RequestAdMobInterstitial();
        Debug.Log("2");
        Constant.totalHeadShotsCount=0;
        Constant.multiKillsCount = 0;
        // Restarts the timer from 0 for every scene load, since this Start runs each time the
        // level is loaded.
        BeginTimer();
        GameObject.Find("btnFire").transform.collider.enabled = true;
        Constant.timeToCompleteLevel = getTimeToCompleteLevel(Constant.CURRENT_LEVEL);
        // Must be assigned before GetBulletsForGunType below, which reads the gun components from
        // this object.
        TopCenterObj = GameObject.FindWithTag("PlayerScript");
        Constant.totalHeadShotsCount = 0;
        GPScript = GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();
        PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").gameObject.GetComponent<PlayerControlScript>();
        txtBullets.text = "x" + GetBulletsForGunType(PlayerScript.gunType).ToString();
        Debug.Log("3");
        updateHudText();
        textLevel.text = "Level : " + Constant.CURRENT_LEVEL;
        Constant.totalScore = 0;
        Overlay.SetActive(true);
        // The overlay covers the level for its first 2 seconds.
        Invoke("disableOverlay", 2f);
        
        if(Constant.comingFromGameplay)
        {
            // Run through Invoke rather than directly, so it comes after the scene's Start calls,
            // including GameplayScript.Start, which counts the enemies this restore then subtracts
            // from.
            Invoke("applyOldSettings", 0.01f);
        }
        // Overwrites the bullet text set above with the gun's maximum, without the "x" prefix.
        setGunSprite();
        if (GameObject.Find("BGMusic") != null)
        {
            GameObject.Find("BGMusic").GetComponent<BGAudio>().StopGameMusic();
        }
    }

    /// <summary>
    /// Returns 200 for every level; the argument is not read.
    /// </summary>
    private float getTimeToCompleteLevel(int level)
    {
        return 200;
    }
    /// <summary>
    /// Picks a fixed sprite id and the maximum shot count for the equipped gun. Any gun type not
    /// listed leaves both unchanged.
    /// </summary>
    private void setGunSprite()
    {
        GameObject go = GameObject.Find("SelectedGun");
        switch (PlayerScript.gunType)
        {
            case Constant.Guns.KnifeGun:
                go.GetComponent<tk2dSprite>().SetSprite(15);
                txtBullets.text = PlayerScript.GetComponent<KnifeGun>().maxShots.ToString();
                break;
            case Constant.Guns.Pistol:
                go.GetComponent<tk2dSprite>().SetSprite(3);
                txtBullets.text = PlayerScript.GetComponent<Pistol>().maxBullets.ToString();
                break;
            case Constant.Guns.Gernade:
                go.GetComponent<tk2dSprite>().SetSprite(7);
                txtBullets.text = PlayerScript.GetComponent<GrenadeGun>().maxBullets.ToString();
                break;
            case Constant.Guns.BubbleGun:
                go.GetComponent<tk2dSprite>().SetSprite(8);
                txtBullets.text = PlayerScript.GetComponent<BaloonGun>().maxBullets.ToString();
                break;
            case Constant.Guns.ShotGun:
                go.GetComponent<tk2dSprite>().SetSprite(10);
                txtBullets.text = GetBulletsForGunType(PlayerScript.gunType).ToString();
                break;
            default:
                break;
        }
    }
    void ChangeGamePlayBG()
    {
        // The integer overload excludes the upper bound, so num is 1 to 5, and each value selects
        // one background sprite id.
        int num = UnityEngine.Random.Range(1, 6);
        if (num == 1)
        {
            GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(23);
        }
        if (num == 2)
        {
            GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(25);
        }
        if (num == 3)
        {
            GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(28);
        }
        if (num == 4)
        {
            GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(32);
        }
        if (num == 5)
        {
            GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(34);
        }
    }

    /// <summary>
    /// Returns 3 for every gun; the argument is not read.
    /// </summary>
    private int getBulletCount(Constant.Guns gun)
    {
        return 3;
    }

    /// <summary>
    /// Returns 5 for every level; the argument is not read.
    /// </summary>
    private int getEnemyCount(int level)
    {
        return 5;
    }

    /// <summary>
    /// Order matters. The kill count and the survivor names are read from Constant.GameplayData
    /// before resetGameplayData clears them, and deactivateEnemies empties the name list itself.
    /// </summary>
    public void applyOldSettings()
    {
        GPScript.reduceTotalEnemies(Constant.GameplayData.EnemiesKilled);
        GPScript.deactivateEnemies();
        PlayerScript.setBulletsAndScore(Constant.GameplayData.BulletsLeft, Constant.GameplayData.Score);
        Constant.resetGameplayData();
        updateHudText();
    }

    void disableOverlay()
    {
        Overlay.SetActive(false);
    }
	/// <summary>
	/// Called by GameplayScript whenever it recounts living enemies.
	/// </summary>
	public void setZombieCount(){
		txtZombieCount.text=Constant.AliveEnemyCount.ToString();
	}

    private void BeginTimer()
    {
        timer = 0f;
        isTiming = true;
    }


    void Update()
    {
		if(isTiming)
		{
        // Uses scaled deltaTime, so the counter also holds still while the game is paused through
        // timeScale 0.
        timer += Time.deltaTime;
        Constant.secplayed = timer;
		}
    }

    /// <summary>
    /// Shows an interstitial on every press, then reloads the same level only if there is fuel to
    /// spend; otherwise it opens the fuel purchase dialog.
    /// </summary>
    public void onRetryPressed()
    {
        AdManager.ShowAdmonInterstitial();
        Constant.enemyKilledCountInOneBullet = 0;
        Constant.totalHeadShotsCount = 0;
        GameObject.Find("SelectedGun").transform.collider.enabled = true;
        
        if (checkIfEnergyEnough())
        {
            FuelManager.UseFuel();
            // Flags the next scene load as a fresh entry into gameplay for code that reads
            // Constant.fromStoreToGamePlay.
            Constant.fromStoreToGamePlay=true;
            if(GameObject.Find("TopBar") != null)
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
            Constant.Current_Scene = Constant.Scenes.Gameplay; 
            Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
        }
        else
            PurchaseEnergyDialog.SetActive(true);

    }

    /// <summary>
    /// Requires fuel strictly above 0.1. For example, 0.1 returns false and 0.11 returns true.
    /// </summary>
    public bool checkIfEnergyEnough()
    {
        if (PreferenceManager.getFuelValue() <= 0.1)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Costs 10 gold and sets fuel to 1 rather than adding to it. For example, 25 gold becomes 15.
    /// With under 10 gold the store panel opens instead.
    /// </summary>
    public void PurchaseEnergyDialogYesBtnAction()
    {
        if (PreferenceManager.GetGameGold() >= 10)
        {
            PreferenceManager.addGameGold(-10);
            PreferenceManager.setFuelValue(1);
            PurchaseEnergyDialog.SetActive(false);
            if (GameObject.Find("TopBar") != null)
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else
        {
            StorePanel.SetActive(true);
        }
    }
    public void PurchaseEnergyDialogNoBtnAction()
    {
        PurchaseEnergyDialog.SetActive(false);
    }

    public void DialogNoBtnAction()
    {
        DialogPanel.SetActive(false);
    }

    /// <summary>
    /// Stops the timer before leaving, then loads the store scene by its configured name.
    /// </summary>
    public void DialogPurchaseYesBtnAction()
    {
        isTiming = false;
        Constant.Current_Scene = Constant.Scenes.Store;
        Application.LoadLevel(Constant.SceneNames.Store);
    }

    public void DialogPurchaseNoBtnAction()
    {
        StorePanel.SetActive(false);
    }

    /// <summary>
    /// Clears all gun-selection flags, switches the scene state to the gun store, refreshes its gun
    /// data and hides the gameplay top bar.
    /// </summary>
    public void SwtichGunButtonPressed()
    {
        isPistolGunSelected = false;
        isGernadeGunSelected = false;
        isKnifeGunSelected = false; 
        isShotGunSelected = false;
        isBubbleGunSelected = false;
        Constant.Current_Scene = Constant.Scenes.StoreGunScene;
        StoreScenePanel.SetActive(true);
        PurchasePanel.GetComponent<PurchaseGunScript>().setGunData();
        GameTopbarPanel.SetActive(false);

        // Advances the tutorial only on tutorial levels 2 and 5, and only while that tutorial is
        // not marked as played.
        if (GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(2) && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2)
        {
            GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
        }
        if (GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(5) && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5)
        {
            GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
        }

    }

    public void BackPressedInLevelPlay()
    {
        StoreScenePanel.SetActive(false);
        Constant.Current_Scene = Constant.Scenes.Gameplay;
        GameTopbarPanel.SetActive(true);
    }

    /// <summary>
    /// Shows the fail panel only if neither result panel is active, so a repeated call does
    /// nothing. Setting hasLevelFaild stops GameplayScript's pending complete dialog.
    /// </summary>
    public void showLevelFailPanel()
    {
        Constant.enemyKilledCountInOneBullet = 0;
        if (!LevelCompletePanel.activeSelf && !LevelFailPanel.activeSelf)
        {
            isTiming = false;
            // Disables the fire and gun-switch colliders so taps no longer reach them behind the
            // panel.
            GameObject.Find("btnFire").transform.collider.enabled = false;
            SelectedGun.transform.collider.enabled = false;
            Constant.Current_Scene = Constant.Scenes.LevelFail;
            EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Failure");
            GPScript.hasLevelFaild = true;
            
            LevelFailPanel.SetActive(true);
            
         }
    }

    /// <summary>
    /// Raises the panel 10 units, waits 1 second, activates it and tweens it to y = -2.5 over 0.5
    /// seconds.
    /// </summary>
    IEnumerator showLevelFailScreen()
    {
        LevelFailPanel.transform.position = new Vector3(LevelFailPanel.transform.position.x, LevelFailPanel.transform.position.y + 10, LevelFailPanel.transform.position.z);
        yield return new WaitForSeconds(1f);
        LevelFailPanel.SetActive(true);
        iTween.MoveTo(LevelFailPanel, new Vector3(LevelFailPanel.transform.position.x, -2.5f, LevelFailPanel.transform.position.z), 0.5f);
        yield return new WaitForSeconds(.5f);
    }

    /// <summary>
    /// Skipped when the fail panel is already showing. Otherwise it stops input and the timer, logs
    /// success, and animates the panel in.
    /// </summary>
    public void showLevelCompletePanel()
    {
        if (!LevelFailPanel.activeSelf)
        {
            // A last bullet that killed more than one enemy counts as one multi-kill before the
            // counter is cleared.
            if (Constant.enemyKilledCountInOneBullet > 1)
            {
                Constant.enemyKilledCountInOneBullet = 0;
                Constant.multiKillsCount++;
            }
            Constant.enemyKilledCountInOneBullet = 0;
            isTiming = false;
            GameObject.Find("btnFire").transform.collider.enabled = false;
            SelectedGun.transform.collider.enabled = false;
            Constant.Current_Scene = Constant.Scenes.LevelComplete;
            EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Success");

           
            StartCoroutine(levelCompletePanelAnim());
        }
    }

    private IEnumerator levelCompletePanelAnim()
    {
        yield return new WaitForSeconds(1f);
        // Moves the panel 1000 units up, then tweens it back down by 1000 from that point, so it
        // ends at its scene position. For example, y 0 goes to 1000 and back to 0.
        LevelCompletePanel.transform.position = new Vector3(LevelCompletePanel.transform.position.x, LevelCompletePanel.transform.position.y + 1000, LevelCompletePanel.transform.position.z);
        LevelCompletePanel.SetActive(true);
        iTween.MoveTo(LevelCompletePanel, new Vector3(LevelCompletePanel.transform.position.x, LevelCompletePanel.transform.position.y - 1000, LevelCompletePanel.transform.position.z), 0.5f);
        yield return new WaitForSeconds(.5f);
        // Waits for the 0.5 second tween to finish before starting the panel's own animations.
        LevelCompletePanel.GetComponent<LevelCompleteScript>().animateGameObjects();
    } 

    public void onPausePressed()
    {

        isTiming = false;
        GameObject.Find("btnFire").transform.collider.enabled = false;
        SelectedGun.transform.collider.enabled = false;
        Constant.Current_Scene = Constant.Scenes.GamePause;
        // GameplayScript.LateUpdate turns this flag into timeScale 0 from the next frame.
        Constant.isGamePaused = true;
        if(PausePanel!=null)
        PausePanel.SetActive(true);
    }

    public void updateHudText()
    {
    }

    public void consumeAndUpdateHunterDetails()
    {
        PreferenceManager.consumeHunterWeapon();
        updateHudText();
    }

    /// <summary>
    /// Shows the refill button with its scale animation every time. isFading keeps a second call
    /// from stacking another repeating blink.
    /// </summary>
    public void startFading()
    {
        bulletsRefillButton.SetActive(true);
        bulletsRefillButton.GetComponent<ScaleUpDownAnimation>().enabled=true;
        if (!isFading)
        {
            isFading = true;
            // First toggle is immediate, then one every 0.25 seconds on scaled time.
            InvokeRepeating("fadeEffect", 0, 0.25f);
        }
    }

    public void fadeEffect()
    {
        fadeCount++;
        TextSprite.SetActive(!TextSprite.activeSelf);
        // Ten toggles leave TextSprite in its starting state and end the blink, about 2.25 seconds
        // after it began.
        if (fadeCount >= 10)
        {
            fadeCount = 0;
            isFading = false;
            CancelInvoke("fadeEffect");
        }
    }

    public void animateBullet()
    {
    }
    [SerializeField]
    private GameObject bulletsRefillButton;
    /// <summary>
    /// Hides the refill button, sets the shared bullet total to 5, zeroes every gun's shot counter
    /// and unpauses the game.
    /// </summary>
    public void refillBullets()
    {
        if (bulletsRefillButton != null)
        {
            bulletsRefillButton.audio.Play();
            bulletsRefillButton.SetActive(false);
        }
        Constant.enableBulletAnimation = false;
        Constant.isBulletsRefilled = true;
        Constant.totalBullets = 5;

        if (GameObject.Find("txtBullets") != null)
        {
            TextMesh txt = GameObject.Find("txtBullets").GetComponent<TextMesh>();
            txt.text = "x " + Constant.totalBullets;
        }
        // The lookup by name only gates the reset; the counters are cleared on TopCenterObj, the
        // object tagged "PlayerScript".
        if (GameObject.Find("topCenter") != null)
        {
            TopCenterObj.GetComponent<KnifeGun>().shotCounter = 0;
            TopCenterObj.GetComponent<BaloonGun>().counterBullet = 0;
            TopCenterObj.GetComponent<Pistol>().counterBullet = 0;
            TopCenterObj.GetComponent<GrenadeGun>().counterBullet = 0;
        }
        Constant.Current_Scene = Constant.Scenes.Gameplay;
        Constant.isGamePaused = false;


    }
    public int maxBullets = 10;
    public int counterBullet;
    public Bullet BulletPrefab;
    public float BULLETSPEED;

    public void FireBulletButtonPressed()
    {
        // Also settles the previous bullet's multi-kill count, then shows what is left. For
        // example, with maxBullets 10 and counterBullet 0 it shows "x10".
        if (maxBullets >= counterBullet)
        {
            if (Constant.enemyKilledCountInOneBullet > 1)
            {
                Constant.enemyKilledCountInOneBullet = 0;
                Constant.multiKillsCount++;
            }
            else
                Constant.enemyKilledCountInOneBullet = 0;

            txtBullets.text = "x" + (maxBullets - counterBullet).ToString();
        }
    }

    public void ShowPanelforBulletRefill()
    {
        DialogPanel.SetActive(true);
    }
    /// <summary>
    /// Zeroes the counter and starts a Google Play in-app purchase through Prime31 before closing
    /// the dialog.
    /// </summary>
    public void DialogPanelYesButtonAction()
    {
        counterBullet = 0;
        int coinsPerBullet = GetCoinsForGunType(PlayerScript.gunType);
        Prime31.GoogleIAB.purchaseProduct("pcs.brefill");
        DialogPanel.SetActive(false);
    }
    public void updateBulletStatus()
    {
        // Shows the full count for the equipped gun, without the "x" prefix, and zeroes every
        // gun's shot counter.
        txtBullets.text = GetBulletsForGunType(PlayerScript.gunType).ToString();
        TopCenterObj.GetComponent<KnifeGun>().shotCounter = 0;
        TopCenterObj.GetComponent<BaloonGun>().counterBullet = 0;
        TopCenterObj.GetComponent<Pistol>().counterBullet = 0;
        TopCenterObj.GetComponent<GrenadeGun>().counterBullet = 0;
    }

    public void DialogPanelNoButtonAction()
    {
        DialogPanel.SetActive(false);
    }

    private int GetCoinsForGunType(Constant.Guns gunType)
    {
        return 250;
    }
    /// <summary>
    /// Reads the maximum from the matching gun component on TopCenterObj; shotgun returns 7 and any
    /// other type 8.
    /// </summary>
    private int GetBulletsForGunType(Constant.Guns gunType)
    {
        switch (gunType)
        {
            case Constant.Guns.KnifeGun:
                return (TopCenterObj.GetComponent<KnifeGun>().maxShots);
                

            case Constant.Guns.Pistol:
                return (TopCenterObj.GetComponent<Pistol>().maxBullets);


            case Constant.Guns.BubbleGun:
                return (TopCenterObj.GetComponent<BaloonGun>().maxBullets);


            case Constant.Guns.ShotGun:
                return 7;


            case Constant.Guns.Gernade:
                return (TopCenterObj.GetComponent<GrenadeGun>().maxBullets);

            default:
                return 8;
        }
    }

    public void onRefillBullets()
    {
    }
}
