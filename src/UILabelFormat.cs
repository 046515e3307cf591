/*
 * Lets a label's text act as a format template: the first call stores the label's text after
 * localizing it, and later calls format that stored template, so text that is already formatted is
 * never formatted again.
 */
using System;
using UnityEngine;

public class UILabelFormat : MonoBehaviour
{
	public UILabel label;

	public string format;

	public static UILabelFormat Format(UILabel label, params object[] args)
	{
		UIDSLocalize component = label.GetComponent<UIDSLocalize>();
		if (component)
		{
			component.Localize();
		}
		UILabelFormat uILabelFormat = label.GetComponent<UILabelFormat>();
		if (uILabelFormat == null)
		{
			uILabelFormat = label.gameObject.AddComponent<UILabelFormat>();
			uILabelFormat.label = label;
			uILabelFormat.format = label.text;
		}
		if (args == null || args.Length == 0)
		{
			return uILabelFormat;
		}
		// A template that does not fit the arguments throws FormatException, which is swallowed
		// and leaves the text unchanged.
		try
		{
			label.text = string.Format(uILabelFormat.format, args);
		}
		catch (FormatException)
		{
			return uILabelFormat;
		}
		return uILabelFormat;
	}
}
