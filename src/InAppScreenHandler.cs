/*
 * Runs the store screen. On start it marks the scene as Store, initializes billing through
 * InAppHandler, slides the top bar and main container into view, and shows the main container with
 * the cash and gold panels hidden. The show and hide coroutines swap the main container with one
 * panel at a time, slide the incoming object in from 800 units to the right, and keep
 * Constant.Current_Scene in step. While enabled, it listens to InAppHandler's static purchase
 * events and refreshes the top bar's displayed totals.
 */
using UnityEngine;
using System.Collections;

public class InAppScreenHandler : MonoBehaviour
{
    [SerializeField]
    GameObject CashPanel;
    [SerializeField]
    GameObject GoldPanel;
    [SerializeField]
    GameObject MainContainer;
    [SerializeField]
    GameObject TopBar;
    InAppHandler inapp;
    // Use this for initialization
    void Start()
    {
		Constant.fromStoreToGamePlay = false;
        StartCoroutine(startAnimation());
		
		//GA event logging for Store list
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Store");
		
        // Needs a GameObject named InAppHandler that carries the InAppHandler component; if Find
        // returns null, the GetComponent call throws.
        inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
        Constant.Current_Scene = Constant.Scenes.Store;
        // Does nothing beyond a log if billing was already initialized, because initialize checks
        // its static flag.
        InAppHandler.initialize();
        reloadCash();
        MainContainer.SetActive(true);
        CashPanel.SetActive(false);
        GoldPanel.SetActive(false);
        AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
    }

    /// <summary>
    /// Shifts the top bar 250 left and 300 up, then tweens it back over one second. After that
    /// wait, the main container slides 850 units left over another second.
    /// </summary>
    IEnumerator startAnimation()
    {
        TopBar.transform.position = new Vector3(TopBar.transform.position.x - 250, TopBar.transform.position.y + 300, TopBar.transform.localPosition.z);
        iTween.MoveTo(TopBar, new Vector3(TopBar.transform.position.x + 250, TopBar.transform.position.y - 300, TopBar.transform.localPosition.z), 1f);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(MainContainer, new Vector3(MainContainer.transform.position.x - 850, MainContainer.transform.position.y, MainContainer.transform.position.z), 1f);
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Each subscription is removed in OnDisable, so InAppHandler's static events do not keep
    /// calling a store screen that has been disabled or destroyed.
    /// </summary>
    void OnEnable()
    {

        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
        InAppHandler.GoldPurchased += updateGold;


    }
    void OnDisable()
    {

        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
        InAppHandler.GoldPurchased -= updateGold;
    }
    /// <summary>
    /// The purchased amount is only printed; the displayed totals are re-read from the top bar's
    /// game data.
    /// </summary>
    void updateCash(int c)
    {
        print("cash bought" + c.ToString());
        reloadCash();

    }
    void updateGold(int c)
    {
        print("cash bought" + c.ToString());
        reloadGold();

    }
    /// <summary>
    /// Both reload methods refresh the same TopBarScript, and both need a GameObject named TopBar.
    /// </summary>
    void reloadGold()
    {
        GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
    }
    void reloadCash()
    {
        GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
    }
    /// <summary>
    /// Repeats the ad hiding that InAppHandler does for the ad-removal product; a false status
    /// changes nothing.
    /// </summary>
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if (status == true)
        {
            AdManager.AdsRemoved = true;
            AdManager.hideAdmob();

        }
    }

    void FreeGoldBtn()
    {
    }
    void restorePurchase()
    {
        InAppHandler.restorePurchase();
    }
    void showCashPanel()
    {

        StartCoroutine(ShowCashPanelAnim());

    }
    /// <summary>
    /// Swaps visibility first, then offsets the panel 800 to the right and tweens it back to its
    /// starting x over one second. The final wait only delays the end of the coroutine.
    /// </summary>
    IEnumerator ShowCashPanelAnim()
    {
        Constant.Current_Scene = Constant.Scenes.BuyCash;
        MainContainer.SetActive(false);
        CashPanel.SetActive(true);
        CashPanel.transform.position = new Vector3(CashPanel.transform.position.x + 800, CashPanel.transform.position.y, CashPanel.transform.localPosition.z);
        iTween.MoveTo(CashPanel, new Vector3(CashPanel.transform.position.x - 800, CashPanel.transform.position.y, CashPanel.transform.localPosition.z), 1f);
        yield return new WaitForSeconds(1f);
    }
    public void hideCashPanel()
    {

        StartCoroutine(HideCashPanelAnim());

    }
    /// <summary>
    /// Reverse of the show animation: the cash panel is hidden at once while the main container
    /// slides back in from the right.
    /// </summary>
    IEnumerator HideCashPanelAnim()
    {
         Constant.Current_Scene = Constant.Scenes.Store;
        CashPanel.SetActive(false);
        MainContainer.SetActive(true);
        MainContainer.transform.position = new Vector3(MainContainer.transform.position.x + 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
        iTween.MoveTo(MainContainer, new Vector3(MainContainer.transform.position.x - 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z), 1f);
        yield return new WaitForSeconds(1f);
    }
    void showGoldPanel()
    {
        StartCoroutine(ShowGoldPanelAnim());
    }
    IEnumerator ShowGoldPanelAnim()
    {
		 Constant.Current_Scene = Constant.Scenes.BuyGold;
        MainContainer.SetActive(false);

        GoldPanel.SetActive(true);
        GoldPanel.transform.position = new Vector3(GoldPanel.transform.position.x + 800, GoldPanel.transform.position.y, GoldPanel.transform.localPosition.z);
        iTween.MoveTo(GoldPanel, new Vector3(GoldPanel.transform.position.x - 800, GoldPanel.transform.position.y, GoldPanel.transform.localPosition.z), 1f);
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Gold counterpart of HideCashPanelAnim, with the same 800-unit slide and scene reset.
    /// </summary>
    IEnumerator HideGoldPaneAnim()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        GoldPanel.SetActive(false);
        MainContainer.SetActive(true);
        MainContainer.transform.position = new Vector3(MainContainer.transform.position.x + 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
        iTween.MoveTo(MainContainer, new Vector3(MainContainer.transform.position.x - 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z), 1f);
        yield return new WaitForSeconds(1f);
    }
    public void hideGoldPanel()
    {

        StartCoroutine(HideGoldPaneAnim());

    }

    #region buy to remove ads
    /// <summary>
    /// Logs the IAP analytics event before delegating; the purchase result comes back through
    /// InAppHandler's billing events, not here.
    /// </summary>
    void removeADs()
    {
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":IAP");
        InAppHandler.Purchase_AdRemoval();
    }

    void resetAds()
    {
    }

    #endregion

    /// <summary>
    /// Updates the scene marker and shows banner ads again before loading the level select scene.
    /// </summary>
    public void BackButtonPressed()
    {
        Constant.Current_Scene = Constant.Scenes.LevelSelect;
        AdManager.showAdmob();
        Application.LoadLevel(Constant.SceneNames.Level_Select);//LevelSelect
    }

}
