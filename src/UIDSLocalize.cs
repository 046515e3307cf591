/*
 * Replaces a label's text or a sprite's name with the UI string-table entry for the selected
 * language. OnLocalize, OnEnable and Start call Localize only when it has not run yet or the
 * cached language differs from the current one. So a language switch is picked up on the next
 * message or enable.
 */
using UnityEngine;

/// <summary>
/// 로컬라이즈.
/// </summary>
[AddComponentMenu("NGUI/UI/DSLocalize")]
[RequireComponent(typeof(UIWidget))]
public class UIDSLocalize : MonoBehaviour
{
	/// <summary>
	/// Localization key.
	/// </summary>
	public string key;
	
	// Cached values
	private bool						mStarted = false;
	private LanguageType				mLanguage = LanguageType.INVALID;
	
	void OnLocalize() { if (mLanguage != GameOption.Instance.SelectLanguage) Localize(); }

	void OnEnable() { if (!mStarted || mLanguage != GameOption.Instance.SelectLanguage) Localize(); }

	void Start()
	{
		if (!mStarted) Localize();
		mStarted = true;
	}
	
	/// <summary>
	/// Localize the widget.
	/// </summary>
	public void Localize()
	{
		// These early returns happen before mLanguage is cached, so a later enable or OnLocalize
		// tries again.
		if (GameOption.Instance == null)
			return;
			
		if (GameOption.Instance.SelectLanguage == LanguageType.INVALID)
			return;
			
		if (TableDataMgr.Instance == null)
			return;
		
		UIWidget widget = GetComponent<UIWidget>();
		UILabel lbl = widget as UILabel;
		UISprite sp = widget as UISprite;
		
		// On the first successful pass with no key set, the label's current text becomes the key.
		if (mLanguage == LanguageType.INVALID && string.IsNullOrEmpty(key) && lbl != null)
			key = lbl.text;

		string val = string.IsNullOrEmpty(key) ? string.Empty : DSUtil.OutputString(key, StringTableType.UI);
		
		if (lbl != null)
		{
			UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
			
			// For an input's own label, only the placeholder text is set, so text the user typed
			// is kept.
			if (input != null && input.label == lbl)
			{
				input.defaultText = val;
			}
			else
			{
				lbl.text = val;
			}
		}
		else if (sp != null)
		{
			sp.spriteName = val;
			sp.MakePixelPerfect();
		}
		
		mLanguage = GameOption.Instance.SelectLanguage;
		mStarted = true;
	}
}
