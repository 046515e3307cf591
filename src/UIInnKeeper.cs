/*
 * Picks and shows an NPC line for the current UI page. Dialogue rows for the page's scene are
 * filtered by up to two condition keys. One row is then drawn at random, weighted by its rate, and
 * a random face index picks both the expression and the text. The row's clothing name decides
 * which of the four NPC objects is shown, and the chosen face fades in while the others fade out.
 * After the prologue, the first update shows a fixed tutorial-end line instead, and clicks on the
 * message step through the following lines before starting the pet-setup tutorial.
 */
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using DS_Table;
using UnityEngine;

public class UIInnKeeper : MonoBehaviour
{
	public	UILabel 		message;
	public	GameObject		npcInn;
	public	GameObject		npcArena;
	public	GameObject		npcPet;
	public	GameObject		npcItem;
	public	GameObject		touch;

	private string			page = string.Empty;
	private int				pose = 0;
	private int				faceIndex = 0;
	
	
	/// <summary>
	/// 0 means the tutorial-end text has not started. Values 1–5 choose the next tutorial-end line,
	/// and 6 finishes the prologue on the next click. Reset to 0 on each enable.
	/// </summary>
	private int				tutorialDialog = 0;

	
	private void OnEnable()
	{
		tutorialDialog = 0;
		UpdateUI();
	}
	
	private void OnClick()
	{
		UpdateUI();
	}

	/// <summary>
	/// Maps a condition key from the dialogue table to live game state. Unknown keys, keys with no
	/// check, and checks whose source object is missing all return false, which removes that row.
	/// </summary>
	private bool CheckCondition(string condition)
	{
		switch(condition)
		{
			case "NEW_DUNGEON":
			{
				if(UIDungeonGate.Instance)
				{
					return UIDungeonGate.Instance.m_newstage;
				}
				break;
			}
			case "NEW_GIFT":
				break;
			case "NEW_FRIEND_INVITATION":
				break;
			case "FRIEND_LIST_FULL":
				break;
			case "NEW_ITEM_FOR_SALE":
			{
				if(ItemShopManager.Instance)
				{
					return ItemShopManager.Instance.IsNew();
				}
				break;
			}
			case "NEW_ITEM_IN_INVENTORY":
			{
				if(PlayerData.Instance)
				{
					foreach(ItemData item in PlayerData.Instance.ItemInventory)
					{
						if(item.IsNew)
						{
							return true;
						}
					}
				}
				break;
			}
			case "ITEM_INVENTORY_FULL":
			{
				if(PlayerData.Instance)
				{
					return PlayerData.Instance.MaxItemInventory <= PlayerData.Instance.ItemInventory.Count;
				}
				break;
			}
			case "REFINE_GOOD":
			{
				if(UIItemRefine.result != null)
				{
					return UIItemRefine.result.SuccessType == RefineSuccessType.NORMAL;
				}
				break;
			}
			case "REFINE_GREAT":
			{
				if(UIItemRefine.result != null)
				{
					return UIItemRefine.result.SuccessType == RefineSuccessType.JACKPOT;
				}
				break;
			}
			case "REFINE_AWESOME":
			{
				if(UIItemRefine.result != null)
				{
					return UIItemRefine.result.SuccessType == RefineSuccessType.SUPER_JACKPOT;
				}
				break;
			}
			case "TRAINING_SUCCESS":
			{
				return UIPetTrainingResult.isSuccess;
			}
			case "TRAINING_FAIL":
			{
				return !UIPetTrainingResult.isSuccess;
			}
			case "BUILDUP_SUCCESS":
			{
				return UIPetBuildUp.isSuccess;
			}
			case "BUILDUP_FAIL":
			{
				return !UIPetBuildUp.isSuccess;
			}
			case "NEW_PET_IN_INVENTORY":
			{
				if(PlayerData.Instance)
				{
					foreach(PetData pet in PlayerData.Instance.PetInventory)
					{
						if(pet.IsNew)
						{
							return true;
						}
					}
				}
				break;
			}
			case "PET_INVENTORY_FULL":
			{
				if(PlayerData.Instance)
				{
					return PlayerData.Instance.MaxPetInventory <= PlayerData.Instance.PetInventory.Count;
				}
				break;
			}
			case "NEW_PET_SLOT":
				break;
			case "COMPOSE_GOOD":
			{
				if(UIPetComposeResult.result != null)
				{
					return UIPetComposeResult.result.SuccessType == ComposeSuccessType.GOOD;
				}
				break;
			}
			case "COMPOSE_GREAT":
			{
				if(UIPetComposeResult.result != null)
				{
					return UIPetComposeResult.result.SuccessType == ComposeSuccessType.GREAT;
				}
				break;
			}
			case "COMPOSE_AWESOME":
			{
				if(UIPetComposeResult.result != null)
				{
					return UIPetComposeResult.result.SuccessType == ComposeSuccessType.AWSOME;
				}
				break;
			}
			case "NEW_ARENA_SEASON":
			{
				break;
			}
			case "NOT_ENOUGH_LEVEL":
			{
				// Below level 10, the same threshold UpdateUI uses for the arena page.
				return (int)PlayerData.Instance.m_level < 10;
			}
			case "SUMMON_DRAGON":
			{
				if(PlayerData.Instance)
				{
					int count = 0;
					foreach(ItemData item in PlayerData.Instance.ItemInventory)
					{
						if(item.ItemCategory == ItemCategory.MAGICSTONE)
						{
							count++;
						}
					}
					// True with four or more magic stone items in the inventory.
					return count >= 4;
				}
				break;
			}
		}
		
		return false;
	}

