/*
 * Connects the game to Google Play in-app billing through the Prime31 GoogleIAB plugin. It
 * initializes billing once, asks for product inventory when billing is supported, starts
 * purchases, and turns each completed purchase into in-game rewards. A completed purchase arrives
 * in one of two ways: through the plugin's success event, or through a verification step that
 * POSTs the receipt as JSON to a server, whose reply releases the reward for the product held in
 * packageId. updateDataOnInAppSuccess grants every reward: it consumes the product, adds coins or
 * gold, raises static events for listening screens and logs analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System.Collections;
using System.Security.Cryptography;using System.Text;
public class InAppHandler : MonoBehaviour {
    /// <summary>
    /// Static so that Start on any instance and the static initialize share one guard, which means
    /// GoogleIAB.init runs only on the first call.
    /// </summary>
    private static bool initialized;
    /// <summary>
    /// Set when the ad-removal product is granted; nothing in this class clears it again.
    /// </summary>
    public static bool areAdsDisabled;
	HUDScript mHud;
   
    /// <summary>
    /// Product id of the purchase most recently started by purchasItem or purchaseBullets.
    /// WaitForRequest reads it to decide which reward a server-verified receipt grants, then resets
    /// it to empty.
    /// </summary>
    public static string packageId = string.Empty;
    /// <summary>
    /// These static events are raised from updateDataOnInAppSuccess with no null check, so a
    /// subscriber must be attached whenever the matching product is granted.
    /// </summary>
    public static event System.Action<bool> AdStatusRecieved;
    public static event System.Action<int> CashPurchased;
    public static event System.Action<int> GoldPurchased;
    public static event System.Action ContinuePurchased;
    public static event System.Action AirstrikePurchased;

   
    // Use this for initialization
    void Start () {
		
		//Logging GA event for In-App Store
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Store");
		
		
		//To play the correct BG music
        if (GameObject.Find("BGMusic") != null && !GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying)
        {
            // Starts game music only when the BGMusic object exists and its audio is not already
            // playing, so opening the store does not restart a running track.
            GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
            
        }
		

        var managers = FindObjectsOfType( typeof( InAppHandler ) ) as InAppHandler[];
        foreach( var manager in managers )
        {
            if( manager != this )
            {
            }
        }

        // Keeps this object alive across scene loads, so its billing handlers, attached in
        // OnEnable, still receive plugin events after the store scene is left.
        DontDestroyOnLoad( this );
        initialize();

	}

    /// <summary>
    /// Idempotent. The first call passes the key to GoogleIAB.init and sets the static flag; later
    /// calls only log. InAppScreenHandler.Start also calls it, so a second call is expected.
    /// </summary>
    public static void initialize() {
        if (!initialized)
        {
            string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            GoogleIAB.init(publicKey);
            initialized = true;
        }
        else
        {
            Debug.Log("InApp Already initialized.");
        }

        }

    // Listens to all the events.  All event listeners MUST be removed before this object is disposed!
    void OnEnable() {
        // Each += here is paired with a -= in OnDisable. This stops a disabled or destroyed
        // handler from being called, and stops repeated enables from stacking duplicate
        // subscriptions.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void AdStatus(bool status) {
        print("Ad Status = " + status);
    }

    void OnDisable() {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    #region billing callbacks

    /// <summary>
    /// Runs once the plugin reports billing support. It requests inventory and details for every
    /// product the store sells, and the answer comes back in queryInventorySucceededEvent.
    /// </summary>
    void billingSupportedEvent() {
        Debug.Log("billingSupportedEvent");

        string[] skus = {
			
			
            "pcs.brefill",
			"pcs.noads",
			"pcs.10bars",
			"pcs.50bars",
			"pcs.100bars",
			"pcs.200bars",
			
			"pcs.500bars",
			"pcs.750bars",
			
            "pcs.250cash",
			"pcs.500cash",
			"pcs.1000cash",
			"pcs.2500cash",
			"pcs.5000cash"


        };
        GoogleIAB.queryInventory(skus);
    }
	//returns all the bought packages so that we know which items are already within us
    public static void restorePurchase() {
        // Queries only the ad-removal product, which updateDataOnInAppSuccess never consumes, so
        // Google Play still lists it as owned.
        string[] skus = {
			
			
            
			"pcs.noads"

          
        };
        GoogleIAB.queryInventory(skus);
    }
    void billingNotSupportedEvent(string error) {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    /// <summary>
    /// Inventory results from billingSupportedEvent and restorePurchase are only logged here; this
    /// method changes no game state.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
        Utils.logObject(purchases);
        Utils.logObject(skus);
    }
    /// <summary>
    /// This path does not grant the reward directly. It forwards the raw purchase JSON and its
    /// signature to verifyReceiptForAndroid, and the reward is granted later in WaitForRequest.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        verifyReceiptForAndroid(purchaseData, signature);
    }

    /// <summary>
    /// Builds the JSON body by hand. The purchase data is hashed with CalculateMD5Hash and
    /// URL-escaped, and each value is wrapped in quotes. The doubled braces in the second Format
    /// call produce a literal { and } around the fields. Because a body is supplied, WWW sends a
    /// POST, and the WWW returned is the same object that WaitForRequest waits on.
    /// </summary>
    public WWW verifyReceiptForAndroid(string purchaseData, string signature)
    {
        // create the json object required to verify a purchase. We just turn the json string from the purchaseData into an actual json object
        // Package name and product ID are already in purchaseData so no reason to try to fish them out

        string purchaseDataMD5 = CalculateMD5Hash(purchaseData);
        string purchaseDataEscaped = WWW.EscapeURL(purchaseData);
        string json = string.Format("\"api_key\" : {0}, \"game_package\" : {1} , \"hash\" : {2} , \"signature\" : {3} , \"signed_data\" : {4}", "\"YOUR_API_KEY\"", "\"YOUR_PACKAGE_NAME\"", "\"" + purchaseDataMD5 + "\"", "\"" + signature + "\"", "\"" + purchaseDataEscaped + "\"");
        json = string.Format("{{{0}}}", json);
        Debug.LogError("verifyReceipt: request built, end of json string");
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");
        UTF8Encoding encoding = new System.Text.UTF8Encoding();
        WWW www = new WWW("http://203.0.113.10/inapp/index.php/api/inapp/verify", encoding.GetBytes(json), headers);
        StartCoroutine(WaitForRequest(www));

        return www;
    }

     /// <summary>
     /// Encodes the input as ASCII and returns its 16-byte MD5 digest as 32 uppercase hex digits,
     /// two per byte through the X2 format; a byte of 10 becomes "0A" and a byte of 255 becomes
     /// "FF".
     /// </summary>
     public string CalculateMD5Hash(string input)
 {
     // step 1, calculate MD5 hash from input
     MD5 md5 = System.Security.Cryptography.MD5.Create();
     byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
     byte[] hash = md5.ComputeHash(inputBytes);
 
     // step 2, convert byte array to hex string
     StringBuilder sb = new StringBuilder();
     for (int i = 0; i < hash.Length; i++)
     {
         sb.Append(hash[i].ToString("X2"));
     }
     return sb.ToString();
 }

	
	/// <summary>
	/// Coroutine that yields until the request finishes; if the transport reports an error, nothing
	/// more happens. Otherwise the body is decoded with MiniJSON_InAPP and cast to a dictionary,
	/// which assumes a JSON object whose status_code is a string. A status_code of "001" grants the
	/// reward for packageId and then clears it; any other code is only logged.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)    {
    // check for errors
        yield return www;
        Debug.Log("++++++++***********++    "+www.error);
        if (www.error == null)
        {
            string response = www.text;
            Debug.Log("+++++++++++++++++++++++++++    " + response);
            System.Collections.IDictionary responseData = (System.Collections.IDictionary)MiniJSON_InAPP.jsonDecode(response);
            Debug.Log("Debugging for dictionary    "+ responseData["status_code"]);
            string statusCode = (string)responseData["status_code"];
            if (statusCode.Equals("001"))
            {
                Debug.Log("Purchase successful with Product_id: " + packageId);
                updateDataOnInAppSuccess(packageId);
                packageId = string.Empty;
            }
            else
            {
                Debug.Log("Fake Purchase");
            }
        }
    }

	
    /// <summary>
    /// Direct success path from the plugin. It grants the reward by the purchase's own productId,
    /// not by packageId.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase) {
        updateDataOnInAppSuccess(purchase.productId);
         
        Debug.Log("purchaseSucceededEvent: " + purchase);
    }

    /// <summary>
    /// Checks the product id against a series of separate if tests. Because each test uses a
    /// different literal id, an id matches at most one block, and an unrecognized id does nothing.
    /// Each cash and gold block runs in this order: request the consume at Google Play so the item
    /// can be bought again, add the amount to stored preferences, raise the event, then log a
    /// business event worth the price at the matching Constants array index times 100, truncated to
    /// int; a price of 1.5 logs 150.
    /// </summary>
    void updateDataOnInAppSuccess(string productID)
    {
        if (productID.Equals("pcs.250cash"))
        {
            GoogleIAB.consumeProduct("pcs.250cash");
            PreferenceManager.addGameCoins(250);
			
            CashPurchased(250);
			
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[0] * 100));
            //Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 250 + ":Success");
        }
        if (productID.Equals("pcs.500cash"))
        {
            GoogleIAB.consumeProduct("pcs.500cash");
            PreferenceManager.addGameCoins(500);
            CashPurchased(500);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[1] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 500 + ":Success");
        }
        if (productID.Equals("pcs.1000cash"))
        {
            GoogleIAB.consumeProduct("pcs.1000cash");
            PreferenceManager.addGameCoins(1000);
            CashPurchased(1000);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[2] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 1000 + ":Success");
        }
        if (productID.Equals("pcs.2500cash"))
        {
            GoogleIAB.consumeProduct("pcs.2500cash");
            PreferenceManager.addGameCoins(2500);
            CashPurchased(2500);

            //Business Event
            EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[3] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 2500 + ":Success");
        }
        if (productID.Equals("pcs.5000cash"))
        {
            GoogleIAB.consumeProduct("pcs.5000cash");
            PreferenceManager.addGameCoins(5000);
            CashPurchased(5000);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[4] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 5000 + ":Success");
        }
		
		if (productID.Equals(string.Empty))
        {
            GoogleIAB.consumeProduct(string.Empty);
            PreferenceManager.addGameCoins(6000);
            CashPurchased(6000);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[5] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Cash" + 6000 + ":Success");
        }
        

        // Gold blocks mirror the cash blocks but call addGameGold and read InAppPriceForGold,
        // whose indexes 0 to 5 follow the pack sizes 10, 50, 100, 200, 500 and 750.
        if (productID.Equals("pcs.10bars"))
        {
            GoogleIAB.consumeProduct("pcs.10bars");
            PreferenceManager.addGameGold(10);
            GoldPurchased(10);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[0] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 10 + ":Success");
        }
        if (productID.Equals("pcs.50bars"))
        {
            GoogleIAB.consumeProduct("pcs.50bars");
            PreferenceManager.addGameGold(50);
            GoldPurchased(50);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[1] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 50 + ":Success");
        }
        if (productID.Equals("pcs.100bars"))
        {
            GoogleIAB.consumeProduct("pcs.100bars");
            PreferenceManager.addGameGold(100);
            GoldPurchased(100);
			
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[2] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 100 + ":Success");
        }
        if (productID.Equals("pcs.200bars"))
        {
            GoogleIAB.consumeProduct("pcs.200bars");
            PreferenceManager.addGameGold(200);
            GoldPurchased(200);
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[3] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 200 + ":Success");
        }
        if (productID.Equals("pcs.500bars"))
        {
            GoogleIAB.consumeProduct("pcs.500bars");
            PreferenceManager.addGameGold(500);
            GoldPurchased(500);
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[4] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 500 + ":Success");
        }
        if (productID.Equals("pcs.750bars"))
        {
            GoogleIAB.consumeProduct("pcs.750bars");
            PreferenceManager.addGameGold(750);
            GoldPurchased(750);
			//Business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[5] * 100));
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "Gold" + 750 + ":Success");
        }
       
        
        // Ad removal is never consumed, so Google Play keeps it owned and restorePurchase can find
        // it. The business event logs a fixed 99 instead of reading a price array.
        if (productID.Equals("pcs.noads"))
        {
            AdManager.AdsRemoved = true;
            AdManager.hideAdmob();
            AdStatusRecieved(true);
            areAdsDisabled = true;
			//business Event
			EventLogManager.logGABusinessEvents("Store:IAP:Success", 99);
			//Fine Level Events
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + "RemoveAds:Success");
        }
       
		// The refill only asks the HUD to refresh its bullet display, so a GameObject named HUD
		// with a HUDScript must exist in the current scene.
		if (productID.Equals("pcs.brefill"))
        {
			GameObject.Find("HUD").GetComponent<HUDScript>().updateBulletStatus();
        }
    }

    /// <summary>
    /// Always logs the failure to analytics first. The Item Already Owned check is a case-sensitive
    /// match on the plugin's error text.
    /// </summary>
    void purchaseFailedEvent(string error, int errorcode) {
		//Logging GA fail Event type and synced level data
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":IAP:Fail");
        Debug.Log("purchaseFailedEvent: " + error);
        //If we somehow get purchase message when the user already has the item
        //that means that we might not know they own the item properly so refresh their inventory
        if (error.Contains("Item Already Owned"))
        {
            Debug.Log("Item Already Owned, now querying");
            GoogleIAB.queryInventory(new string[]{"pcs.noads"});

        }
    }
	
	


    /// <summary>
    /// Consume results are only logged. updateDataOnInAppSuccess grants the reward right after
    /// requesting the consume and does not wait for this event.
    /// </summary>
    void consumePurchaseSucceededEvent(GooglePurchase purchase) {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }



    void consumePurchaseFailedEvent(string error) {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
	
	
    #endregion

    /// <summary>
    /// Like every purchase entry point, this first consumes the test product and then starts the
    /// real purchase. Unlike purchasItem, it leaves packageId unchanged.
    /// </summary>
    public static void Purchase_AdRemoval()
    {
        cosumeAdTest();
        GoogleIAB.purchaseProduct("pcs.noads");
    }
	
	/// <summary>
	/// Stores the id in packageId before starting the purchase, so a server-verified receipt can be
	/// matched back to its reward in WaitForRequest.
	/// </summary>
	public void purchasItem(string itemID)
    {
        cosumeAdTest();
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":IAP");
        packageId = itemID;
        GoogleIAB.purchaseProduct(itemID);
    }

    /// <summary>
    /// Static twin of purchasItem that needs no instance; it follows the same steps in the same
    /// order.
    /// </summary>
    public static void purchaseBullets(string itemID)
    {
        cosumeAdTest();
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":IAP");
        packageId = itemID;
        GoogleIAB.purchaseProduct(itemID);
    }
	
	public void consumeProduct(string itemID)
    {
        GoogleIAB.consumeProduct(itemID);
		
    }
	
	/// <summary>
	/// Consumes Google Play's static test product android.test.purchased, so that test product can
	/// be bought again.
	/// </summary>
	public static void cosumeAdTest()
     {
         GoogleIAB.consumeProduct("android.test.purchased");
     }

}
