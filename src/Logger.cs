/*
 * Builds the text with string.Format from the arguments and passes it to Debug.LogError.
 */
using UnityEngine;

// Formatted error log.
public static class Logger
{
	public static void LogError(string format, params object[] args)
	{
		Debug.LogError(string.Format(format, args));
	}
}
