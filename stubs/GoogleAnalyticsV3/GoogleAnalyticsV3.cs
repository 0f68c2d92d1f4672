// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): it sends nothing and prints what it
// would send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession()
	{
		Debug.Log("analytics: session started");
	}

	public void LogScreen(string title)
	{
		Debug.Log("analytics: screen " + title);
	}
}
