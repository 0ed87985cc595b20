// Stand-in for the Upsight plug-in: each call is reported to the log.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	public static void init(string androidAppToken, string androidAppSecret, string gcmProjectNumber) { Debug.Log("Upsight: init " + androidAppToken); }

	public static void requestAppOpen() { Debug.Log("Upsight: app open"); }

	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customDimensions)
	{
		Debug.Log("Upsight: content request " + placementID);
	}
}
