/*
 * Fills one history row's labels from an ArenaResultOpponentData, showing the stored UTC time in
 * local time. If a UIFriendBar sits on the same object, the id, name, level and character icon are
 * copied into it as well.
 */
using UnityEngine;

public class UIArenaResultBar : MonoBehaviour {

	public UILabel m_time;						// 戦闘時間
	public UILabel m_level;						// プレイヤーレベル
	public UILabel m_name;						// プレイヤー名
	public UILabel m_result;					// 勝敗

	public void SetData (ArenaResultOpponentData data) {
		if (data == null) {
			return;
		}
		// 戦闘時間
		m_time.text = data.datetime.ToLocalTime().ToString("yyyy/M/dd HH:mm");
		// プレイヤーレベル
		m_level.text = "Lv." + data.level;
		// プレイヤー名
		m_name.text = DSUtil.GetServerString(data.name);
		// 勝敗
		string str_win = DSUtil.OutputString("STR_SCRIPT_UIARENARESULTBAR_BATTLEWIN", StringTableType.UI);
		string str_defeat = DSUtil.OutputString("STR_SCRIPT_UIARENARESULTBAR_BATTLEDEFEAT", StringTableType.UI);
		m_result.text = data.win ? str_win : str_defeat;
		UIFriendBar fBar = GetComponent<UIFriendBar>();
		if (fBar) {
			fBar.friendNameStr = DSUtil.GetServerString(data.name);
			fBar.userID = data.id;
			fBar.friendLevelVal = data.level;
			fBar.PCIcon.SetImage(UserData.TextureIndexToPath(data.charid, data.petclass), data.petclass);
			// The popup button is hidden for id 0 and for the player's own id.
			fBar.popupOpenButton.SetActive(data.id != 0 && data.id != ServerMgr.Instance.UserUniqueId);
		}
	}
}
