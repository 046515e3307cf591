using UnityEngine;
using GALRALIX;
using DS_ServerClient;

/// <summary>
/// One chapter row in the chapter selector, bound to a Round table row.
/// </summary>
public class UIChapterBar : MonoBehaviour
{
	public GameObject m_new;
	public GameObject m_flag;
	public UILabel m_text;
	public GameObject m_selected;

	private int m_round;

	/// <summary>
	/// 챕터 바를 설정한다.
	/// </summary>
	public void SetChapter(int round)
	{
		m_round = round;

		// The round must exist in the Round table; a missing id throws.
		Round_Data rd = DSTableDB.Round.rowsByID[round];

		// 선택 여부 표시
		m_selected.SetActive((int)PlayerData.Instance.m_currentround == round);
		// 미 클리어 여부 표시
		m_new.SetActive(PlayerData.Instance.GetStageClearInfo(rd.START_STAGE) <= 0);
		// 클리어 여부 표시
		m_flag.SetActive(PlayerData.Instance.GetStageClearInfo(rd.END_STAGE) > 0);

		// 챕터 이름
		m_text.text = DSUtil.OutputString(rd.ROUND_STRING, StringTableType.NORMAL);
	}

	void OnClick()
	{
		// Only stores the chosen round and closes the page; nothing is sent to the server here.
		PlayerData.Instance.m_currentround = m_round;

		SoundMgr.Instance.PlaySound("Sound/UIEffect/SE05_Scroll");

		UI.PopPage();
	}
}
