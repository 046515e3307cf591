/*
 * Turns a login time into a short relative label such as "3 days", and writes it into the UILabel
 * on the same object whenever the observed data updates.
 */
using UnityEngine;
using System;

public class UIFriendLastLoginTime : UIDataObserver
{
	private UILabel label;

	private void Awake()
	{
		this.label = GetComponent<UILabel>();
	}

	public static string GetString(DateTime loginTime)
	{
        // A Local-kind time is returned unchanged, while an Unspecified-kind time is treated as
        // UTC and converted.
        loginTime = loginTime.ToLocalTime();

		DateTime now = DateTime.Now;
        TimeSpan diff = now.Subtract(loginTime);
		int diffDay = diff.Days;
		int diffHour = diff.Hours;
		int diffMin = diff.Minutes;

		string text = string.Empty;

		// Only the largest unit is shown. For example, 2 days 5 hours gives "2" days, 3 hours 40
		// minutes gives "3" hours, and 7 days or more gives one fixed string. A login time in the
		// future gives a negative minute count.
		if ( diffDay >= 7 )
		{
            text = DSUtil.OutputString("STR_SCRIPT_TIME_MORE7DAY", StringTableType.UI);
		}
		else if ( diffDay > 0 )
		{
            text = string.Format("{0} {1}", diffDay, DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_DAY", StringTableType.UI));
		}
		else if ( diffHour > 0 )
		{
            text = string.Format("{0} {1}", diffHour, DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_HOUR", StringTableType.UI));
		}
		else
		{
			text = string.Format( "{0} {1}", diffMin, DSUtil.OutputString( "STR_SCRIPT_TIME_COMMON_MIN", StringTableType.UI ) );
		}
		return text;
	}

	public override void UpdateUI()
	{
		if (this.label)
		{
			object obj = this.Data.GetValue();
			if (obj != null)
			{
				// A non-null value that is not a DateTime throws on this cast.
				DateTime loginTime = (DateTime)obj;
				string text = GetString(loginTime);
                UILabelFormat.Format(label, text);
			}
		}
	}
}
