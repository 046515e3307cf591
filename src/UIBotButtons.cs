/*
 * Drives the bottom navigation bar: it lights the toggle for the current page, shows "new" badges
 * for items, pets and friends, shows how many adventure gacha pulls the player's points cover, and
 * shows an arena-open marker. UpdateSelectedButton is the main entry point. It stores this
 * instance in activeInstance, which the static badge updaters use to reach the badge objects. The
 * badge flags are static, so every instance shares them, and IsNewIconItem and IsNewIconPet expose
 * them to other code. Arena state comes from the PvP summary in PlayerData, which ReqestArenaInfo
 * refreshes from the server before it redraws the marker.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_ServerClient.CSPacket;

public class UIBotButtons : MonoBehaviour
{
	public GameObject newPet;
	public GameObject newItem;
	public GameObject newFriend;
	public GameObject arenaopen;
	public UIToggle checkDungeonGate;
	public UIToggle checkCash;
	public UIToggle checkInn;
	public UIToggle checkArena;
	public UIToggle checkHero;
	public UIToggle checkFriend;
	public UIToggle checkItem;
	public UIToggle checkPet;
	public UIToggle checkWebBoard;
	public UIToggle checkRecord;
	public UIToggle checkEtc;

	public GameObject m_gachacountroot;
	public UILabel m_gachacount;

	private static bool isNewPet = false;
	private static bool isNewItem = false;
	private static bool isNewFriend = false;
	public static bool IsNewIconItem { get {return isNewItem;}}
	public static bool IsNewIconPet { get {return isNewPet;}}
	
	/// <summary>
	/// Set by UpdateSelectedButton. UpdateNewIcon_Friend dereferences it with no null check, so
	/// that method needs UpdateSelectedButton to have run first.
	/// </summary>
	private static UIBotButtons activeInstance = null;
	
	public void UpdateSelectedButton()
	{
		if(DSSceneManager.Instance == null) return;
		
		activeInstance = this;
		
		// Every toggle is cleared first so that only the one matched below stays on. A page that
		// matches no branch leaves all of them off.
		UncheckAll();
		
		string curPage = DSSceneManager.Instance.GetCurrentPage();
		
		// Exact names are tested before the substring checks, and the order matters:
		// "ItemShop_CashMenu" contains "Item" and would light the item toggle if it were tested
		// later. A name that contains both "Friend" and "Item" selects the friend toggle.
		if(curPage == "ItemShop_CashMenu")
		{
			checkCash.value = true;
		}
		else if(curPage == "Inn")
		{
			checkInn.value = true;
			
			// On the inn page, the friend badge is refreshed through a server request. Passing
			// null to OnUserDataChanged refreshes the item and pet badges and the arena marker,
			// because that method ignores its argument.
			StartCoroutine(UpdateNewIconCoroutine_Friend());
			OnUserDataChanged(null);
		}
		else if (curPage == "Arena")
		{
			checkArena.value = true;
		}
		else if(curPage == "MyInfo")
		{
			checkHero.value = true;
		}
		else if(curPage.Contains("Friend"))
		{
			checkFriend.value = true;
		}
		else if(curPage.Contains("Item"))
		{
			checkItem.value = true;
		}
		else if(curPage.Contains("Pet"))
		{
			checkPet.value = true;
		}
		else if(curPage == "Record")
		{
			checkRecord.value = true;
		}
		else if(curPage == "Etc")
		{
			checkEtc.value = true;
		}
		else if(curPage == "DungeonGate")
		{
			checkDungeonGate.value = true;
		}
	

		UpdateNewIcon_Item();
		UpdateNewIcon_Pet();
		UpdateNewIcon_Friend();
		
		newItem.SetActive(isNewItem);
		newPet.SetActive(isNewPet);
		newFriend.SetActive(isNewFriend);

		var gachadata = DungeonManager.Instance.GetAdvGachaData();
		if(gachadata != null)
		{
			// The root is shown only when the points cover at least one pull.
			m_gachacountroot.SetActive((int)PlayerData.Instance.m_advpoint >= gachadata.CostAmount);
			// A cost of zero skips the division and shows "0".
			if(gachadata.CostAmount > 0)
			{
				// Integer division gives whole pulls, so 250 points at a cost of 100 shows "2".
				m_gachacount.text = Mathf.FloorToInt((int)PlayerData.Instance.m_advpoint / gachadata.CostAmount).ToString();
			}
			else
			{
				m_gachacount.text = "0";
			}
		}
		else
		{
			m_gachacountroot.SetActive(false);
		}
	}
	
	private void UncheckAll()
	{
		// DontRequireReceiver means a toggle with no Set receiver raises no error.
		checkCash.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkInn.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkArena.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkHero.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkFriend.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkItem.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkPet.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkWebBoard.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkRecord.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkEtc.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
		checkDungeonGate.SendMessage("Set", false, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The argument is unused. This refreshes the item and pet badges and the arena marker, but not
	/// the friend badge.
	/// </summary>
	private void OnUserDataChanged(UserData data)
	{
		UpdateNewIcon_Item();
		UpdateNewIcon_Pet();
		newItem.SetActive(isNewItem);
		newPet.SetActive(isNewPet);

		UpdateArenaOpen();
	}
	
	public static void UpdateNewIcon_Item()
	{
		// The item badge is on if the inventory holds a new item or the shop reports something
		// new. If neither singleton exists, the previous value is kept.
		if(PlayerData.Instance) isNewItem = PlayerData.Instance.IsNewItemInInventory();
		if(ItemShopManager.Instance) isNewItem = ItemShopManager.Instance.IsNew() || isNewItem;
		
		if(activeInstance) activeInstance.newItem.SetActive(isNewItem);
	}
	
	public static void UpdateNewIcon_Pet()
	{
		// The flag is reset first, so it is true only while some pet in the inventory is marked
		// new. The loop stops at the first new pet it finds.
		isNewPet = false;
		
		if(PlayerData.Instance)
		foreach(PetData pet in PlayerData.Instance.PetInventory)
		{
			if(pet.IsNew)
			{
				isNewPet = true;
				break;
			}
		}
	}
	
	private IEnumerator UpdateFullFriendList()
	{
		if(FriendManager.Instance)
		{
			yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));
			yield return StartCoroutine(FriendManager.Instance.UpdateFriendAcceptListCoroutine());
			
			// UpdateNewIcon_Friend, called next, sets this again from IsNewMark whenever
			// FriendManager exists.
			isNewFriend = 
			   FriendManager.Instance.IsNewFriendList() 
			|| FriendManager.Instance.IsNewAcceptList() ;
		}
		
		UpdateNewIcon_Friend();
	}
	
	public IEnumerator UpdateNewIconCoroutine_Friend()
	{
		if(FriendManager.Instance)
		{
			// The server request is awaited so that IsNewMark is current before it is read.
			yield return StartCoroutine(FriendManager.Instance.RequestFriendNew());
			isNewFriend = FriendManager.Instance.IsNewMark;
		}
		
		UpdateNewIcon_Friend();
	}
	
	public static void UpdateNewIcon_Friend()
	{
		// Without a FriendManager, the last stored value is shown.
		if(FriendManager.Instance) isNewFriend = FriendManager.Instance.IsNewMark;
		
		activeInstance.newFriend.SetActive(isNewFriend);
	}

	void OnStartArena()
	{
		DungeonManager.Instance.m_dungeontype = DungeonType.Arena;
		UISystemPage.Instance.m_waiting.Init("Arena");
	}

	void UpdateArenaOpen()
	{
		if(arenaopen == null) return;

		// The marker shows only during a running season (round above 0) that is not a rest day.
		arenaopen.SetActive(
			arenaopen != null 
			&& PlayerData.Instance.m_pvpSummaryInfo.SeasonRound > 0 
			&& !PlayerData.Instance.m_pvpSummaryInfo.IsRestDay);
	}

	void UpdateArenaInfo()
	{
		StartCoroutine(ReqestArenaInfo());
	}

	IEnumerator ReqestArenaInfo()
	{
		var req = new RequestPvpSummaryInfoPacket();
		
		JObject jobj = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(
			req, x => jobj = x));
		// A null reply leaves the stored summary and the marker unchanged.
		if(jobj == null) yield break;

		var ans = jobj.ToObject<DS_ServerClient.SCPacket.PvpSummaryInfoPacket>();

		PlayerData.Instance.m_pvpSummaryInfo = ans;

		UpdateArenaOpen();
	}

	void OnClickDungeonGate()
	{
		// Either inventory-expansion check can stop the navigation, and the pet check runs only
		// after the item check passes.
		if(!PlayerData.Instance.ItemInventoryExpansionCommon())
			return;
		if(!PlayerData.Instance.PetInventoryExpansionCommon())
			return;
		
			
		GALRALIX.UI.ClearAndPushPage("DungeonGate");
	}

	void OnClickGacha()
	{
		DungeonManager.Instance.TryEnterGacha();
	}
}
