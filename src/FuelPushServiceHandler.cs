/*
 * Calls a Java class through the Android JNI bridge to start or stop a fuel notification service.
 * Start keeps the object across scene loads and calls AppResume to stop the service. Quitting
 * calls AppExit with FuelManager's fill time.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {

	public static AndroidJavaObject fuelPushServiceApi;

	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(this.gameObject);
		AndroidJNI.AttachCurrentThread ();

		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();


	}

	// Update is called once per frame
	void Update () {

	}

	public void AppExit(int timeToNotify){
		// Both 0 and -1000 are replaced with -2000 before the call.
		if(timeToNotify == 0 || timeToNotify == -1000)
		{
			timeToNotify = -2000;
		}

		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass fuelPushManager = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
				{
					// The time is multiplied by 1000 and passed along with Constant.timeToShowPush
					// and three empty strings.
					fuelPushManager.CallStatic("appExit", timeToNotify*1000,Constant.timeToShowPush, string.Empty, string.Empty, string.Empty);
				}
			}
		}
	}

	public void AppResume(){
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass fuelPushManager = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
				{
					fuelPushManager.CallStatic("StopService");
				}
			}
		}
	}

	void OnApplicationQuit()
	{
		Debug.Log("in game OnApplicationQuit");
		AppExit(FuelManager.getTimeToFill());
	}
}
