/*
 * Holds the chosen language on a singleton set in Awake. Changing the language writes it through
 * to OptionData, saves only when the stored value was different, and broadcasts OnLocalize so the
 * UI updates its text.
 */
using UnityEngine;
using DSEnum;
using System;

public class GameOption : MonoBehaviour{
	private static GameOption m_Instance;
	
	public static GameOption Instance
	{
		get{return m_Instance;}
	}
	
	void Awake()
	{ 
		m_Instance = this;
	}
	
	void OnApplicationQuit()
	{
		m_Instance = null;
		System.GC.Collect();
	}
	
	[HideInInspector]
	[SerializeField]
	bool m_IgnoreSavedOption = true;
	public bool IgnoreSavedOption
	{
		get{
			return m_IgnoreSavedOption;
		}
	}
		
	#region Languages
	[HideInInspector]
	[SerializeField]
	private LanguageType m_SelectLanguageType;	
	public LanguageType SelectLanguage
	{
		get
		{
			return m_SelectLanguageType;
		}
		set
		{
			// Ignores repeats and values at or past LanguageType.MAX, so setting the current
			// language neither saves nor broadcasts.
			if( m_SelectLanguageType != value && value < LanguageType.MAX )
			{
				m_SelectLanguageType = value;
				
				if( OptionData.Instance.SelectLangGuage == m_SelectLanguageType )
				{
					OptionData.Instance.SelectLangGuage = m_SelectLanguageType;
				}
				else
				{
					OptionData.Instance.SelectLangGuage = m_SelectLanguageType;
					OptionData.Save();
				}
				
				UIRoot.Broadcast("OnLocalize", this);				
			}
		}
	}
	#endregion
}
