/*
 * Collects ad-network, sharing and platform settings as constants and routes ad work through
 * static methods used game-wide. Calls reach an ad SDK only after checking AdsRemoved, a
 * PlayerPrefs flag, so once that flag is 1 they do nothing. AdMob interstitials share one stored
 * instance: a request builds and loads a new one, and a show call displays it when loaded or else
 * starts a request. Upsight placements go to an UpsightAdmanager component found by tag.
 */
using UnityEngine;

public class AdManager
{
    public const string PACKAGE_NAME = "com.example.shoot.angryboss";
    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";

    public const string FB_SCREENSHOT = "screenshot1.png";
    public const string FB_GAMELINK = "https://play.google.com/store/apps/details?id=com.example.princess.beauty.salon";
    public const string FB_GAMENAME = "Doctor Story Kids";
    public const string FB_GAMEPIC = "";
    public const string FB_CAPTION = "";
    public const string FB_LIKE = "https://www.facebook.com";


    public const int TOTAL_PATIENT = 4;


    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    public const string ADMOB_PUBID = "YOUR_ADMOB_PUBLISHER_ID";


    public const string PH_GAMELAUNCH = "game_launch";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_GAMEMAINMENU = "main_menu";
    public const string PH_GAMELEVELCOMPLETE = "level_complete";
    public const string PH_STOREOPEN = "store_open";

    public const string TAG_MOPUB = "mopub";
    //MOBOQO variables
    public const int MOBOQOADUNITID_ANDROID = 0;
    public const int MOBOQOADUNITID_IOS = 0;
    public const int MOBOQO_DIVIDER = 4;

    //LIQUIDBAY variables
    public const string LB_BANNDERAD_ID = "YOUR_LIQUIDBAY_BANNER_AD_ID";
    public const string LB_NOTIFICATION_ID = "YOUR_LIQUIDBAY_NOTIFICATION_ID";
    public const int LB_DIVIDER = 3;

    //AIRPUSH VARIABLES
    public const string AIRPUSH_APIKEY = "YOUR_AIRPUSH_API_KEY";

    //PLATFORM SPECIFIC VARIABLES
    public const int P_ANDROID = 0, P_AMAZON = 1;
    public const int PLATFORM = P_ANDROID;

    //MOPUB IDs
    public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
    public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

    public const string PH_ADTAG = "mopub";


    public static bool Islaunched = false;
    public static bool isRateUsShowing = false;
    public static bool TAPJOY_INIT = false;
    public static int[] Character_Array = { 10, 9, 0, 11 };
    public static bool areAdsInit = false;
    public static bool isAdmobCalled = false;
    public static bool isBannerLoaded = false;
    public static int AD_COUNT = 0;
    public static bool areAdsInitialized = false;
    public static bool isMoboqoLoaded = false;
    public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded = false;

    private static GoogleMobileAds.Api.BannerView bannerView;
    /// <summary>
    /// Shared across calls: RequestAdMobInterstitial overwrites it and ShowAdmonInterstitial reads
    /// it, so it stays null until the first request.
    /// </summary>
    private static GoogleMobileAds.Api.InterstitialAd interstitial;

    public static UpsightAdmanager upSightAdmanager
    {
        get
        {
            // Searches the scene by tag on every read, so each use pays for a lookup and needs an
            // active object tagged UpsightManager that carries an UpsightAdmanager component.
            return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
        }
    }

    public static bool AdsRemoved
    {
        get
        {
            // Ads count as removed only when the stored value is exactly 1; a missing key defaults
            // to 0, meaning ads are shown.
            return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.ADS_REMOVED, 0) == 1;
        }

        set
        {
            // Any assignment stores 1, so setting true or false both mark ads as removed; nothing
            // here clears the flag.
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.ADS_REMOVED, 1);
        }
    }


    public static void cacheChartBoost()
    {
    }


    //admob
    public static void RequestAdmobBanner()
    {
    }

    public static void ShowAdmobBanner()
    {

    }

    public static void HideAdmobBanner()
    {


    }

    public static void RequestAdMobInterstitial()
    {

        if (!AdsRemoved)
        {
            // Each call builds a fresh interstitial and overwrites the shared reference, so the
            // previous instance, loaded or still loading, is no longer reachable from here.
            interstitial = new GoogleMobileAds.Api.InterstitialAd(AdMob_AllInterstitial);
            // Create an empty ad request.
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
            Debug.Log("RequestAdMobInterstitial");
        }
    }

    public static void ShowAdmonInterstitial()
    {
        if (!AdsRemoved)
        {
            // The null check covers the case where no request has been made yet; IsLoaded keeps
            // the ad from being shown before its load finishes.
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
                Debug.Log("ShowAdmonInterstitial");

            }
            else
            {
                // Nothing is shown on this call; a load starts, and the ad can only appear on a
                // later call once it has loaded.
                RequestAdMobInterstitial();

            }
        }
    }

    public static void showChartBoost()
    {
    }


    //tapjoy_calls
    public static void initTapJoy()
    {
        if (!AdsRemoved)
        {
            TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_APP_SECRET_KEY);

        }
    }

    public static void TapJoyEngagement(GameState gameState)
    {
    }

    public static void loadBanner()
    {
        if (!AdsRemoved)
        {
        }
    }

    public static void showAdmob()
    {
    }

    public static void hideAdmob()
    {
    }

	public static void showInterstitial()
    {
        if (!AdsRemoved)
        {
            try
            {

            }
            catch { }
        }

    }
	
	public static void ShowPHContent(string tag)
	{
		if(!AdsRemoved)
		{
			Debug.Log("showing PH tag : " + tag);
			// The tag is passed unchanged as the Upsight placement name.
			upSightAdmanager.SendContentRequest (tag);
		}
	}


    public static void LoadMopubInterstitial()
    {
        try
        {
            // Loads an AdMob interstitial; the ads-removed check happens inside that call, and the
            // empty catch keeps any SDK exception from reaching the caller.
            RequestAdMobInterstitial();
        }
        catch { }
    }

    public static void ShowMopubInterstitial()
    {
        if (!AdsRemoved)
        {
            try
            {

            }
            catch { }
        }
    }

}
