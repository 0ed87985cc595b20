/*
 * Drives the upgrade scene's gun store. Start plays music, slides the panel in, logs the visit and
 * reads prices and gold, then hides the buttons of guns already bought. The pistol and shotgun
 * handlers buy a gun when cash allows, and otherwise open the store dialog. The next button spends
 * fuel to start play, and the energy dialog exchanges 10 gold for fuel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StorePurchaseGunScript : MonoBehaviour
{

	public GameObject Panel, PurchaseEnergyDialog;
	public TextMesh totalCashText;
	public tk2dTextMesh knifeGunPrice;
	public tk2dTextMesh bubbleGunPrice;
	public TextMesh pistolGunPrice;
	public tk2dTextMesh gernadeGunPrice;
	public TextMesh shotGunPrice;
    public TextMesh knifeGunCount, bubbleGunCount, pistolGunCount, gernadeGunCount, shotGunCount;
	
	public GameObject DialogPanel;
	public GameObject NextButton;
	public GameObject knifeGunButton, bubbleGunButton, pistolGunButton, gernadeGunButton, shotGunButton;

	private int[] GunsPrice = null;
	private int totalCash;
	// Use this for initialization
	void Start ()
	{
        if (GameObject.Find("BGMusic") != null && !GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying)
        {
            GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
        }
		StartCoroutine (startAnimation ());
        GunsPrice = Constant.GunsPrice;
		EventLogManager.logGAEvents ("Level" + Constant.CURRENT_LEVEL + ":Upgrade");
		// The next button appears only when a level was just selected, and the flag is cleared so
		// it shows once.
		if (Constant.isLevelSelected) {
			Constant.isLevelSelected = false;
			NextButton.SetActive(true);
		}
		Constant.Current_Scene = Constant.Scenes.UpgradeScene;
		totalCash = PreferenceManager.GetGameGold ();
        pistolGunPrice.text = GunsPrice[2].ToString();
        shotGunPrice.text = GunsPrice[4].ToString();
        if (PreferenceManager.getPurchasedGunItem(Constant.Guns.ShotGun).Equals(Constant.Guns.ShotGun.ToString()))
        {
            shotGunButton.SetActive(false);
        }
		// The pistol is recorded as purchased here, so the check below always hides its button.
		PreferenceManager.setPurchasedGunItem (Constant.Guns.Pistol);
		
		if (PreferenceManager.getPurchasedGunItem (Constant.Guns.Pistol).Equals (Constant.Guns.Pistol.ToString())) {
			pistolGunButton.SetActive (false);
		}
	
	}

	private IEnumerator startAnimation ()
	{
		// Slides the panel 780 units left over one second and sets its z to −2.
		iTween.MoveTo (Panel, new Vector3(Panel.transform.position.x - 780, Panel.transform.position.y,-2), 1);
		yield return new WaitForSeconds(1);
	}

	public void DialogYesBtnAction ()
	{
		Constant.Current_Scene = Constant.Scenes.Store;
        Application.LoadLevel(Constant.SceneNames.Store);
	}

	public void DialogNoBtnAction ()
	{
		DialogPanel.SetActive (false);
	}

	public void nextbuttonPressed ()
	{
        if (checkIfEnergyEnough())
        {
            FuelManager.UseFuel();
            Constant.fromStoreToGamePlay = true;
            // Disabling the collider keeps a repeated press through that collider from spending
            // fuel again.
            NextButton.transform.collider.enabled = false;
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else
        {
            PurchaseEnergyDialog.SetActive(true);
        }
	}

	 public bool checkIfEnergyEnough(){
		// Fuel of 0.1 or less counts as empty; for example, 0.1 blocks play while 0.11 allows it.
		if(PreferenceManager.getFuelValue()<=.1){
			return false;
		}else{
			return true;
		}
	}

    public void PurchaseEnergyDialogYesBtnAction()
    {
        if (PreferenceManager.GetGameGold() >= 10)
        {
            PreferenceManager.addGameGold(-10);
            // The cached cash is reloaded after paying so later price checks see the reduced gold.
            totalCash = PreferenceManager.GetGameGold();
            PreferenceManager.setFuelValue(1);
            PurchaseEnergyDialog.SetActive(false);
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else
        {
            DialogPanel.SetActive(true);
        }
    }

    public void PurchaseEnergyDialogNoBtnAction()
    {
        PurchaseEnergyDialog.SetActive(false);
    }

    private void pistolGun()
    {
		// Buying needs cash at least equal to the price; the button is then hidden, so a gun is
		// bought once.
		if (GunsPrice [2] <= totalCash) {
			purchaseGunAndUpdateText(2, Constant.Guns.Pistol);
            pistolGunCount.text = PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol);
            pistolGunButton.SetActive(false);
		}
		else
		{
			DialogPanel.SetActive (true);
		}
	}

	private void shotGun () {
		if (GunsPrice [4] <= totalCash) {
			purchaseGunAndUpdateText (4, Constant.Guns.ShotGun);
            shotGunButton.SetActive(false);
		} 
		else
		{
			DialogPanel.SetActive (true);
		}
	}
	
	
	private void purchaseGunAndUpdateText (int i, Constant.Guns gun)
	{
        totalCash = totalCash - GunsPrice[i];
		PreferenceManager.addGameGold(-GunsPrice[i]);
		// TopBar is looked up without a null check, so a purchase requires it in the scene.
		GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setGameData ();
		PreferenceManager.setPurchasedGunItem (gun);
		AchievementController.UnlockAchievement (AchievementController.FIRST_GUN_BOUGHT);
		AchievementController.UnlockAchievement (AchievementController.ALL_GUN_BOUGHT);
	}
	
	private void BackButtonPressed ()
	{
		Application.LoadLevel (Constant.SceneNames.Level_Select);
	}
	
}
