/*
 * Shows the text in the static FileContent field as one list entry per line, under the static
 * TitleName. Both fields have to be set before the page is enabled.
 */
using UnityEngine;

public class UITextViewBoard : MonoBehaviour 
{
	/// <summary>
	/// Read on every enable; with a null value the list is left as it was.
	/// </summary>
	public static string FileContent = string.Empty;
	public static string TitleName = string.Empty;

	public UITextList  m_textList;
	public UILabel 	   m_titleText;
	
	const float 	   m_scrollValue = 100f;
	bool 			   m_bFirstRun;
	
	void OnEnable()
	{
		// A null title leaves the previous title text in place.
		if( TitleName != null )
			m_titleText.text = TitleName;
		
		Register();

		// The scroll is applied again on the first Update after enabling.
		m_bFirstRun = true;
	}

	void Update()
	{
		if( m_bFirstRun )
		{
			m_textList.OnScroll( m_scrollValue );
			m_bFirstRun = false;
		}
	}

	void Register()
	{
		if( null == m_textList || FileContent == null  )
			return ;
	
		m_textList.OnScroll( m_scrollValue );
		m_textList.Clear();
	
		// The text is split on '\n' only, so lines ending in "\r\n" keep their '\r'.
		string[] textlist = FileContent.Split('\n');
		if( textlist != null )
		{
			foreach( string str in textlist )
			{
				if( str != null )
					m_textList.Add( str );
			}
		}
	}
}
