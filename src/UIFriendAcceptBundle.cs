/*
 * One recycled row of the request list, which fills a friend bar from the pending request at its
 * index.
 */
using UnityEngine;

public class UIFriendAcceptBundle : UIRecyclingUpdater
{
    public UIFriendBar FriendBar;
    
    #region UIRecyclingUpdater  abstract
    public override bool IsExistenceContent(int Index)
    {
        // Reports indices from -1 to Count+1 as existing, e.g. -1 to 4 for three requests, though
        // only 0 to Count-1 are shown.
        if (Index < -1 || Index > FriendManager.Instance.friendAcceptList.Count + 1) return false;
        return true;
    }

    public override void UpdateWrapContent(int Index)
    {
        if (Index >= 0 && Index < FriendManager.Instance.friendAcceptList.Count) gameObject.SetActive(true);
        else
        {
            gameObject.SetActive(false);
            return;
        }

        FriendBar.SetMode(UIFriendBar.Mode.FRIEND);

        FriendBar.SetFriendData(FriendManager.Instance.friendAcceptList[Index]);

        FriendBar.UpdatePresentPoint();
    }
    #endregion
}
