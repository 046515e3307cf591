/*
 * Copies player stats and PvP summary results into named UIData entries that UI observers read.
 * Awake stores the instance in a static field so the static ReqPvpSummary can send through this
 * object's gameObject. Start pushes PlayerData once. OnAPTimeChanged refreshes stamina and the
 * recharge countdown text. OnPvpSummaryInfoPacket writes rank, point and win count, or shows an
 * error dialog.
 */
using UnityEngine;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIAdaptor : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; ReqPvpSummary reads it, so it needs an Awake to have run first.
	/// </summary>
	private static UIAdaptor instance;
	void Awake()
	{
		instance = this;
	}//Awake()

    void Start()
    {
		OnUserDataChanged(PlayerData.Instance);
    }

	private void OnUserDataChanged(PlayerData pd)
	{
		if(pd == null)
			return;
		UIData player = UIData.Get("Player");
		player.Child("Level").SetValue((int)pd.m_level,null);    
		player.Child("Rubit").SetValue((int)pd.Rubit, null);
		player.Child("MagicStone").SetValue((int)pd.MagicStoneTotal, null);
		player.Child("Name").SetValue(pd.m_name,null);
		player.Child("AP").SetValue((int)pd.m_Stamina, null);
		player.Child("APMax").SetValue(pd.MaxStamina, null);
		player.Child("EXP").SetValue((int)pd.EXP, null);
        player.Child("EXPMax").SetValue((int)pd.MaxEXP, null);
	}

    private void OnAPTimeChanged(PlayerData pd)
    {
        if (pd == null)
            return;

        string rechargeStr = string.Empty;
        // At or above max stamina the recharge text is cleared. Below max with zero remaining time
        // it also stays empty.
        if ((int)pd.m_Stamina >= pd.MaxStamina)
        {
            rechargeStr = string.Empty;
        }
        else if (pd.RemainTimeOfStaminaRegen != 0)
        {
            string msg = DSUtil.OutputString("STR_UI_TOP_PLAYERINFO_RECHARGE", StringTableType.UI);
            // Remaining seconds are split into minutes and zero-padded seconds; for example, 125
            // shows as the message followed by "2:05".
            rechargeStr = string.Format("{0} {1}:{2:00}", msg, pd.RemainTimeOfStaminaRegen / 60, pd.RemainTimeOfStaminaRegen % 60);
        }

        UIData player = UIData.Get("Player");
        player.Child("Recharge").SetValue(rechargeStr, null);
        player.Child("AP").SetValue((int)pd.m_Stamina, null);
        player.Child("APMax").SetValue(pd.MaxStamina, null);
    }

	//
	// PVP SUMMARY
	//
	public static void ReqPvpSummary()
	{
		RequestPvpSummaryInfoPacket req = new RequestPvpSummaryInfoPacket();
		// Passes the stored instance's gameObject as the receiver of the answer.
		GALRALIX.Server.Send(req, instance.gameObject);
	}//ReqPvpSummary()

	private void OnPvpSummaryInfoPacket(PvpSummaryInfoPacket ans)
	{
		 if (ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
		{
			string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
			UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
		}// if
        else
        {
            UIData.SetValue("PvpSummary/Rank", (int)ans.Rank);
            UIData.SetValue("PvpSummary/Point", ans.Point);
            UIData.SetValue("PvpSummary/WinCount", ans.WinCount);
        }
	}//OnPvpSummaryInfoPacket()
}
