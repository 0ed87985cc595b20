/*
 * Tracks a fuel meter that refills as time passes, including time while the app is closed.
 * secondsPlayed counts up to maxSecToRefillFuel, and fuelValue is that count as a fraction from 0
 * to 1, saved through PreferenceManager. Start sets the static instance, so most static accessors
 * work only after Start has run. Pausing or quitting saves the fraction and the close time.
 * Resuming, which Start also does, rebuilds secondsPlayed from the saved fraction plus the
 * wall-clock seconds since close.
 */
using UnityEngine;
using System;

public class FuelManager : MonoBehaviour
{
	public float secondsPlayed;
	public float maxSecToRefillFuel = 10 * 60;

	public float maxFuel = 100;

	public float fuelPerLevel = 10;

	public float totalSeconds = 5000 * 36;

	public static float FuelValue {
		
		get {
			// Converts the fraction to fuel units; for example, 0.35 with maxFuel 100 gives 35.
			return fuelValue * instance.maxFuel;
		}
	}

	public static float FuelValueMax {
		
		get {
			return instance.maxFuel;
		}
	}

	public static float FuelPercentage {
		
		get {
			return fuelValue;
		}
	}

	public static float RemainingSeconds {
		get {
			// For example, a fraction of 0.25 with 600 seconds to refill leaves 450 seconds.
			return (1.0f - fuelValue) * instance.maxSecToRefillFuel;
		}
	}

	
	private static FuelManager instance;
	private static float fuelValue;
	private static float fuelValuePreviousSession;
	private static float TimerPerOneFuel = 60;
	
	void Awake()
	{
		
	}
	void Start()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
		print("Hook for android");
		OnApplicationPause(false);
	}


	void Update()
	{
		secondsPlayed += Time.deltaTime;
		if(secondsPlayed > maxSecToRefillFuel){
			secondsPlayed = maxSecToRefillFuel;
		}
		// A stored value of exactly 1 keeps the meter pinned at full.
		if(PreferenceManager.getFuelValue() == 1){
			secondsPlayed = maxSecToRefillFuel;
		}
		fuelValue = secondsPlayed/maxSecToRefillFuel;

		// The value is written back only while the stored value is in [0, 1) and a TopBar exists
		// to show it.
		if (secondsPlayed <= maxSecToRefillFuel && PreferenceManager.getFuelValue() < 1 
				&& PreferenceManager.getFuelValue() >= 0 && GameObject.Find("TopBar") != null) {
			PreferenceManager.setFuelValue(fuelValue);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().updateFuelData();
		}
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true) {
			PreferenceManager.setGameCloseTime();
			PreferenceManager.setFuelValue(fuelValue);
		} else {
			print ("OnApplicationResume");
			
			fuelValuePreviousSession = PreferenceManager.getFuelValue();
			secondsPlayed = maxSecToRefillFuel * fuelValuePreviousSession;
			
			DateTime previousSessionCloseTime = PreferenceManager.getGameCloseTime ();
			// MinValue means no close time was saved, so no offline time is added.
			if(previousSessionCloseTime != DateTime.MinValue){
				secondsPlayed += (float)(DateTime.Now - previousSessionCloseTime).TotalSeconds;
			}
			
			if(secondsPlayed > maxSecToRefillFuel){
				secondsPlayed = maxSecToRefillFuel;
			}
			fuelValue = secondsPlayed / maxSecToRefillFuel;
		}
	}

	private void FillFuelLocal()
	{
		secondsPlayed = maxSecToRefillFuel;
		fuelValue = secondsPlayed/maxSecToRefillFuel;
		PreferenceManager.setFuelValue(fuelValue);
	}
	
	public static void FillFuel()
	{
		instance.FillFuelLocal();
	}
	
	private void UseFuelLocal()
	{
		// With the defaults this removes 10/100, which is 0.1 of the tank.
		fuelValue -= fuelPerLevel/maxFuel;
		if (fuelValue < 0)
		{
			fuelValue = 0;
		}
		secondsPlayed = maxSecToRefillFuel*fuelValue;
		PreferenceManager.setFuelValue(fuelValue);
	}
	
	public static void UseFuel()
	{
		instance.UseFuelLocal();
	}
	
	public static bool HasEnoughFuelToPlay()
	{
		// Compares in units, so with maxFuel 100 and fuelPerLevel 10, at least 10 units are
		// needed.
		if (FuelValue >= instance.fuelPerLevel)
		{
			return true;
		}

		return false;
	}

	void OnApplicationQuit()
	{
		PreferenceManager.setGameCloseTime();
		PreferenceManager.setFuelValue(fuelValue);
	}
	public static int getTimeToFill(){
		return (int)Constant.timeToNotify;
	}
	
};