	private void UpdateUI()
	{
		// Leaves the display unchanged when the object is unregistered or inactive, or when the
		// table or player data is not loaded.
		if(DSUtil.IsRegisteredUI(gameObject) == false) return;
		if(gameObject.activeInHierarchy == false) return;
		if(DSTableDB.Dialogue == null) return;
		if(PlayerData.Instance == null) return;

		page = UI.GetCurrentPage().ToUpper();
		List<Dialogue_Data> dialogs = DSTableDB.Dialogue.SelectBySCENE(page);
		if(dialogs.Count == 0) return;

		// On the arena page below level 10, only rows whose first condition is NOT_ENOUGH_LEVEL
		// remain. Elsewhere, a condition of "0" means none, and every other condition must pass.
		if(page == "ARENA" && (int)PlayerData.Instance.m_level < 10)
		{
			dialogs.RemoveAll(x => x.CONDITION[0] != "NOT_ENOUGH_LEVEL");
		}
		else
		{
			dialogs.RemoveAll(x => x.CONDITION[0] != "0" && !CheckCondition(x.CONDITION[0]));
			dialogs.RemoveAll(x => x.CONDITION[1] != "0" && !CheckCondition(x.CONDITION[1]));
		}

		if(dialogs.Count == 0) return;
		int totalRate = 0;
		foreach(var dialog in dialogs)
		{
			totalRate += (int)dialog.RATE;
		}
		
		// The integer Range excludes its upper bound, so random falls in 0..totalRate. With rates
		// 3 and 7, values 0–3 pick the first row and 4–10 pick the second.
		int random = UnityEngine.Random.Range(0, totalRate + 1);
		int tempRate = 0;
		Dialogue_Data dialogue = null;
		foreach(var dialog in dialogs)
		{
			tempRate += (int)dialog.RATE;
			if(random <= tempRate)
			{
				dialogue = dialog;
				break;
			}
		}
		
		// If no row is chosen, the display is left unchanged.
		if(dialogue == null)
		{
			string error = string.Format("InnKeeper select by rate fail: totalRate={0}, random={1}", totalRate, random);
			return;
		}

		// Pose is fixed at 1, so clothing and face names get the suffix "_001".
		pose = 1;
		string	cloth = dialogue.CLOTHES + "_00" + pose;
		int faceCount = 0;
		// FACE entries are counted up to the first "0", which ends the list. The chosen index also
		// selects the matching STRING entry.
		foreach(var f in dialogue.FACE)
		{
			if(f == "0") break; else faceCount++;
		}
		faceIndex = UnityEngine.Random.Range(0, faceCount);
		string face = dialogue.FACE[faceIndex] + "_00" + pose;

		touch.SetActive(false);
		string dlg = string.Empty;
		// The first update after the prologue shows the fixed tutorial-end line and the touch
		// hint. It moves tutorialDialog to 1 so that clicks continue the sequence.
		if(UISystemPage.Instance.m_tutorial.PrologueCompleted && tutorialDialog == 0)
		{
			//튜토리얼 완료 다이얼로그.
			dlg = DSUtil.OutputString("STR_TUTORIALEND_INN_01", StringTableType.NORMAL);
			//터치 표시...
			touch.SetActive(true);

			tutorialDialog = 1;

		}
		else
		{
			dlg = DSUtil.OutputString(dialogue.STRING[faceIndex], StringTableType.NORMAL);
		}
		string userName = PlayerData.Instance.m_name;
		int ranking = PlayerData.Instance.m_pvpSummaryInfo.Rank;
		int totalPoint = PlayerData.Instance.m_pvpSummaryInfo.Point;
		int winCount = PlayerData.Instance.m_pvpSummaryInfo.WinCount;
		// Table text marks line breaks with a literal backslash-N. The placeholders are filled
		// from the player's name and PvP summary.
		dlg = dlg.Replace("\\N", "\n");
		dlg = dlg.Replace("%USER_NAME%", userName);
		dlg = dlg.Replace("%TOTAL_POINT%", totalPoint.ToString());
		dlg = dlg.Replace("%RANKING%", ranking.ToString());
		dlg = dlg.Replace("%TOTAL_COUNT_WIN%", winCount.ToString());
		
		message.text = dlg;

		GameObject activeNpc = null;
		// The NPC is chosen by substring match, in this order, and INN and CASHMENU both use the
		// inn NPC. All four NPCs are then toggled so only the chosen one is active.
		if(cloth.Contains("INN") || cloth.Contains("CASHMENU"))
		{
			activeNpc = npcInn;
		}
		else if(cloth.Contains("ARENA"))
		{
			activeNpc = npcArena;
		}
		else if(cloth.Contains("PET"))
		{
			activeNpc = npcPet;
		}
		else if(cloth.Contains("ITEM"))
		{
			activeNpc = npcItem;
		}
		
		npcInn.SetActive(activeNpc == npcInn);
		npcArena.SetActive(activeNpc == npcArena);
		npcPet.SetActive(activeNpc == npcPet);
		npcItem.SetActive(activeNpc == npcItem);
		
		GameObject faceRoot = DSUtil.FindChild(activeNpc, "Face");
		GameObject faceObject = DSUtil.FindChild(faceRoot, face);
		List<GameObject> faces = DSUtil.GetChildren(faceRoot);
		foreach(GameObject go in faces)
		{
			FadeEffect(go, faceObject == go);
		}
	}
	
