// Stands in for the UniWebView plug-in's native web view: nothing is drawn; it keeps the page it was asked to show with its back/forward history and whether it is shown, and a URL in a registered scheme comes back as OnReceivedMessage.
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets();

	List<string> schemes = new List<string>();
	List<string> history = new List<string>();
	int current = -1;
	internal bool shown;

	public void Load(string aUrl)
	{
		if (string.IsNullOrEmpty(aUrl))
		{
			return;
		}
		int colon = aUrl.IndexOf(':');
		if (colon > 0 && schemes.Contains(aUrl.Substring(0, colon)))
		{
			if (OnReceivedMessage != null)
			{
				OnReceivedMessage(this, new UniWebViewMessage(aUrl));
			}
			return;
		}
		history.RemoveRange(current + 1, history.Count - current - 1);
		history.Add(aUrl);
		current = history.Count - 1;
		url = aUrl;
	}

	public void GoBack()
	{
		if (current > 0)
		{
			current--;
			url = history[current];
		}
	}

	public void GoForward()
	{
		if (current + 1 < history.Count)
		{
			current++;
			url = history[current];
		}
	}

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}

	public void CleanCache()
	{
	}

	public void AddUrlScheme(string scheme)
	{
		if (!schemes.Contains(scheme))
		{
			schemes.Add(scheme);
		}
	}

	public void RemoveUrlScheme(string scheme)
	{
		schemes.Remove(scheme);
	}
}

public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;
}

public struct UniWebViewMessage
{
	public string rawMessage;

	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
	}
}
