/*
 * On each enable, when both PlayerData and FriendManager exist, it plays the town music, resets
 * the friend search page, requests pet power data and shows the invite entry except on a test
 * server. A coroutine hides both "new" marks, reloads the friend list and then the accept list,
 * and shows each mark again only if that list has new entries.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;

public class UIFriendPage : MonoBehaviour
{
    public GameObject newFriendList;
    public GameObject newAcceptList;
    public GameObject InviteFriend;

    void OnEnable()
    {
        if (PlayerData.Instance == null)
        {
            return;
        }
        
        if (FriendManager.Instance == null) {
            return;
        }

        SoundMgr.Instance.PlayBGM("BGM_Town_01");

        StartCoroutine(UpdateNewIcon());

        if ( UIFriendSearch.Instance )
		{
			UIFriendSearch.Instance.Reset();
		}
		// Makes the search page run its full Init the next time it is enabled.
		UIFriendSearch.m_init = true;

		// パワーランキング
		DungeonManager.Instance.SendPetPowerUpReq();


        InviteFriend.SetActive(!ServerMgr.Instance.IsTestServer);
        
    }

    private IEnumerator UpdateNewIcon()
    {
        if (FriendManager.Instance)
        {   // マネージャーが戦闘に作られる前に呼ばれていた.
            // The marks stay hidden until both lists have reloaded, so they never show stale
            // state.
            newFriendList.SetActive(false);
            newAcceptList.SetActive(false);
            yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));
            yield return StartCoroutine(FriendManager.Instance.UpdateFriendAcceptListCoroutine());
            newFriendList.SetActive(FriendManager.Instance.IsNewFriendList());
            newAcceptList.SetActive(FriendManager.Instance.IsNewAcceptList());
        }
    }
}
