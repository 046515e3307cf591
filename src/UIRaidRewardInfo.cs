/*
 * Reward info page for the current raid, with a ranking tab and a norma tab keyed by required
 * points. On enable, the page pops itself if the raid has closed. Otherwise, only when the static
 * m_update flag is set, it rebuilds the ranking rows, reloads the static norma list sorted by
 * required point, shows the current point and switches to the ranking tab. The static m_mode
 * remembers the tab, and UpdateUI derives button and root states from it. Reward clicks open
 * either the pet page or the shared reward dialog, guarded by UIRewardInfoDialog.m_openinginfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRaidRewardInfo : MonoBehaviour
{
	public UIButton m_rankingbutton;
	public UIButton m_normabutton;

	public GameObject m_rankingroot;
	public GameObject m_rankinglist;
	public UIScrollView m_rankingscrollview;

	public GameObject m_normaroot;
	public GameObject m_normalist;
	public UIRecyclingContent m_recycleroot;
	/// <summary>
	/// Rebuild request: OnEnable reads it and then always clears it, so the lists are rebuilt once
	/// per request.
	/// </summary>
	public static bool m_update = false;
	public UIScrollView m_normascrollview;
	public UILabel m_currentpoint;

	public static List<Raid_Reward_Norma_Data> m_normadatalist = new List<Raid_Reward_Norma_Data>();

	// 프리팹
	GameObject m_rewardprefab;
	
	public enum Mode { Ranking, Norma }
	/// <summary>
	/// Static, so the chosen tab outlives the page instance; a rebuild forces it back to Ranking.
	/// </summary>
	static Mode m_mode;
	
	void Awake()
	{
		m_rewardprefab = Resources.Load("UI/Prefab/ArenaReward") as GameObject;		// 보상 프리팹
	}

	void OnEnable()
	{
		// Clears the dialog guard so a reward click can open info again after coming back to this
		// page.
		UIRewardInfoDialog.m_openinginfo = false;

		// 레이드 종료시 팝업
		if (!DungeonManager.IsRaidOpen)
		{
			GALRALIX.UI.PopPage();
			return;
		}

		if (m_update)
		{

			// 리스트 지우기
			DSUtil.ClearChildrenImmediate(m_rankinglist);
			// 랭킹 보상
			List<Raid_Reward_Ranking_Data> rewardlist = DSTableDB.Raid_Reward_Ranking.SelectByRAID_ID((int)DungeonManager.m_raidinfo.m_id);
			rewardlist.Sort( (x,y) => {return x.RANKING - y.RANKING;} );
			
			// Each row receives the rank following the previous row's RANKING, starting at 1; rows
			// with RANKING 1, 3 and 10 receive 1, 2 and 4.
			int ranking = 1;
			int i = 0;
			float m_height = 0f;
			
			foreach (Raid_Reward_Ranking_Data r in rewardlist)
			{
				// With no prefab loaded, every row is skipped and the ranking list stays empty.
				if (m_rewardprefab == null)
					continue;
				
				GameObject reward = GameObject.Instantiate(m_rewardprefab) as GameObject;
				reward.transform.parent = m_rankinglist.transform;
				reward.transform.localScale = Vector3.one;
				reward.transform.localPosition = new Vector3(0 , m_height, 0);
				
				// Each row is placed at the running m_height, then adds the height it reports, so
				// rows stack by their own sizes.
				float add = reward.GetComponent<UIArenaReward>().SetRaidRankingReward(ranking, r);
				
				m_height += add;
				i++;
				reward.name = "grade" + i;
				
				ranking = r.RANKING+1;
			}

			m_normadatalist = DSTableDB.Raid_Reward_Norma.SelectByRAID_ID((int)DungeonManager.m_raidinfo.m_id);
			// Ascending by REQUIRE_POINT, so the lowest threshold comes first.
			m_normadatalist.Sort( (x,y) => {return x.REQUIRE_POINT - y.REQUIRE_POINT;} );

			m_recycleroot.SortAlphabetically();

			UILabelFormat.Format(m_currentpoint, DungeonManager.m_raidinfo.m_point);

			OnClickRanking();
		}
		m_update = false;
	}

	void UpdateUI()
	{
		// The active tab's button is disabled, leaving only the other tab clickable.
		m_rankingbutton.isEnabled = (m_mode != Mode.Ranking);
		m_normabutton.isEnabled = (m_mode != Mode.Norma);

		m_rankingroot.SetActive(m_mode == Mode.Ranking);
		m_normaroot.SetActive(m_mode == Mode.Norma);

		if (m_mode == Mode.Norma)
		{
			// Each time the norma tab is shown, the scroll resets and the recycled content is
			// sorted and re-wrapped.
			m_normascrollview.ResetPosition();
			m_recycleroot.SortAlphabetically();
			m_recycleroot.WrapContent();
		}
	}

	void OnClickRanking()
	{
		m_mode = Mode.Ranking;
		UpdateUI();

		m_rankingscrollview.ResetPosition();
	}

	void OnClickNorma()
	{
		m_mode = Mode.Norma;
		UpdateUI();
	}
	void OnClickReturn()
	{
		// Raid state is refreshed first so the choice between the Raid page and the dungeon gate
		// uses current data.
		DungeonManager.Instance.CheckExpiredRaidEvent();

		if(DungeonManager.IsRaidOpen)
		{
			GALRALIX.UI.ChangePage("Raid");
		}
		else
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
		}	
	}

	void OnArenaRewardClicked(DS_ServerClient.DropItemExDesc data)
	{
		// The flag blocks a second dialog until OnEnable clears it.
		if (UIRewardInfoDialog.m_openinginfo)	return;
		UIRewardInfoDialog.m_openinginfo = true;
		
		if (data.Type == DS_ServerClient.DropItemType.PET)
		{
			PetData petdata = PetData.Create(data.Id);
			UIPetInfomation.Init( UIPetInfomation.Mode.GUIDE, petdata, null, null );
			GALRALIX.UI.PushPage("Pet_Info");
		}
		else
		{
			UISystemPage.Instance.m_rewardinfodlg.ShowDialog(data);
		}
	}
}
