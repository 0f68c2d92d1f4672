/*
 * Calls static methods of an Android Java bridge class, passing the current Unity activity.
 * GetStartupUrl returns null when the call throws, such as when not running on Android, and
 * ScreenController reads that as no link. ShowToast lets its exceptions through.
 */
using UnityEngine;
using System;

public static class OSBridge
{
	public static string GetStartupUrl()
	{
		try
		{
			return GetBridge().CallStatic<string>("getStartupUrl", GetActivity());
		}
		catch (Exception e)
		{
			Debug.LogWarning(e.Message);
			return null;
		}
	}
	
	public static void ShowToast(string text)
	{
		GetBridge().CallStatic("showToast", GetActivity(), text);
	}
	
	private static AndroidJavaClass GetBridge()
	{
		return new AndroidJavaClass("com.zalronix.theon.androidbridge.Bridge");
	}

	private static AndroidJavaObject GetActivity()
	{
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
	    return activity;
	}
}
