/*
 * Runs the gacha entry screen. Three tabs filter the gamble list by cost category: magic stone,
 * adventure points, or any other ticket item. Badges show how many single draws each currency
 * affords. A draw checks the balance, confirms the cost, plays a background animation and sends a
 * gamble request; on success it stores the results in a static list and pushes the result movie
 * page. Other code can set the static flags m_updateui and m_updatelist to request a refresh on
 * the next Update or OnEnable.
 */
using System.Collections;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections.Generic;

public class UIUseTokenEnter : MonoBehaviour {
	public UIScrollView scrollView;
	public UILabel m_advpoint;
	public UILabel m_magicstone;
	public UILabel m_petinven;
	public UIGridEx m_grid;
	public GameObject m_bonuspetroot;
	public UIGridEx m_bonuspetgrid;
	public UIButton m_tabpremiem;
	public UIButton m_tabadvpoint;
	public UIButton m_tabticket;
	public UICountBadge m_countpremiem;
	public UICountBadge m_countadvpoint;
	public GameObject m_newticket;
	/// <summary>
	/// OnEnable resets the tab to Premium only when a list rebuild was requested.
	/// </summary>
	Mode m_mode = Mode.Premium;

	private enum Mode { Premium, AdvPoint, Ticket }

	/// <summary>
	/// True from a confirmed draw until EndGacha or the next OnEnable. While true, it blocks tab
	/// clicks, new draws and refreshes from user-data changes.
	/// </summary>
	bool m_started;



	/// <summary>
	/// Holds the draw results for the result movie, which reveals them in order.
	/// CachingMonsterImage also reads this list to preload pet images.
	/// </summary>
	public static List<DropItem> resultItemList;
	public static bool m_updatelist;
	/// <summary>
	/// Starts true so the first Update fills the labels.
	/// </summary>
	public static bool m_updateui = true;

	public MovieController bgWorld;

	private void Update() {
		if(m_updateui) {
			UpdateUI();
			// The flag is cleared after the refresh, so one request gives one refresh.
			m_updateui = false;
		}
	}

	public void UpdateUI() {
		// Adventure points are shown against a fixed cap of 10000 with thousands separators, for
		// example "1,234/10,000".
		m_advpoint.text = string.Format("{0:n0}/{1:n0}", (int)PlayerData.Instance.m_advpoint, 10000);
		m_magicstone.text = string.Format("{0:n0}", (int)PlayerData.Instance.MagicStoneTotal);
		m_petinven.text = PlayerData.Instance.PetInventory.Count + "/" + PlayerData.Instance.MaxPetInventory;
		var list = m_grid.GetComponentsInChildren<UIGachaUnit>();
		// Flags each gacha unit already in the grid to refresh, without rebuilding the grid.
		foreach(var token in list) token.m_update = true;
		UpdateCount();
	}
	public void UpdateCount() {
		DS_ServerClient.OpenGambleData list_P = null;
		DS_ServerClient.OpenGambleData list_S = null;
		bool newtoken = false;
		// Only the first magic-stone gamble and the first adventure-point gamble set the badge
		// prices. For any other cost, one affordable gamble is enough to show the new-ticket
		// marker, so that check stops after the first hit.
		foreach(var p in DungeonManager.Instance.m_gachalist) {
			var table = DSTableDB.Item.SelectByID(p.CostItemTableId);
			if(table.Count < 1) continue; // 아이템 테이블 pk 위반
			if(table[0].CATEGORY == "MAGICSTONE") {
				if(list_P == null) list_P = p;
				continue;
			}
			if(table[0].CATEGORY == "A_POINT") {
				if(list_S == null) list_S = p;
				continue;
			}
			if(newtoken) continue;
			if(PlayerData.Instance.GetGachaToken(p.CostItemTableId) >= p.CostAmount) newtoken = true;
		}
		// The badge shows how many single draws the balance buys, by integer division. For
		// example, 950 stones at a cost of 300 gives 3, and with no such gamble the count is 0.
		m_countpremiem.SetCount(list_P == null ? 0 : (int)PlayerData.Instance.MagicStoneTotal / list_P.CostAmount, 999);
		m_countadvpoint.SetCount(list_S == null ? 0 : (int)PlayerData.Instance.m_advpoint / list_S.CostAmount, 999);
		m_newticket.SetActive(newtoken);
	}

