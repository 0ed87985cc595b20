/*
 * Wraps Upsight: on start it keeps its object across scene loads, initializes with the Android
 * token and secret and reports an app open, reports another open on each resume from pause, and
 * sends content requests by placement name.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
	public string androidAppToken, androidAppSecret;
	public string iosAppToken, iosAppSecret;

    void Start() {
        DontDestroyOnLoad(this.gameObject);
        RequestProductIdentifier();
	}

	private void RequestProductIdentifier ()
	{
		Upsight.init (androidAppToken, androidAppSecret, null);
		Upsight.requestAppOpen ();

	}
	
	public void SendContentRequest(string placement)
	{
		Upsight.sendContentRequest (placement, true, true, null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : "+placement);
	}

	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus)
		{
			//when app open send Content Request
			Upsight.requestAppOpen ();
		}
	}

	void Update() {
	}

}
