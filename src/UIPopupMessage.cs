/*
 * Shows one-time guidance popups for the current page, chosen from the PopupMessage table.
 * Dismissing a popup checks the table again, so several messages can follow one another. Each
 * chosen message is marked in player data and is then skipped on later checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupMessage : MonoBehaviour
{
	public UISprite m_bg;
	public UILabel m_text;

	void Update()
	{
		if (GALRALIX.UI.CheckBackButton()) {
			OnClick();
		}

		// Each frame, the background is resized to 50 larger than the text in each direction.
		m_bg.width = m_text.width + 50;
		m_bg.height = m_text.height + 50;
	}

	public void SetText(string text)
	{
		m_text.text = text;
		gameObject.SetActive(true);
	}

	void OnClick()
	{
		gameObject.SetActive(false);
		CheckPopupCondition(GALRALIX.UI.GetCurrentPage());
	}

	public void CheckPopupCondition(string page)
	{
		if (DSTableDB.PopupMessage == null)
			return;

		// Shows at most one message per call. It picks the first row, in the table's iteration
		// order, that is unseen, below its level cap, set for this page and meeting a condition.
		foreach (KeyValuePair<int, PopupMessage_Data> pair in DSTableDB.PopupMessage.rowsByID) {
			if (PlayerData.Instance.GetPopupInfo(pair.Key))
				continue;

			PopupMessage_Data data = pair.Value;

			// Messages with a level cap are skipped once the player reaches it.
			if ((int)data.LEVELCAP != 0 && (int)PlayerData.Instance.m_level >= (int)data.LEVELCAP)
				continue;

			// The page name is upper-cased before it is compared with PAGE.
			if (page.ToUpper() != data.PAGE)
				continue;

			// A row with no conditions always qualifies; otherwise, meeting any single condition
			// is enough.
			bool noCondition = (int)data.LEVEL == 0 && data.ITEM.Length == 0 && data.STAGE.Length == 0 && (int)data.PETSLOT == 0 && (int)data.TUTORIAL == 0;
			bool levelReached = (int)data.LEVEL != 0 && (int)PlayerData.Instance.m_level >= (int)data.LEVEL;
			bool hasItem = data.ITEM.Length > 0 && PlayerData.Instance.ExistItem(data.ITEM);
			bool stageCleared = data.STAGE.Length > 0 && PlayerData.Instance.GetStageClearInfo(data.STAGE) == 1;
			bool tutorialDone = (int)data.TUTORIAL > 0 && PlayerData.Instance.GetTutorialFlag((TutorialType)(int)data.TUTORIAL);

			if (!(noCondition || levelReached || hasItem || stageCleared || tutorialDone))
				continue;

			// The row is marked as seen before anything is shown, so a row whose URL key is not
			// handled still counts as shown.
			PlayerData.Instance.SetPopupInfo(pair.Key);

			if (data.TEXT.Length > 0) {
				SetText(data.TEXT);
			} else if (data.URL.Length > 0) {
				string url = string.Empty;
				// Only these five keys are looked up in the Url table; any other key leaves url
				// empty, and nothing opens.
				switch (data.URL) {
				case "INN":
				case "REFINE":
				case "COMPOSE":
				case "TRAINING":
				case "BUILDUP":
					url = DSTableDB.Url.rowsByID[data.URL].URL;
					break;
				}

				if (url.Length > 0) {
					UIWebViewPage.Show(url);
				}
			}

			if (data.SOUND.Length > 0) {
				SoundMgr.Instance.PlayGUISound(data.SOUND);
			}

			break;
		}
	}
}
