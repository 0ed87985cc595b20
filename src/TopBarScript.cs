/*
 * Drives the top bar showing cash, gold and the fuel gauge, reading every value from
 * PreferenceManager. On start it finds the FuelManager by tag and runs setEnergyData, which shows
 * cash and gold at once, waits two seconds, sizes the fuel bar and then calls setGameData. The
 * gauge is the inner bar's x scale, where a stored fuel of 1 is full and -1 is replaced by full.
 * When arriving from the store, setGameData animates the bar and then loads the current level;
 * updateFuelData draws the refill countdown from FuelManager's timings.
 */
using UnityEngine;
using System;
using System.Collections;

public class TopBarScript : MonoBehaviour
{
    public GameObject fuelBar, fuelInnerBar;
    public TextMesh cashValue;              //cash value text
    bool gameIntialized = false;
    public TextMesh goldValue;             // gold value text
    public TextMesh energrTimer;            //  energy timer
    float minutes = 0, seconds = 0, time;
    FuelManager fuelManager;

    void Start()
    {
        // Must be set before updateFuelData runs, because that method reads the refill timings
        // through this reference.
        fuelManager = GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelManager>();
        StartCoroutine(setEnergyData());

    }

    IEnumerator setEnergyData()
    {
        cashValue.text = PreferenceManager.GetGameCoins().ToString();
        goldValue.text = PreferenceManager.GetGameGold().ToString();
        yield return new WaitForSeconds(2);
        if (PreferenceManager.getFuelValue() == -1)
        {
            PreferenceManager.setFuelValue(1f);
            fuelInnerBar.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            fuelInnerBar.transform.localScale = new Vector3(PreferenceManager.getFuelValue(), 1, 1);
        }
        // A value above 1 hides the refill timer; setGameData, called next, hides it in every case
        // anyway.
        if (PreferenceManager.getFuelValue() > 1)
        {
            energrTimer.gameObject.SetActive(false);
        }
        setGameData();

    }


    //this to populate cash, gold and energy values
    public void setGameData()
    {
        // The flag is cleared before the coroutine starts, so a later setGameData call draws the
        // bar directly instead of loading the level again.
        if (Constant.fromStoreToGamePlay)
        {
            Constant.fromStoreToGamePlay = false;
            StartCoroutine(startProgressBar());
        }
        else
        {
            fuelInnerBar.transform.localScale = new Vector3(PreferenceManager.getFuelValue(), 1, 1);
        }

        cashValue.text = PreferenceManager.GetGameCoins().ToString();
        energrTimer.gameObject.SetActive(false);
        goldValue.text = PreferenceManager.GetGameGold().ToString();
        gameIntialized = true;

    }

    IEnumerator startProgressBar()
    {
        // After this 0.5-second tween, the scale is set to the final value directly, and then the
        // scene named lvl plus the level number (for example lvl3) is loaded.
        iTween.ScaleTo(fuelInnerBar.gameObject, new Vector3(PreferenceManager.getFuelValue(), 1, 1), 0.5f);
        yield return new WaitForSeconds(0.5f);
        fuelInnerBar.transform.localScale = new Vector3(PreferenceManager.getFuelValue(), 1, 1);
        EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL);
        Constant.Current_Scene = Constant.Scenes.Gameplay;
        Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);


    }


    void Update()
    {


    }

    //this updates the fuel bar and the refill timer
    public void updateFuelData()
   {
        //preference value is less than 100%
        if (PreferenceManager.getFuelValue() < 1 && PreferenceManager.getFuelValue() != -1)
        {
            //remaining time until fuel refills
            time = fuelManager.maxSecToRefillFuel - fuelManager.secondsPlayed;
            // With maxSecToRefillFuel 300 and secondsPlayed 175, time is 125, which is also stored
            // as the notification time.
            Constant.timeToNotify = time;
            //calculate timespan using total seconds 
            TimeSpan t = TimeSpan.FromSeconds(time);
            // These are the TimeSpan components, so 125 seconds gives 2 and 5, which are later
            // padded to 02 and 05.
            minutes = t.Minutes;
            seconds = t.Seconds;

            string _m = "00", _s = "00";
            _m = minutes.ToString();
            _s = seconds.ToString();

            if (minutes < 10)
            {
                _m = "0" + minutes.ToString();
            }

            if (seconds < 10)
            {
                _s = "0" + Mathf.RoundToInt(seconds).ToString();
            }


            if (PreferenceManager.getFuelValue() == -1)
            {
                PreferenceManager.setFuelValue(1);
                fuelInnerBar.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                fuelInnerBar.transform.localScale = new Vector3(PreferenceManager.getFuelValue(), 1, 1);
            }

            // At 00:00 the bar is drawn full and the timer stays hidden.
            if ((seconds == 0) && (minutes == 0))
            {
                fuelInnerBar.transform.localScale = new Vector3(1, 1, 1);
                energrTimer.gameObject.SetActive(false);
                return;

            }

            t = TimeSpan.FromSeconds(time);
            minutes = t.Minutes;
            seconds = t.Seconds;

            _m = minutes.ToString();
            _s = seconds.ToString();

            if (minutes < 10)
            {
                _m = "0" + minutes.ToString();
            }

            if (seconds < 10)
            {
                _s = "0" + Mathf.RoundToInt(seconds).ToString();
            }

            // Shown only while fuel is below full and the countdown is above zero; a full or -1
            // gauge hides the timer in the else branch.
            energrTimer.gameObject.SetActive(true);
            energrTimer.text = _m + ":" + _s;



        }
        else
        {
            energrTimer.gameObject.SetActive(false);

        }

    }


    void OnAchievemtsPressed()
    {
        // When signed out, a press only starts sign-in; the achievements list opens on a later
        // press once logged in.
        if (AchievementController.IsLoggedIn())
        {
            AchievementController.DisplayAchievement();
        }
        else
        {
            AchievementController.SignIn();
        }

    }

    public void OnAddCashORGoldPressed()
    {
        // Both the cash and the gold buttons lead to the same store scene.
        Application.LoadLevel(Constant.SceneNames.Store);
    }

}
