/*
 * Fills one row of the recycling friend list from FriendManager.friendList by index, and hides
 * rows whose index falls outside the list.
 */
using UnityEngine;

/// <summary>
/// フレンド表示バンドル.
/// </summary>
public class UIFrindListBundle : UIRecyclingUpdater
{
	public UIFriendBar FriendBar;

	public override bool IsExistenceContent( int Index )
	{
		// Indices from -1 through Count+1 count as existing, but UpdateWrapContent only shows 0 to
		// Count-1.
		if (Index < -1 || Index > FriendManager.Instance.friendList.Count + 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// インデックスで内容を更新してもよさそうです
	/// </summary>
	public override void UpdateWrapContent( int Index )
	{
		if (Index >= 0 && Index < FriendManager.Instance.friendList.Count)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
			return;
		}
        	
		FriendBar.SetMode(UIFriendBar.Mode.FRIEND);
		FriendBar.SetFriendData(FriendManager.Instance.friendList[Index]);
		// Present points are refreshed each time the row is reused for another friend.
		FriendBar.UpdatePresentPoint();
	}
}
