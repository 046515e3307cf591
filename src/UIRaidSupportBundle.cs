/*
 * Binds one recycled row to the entry at its index in UIRaidPast's static support list. The row is
 * hidden when that index has no entry.
 */
using System;
using UnityEngine;
using DS_ServerClient;

public class UIRaidSupportBundle : UIRecyclingUpdater
{
    public UIFriendBar FriendBar;

    public override bool IsExistenceContent(int Index)
    {
        // Accepts indexes from -1 up to Count+1. This lets rows move one slot past either end;
        // UpdateWrapContent then hides them.
        if (Index < -1 || Index > UIRaidPast.m_supportlist.Count + 1)
        {
            return false;
        }

        return true;
    }

    public override void UpdateWrapContent(int Index)
    {
        if (Index >= 0 && Index < UIRaidPast.m_supportlist.Count)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }
        FriendBar.SetMode(UIFriendBar.Mode.RAIDSUPPORT);
        FriendBar.SetRaidSupportData(UIRaidPast.m_supportlist[Index]);
        FriendBar.UpdatePresentPoint();
    }


}
