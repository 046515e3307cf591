/*
 * Drives a dungeon spot popup with a 3x3 stage map. SetSpotData takes a spot's table row and
 * server state and fills the nine stage icons. It then draws lines between adjacent opened stages,
 * selects a stage, and shows either clear-count or raid-point bonus info. Selecting a stage stores
 * its stage id, which SetStageData turns into the right-hand detail panel; Update repeats that
 * whenever the static m_updatestamina flag is raised. Tapping the selected, opened, uncleared
 * stage again starts it, guarded by the shared UIDungeonGate.m_starting flag and m_changingpage.
 * Reset asks the server for fresh spot info and rebuilds the popup from it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIDungeonSpotPopup : MonoBehaviour
{
	/// <summary>
	/// Slots line up with spotinfo.Map by index; SetStageClearPath treats index i as row i/3,
	/// column i%3.
	/// </summary>
	public UISpotStageIcon[]		m_stageicon = new UISpotStageIcon[9];

	public GameObject				m_stageMapRoot = null;
	public GameObject				m_selected = null;

	//right info
	public UILabel					m_spotName = null;
	public UILabel					m_clearcount = null;

	public UILabel					m_stageName = null;
	public UILabel					m_clearReward01 = null;	
	public UILabel					m_clearReward02 = null;
	public UILabel					m_targetinfo = null;
	
	public GameObject				m_clearraidpointroot = null;
	public UILabel					m_clearraidpoint = null;
	
	public GameObject				m_clearbonusroot = null;
	public UILabel					m_clearbonustext = null;
	public UIItemIcon				m_clearbonusitem = null;
	public UIPetIcon				m_clearbonuspet = null;
	public GameObject				m_clearbonusrandom = null;
	
	public GameObject				m_raidbonusroot = null;
	public GameObject				m_raidpointroot = null;
	public UILabel					m_curraidpoint = null;
	public UILabel					m_nextraidpoint = null;
	public UIItemIcon				m_raidbonusitem = null;
	public UIPetIcon				m_raidbonuspet = null;
	public GameObject				m_raidbonusrandom = null;
	
	public GameObject				m_RecommendClassRoot = null;
    public UISprite                 m_NonRecommendClass;
    public UISprite                 m_NonRecommendClassGlow;
    public UISprite                 m_RecommendClass;
    public UISprite                 m_RecommendClassGlow;
	
	public GameObject				m_helpbutton;
	public UIButton					m_startButton = null;
	public UILabel					m_requireStamina = null;
	public UITexture				m_thumbnail = null;
	public GameObject				m_resetbutton = null;
	
	public UITexture                m_modal;

	private SpotInfo				m_spotinfo = null;
	private Spot_Data				m_spotData = null;
	/// <summary>
	/// Static, reset to null at the start of every SetStageData call; CheckNotRecommended reads it
	/// when a stage is started.
	/// </summary>
	public static Stage_Data 		m_currentStageData;
	private int						m_currentStageId;

    private GameObject              m_stageline = null;
	/// <summary>
	/// Line objects made by CreateStageClearPath; DestroyStageClearPath must run before the map is
	/// rebuilt, or old lines stay on screen beside the new ones.
	/// </summary>
	private List<GameObject>		m_stageClearPath = new List<GameObject>();

	//clearbonus
	public GameObject				m_bonuspetinfo;
	public UIPetBar					m_bonuspetbar;
	public UIItemBar				m_bonusitembar;
	public GameObject				m_bonusrandombar;
	public UILabel					m_bonusrandombardesc;

	/// <summary>
	/// Static so other code can ask for a refresh; Update consumes it once a stage id is set.
	/// </summary>
	public static bool				m_updatestamina = true;
	/// <summary>
	/// Set when an equip page is pushed; it blocks further page pushes and OnStart until OnEnable
	/// clears it.
	/// </summary>
	private bool					m_changingpage;

	/// <summary>
	/// Both guards are cleared each time the popup is shown again, so a start or page change left
	/// pending earlier does not lock the buttons.
	/// </summary>
	void OnEnable()
	{
		UIDungeonGate.m_starting = false;
		m_changingpage = false;
	}

    /// <summary>
    /// Loads the line prefab on first use only and keeps it for later calls.
    /// </summary>
    void LoadPrefab()
    {
        if (null == m_stageline)
        {
            m_stageline = Resources.Load("Dungeon/StageLine") as GameObject;
        }
    }

	/// <summary>
	/// A stage id of 0 means nothing is selected yet, so the refresh waits and the flag stays
	/// raised until one is.
	/// </summary>
	void Update()
	{
		if (m_updatestamina && 0 != m_currentStageId)
		{
			SetStageData();
			m_updatestamina = false;
		}
	}
	
	/// <summary>
	/// Walks the ten clear-count thresholds in order and returns the first index whose count
	/// exceeds clearcount; e.g. thresholds 5,10,20 and clearcount 7 give index 1. It returns 999
	/// when no threshold exceeds clearcount.
	/// </summary>
	int GetRewardIndex(Spot_Data spotdata, int clearcount)
	{
		int max = 0;

		for (int i = 0; i < 10; ++i)
		{
			if ((int)spotdata.SPOT_CLEAR_COUNT[i] > max)
			{
				max = (int)spotdata.SPOT_CLEAR_COUNT[i];
			}

			if ((int)spotdata.SPOT_CLEAR_COUNT[i] > clearcount)
			{
				return i;
			}
		}

		return 999;
	}
	
	/// <summary>
	/// Shows the reward for the next clear-count threshold, or the repeating loop reward once every
	/// threshold has been passed.
	/// </summary>
	public void SetSpotBonus()
	{
		m_clearbonusroot.SetActive(true);
		m_raidpointroot.SetActive(false);
		m_raidbonusroot.SetActive(false);

		UILabelFormat.Format(m_clearcount, m_spotinfo.ClearCount);
				
		m_clearbonusrandom.SetActive(false);
		m_clearbonuspet.gameObject.SetActive(false);
		m_clearbonusitem.gameObject.SetActive(false);
		
		int rewardindex = GetRewardIndex(m_spotData, m_spotinfo.ClearCount);
		// 999 is the sentinel GetRewardIndex returns once all thresholds are passed.
		bool looprandom = (999==rewardindex);
		bool random = false;
				
		if (looprandom)
		{
			// In loop mode the label shows the next clear number, e.g. 26 for a clear count of 25.
			UILabelFormat.Format(m_clearbonustext, m_spotinfo.ClearCount + 1);
			random = (1 == (int)m_spotData.SPOT_LOOP_RANDOM);
		}
		else
		{
			UILabelFormat.Format(m_clearbonustext, m_spotData.SPOT_CLEAR_COUNT[rewardindex]);
			random = (1 == (int)m_spotData.SPOT_RANDOM_REWARD[rewardindex]);
		}

		// A random reward shows only its description text; the item and pet bars are hidden.
		if (random)
		{
			m_clearbonusrandom.SetActive(true);
			m_bonusrandombar.SetActive(true);
			m_bonuspetbar.gameObject.SetActive(false);
			m_bonusitembar.gameObject.SetActive(false);

			if (looprandom)
			{
				m_bonusrandombardesc.text = DSUtil.OutputString(m_spotData.SPOT_LOOP_STRING, StringTableType.NORMAL);
			}
			else
			{
				m_bonusrandombardesc.text = DSUtil.OutputString(m_spotData.SPOT_RANDOM_STRING[rewardindex], StringTableType.NORMAL);
			}
		}
		else
		{
			m_clearbonusrandom.SetActive(false);
			
			Item_Data itemdata = null;
			Pet_Data petdata = null;
			
			if (looprandom)
			{
				// The reward name is tried in the item table first, then the pet table; if neither
				// holds it, both icons stay hidden from the reset above.
				if (!DSTableDB.Item.rowsByNAME.TryGetValue(m_spotData.SPOT_LOOP_REWARD, out itemdata))
				{
					DSTableDB.Pet.rowsByNAME.TryGetValue(m_spotData.SPOT_LOOP_REWARD, out petdata);
				}
			}
			else
			{
				if (!DSTableDB.Item.rowsByNAME.TryGetValue(m_spotData.SPOT_REWARD[rewardindex], out itemdata))
				{
					DSTableDB.Pet.rowsByNAME.TryGetValue(m_spotData.SPOT_REWARD[rewardindex], out petdata);
				}
			}
			
			if (null != itemdata)
			{
				m_clearbonusitem.gameObject.SetActive(true);

				// Loop rewards take SPOT_LOOP_VALUE, threshold rewards the value at the same
				// index.
				ItemData item = ItemData.CreateItem(
					(int)itemdata.ID,
					0,
					1,
					0,
					looprandom ? (int)m_spotData.SPOT_LOOP_VALUE : (int)m_spotData.SPOT_REWARD_VALUE[rewardindex]);

				m_clearbonusitem.SetItemData(item, true);
				
				m_bonuspetbar.gameObject.SetActive(false);
				m_bonusitembar.gameObject.SetActive(true);
				m_bonusrandombar.SetActive(false);
				m_bonusitembar.SetItemData(item, true);
			}
			else if (null != petdata)
			{
				m_clearbonuspet.gameObject.SetActive(true);
				
				// The pet level comes from the loop level or the level at the same index, matching
				// the item branch.
				PetData pet = PetData.Create((int)petdata.ID,
					looprandom ? (int)m_spotData.SPOT_LOOP_LEVEL : (int)m_spotData.SPOT_REWARD_LEVEL[rewardindex]);
				
				m_clearbonuspet.SetPetData(pet);
				
				m_bonuspetbar.gameObject.SetActive(true);
				m_bonusitembar.gameObject.SetActive(false);
				m_bonusrandombar.SetActive(false);
				m_bonuspetbar.SetPetData(pet);
			}
		}
	}
	
	/// <summary>
	/// Shows the first raid reward whose required points exceed the current points. If none does,
	/// the loop finishes without activating m_raidbonusroot.
	/// </summary>
	public void SetRaidBonus()
	{
		m_clearbonusroot.SetActive(false);
		m_raidpointroot.SetActive(true);
		
		UILabelFormat.Format(m_curraidpoint, DungeonManager.m_raidinfo.m_point);
		
		List<Raid_Reward_Norma_Data> rewards = DSTableDB.Raid_Reward_Norma.SelectByRAID_ID((int)DungeonManager.m_raidinfo.m_id);
		// Ascending by REQUIRE_POINT, so the first match is the nearest goal; e.g. 120 points
		// against 100, 200 and 300 picks 200.
		rewards.Sort((Raid_Reward_Norma_Data x, Raid_Reward_Norma_Data y)=>{ return (int)x.REQUIRE_POINT - (int)y.REQUIRE_POINT; });

		foreach (Raid_Reward_Norma_Data reward in rewards)
		{
			if ((int)reward.REQUIRE_POINT > (int)DungeonManager.m_raidinfo.m_point)
			{
				if(1==(int)reward.REWARD_RANDOM)
				{
					m_raidbonusrandom.SetActive(true);
					m_raidbonusitem.gameObject.SetActive(false);
					m_raidbonuspet.gameObject.SetActive(false);
					m_bonusrandombar.SetActive(true);
					m_bonuspetbar.gameObject.SetActive(false);
					m_bonusitembar.gameObject.SetActive(false);
					
					m_bonusrandombardesc.text = DSUtil.OutputString(reward.REWARD_RANDOM_STRING, StringTableType.NORMAL);
				}
				else
				{
					Item_Data itemdata = null;
					Pet_Data petdata = null;
					
					m_raidbonusrandom.SetActive(false);
					m_bonusrandombar.SetActive(false);
					
					if (!DSTableDB.Item.rowsByNAME.TryGetValue(reward.REWARD, out itemdata))
					{
						DSTableDB.Pet.rowsByNAME.TryGetValue(reward.REWARD, out petdata);
					}
					
					if (null != itemdata)
					{
						m_raidbonusitem.gameObject.SetActive(true);
						m_raidbonuspet.gameObject.SetActive(false);
						
						ItemData item = ItemData.CreateItem(
							(int)itemdata.ID,
							0,
							1,
							0,
							(int)reward.REWARD_VALUE);
						
						m_raidbonusitem.SetItemData(item, true);
						
						m_bonuspetbar.gameObject.SetActive(false);
						m_bonusitembar.gameObject.SetActive(true);
						m_bonusitembar.SetItemData(item, true);
					}
					else if (null != petdata)
					{
						m_raidbonusitem.gameObject.SetActive(false);
						m_raidbonuspet.gameObject.SetActive(true);
						
						// Raid pet rewards are always shown at level 1.
						PetData pet = PetData.Create((int)petdata.ID, 1);
						m_raidbonuspet.SetPetData(pet);
						
						m_bonuspetbar.gameObject.SetActive(true);
						m_bonusitembar.gameObject.SetActive(false);
						m_bonuspetbar.SetPetData(pet);
					}
				}
				
				UILabelFormat.Format(m_nextraidpoint, reward.REQUIRE_POINT);
				m_raidbonusroot.SetActive(true);
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Unwraps the table row and uses the overload below.
	/// </summary>
	public void SetSpotData(SpotData spotdata, SpotInfo spotinfo)
	{
		SetSpotData(spotdata.TableData, spotinfo);
	}

	/// <summary>
	/// The start button is disabled and the DungeonManager state is set before the id check, so a
	/// mismatch returns after the dialog with the button still off. Otherwise icons, name, lines,
	/// selection, reset button, bonus panel and help button are filled in that order.
	/// </summary>
	public void SetSpotData(Spot_Data spotdata, SpotInfo spotinfo)
	{
		// Modal dimming differs depending on whether the current page is DungeonGate.
		m_modal.alpha = GALRALIX.UI.GetCurrentPage() == "DungeonGate" ? .627451f : .11764706f;
		
		m_spotinfo = spotinfo;
		m_startButton.isEnabled = false;

		DungeonManager.Instance.m_strangerlist.Clear();
		m_spotData = spotdata;
		DungeonManager.Instance.m_spotdata.SetTableData(m_spotData);

		if (spotinfo.SpotId != (int)m_spotData.ID)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, "Null Data .. ", true);
			return;
		}

		for (int i = 0; i < 9; ++i)
		{
			DS_ServerClient.SpotStageInfo stageInfo = spotinfo.Map[i];
			m_stageicon[i].SetStageInfo(stageInfo, spotinfo);
		}

		m_spotName.text = DSUtil.OutputString(m_spotData.STRING_NAME, StringTableType.NORMAL);

		SetStageClearPath();
		
		// Restores the stage last chosen in this spot; if that index is not open, falls back to
		// the spot's start stage.
		int index = DungeonManager.Instance.GetLastStageIndex(spotinfo.SpotId);
		
		if (!IsOpenedStageIndex(m_spotinfo, index))
		{
			index = m_spotinfo.StartStageIndex;
		}

		//set current stage info..
		SelectStageMapOffset(index);

		// Reset is offered only after the boss stage is cleared.
		m_resetbutton.SetActive(m_spotinfo.Map[m_spotinfo.BossStageIndex].Cleared);
		
		// A RAID value of "0" marks a normal spot with clear-count rewards.
		if ("0" == spotdata.RAID)
		{
			SetSpotBonus();
		}
		else
		{
			SetRaidBonus();
		}
		
		// Help is offered only when HELP_URL is a key in the Url table.
		m_helpbutton.SetActive(DSTableDB.Url.rowsByID.ContainsKey(m_spotData.HELP_URL));
	}

	/// <summary>
	/// For each opened index, links its right neighbour unless it is in the last column, and the
	/// one below unless it is in the last row. E.g. 4 links to 5 and 7, 2 only to 5. Index 8 has
	/// neither, so the loop stops at 7.
	/// </summary>
	void SetStageClearPath()
	{
		for (int i = 0; i < 8; ++i)
		{
			if (false == IsOpenedStageIndex(m_spotinfo, i))
			{
				continue;
			}

			if (2 > (i % 3))
			{
				if (IsOpenedStageIndex(m_spotinfo, i + 1))
				{
					CreateStageClearPath(i, i + 1);
				}
			}

			if (6 > i)
			{
				if (IsOpenedStageIndex(m_spotinfo, i + 3))
				{
					CreateStageClearPath(i, i + 3);
				}
			}
		}
	}

	/// <summary>
	/// An empty slot (StageId 0) is closed even when the all-enterable flag is set; otherwise the
	/// flag opens everything, or the spot info decides.
	/// </summary>
	public static bool IsOpenedStageIndex(SpotInfo spotinfo, int index)
	{
		//not created
		if (0 == spotinfo.Map[index].StageId)
		{
			return false;
		}

		//open all ?
		if ((bool)DungeonManager.Instance.m_allstageenterable)
		{
			return true;
		}

		return spotinfo.IsOpenedStageIndex(index);
	}

	/// <summary>
	/// Stretches a line between the two icons' local positions under the map root and records it
	/// for later destruction.
	/// </summary>
	private void CreateStageClearPath(int aDstIndex, int aSrcIndex)
	{

		LoadPrefab();

        GameObject go = (GameObject)Instantiate(m_stageline);

		if(null != go)
		{
			go.transform.parent = m_stageMapRoot.transform;
			UISpotLine sl = go.GetComponent<UISpotLine>();
			sl.SetSpotData(m_stageicon[aDstIndex].transform.localPosition, m_stageicon[aSrcIndex].transform.localPosition, 0.0f, 200);
			m_stageClearPath.Add(go);
		}
	}

	/// <summary>
	/// Called on close and before ResetSpot rebuilds the map.
	/// </summary>
	public void DestroyStageClearPath()
	{
		foreach(GameObject go in m_stageClearPath)
		{
			DestroyObject(go);
		}

		m_stageClearPath.Clear();
	}

	/// <summary>
	/// "0" means no recommendation. Otherwise the recommended class and the one PrevClass returns
	/// for it are shown, and a "&lt;sprite&gt;_glow" overlay marks whichever matches the player's
	/// class.
	/// </summary>
	private void SetClassInfo(Stage_Data aStageData)
	{           
		if ("0" == aStageData.RECOMMEND_CLASS)
		{
			m_RecommendClassRoot.SetActive(false);
			return;
		}

		DS_ServerClient.PetClass currentClass = DSUtil.Str2Class(aStageData.RECOMMEND_CLASS);
		DS_ServerClient.PetClass prevClass = DSUtil.PrevClass(currentClass);

		m_RecommendClassRoot.SetActive(true);
		
		SetSpriteImage(m_RecommendClass, DSUtil.ClassSprName(currentClass));
		SetSpriteImage(m_NonRecommendClass, DSUtil.ClassSprName(prevClass));

		if (currentClass == PlayerData.Instance.m_class)
		{
			m_RecommendClassGlow.gameObject.SetActive(true);
			SetSpriteImage(m_RecommendClassGlow, DSUtil.ClassSprName(currentClass) + "_glow");
		}
		else
		{
			m_RecommendClassGlow.gameObject.SetActive(false);
		}

		if (prevClass == PlayerData.Instance.m_class)
		{
			m_NonRecommendClassGlow.gameObject.SetActive(true);
			SetSpriteImage(m_NonRecommendClassGlow, DSUtil.ClassSprName(prevClass) + "_glow");
		}
		else
		{
			m_NonRecommendClassGlow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// m_currentStageData is cleared first, so a zero stage id leaves it null and the panel
	/// unchanged.
	/// </summary>
	private void SetStageData()
	{
		if (m_spotData == null)
			return;

		m_currentStageData = null;
		if (m_currentStageId != 0)
		{
			m_currentStageData = DSTableDB.Stage.SelectByID(m_currentStageId)[0];
			if (m_currentStageData != null)
			{
				m_stageName.text = DSUtil.OutputString(m_currentStageData.STRING_NAME, StringTableType.NORMAL);
				
				UILabelFormat.Format(m_clearReward01, (int)m_currentStageData.GOLD);
				UILabelFormat.Format(m_clearReward02, (int)m_currentStageData.EXP);
				// The raid-point row is shown only for a positive RAID_POINT, though the label is
				// always written.
				m_clearraidpointroot.SetActive(0 < (int)m_currentStageData.RAID_POINT);
				UILabelFormat.Format(m_clearraidpoint, m_currentStageData.RAID_POINT);
				
				// The colour tag makes the cost red when the player's stamina is below it and
				// green otherwise.
				m_requireStamina.text = string.Format(DSUtil.OutputString("STR_UI_PARTYSETUP_STAMINA", StringTableType.UI),
				                                      (int)PlayerData.Instance.m_Stamina < (int)m_currentStageData.STAMINA_COST ? "[ff0000]" : "[00ff00]", m_currentStageData.STAMINA_COST);

				m_thumbnail.mainTexture = ResourceMgr.Instance.LoadData(m_currentStageData.BANNER, ResourceType.STAGE_BANNER) as Texture;

				// Shows the spot's adjusted level when DungeonManager marks it LevelAdjusted, else
				// the stage's own level.
				string stagelevel = DungeonManager.Instance.m_spotdata.LevelAdjusted ? DungeonManager.Instance.m_spotdata.Level.ToString() :
					m_currentStageData.LEVEL.ToString();
				
				UILabelFormat.Format(m_targetinfo, stagelevel, m_currentStageData.RECOMMEND_RANK);

				SetClassInfo(m_currentStageData);
			}
		}
	}

	/// <summary>
	/// Unopened indices are ignored. Start is enabled only for an uncleared stage, and the
	/// selection marker moves onto the icon.
	/// </summary>
	private void SelectStageMapOffset(int selectedindex)
	{
		if (IsOpenedStageIndex(m_spotinfo, selectedindex))
		{
			m_currentStageId = m_spotinfo.Map[selectedindex].StageId;
			SetStageData();

			bool startenabled = !m_spotinfo.Map[selectedindex].Cleared;
						
			m_startButton.isEnabled = startenabled;
			m_selected.transform.localPosition = m_stageicon[selectedindex].transform.localPosition;
		}
	}

	/// <summary>
	/// The icon's GameObject name is its map index, with a negative value clamped to 0. A second
	/// tap on the selected, opened, uncleared stage starts it; any other tap just selects.
	/// </summary>
	private void OnStageMapOffsetClick(GameObject stageobj)
	{
		int stageid = int.Parse(stageobj.name);
		
		if (stageid < 0)
		{
			stageid = 0;
		}

		if ((m_currentStageId == m_spotinfo.Map[stageid].StageId) &&
		    IsOpenedStageIndex(m_spotinfo, stageid) &&
		    !m_spotinfo.Map[stageid].Cleared)
		{
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B13-SE_UI_SelectStage");
			OnStart();
		}
		else
		{
			SoundMgr.Instance.PlaySound("Sound/UIEffect/SE16-1_MenuButton");
			SelectStageMapOffset(stageid);
		}
	}

    /// <summary>
    /// Returns quietly unless HELP_URL is set, found in the Url table, and maps to a non-empty URL.
    /// </summary>
    private void OnHelp()
    {
		string url = m_spotData.HELP_URL;
		
		if (String.IsNullOrEmpty(url))
		{
			return;
		}
		
		Url_Data urldata;
		
		if (!DSTableDB.Url.rowsByID.TryGetValue(url, out urldata))
		{
			return;
		}
		
		if (String.IsNullOrEmpty(urldata.URL))
		{
			return;
		}
		
		UIWebViewPage.Show(urldata.URL);
    }

	public void OnClose()
	{
		DestroyStageClearPath();
	}

	private void SetSpriteImage(UISprite p_Sprite, String spriteName)
	{
		p_Sprite.spriteName = spriteName;
		p_Sprite.enabled = true;
		p_Sprite.MakePixelPerfect();
	}

	/// <summary>
	/// Plays an appear effect for each non-empty, uncleared, opened stage still flagged new, clears
	/// its flag, then saves the flags. The boss stage gets its own sound, a chest effect and a
	/// centred boss caption.
	/// </summary>
	public void ShowNewStageFX()
	{
		if (null == m_spotinfo)
		{
			return;
		}
		
		SpotStageInfo info = DungeonManager.Instance.GetSpotStageInfo(m_spotinfo.SpotId);
		
		for (int i = 0; i < 9; ++i)
		{
			if (0 == m_spotinfo.Map[i].StageId)
			{
				continue;
			}
			
			if (m_spotinfo.Map[i].Cleared)
			{
				continue;
			}

			if (!info.isnew[i])
			{
				continue;
			}

			if (IsOpenedStageIndex(m_spotinfo, i))
			{
				Vector3 pos = m_stageicon[i].transform.localPosition;
				
				if (i == m_spotinfo.BossStageIndex)
				{
					SoundMgr.Instance.PlaySound("Sound/Effect/wind02");
					DSUtil.AddEffect(gameObject, "Chest/FX_CHEST_02", pos.x, pos.y, 0.0f);
					DSUtil.AddEffect(gameObject, "BOSS_TEXT", 0, 0, 0);
				}
				else
				{
					SoundMgr.Instance.PlaySound("Sound/Effect/wind01");
					DSUtil.AddEffect(gameObject, "FX_ICON_B_01", pos.x, pos.y, 0.0f);
					DSUtil.AddEffect(gameObject, "FX_ICON_S_01", pos.x, pos.y, 0.0f);
				}
				
				info.isnew[i] = false;
			}
		}
		
		DungeonManager.Instance.SaveSpotStageInfo();
	}

	/// <summary>
	/// Each of the three world-map screens is told to restore this popup on return. m_changingpage
	/// stays set until OnEnable runs again.
	/// </summary>
	private void OnItemEquip()
	{
		if (UIDungeonGate.m_starting)
		{
			return;
		}

		if (GALRALIX.UI.IsShowAnyDialog())
		{
			return;
		}

		if (m_changingpage)
		{
			return;
		}
		m_changingpage = true;

		UIDungeonGate.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIDungeonGateEvent.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;
		GALRALIX.UI.PushPage("Item_Equip");
	}

	private void OnPetEquip()
	{
		if (UIDungeonGate.m_starting)
		{
			return;
		}
		
		if (GALRALIX.UI.IsShowAnyDialog())
		{
			return;
		}
		
		if (m_changingpage)
		{
			return;
		}
		m_changingpage = true;
		
		UIDungeonGate.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIDungeonGateEvent.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;		
		// Copies the player's current pet group into the equip page's working group before it
		// opens.
		UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
		UIPetEquip.SetCurrentDeck();
		GALRALIX.UI.PushPage("Pet_Equip");
	}

	private void OnResetSpot()
	{
		StartCoroutine(ResetSpot());
	}

	/// <summary>
	/// A null answer ends silently and an error code shows its message. On success the new info is
	/// stored, old lines are destroyed before SetSpotData redraws them, every non-empty stage plays
	/// the appear effect, and stage info is saved.
	/// </summary>
	private IEnumerator ResetSpot()
	{
		ResetSpotReqPacket req = new ResetSpotReqPacket();
		req.SpotId = (int)m_spotData.ID;

		JObject ans = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x)=>{ ans = x; }));

		if (null == ans)
		{
			yield break;
		}

		SpotInfoPacket packet = ans.ToObject<SpotInfoPacket>();

		if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
		{
			string msg = DSUtil.OuputShareErrorString(packet.ErrorCode);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg, true);
			yield break;
		}

		DungeonManager.Instance.SetSpotInfo(packet.SpotInfo);

		DestroyStageClearPath();

		SetSpotData(m_spotData, packet.SpotInfo);

		for (int i = 0; i < 9; ++i)
		{
			if (0 == m_spotinfo.Map[i].StageId)
			{
				continue;
			}

			SoundMgr.Instance.PlaySound("Sound/Effect/wind01");

			Vector3 pos = m_stageicon[i].transform.localPosition;
			
			DSUtil.AddEffect(gameObject, "FX_ICON_B_01", pos.x, pos.y, 0.0f);
			DSUtil.AddEffect(gameObject, "FX_ICON_S_01", pos.x, pos.y, 0.0f);
		}

		DungeonManager.Instance.SaveSpotStageInfo();
	}

	private void OnClickClearBonus()
	{
		m_bonuspetinfo.SetActive(true);
	}

	private void OnHideClearBonus()
	{
		m_bonuspetinfo.SetActive(false);
	}

	private void OnStaminaUpdated()
	{
		SetStageData();
	}

	/// <summary>
	/// Sets the shared starting flag before the coroutine runs, so repeated taps are ignored until
	/// a cancel or OnEnable clears it.
	/// </summary>
	private void OnStart()
	{
		if (m_changingpage)
		{
			return;
		}

		if (UIDungeonGate.m_starting)
		{
			return;
		}
		UIDungeonGate.m_starting = true;
		
		StartCoroutine(StartStageCoroutine());
	}

	/// <summary>
	/// True when the player's class is the one PrevClass gives for the recommended class, the same
	/// class SetClassInfo shows as not recommended.
	/// </summary>
	private bool CheckNotRecommended()
	{
		DS_ServerClient.PetClass recommendClass = DSUtil.Str2Class(m_currentStageData.RECOMMEND_CLASS);
		DS_ServerClient.PetClass prevClass = DSUtil.PrevClass(recommendClass);

		return (prevClass == PlayerData.Instance.m_class);
	}

	/// <summary>
	/// Cancelling the warning clears the starting flag. Otherwise OnStartStage goes to this object
	/// and its ancestors, and no receiver is required.
	/// </summary>
	private IEnumerator StartStageCoroutine()
	{
		bool confirm = false;

		if (CheckNotRecommended())
		{
			string msg = DSUtil.OutputString("STR_CAUTION_BADCLASS", StringTableType.UI);
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, (_confirm) => {
				confirm = _confirm;
			}));

			if (false == confirm)
			{
				UIDungeonGate.m_starting = false;
				yield break;
			}
		}

		SendMessageUpwards("OnStartStage", SendMessageOptions.DontRequireReceiver);
	}
}
