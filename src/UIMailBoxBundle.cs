/*
 * One recycled scroll row that shows the mail at its index in UIMailBox.m_mailidlist through a
 * FriendBar in mail mode.
 */
using UnityEngine;
using DS_ServerClient;

public class UIMailBoxBundle : UIRecyclingUpdater
{
	public UIFriendBar FriendBar;
	
	
	public override bool IsExistenceContent(int Index)
	{
		// Reports content for indices -1 through Count + 1.
		if (Index < -1 || Index > (UIMailBox.m_mailidlist.Count + 1))
			return false;

		return true;
	}
	
	public override void UpdateWrapContent (int Index )
	{
		// Rows outside 0 to Count-1 are hidden and get no data.
		if (Index >= 0 && Index < UIMailBox.m_mailidlist.Count)
			gameObject.SetActive(true);
		else{
			gameObject.SetActive(false);
			return;
		}

		FriendBar.SetMode(UIFriendBar.Mode.MAIL);
		int i = 0;
		// Walks the list to the Index-th UID. For example, Index 2 on [10, 7, 3] gives UID 3,
		// whose cached MailInfo fills the bar.
		foreach(int key in UIMailBox.m_mailidlist)
		{
			if (i == Index)
			{
				FriendBar.SetMailData(UIMailBox.m_mailbarlist[key]);
				break;
			}
			i++;
		}
	}
}
