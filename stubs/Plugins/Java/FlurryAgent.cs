// Stand-in for Flurry's Java com.flurry.android.FlurryAgent (statistics): sessions and events are
// written to the log instead of being sent.
using System.Collections.Generic;
using UnityEngine;

[JavaClass("com.flurry.android.FlurryAgent")]
public class FlurryAgent
{
	public static void onStartSession()
	{
		Debug.Log("Flurry session start");
	}

	public static void logEvent(string eventId, Dictionary<string, string> parameters)
	{
		string text = "Flurry event " + eventId;
		foreach (KeyValuePair<string, string> p in parameters)
		{
			text += " " + p.Key + "=" + p.Value;
		}
		Debug.Log(text);
	}

	public static void onEndSession()
	{
		Debug.Log("Flurry session end");
	}
}
