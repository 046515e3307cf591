/*
 * Shows the outcome of a duel or arena match using static fields that other code fills before the
 * page is enabled. OnEnable plays feedback and picks the win, defeat or promotion-failure panel.
 * It writes the title from enemyLevel and recordStr. In arena mode it also fills in the player's
 * details, gained points and tier/rank text by comparing m_pvpSummaryInfo with m_resultpacket,
 * then starts ResultAnimation. OnConfirmResult moves to the next page only after m_animationend is
 * set. That happens at once outside arena mode, or at the end of the animation in arena mode.
 * m_resultpacket is later read and cleared by UIDungeonReward.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;


public class UIDungeonResultDuel : MonoBehaviour
{
	/// <summary>
	/// Read in OnEnable, so these must be set before the page is activated.
	/// </summary>
	static public bool isWin = false;
	static public int enemyLevel = 0;

	public static int m_gainedarenapoint;
	/// <summary>
	/// Read here only in arena mode; UIDungeonReward shows its first reward and then sets it to
	/// null.
	/// </summary>
	public static SCPacket.PvpFinishResultPacket m_resultpacket;

	public GameObject goWin = null;
	public GameObject goDefeat = null;
	public GameObject goTierupFail = null;

	public UILabel m_title;
	public UILabel m_playerlevel;
	public UILabel m_playername;
	public UILabel m_playergainedpoint;
	public UILabel m_playertotalpoint;
	public UILabel m_playerranktier;

	public UITexture m_pcPortraitCut;
	public UISprite m_playerClassIcon;

	public GameObject m_resultinforoot;

	public GameObject m_tierup;
	public GameObject m_rankup;

	/// <summary>
	/// Gates OnConfirmResult so the page can't be left while the arena animation is still running.
	/// </summary>
	bool m_animationend;

	private void OnEnable()
	{
		m_animationend = false;
		DungeonManager.Instance.m_petpowerupupdate = System.DateTime.MinValue;
		DungeonManager.Instance.SendPetPowerUpReq ();
		if (OptionData.Instance.vibration)
			Handheld.Vibrate ();

		if (Dungeon.Instance != null) {
			Dungeon.Instance.EndDungeonObj ();
			ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
		}
		// goWin follows isWin. On a loss, an arena promotion round shows goTierupFail and any
		// other loss shows goDefeat.
		goWin.SetActive(isWin);
		goDefeat.SetActive(false);
		goTierupFail.SetActive (false);
		if (!isWin) {
			// 승급전이었으면 다른 화면 표시
			if (DungeonManager.Instance.IsArena && PlayerData.Instance.m_pvpSummaryInfo.RoundType == PvpRoundType.PROMOTION) {
				goTierupFail.SetActive (true);
			} else {
				goDefeat.SetActive(true);
			}
		}

		m_resultinforoot.SetActive (false);
		// The portrait stays hidden until portraitxCallBack assigns the loaded texture, and stays
		// hidden if m_portraitCut is empty.
		m_pcPortraitCut.enabled = false;
		if (!string.IsNullOrEmpty (PlayerData.Instance.m_portraitCut)) {
			StartCoroutine (ResourceMgr.Instance.LoadData (ResourceType.MONSTER_IMAGE, PlayerData.Instance.m_portraitCut, portraitxCallBack));
		}

		SoundMgr.Instance.StopBGM();
		

		if(isWin)
		{
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
		}else{
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B15-SE_UI_EnterStage_Fail");
		}

		string strTitle = DSUtil.OutputString(isWin ? "STR_UI_DUELRESULT_TITLEWIN" : "STR_UI_DUELRESULT_TITLELOSE", StringTableType.UI);
		// enemyLevel and recordStr are passed as the two format arguments of the win or lose title
		// string.
		m_title.text = string.Format(strTitle, enemyLevel, recordStr);

		m_resultinforoot.SetActive (false);

		// 어리나쓰는 추가정보를 보여줌
		if (DungeonManager.Instance.IsArena) {
			m_playerClassIcon.spriteName = DSUtil.ClassSprName (PlayerData.Instance.m_class);
			m_playername.text = PlayerData.Instance.m_name;

			UILabelFormat.Format (m_playerlevel, PlayerData.Instance.m_level);
			UILabelFormat.Format (m_playername, PlayerData.Instance.m_name);
			UILabelFormat.Format (m_playergainedpoint, m_gainedarenapoint);

			// If either tier or rank differs, the text is formatted from two tier/rank strings,
			// the summary's first and the packet's second; otherwise only the summary's pair is
			// shown.
			if(PlayerData.Instance.m_pvpSummaryInfo.Tier != m_resultpacket.Tier || PlayerData.Instance.m_pvpSummaryInfo.Rank != m_resultpacket.Rank) {
				string strTierRankUp = DSUtil.OutputString("STR_UI_DUELRESULT_TIERRANKUP", StringTableType.UI);
				m_playerranktier.text = string.Format(strTierRankUp, DSUtil.GetArenaTierRankText(PlayerData.Instance.m_pvpSummaryInfo.Tier, PlayerData.Instance.m_pvpSummaryInfo.Rank),
					DSUtil.GetArenaTierRankText(m_resultpacket.Tier, m_resultpacket.Rank));
			}
			else {
				m_playerranktier.text = DSUtil.GetArenaTierRankText(PlayerData.Instance.m_pvpSummaryInfo.Tier, PlayerData.Instance.m_pvpSummaryInfo.Rank);
			}

			if (m_resultpacket.Opened) {
				string strArenaPontColned = DSUtil.OutputString("STR_UI_DUELRESULT_ARENAPOINTCHANGED", StringTableType.UI);
				// The earlier total is derived by subtraction; for example, CurrentPoint 1250 with
				// 30 gained formats as 1220 and 1250.
				m_playertotalpoint.text = string.Format (strArenaPontColned, m_resultpacket.CurrentPoint - m_gainedarenapoint, m_resultpacket.CurrentPoint);
			} else {
				m_playertotalpoint.text = DSUtil.OutputString ("STR_UI_DUELRESULT_ARENACLOSED", StringTableType.UI);
			}

			// 0. 연출을 시작한다
			StartCoroutine(ResultAnimation());

		}
		else {
			// Outside arena mode there is no animation, so confirming is allowed immediately.
			m_animationend = true;
		}

		// Runs after the arena branch and overrides the point text whenever the summary is null or
		// its OpenGroupId is 0.
		if (PlayerData.Instance.m_pvpSummaryInfo == null || PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0) {
			m_playertotalpoint.text = DSUtil.OutputString ("STR_UI_DUELRESULT_ARENACLOSED", StringTableType.UI);
		}

		// Raises flags that the friend, raid boss and party pages read to refresh themselves.
		UIFriendInfo.dirty = true;
		UIRaidBoss.m_update = true;
		UIPartyPopup.m_update = true;

	}

	public static string dateStr = string.Empty;
	/// <summary>
	/// Supplies the second argument of the title format in OnEnable.
	/// </summary>
	public static string recordStr = string.Empty;

	// 연출
	// 1. 승급결과에 따라 적절한 연출 1개를 보여준다

	// 2. 화면에 결과 정보들을 보여준다
	private IEnumerator ResultAnimation() {
		// 승진 or 강등
		if (PlayerData.Instance.m_pvpSummaryInfo.Tier != m_resultpacket.Tier) {
			// A tier change takes precedence, so at most one of the tier-up or rank-up banners
			// plays. Each banner holds for 1 second before the details appear, which makes the
			// total wait 1.5 seconds with a change and 0.5 seconds without.
			m_tierup.SetActive (true);
			// Rewinding before enabling makes the banner slide in from its start every time the
			// page is shown.
			m_tierup.GetComponent<TweenPosition> ().ResetToBeginning ();
			m_tierup.GetComponent<TweenPosition> ().enabled = true;
			yield return new WaitForSeconds (1f);
		}
		// 정급
		else if (PlayerData.Instance.m_pvpSummaryInfo.Rank != m_resultpacket.Rank) {
			m_rankup.SetActive (true);
			m_rankup.GetComponent<TweenPosition> ().ResetToBeginning ();
			m_rankup.GetComponent<TweenPosition> ().enabled = true;
			yield return new WaitForSeconds (1f);
		}
		m_resultinforoot.SetActive (true);

		yield return new WaitForSeconds (0.5f);

		m_animationend = true;
	}

	/// <summary>
	/// Clicks are ignored until the animation ends. Clearing m_showtitle makes the next
	/// UIDungeonReward hide its spot-count title, and that page sets the flag back to true.
	/// </summary>
	private void OnConfirmResult() {
		if(!m_animationend)
		{
			return;
		}
        UIDungeonReward.m_showtitle = false;
		DungeonManager.Instance.OnNextPageEvent(gameObject.name);
	}

	#region private void portraitxCallBack(object p_Texture)

    /// <summary>
    /// Callback for LoadData in OnEnable; the object is cast with as, so a non-texture gives a null
    /// mainTexture. MakePixelPerfect then sizes the widget to the texture.
    /// </summary>
    private void portraitxCallBack(object p_Texture)
    {
        m_pcPortraitCut.enabled = true;
        m_pcPortraitCut.mainTexture = p_Texture as Texture;
        m_pcPortraitCut.MakePixelPerfect();
        m_pcPortraitCut.MarkAsChanged();
    }

	#endregion

	/// <summary>
	/// Hides every panel so the next OnEnable starts from a hidden state. It also clears the
	/// monster image cache that the portrait was loaded into.
	/// </summary>
	private void OnDisable()
	{
		goWin.SetActive(false);
		goDefeat.SetActive(false);
		goTierupFail.SetActive (false);
		m_resultinforoot.SetActive (false);
		m_tierup.SetActive (false);
		m_rankup.SetActive (false);

		ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
    }
}
