// Stand-in for the Tapjoy plug-in: the connect call is reported to the log.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void RequestTapjoyConnect(string appID, string secretKey) { Debug.Log("Tapjoy: connect " + appID); }
}
