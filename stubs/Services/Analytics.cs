// Stand-ins for the Flurry and Google Analytics plug-ins: each event is logged, nothing is sent.
using UnityEngine;

public static class Flurry
{
	public static void TrackEvent(string eventName, params string[] parameters)
	{
		Debug.Log("Flurry: " + eventName + (parameters.Length > 0 ? " [" + string.Join(", ", parameters) + "]" : string.Empty));
	}
}

public static class GoogleAnalytics
{
	public const string CATEGORY_COSTUMESCREEN = "Costume Screen";
	public const string CATEGORY_GETJAR = "GetJar";

	public static void TrackEvent(string category, string action, string label)
	{
		Debug.Log("GoogleAnalytics: " + category + " / " + action + " / " + label);
	}

	public static void TrackEvent(string category, string action, string label, int value)
	{
		Debug.Log("GoogleAnalytics: " + category + " / " + action + " / " + label + " / " + value);
	}

	public static void TrackMoreCoinsScreenOpenLocation(string location)
	{
		TrackEvent("More Coins Screen", "Open", location);
	}
}
