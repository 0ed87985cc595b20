/*
 * Runs the in-level gun upgrade panel. setGunData slides the panel in, loads prices and gold, and
 * marks bought guns by giving their buttons sprite id 12 and the label USE. The pistol and shotgun
 * handlers read that sprite id to choose between buying and equipping. Both purchases go through
 * purchaseGunAndUpdateText, which keeps the cached cash and the stored gold in step, and equipping
 * sets the player's gun type and bullet text before closing the HUD panels. The next button spends
 * fuel; when fuel is out, the energy dialog trades gold for fuel and falls back to the store
 * dialog when gold is short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseGunScript : MonoBehaviour
{

	public GameObject Panel, PurchaseEnergyDialog;
	public TextMesh totalCashText, pistolGunBtnText, shotGunBtnText;
	/// <summary>
	/// Holds a TextMesh that shows how many bullets the equipped gun has left.
	/// </summary>
	public GameObject txtBullets;
	public tk2dTextMesh knifeGunPrice, gernadeGunPrice;
	public TextMesh bubbleGunPrice, pistolGunPrice, shotGunPrice;
	public TextMesh knifeGunCount, bubbleGunCount, pistolGunCount, shotGunCount, gernadeGunCount;

	public GameObject DialogPanel;
	public GameObject NextButton;
	public GameObject knifeGunButton, bubbleGunButton, pistolGunButton, gernadeGunButton, shotGunButton;

	    
	private PlayerControlScript PlayerScript;
	/// <summary>
	/// Filled from Constant.GunsPrice by setGunData; index 2 is the pistol price and index 4 the
	/// shotgun price. It stays null until setGunData runs, so the buy paths throw before then.
	/// </summary>
	private int[] GunsPrice = null;
	/// <summary>
	/// Local copy of the stored gold. Purchases subtract from it so later price checks see the new
	/// balance.
	/// </summary>
	private int totalCash;
    public GameObject SelectedGun;
    // Use this for initialization
	void Start ()
	{
        // Music is started only when it is not already playing, so entering this scene does not
        // restart a running track.
        if (GameObject.Find("BGMusic") != null && !GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying) {
            GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
        }
		PlayerScript = GameObject.FindGameObjectWithTag ("PlayerScript").gameObject.GetComponent<PlayerControlScript> ();
	}

	void Awake ()
	{
	}

    /// <summary>
    /// Called to open the panel, so every value is reloaded on each call rather than cached from
    /// Start.
    /// </summary>
    public void setGunData() {
        Debug.Log("in upgrae");
        StartCoroutine(startAnimation());
        PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").gameObject.GetComponent<PlayerControlScript>();
        GunsPrice = Constant.GunsPrice;
        totalCash = PreferenceManager.GetGameGold();
        pistolGunPrice.text = GunsPrice[2].ToString();
        shotGunPrice.text = GunsPrice[4].ToString();
        // Records the knife as purchased on every call, so it always counts as owned.
        PreferenceManager.setPurchasedGunItem(Constant.Guns.KnifeGun);
        // A gun counts as bought when the stored item string equals the gun's enum name. Sprite id
        // 12 is the same marker that pistolGun and shotGun test.
        if (PreferenceManager.getPurchasedGunItem(Constant.Guns.ShotGun).Equals(Constant.Guns.ShotGun.ToString()))
        {
            shotGunButton.transform.GetComponent<tk2dSprite>().spriteId = 12;
            shotGunBtnText.text = "USE";
        }
        if (PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol).Equals(Constant.Guns.Pistol.ToString()))
        {
            pistolGunButton.transform.GetComponent<tk2dSprite>().spriteId = 12;
            pistolGunBtnText.text = "USE";
        }
    }

	private IEnumerator startAnimation ()
	{
		// Jumps the panel 740 units right, then tweens it back over 0.5 s. For example, x = 0
		// jumps to 740 and slides back to 0.
		Panel.transform.position = new Vector3 (Panel.transform.position.x + 740, Panel.transform.position.y, Panel.transform.position.z);
        iTween.MoveTo(Panel, new Vector3(Panel.transform.position.x - 740, Panel.transform.position.y, Panel.transform.position.z), .5f);
        yield return new WaitForSeconds(.5f);
    }

	public void DialogYesBtnAction ()
	{
		Constant.Current_Scene = Constant.Scenes.Store;
        Application.LoadLevel(Constant.SceneNames.Store);
	}

	public void nextbuttonPressed ()
	{
        // One unit of fuel is spent per start; with no fuel, the dialog offers to buy more
        // instead.
        if (checkIfEnergyEnough())
        {
            FuelManager.UseFuel();
            Constant.fromStoreToGamePlay = true;
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else
        {
            PurchaseEnergyDialog.SetActive(true);
        }
	}

    public void PurchaseEnergyDialogYesBtnAction()
    {
        // Refilling costs 10 gold; with less than that, the store dialog opens instead.
        if (PreferenceManager.GetGameGold() >= 10)
        {
            PreferenceManager.addGameGold(-10);
            PreferenceManager.setFuelValue(1);
			FuelManager.FillFuel();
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
	 public bool checkIfEnergyEnough(){
		// Fuel of zero or below counts as empty, so any positive amount lets play start.
		if(PreferenceManager.getFuelValue()<=0){
			return false;
		}else{
			return true;
		}
	}
	
	public void DialogNoBtnAction ()
	{
		DialogPanel.SetActive (false);
	}

    private void pistolGun()
    {
        // Any sprite other than 12 means not yet bought, so the press buys. Once bought, the same
        // button equips the gun.
        if (pistolGunButton.transform.GetComponent<tk2dSprite>().spriteId != 12)
        {
            purchaseGunAndUpdateText(2, Constant.Guns.Pistol);
            pistolGunCount.text = PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol);
            pistolGunBtnText.text = "USE";
            pistolGunButton.transform.GetComponent<tk2dSprite>().spriteId = 12;
        }
        else
        {
            SelectedGun.GetComponent<tk2dSprite>().SetSprite(3);
            PlayerScript.gunType = Constant.Guns.Pistol;
            GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(29);
            // Bullets left are maxBullets minus counterBullet; for example, 12 − 5 shows 7.
            txtBullets.GetComponent<TextMesh>().text = (PlayerScript.GetComponent<Pistol>().maxBullets - PlayerScript.GetComponent<Pistol>().counterBullet).ToString();
            HidePanels();
        }
        PlayerScript.setLaserePosition();
    }

    private void shotGun()
    {
        if (shotGunButton.transform.GetComponent<tk2dSprite>().spriteId != 12)
        {
            // The cash check uses the cached totalCash; when it is short, the store dialog opens.
            if (GunsPrice[4] <= totalCash)
            {
                purchaseGunAndUpdateText(4, Constant.Guns.ShotGun);
                shotGunBtnText.text = "USE";
                shotGunButton.transform.GetComponent<tk2dSprite>().spriteId = 12;
            }
            else
            {
                DialogPanel.SetActive(true);
            }
        }
        else
        {
            SelectedGun.GetComponent<tk2dSprite>().SetSprite(10);
            GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(31);
            PlayerScript.gunType = Constant.Guns.ShotGun;
            txtBullets.GetComponent<TextMesh>().text = (PlayerScript.GetComponent<GrenadeGun>().maxBullets - PlayerScript.GetComponent<GrenadeGun>().counterBullet).ToString();
            HidePanels();
        }
        PlayerScript.setLaserePosition();
    }
	
	
	private void purchaseGunAndUpdateText (int i, Constant.Guns gun)
	{
		// The local cash and the stored gold are both reduced by the same price.
		totalCash = totalCash - GunsPrice [i];
		PreferenceManager.addGameGold(-GunsPrice [i]);
        // TopBar is refreshed only when it exists in the scene.
        if (GameObject.Find("TopBar") != null)
        {
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }

		PreferenceManager.setPurchasedGunItem (gun);
		// Both achievement unlocks run on every purchase, whichever gun is bought.
		AchievementController.UnlockAchievement (AchievementController.FIRST_GUN_BOUGHT);
		AchievementController.UnlockAchievement (AchievementController.ALL_GUN_BOUGHT);
	}

	private void BackButtonPressed ()
	{
		Application.LoadLevel (Constant.SceneNames.Level_Select);
	}
    private void HidePanels()
    {
        // Closing the panels is delegated to the HUD's back handler.
        GameObject.Find("HUD").GetComponent<HUDScript>().BackPressedInLevelPlay();
    }
}
