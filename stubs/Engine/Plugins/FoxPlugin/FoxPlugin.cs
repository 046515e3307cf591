// Stands in for the F.O.X ad-tracking SDK: nothing is sent, each call is only logged.
using UnityEngine;

public class FoxPlugin
{
	public static void sendConversion(string url)
	{
		Debug.Log("FoxPlugin.sendConversion " + url);
	}

	public static void sendStartSession()
	{
		Debug.Log("FoxPlugin.sendStartSession");
	}

	public static void sendLtv(int id)
	{
		Debug.Log("FoxPlugin.sendLtv " + id);
	}
}
