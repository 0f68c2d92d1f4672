// Stand-in for the Android side that OSBridge reaches through AndroidJavaClass: Unity's player
// activity, started with the link (the intent's data) that the start was given, and Theon's bridge.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}

	public class UnityPlayerActivity
	{
		public string intentData;
	}
}

namespace com.zalronix.theon.androidbridge
{
	public static class Bridge
	{
		public static string getStartupUrl(com.unity3d.player.UnityPlayerActivity activity)
		{
			return activity.intentData;
		}

		public static void showToast(com.unity3d.player.UnityPlayerActivity activity, string text)
		{
			Debug.Log("toast: " + text);
		}
	}
}