	private void UpdateList() {
		// The active tab's button is disabled so it can't be clicked again.
		m_tabpremiem.isEnabled = m_mode != Mode.Premium;
		m_tabadvpoint.isEnabled = m_mode != Mode.AdvPoint;
		m_tabticket.isEnabled = m_mode != Mode.Ticket;
		// Both grids are emptied before refilling so rows from the previous tab don't remain.
		m_grid.ClearItemsImmediate();
		m_bonuspetgrid.ClearItemsImmediate();
		foreach(var gambledata in DungeonManager.Instance.m_gachalist) {
			// Gambles without a Gamble table row or an item table row are left out of the list.
			if(!DSTableDB.Gamble.rowsByID.ContainsKey(gambledata.TableId)) continue;
			var item = DSTableDB.Item.SelectByID(gambledata.CostItemTableId);
			if(item.Count < 1) continue; // 아이템 테이블 pk 위반
			if(m_mode == Mode.Premium) {
				if(item[0].CATEGORY != "MAGICSTONE") continue;
			} else if(m_mode == Mode.AdvPoint) {
				if(item[0].CATEGORY != "A_POINT") continue;
			} else if(m_mode == Mode.Ticket) {
				if(item[0].CATEGORY == "MAGICSTONE") continue;
				if(item[0].CATEGORY == "A_POINT") continue;
			}
			var go = m_grid.AddItem().GetComponent<UIGachaUnit>();
			go.SetGamble(gambledata);
		}
		// The bonus pet section appears only on the Premium tab and only when the power-up list
		// has entries.
		m_bonuspetroot.SetActive(m_mode == Mode.Premium && DungeonManager.Instance.m_petpoweruplist.Count > 0);
		if(m_mode == Mode.Premium) {
			// The section is placed below the gamble rows, 480 units per row starting from 300.
			// Two rows put it at y = -660.
			m_bonuspetroot.transform.localPosition = new Vector3(0, 300 - m_grid.GetItemCount() * 480, 0);
			foreach(var pet in DungeonManager.Instance.m_petpoweruplist) {
				if(pet.Key == 0)
					continue;

				var go = m_bonuspetgrid.AddItem().GetComponent<UIPetBar>();
				go.SetPetData(PetData.Create(pet.Key));
				go.rubitRoot.SetActive(false);
			}
		}

		// After the rebuild, the scroll view returns to its start position for the new content.
		scrollView.ResetPosition();
		m_updatelist = false;
		UpdateCount();
	}

