/*
 * On enable, lights the glow when DungeonManager reports a gacha as available, and does nothing
 * while PlayerData.Instance is null.
 */
using UnityEngine;

public class UITicketButton : MonoBehaviour 
{
	public GameObject glow;

    void OnEnable()
    {
        if (PlayerData.Instance == null)
            return;

        glow.SetActive(DungeonManager.Instance.IsGachaAvailable());
    }
}
