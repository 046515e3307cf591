/*
 * The return button, which the back key triggers as well. It plays a voice, hides status effects
 * and asks for confirmation. The callback restores the effects for either answer and gives up the
 * dungeon only on OK.
 */
using UnityEngine;

public class UIButtonReturn : MonoBehaviour
{
	void Update()
	{
		if(GALRALIX.UI.CheckBackButton())
		{
			OnClick();
		}
	}
	
	void OnClick()
	{
		PlayerData.Instance.PlayVoice(VoiceType.RecallTown1);
		DungeonManager.Instance.ShowStatusFX(false);

		string text = DSUtil.OutputString("STR_SCRIPT_DUNGEONRESULT_RETURNBUTTON_MESSAGE", StringTableType.UI);
		GALRALIX.UI.ShowDialog(UIDialog.Type.OK_CANCEL, text, true, Return_Dialog);
	}
	
	public void Return_Dialog(bool res)
	{
		DungeonManager.Instance.ShowStatusFX(true);
		
		if(res)
		{
			Dungeon.Instance.DungeonGiveup();
		}
	}
}