	private void OnUserDataChanged(UserData data) {
		// Changes to user data are not shown while a draw is running. UpdateUI runs again on the
		// next OnEnable.
		if(m_started) return;
		UpdateUI();
	}
	private void OnEnable() {
		// Clears monster images cached by earlier draws. CachingMonsterImage refills this cache
		// for each new result list.
		ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
		if(UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop)) PlayerData.Instance.CheckAllTutorial();
		bgWorld.gameObject.SetActive(false);
		// A successful draw leaves m_started set, and re-enabling the page clears it here.
		m_started = false;
		if(m_updatelist) {
			m_mode = Mode.Premium;
			UpdateList();
		}
		UpdateUI();
	}

	/// <summary>
	/// These wrappers set the draw count at 1 or 10.
	/// </summary>
	private void StartGacha1(DS_ServerClient.OpenGambleData gambledata) { StartGacha(gambledata, 1); }
	private void StartGacha10(DS_ServerClient.OpenGambleData gambledata) { StartGacha(gambledata, 10); }
	private void StartGacha(DS_ServerClient.OpenGambleData gambledata, int count) {
		if(m_started) return;
		// If the pet inventory check returns false, the draw stops before any cost is looked at.
		if(!PlayerData.Instance.PetInventoryExpansionCommon()) return;
		var item = DSTableDB.Item.SelectByID(gambledata.CostItemTableId);
		if(item.Count == 0) return;
		UIUseToken.type = item[0].CATEGORY == "A_POINT" ? UIUseToken.Type.NORMAL : UIUseToken.Type.PRIMIUM;
		UIUseToken.numTokens = 7;
		StartCoroutine(SendAndWaitUseTokenPacket(gambledata, count));
	}

	/// <summary>
	/// Checks the balance for the cost category and asks for confirmation, then runs the draw. The
	/// res variable carries the dialog's answer out of its callback.
	/// </summary>
	IEnumerator SendAndWaitUseTokenPacket(DS_ServerClient.OpenGambleData gambledata, int count) {
		bool res = false;
		var item = DSTableDB.Item.SelectByID(gambledata.CostItemTableId);
		if(item.Count == 0) yield break; // 아이템 테이블 pk 위반.
		if(item[0].CATEGORY == "A_POINT") { // 어드벤처 포인트
			// The cost is the draw count times the unit price. For example, 10 draws at 30 points
			// costs 300.
			var cost = count * gambledata.CostAmount;
			if((int)PlayerData.Instance.m_advpoint < cost) {
				GALRALIX.UI.ShowSimpleDialog(DSStr.Get(DSStrID.STR_CAUTION_NOT_ENOUGH_ADVENTURE_POINT));
				yield break;
			}
			var text = DSStr.Get(DSStrID.STR_UI_COMMON_WINDOWUSECONFIRM_ADVPOINT);
			text = string.Format(text, cost, count);
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, (x) => { res = x; }));
		} else if(item[0].CATEGORY == "MAGICSTONE") { // 자석(프리미엄)
			var cost = count * gambledata.CostAmount;
			if((int)PlayerData.Instance.MagicStoneTotal < cost) {
				res = false;
				// When the player is short of magic stones, this OK/CANCEL dialog acts as an
				// offer. OK opens the cash shop page unless payment is locked or ended, in which
				// case a notice is shown instead. In every case no draw happens.
				yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, DSStr.Get(DSStrID.STR_CAUTION_NOT_ENOUGH_MAGICSTONE), true, (x) => { res = x; }));
				if(res) {
					if(OptionData.Instance.LockPayment || OptionData.Instance.EndPayment)
						GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), true);
					else
						GALRALIX.UI.PushPage("ItemShop_Cash");
				}
				yield break;
			}
			var text = DSStr.Get(DSStrID.STR_UI_COMMON_WINDOWUSECONFIRM_MAGICSTONE);
			text = string.Format(text, cost, count);
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, 299, (x) => { res = x; }));
		} else { // 그 외 가차 티켓
			var cost = count * gambledata.CostAmount;
			if(PlayerData.Instance.GetGachaToken(gambledata.CostItemTableId) < cost) {
				GALRALIX.UI.ShowSimpleDialog(DSStr.Get(DSStrID.STR_CAUTION_NOT_ENOUGHT_COUNT));
				yield break;
			}
			var text = DSStr.Get(DSStrID.STR_UI_COMMON_WINDOWUSECONFIRM_ITEM);
			text = string.Format(text, DSUtil.OutputString(item[0].STRING_NAME, StringTableType.ITEM), cost, count, DSUtil.OutputString(DSTableDB.Gamble.rowsByID[gambledata.TableId].STRING_NAME, StringTableType.NORMAL));
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, 299, (x) => { res = x; }));
		}
		// A cancelled confirmation leaves m_started false and changes nothing.
		if(!res) yield break;
		m_started = true;
		// The back button stays disabled from here on; the early exits below turn it back on.
		GALRALIX.UI.m_backbuttonenabled = false;
		bgWorld.gameObject.SetActive(true);
		// The background animation plays to the end before the request is sent.
		yield return StartCoroutine(bgWorld.PlayUseTokenBGCoroutine());
		bgWorld.PlayBallEquip(7);
		var req = new DS_ServerClient.CSPacket.GambleReqPacket();
		req.TableId = gambledata.TableId;
		req.UseCount = (short)count;
		req.TutorialId = (int)DungeonManager.Instance.m_tutorialid;
		JObject ansObject = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => { ansObject = x; }));
		// The tutorial id is cleared once the reply arrives, whatever the outcome, so it goes with
		// at most one request.
		DungeonManager.Instance.m_tutorialid = 0;
		// A missing answer, an error code or an empty result list all end in EndGacha, which
		// unlocks the page, re-enables back and hides the background.
		if(ansObject == null) { EndGacha(); yield break; }
		var ans = ansObject.ToObject<DS_ServerClient.SCPacket.GambleResultPacket>();
		if(ans.ErrorCode != ContentsErrorCode.SUCCESS) {
			var msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg, true);
			EndGacha();
			yield break;
		}
		if(ans.GainItemList.Count <= 0) { EndGacha(); yield break; }
		// The results are stored before caching because CachingMonsterImage reads this static
		// list. On success, m_started and the disabled back button stay as they are.
		resultItemList = ans.GainItemList;
		CachingMonsterImage();
		bgWorld.gameObject.SetActive(false);
		GALRALIX.UI.PushPage("UseToken_Movie");
		SoundMgr.Instance.PlaySound("Sound/UIEffect/B09-SE_UI_RunGacha");
	}

	private void EndGacha() {
		m_started = false;
		GALRALIX.UI.m_backbuttonenabled = true;
		bgWorld.gameObject.SetActive(false);
	}

	private void CachingMonsterImage() {
		if(resultItemList == null) return;
		foreach(var result in resultItemList) {
			// Only pet drops need a preloaded image. The movie page reads them back with
			// GetCachingBundleData.
			if(result.Type != DropItemType.PET) continue;
			var texturePath = DSTableDB.Pet.SelectByID(result.Id)[0].TEXTURE;
			ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, texturePath);
		}
	}

	private void OnClickPremiem() {
		if(m_started) return;
		m_mode = Mode.Premium;
		UpdateList();
	}

	private void OnClickAdvPoint() {
		if(m_started) return;
		m_mode = Mode.AdvPoint;
		UpdateList();
	}

	private void OnClickTicket() {
		if(m_started) return;
		bool res = false;
		// The Ticket tab opens only if some gamble costs something other than magic stones or
		// adventure points. Otherwise a notice appears and the mode stays the same.
		foreach(var p in DungeonManager.Instance.m_gachalist) {
			var table = DSTableDB.Item.SelectByID(p.CostItemTableId);
			if(table.Count < 1) continue; // 아이템 테이블 pk 위반
			if(table[0].CATEGORY == "MAGICSTONE") continue;
			if(table[0].CATEGORY == "A_POINT") continue;
			res = true;
			break;
		}
		if(!res) {
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_TICKET_GACHA_NOTEXISTS", StringTableType.UI), true);
			return;
		}
		m_mode = Mode.Ticket;
		UpdateList();
	}
}