	/// <summary>
	/// The matching face goes to full alpha at once (duration 0), and the other faces fade to 0
	/// over 0.05 seconds.
	/// </summary>
	void FadeEffect(GameObject go, bool active)
	{
		TweenAlpha.Begin(go, active ? 0 : 0.05f, active ? 1 : 0);
	}
	
	private void OnMsgClicked(GameObject source)
	{
		// Clicks are ignored until UpdateUI has started the tutorial-end sequence.
		if(UISystemPage.Instance.m_tutorial.PrologueCompleted && tutorialDialog == 0)
		{
			return;	
		}
		// In states 1–5, each click shows the line with the state number appended and then
		// advances. State 2, for example, shows the line ending in "_02".
		if(tutorialDialog >= 1 && tutorialDialog <= 5)
		{
			string dlg = string.Empty;
			dlg = DSUtil.OutputString("STR_TUTORIALEND_INN_0"+tutorialDialog, StringTableType.NORMAL);
			string userName = PlayerData.Instance.m_name;
			int ranking = PlayerData.Instance.m_pvpSummaryInfo.Rank;
			int totalPoint = PlayerData.Instance.m_pvpSummaryInfo.Point;
			int winCount = PlayerData.Instance.m_pvpSummaryInfo.WinCount;
			dlg = dlg.Replace("\\N", "\n");
			dlg = dlg.Replace("%USER_NAME%", userName);
			dlg = dlg.Replace("%TOTAL_POINT%", totalPoint.ToString());
			dlg = dlg.Replace("%RANKING%", ranking.ToString());
			dlg = dlg.Replace("%TOTAL_COUNT_WIN%", winCount.ToString());			
			message.text = dlg;
			tutorialDialog++;
		}
		else if(tutorialDialog == 6)
		{
			// At state 6 the prologue flag is saved and the pet-setup tutorial starts.
			// PrologueCompleted is cleared, so UpdateUI stops showing the tutorial-end text.
			touch.SetActive(false);
			PlayerData.Instance.SetTutorialFlags(TutorialType.PROLOGUE, true);
			PlayerData.Instance.StartTutorial(TutorialType.PET_SET);

			UISystemPage.Instance.m_tutorial.PrologueCompleted = false;
		}
		else
		{
			touch.SetActive(false);
		}
	}
}
