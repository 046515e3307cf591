/*
 * Sets a label's text from the UI string table by IDStr when the object is enabled, taking the
 * column that matches the selected language's index.
 */
using UnityEngine;

public class UILabelLocalize : MonoBehaviour
{
	private LanguageType mLanguage = LanguageType.INVALID;

	public string IDStr;

	public bool idIsValid;

	private void OnEnable()
	{
		this.OnLocalize();
	}

	/// <summary>
	/// Does nothing unless the id is marked valid, both managers exist, a language is chosen and it
	/// differs from mLanguage; a key missing from the table leaves the text as it is.
	/// </summary>
	public void OnLocalize()
	{
		if (!this.idIsValid)
		{
			return;
		}
		if (null == GameOption.Instance || null == TableDataMgr.Instance)
		{
			return;
		}
		if (GameOption.Instance.SelectLanguage == LanguageType.INVALID)
		{
			return;
		}
		if (this.mLanguage == GameOption.Instance.SelectLanguage)
		{
			return;
		}
		UILabel component = base.GetComponent<UILabel>();
		if (TableDataMgr.Instance.UIStringTable.ContainsKey(this.IDStr))
		{
			component.text = TableDataMgr.Instance.UIStringTable[this.IDStr].STRING[(int)GameOption.Instance.SelectLanguage];
		}
	}
}
