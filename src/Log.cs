using UnityEngine;

// Categorised log: messages go to the console, errors and exceptions also to the "Log" file in the documents folder.
public static class Log
{
	public enum Category
	{
		General,
		Network,
		GUI,
	}

	const string LOG_FILE = "Log";

	public static void Critical(Category category, string message)
	{
		Debug.LogError(string.Format("[{0}] {1}", category, message));
	}

	public static void Important(Category category, string message)
	{
		Debug.LogWarning(string.Format("[{0}] {1}", category, message));
	}

	public static void Normal(Category category, string message)
	{
		Debug.Log(string.Format("[{0}] {1}", category, message));
	}

	public static void Trivial(Category category, string message)
	{
		Debug.Log(string.Format("[{0}] {1}", category, message));
	}

	public static void WriteLog(string message)
	{
		string text = FileUtility.readStringFromFile(LOG_FILE, true);
		FileUtility.writeStringToFile(text + message + "\n", LOG_FILE, true);
	}
}
