extern alias gameserver;
using System;
using System.Collections.Generic;
using System.Linq;
using DS_ServerClient;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;
using static ClientTest;

// The item, Rubit shop, gacha and cash shop jobs, from the Inn the host reaches against the stand-in server.
public class ShopJobTests : IClassFixture<ShopJobTests.Session>
{
	const string Dialog = Pages + "SystemPage/dialog";

	/// <summary>
	/// One boot per class, as the host does it: terms agreed, the download accepted, the title tapped, at the Inn with a seeded account.
	/// </summary>
	public class Session : ClientTest
	{
		public StandIn.Server Server { get { return m_server; } }
		public readonly StandIn.Player Player;

		public Session()
		{
			Player = Seed();
			StartClient(false);
			Assert.True(Until(() => Find("Common_FirstRegulation") != null, 10f), "no terms page");
			EngineHost.RunFor(1f);
			Send(Pages + "Common_FirstRegulation OnAgreementClicked");
			ToTitle();
			ToInn();
			EngineHost.RunFor(2f);
		}

		StandIn.Player Seed()
		{
			StandIn.Player p = Seed("Shopper", Bridge_Android.Instance.GetMacAdress(), 5, long.MaxValue);
			Shared.UserFullData a = p.Account;
			a.Rubit = 2000;
			a.MagicStone = 30;
			a.AdventurePoint = 400;
			a.GachaTokenMap[900004] = 2;
			a.InvenSlotCount = 25;
			a.CompleteTutorialFlag = long.MaxValue;
			a.BirthDate = DateTime.MinValue;
			var items = new[] { (7, 49), (10, 50), (11, 120004), (12, 300001), (13, 500003), (14, 220031), (15, 900006), (16, 220032), (17, 200033) };
			foreach (var (uid, table) in items)
				p.Items.Add(new Shared.SharedItemData { ItemUniqueId = uid, TableId = table, Amount = table == 500003 ? 5 : 1, Level = 1 });
			p.EquipItemSlot[(int)ItemEquipType.PRIMARY] = 7;
			p.Pets.Add(new Shared.PetInfo { PetUID = 8, PetTableID = 3223, Lv = 1, Grade = 2 });
			p.EquipPetIds[0] = 8;
			m_server.Store.NextUid = 30;
			return p;
		}
	}

	readonly Session m_session;
	StandIn.Player Stored { get { return m_session.Player; } }

	public ShopJobTests(Session session)
	{
		m_session = session;
		GALRALIX.UI.ClearAndPushPage("Inn");
		Assert.True(Until(() => Page == "Inn" && !GALRALIX.UI.IsShowConnecting() && !GALRALIX.UI.IsShowDialog() && !DSSceneManager.Instance.IsTransition, 10f), "not back at the Inn, at " + Page);
		EngineHost.RunFor(1f);
	}

	static void Tap(string line)
	{
		EngineHost.Command(line);
		EngineHost.RunFor(0.5f);
	}

	static void Settle(string what)
	{
		Assert.True(Until(() => !GALRALIX.UI.IsShowConnecting(), 10f), what + " not answered");
		EngineHost.RunFor(0.5f);
	}

	static void Answer(bool yes)
	{
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog(), 5f), "no dialog");
		EngineHost.Command("send " + Dialog + (yes ? " OnOkButtonClicked" : " OnCancelButtonClicked"));
		EngineHost.RunFor(0.5f);
	}

	static T Find<T>(string page) where T : Component
	{
		Assert.True(Until(() => Page == page && GameObject.Find(Pages + page) != null && !DSSceneManager.Instance.IsTransition, 15f), page + " not shown, at " + Page);
		EngineHost.RunFor(0.5f);
		return GameObject.Find(Pages + page).GetComponent<T>();
	}

	[Fact]
	public void RubitShopListsTheLevelsGoodsAndBuysWithRubit()
	{
		Tap("send " + Menu + " OnClick23");
		UIItemShop shop = Find<UIItemShop>("ItemShop");
		List<UIItem> rows = shop.container.GetComponentsInChildren<UIItem>().Where(r => r is UIItemShopBar && r.gameObject.activeInHierarchy).ToList();
		Assert.Equal(new[] { "ITEM_DAGGER_01", "ITEM_SHIELD_01", "ITEM_STAFF_01", "ITEM_SWORD_01" }, rows.Select(r => r.GetItemData().Name).OrderBy(n => n));

		UIItem sword = rows.First(r => r.GetItemData().Name == "ITEM_SWORD_01");
		int rubit = Stored.Account.Rubit;
		shop.SendMessage("OnItemShopBarClicked", sword.gameObject);
		// the equipped item's bar shows no price: its labels sit in the roots the window hides
		Assert.False(shop.windowBuy.itemBarEquiped.rubitOnBuy.gameObject.activeInHierarchy || shop.windowBuy.itemBarEquiped.rubitOnSale.gameObject.activeInHierarchy);
		shop.windowBuy.SendMessage("OnBuyClicked", shop.windowBuy.gameObject);
		Settle("BuyItem");
		// the bought and the equipped item's bars close with their windows
		Assert.False(shop.windowBuy.itemBar.gameObject.activeInHierarchy || shop.windowBuy.itemBarEquiped.gameObject.activeInHierarchy);
		Assert.Equal(rubit - 100, Stored.Account.Rubit);
		Assert.Equal(rubit - 100, (int)PlayerData.Instance.Rubit);
		ItemData bought = PlayerData.Instance.ItemInventory.Last();
		Assert.Equal(49, (int)bought.TableID);
		Assert.True(bought.IsNew);
		Assert.Contains(Stored.Items, i => i.ItemUniqueId == (int)bought.UniqueId && i.TableId == 49);

		Stored.Account.Rubit = 50;
		int count = Stored.Items.Count;
		shop.SendMessage("OnItemShopBarClicked", sword.gameObject);
		shop.windowBuy.SendMessage("OnBuyClicked", shop.windowBuy.gameObject);
		Settle("BuyItem");
		Assert.True(GALRALIX.UI.IsShowDialog());
		Assert.Contains(DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_RUBIT), EngineHost.ScreenText());
		Assert.Equal(50, Stored.Account.Rubit);
		Assert.Equal(count, Stored.Items.Count);
		Answer(true);
		Stored.Account.Rubit = rubit - 100;
		// the shield, with no secondary equipped, is offered to equip once bought; a tap on the close button closes the window, and the next shows no offer
		shop.SendMessage("OnItemShopBarClicked", rows.First(r => r.GetItemData().Name == "ITEM_SHIELD_01").gameObject);
		shop.windowBuy.SendMessage("OnBuyClicked", shop.windowBuy.gameObject);
		Settle("BuyItem");
		Tap("tap " + Pages + "ItemShop/windowBuy/windowBuyCloseButton");
		Assert.False(shop.windowBuy.gameObject.activeSelf);
		shop.SendMessage("OnItemShopBarClicked", sword.gameObject);
		Assert.False(shop.windowBuy.windowEquip.activeInHierarchy);
		// the Etc tab, by its own object, lists the level's potions
		shop.SendMessage("OnFilterClicked", shop.radioEtc.gameObject);
		EngineHost.RunFor(0.5f);
		Assert.Equal(new[] { "ITEM_POTION_01", "ITEM_POTION_02" }, shop.container.GetComponentsInChildren<UIItemShopBar>().Select(r => r.GetItemData().Name).OrderBy(n => n));

		// the Item menu marks the new item until the inventory has been looked at
		GALRALIX.UI.PopPage();
		UIItemMenu menu = Find<UIItemMenu>("Item");
		Assert.True(menu.newInventory.activeSelf);
		Tap("send " + Pages + "Item OnItemInventory");
		Find<UIItemSelect>("Item_Select");
		GALRALIX.UI.PopPage();
		menu = Find<UIItemMenu>("Item");
		Assert.False(bought.IsNew);
		Assert.False(menu.newInventory.activeSelf);
	}

	static ItemData Owned(int uid)
	{
		return PlayerData.Instance.GetItem(uid);
	}

	/// <summary>
	/// The slot of the page's own list that shows the item, tapped.
	/// </summary>
	static void TapSlot(Component page, ItemData item)
	{
		UIItemInventorySlot slot = null;
		Until(() => (slot = page.GetComponentsInChildren<UIItemInventorySlot>().FirstOrDefault(s => s.GetItemData() == item)) != null, 2f);
		Assert.True(slot != null, "no slot shows " + item.Name + " on " + Page);
		slot.SendMessage("OnClick");
		EngineHost.RunFor(0.5f);
	}

	/// <summary>
	/// The primary weapon's skill (icon, name, description) or the empty-skill marker, never both: each sits in the root the page shows.
	/// </summary>
	static void AssertSkillShown(UIItemEquip equip, bool skill)
	{
		Assert.Equal(new[] { skill, skill, skill, !skill }, new Component[] { equip.m_mainskillicon, equip.m_mainskillname, equip.m_mainskilldesc, equip.m_emptyskillname }.Select(c => c.gameObject.activeInHierarchy));
	}

	void AssertSameItems()
	{
		Assert.Equal(Stored.Items.Select(i => i.ItemUniqueId).OrderBy(u => u), PlayerData.Instance.ItemInventory.Select(i => (int)i.UniqueId).OrderBy(u => u));
		for (int slot = 0; slot < 6; slot++)
			Assert.Equal(Stored.EquipItemSlot[slot], PlayerData.Instance.EquipItem[slot] == null ? 0 : (int)PlayerData.Instance.EquipItem[slot].UniqueId);
		Assert.Equal(Stored.Account.Rubit, (int)PlayerData.Instance.Rubit);
	}

	[Fact]
	public void ItemMenuEquipsSellsExpandsChangesTheCharacterAndRefines()
	{
		// equip: an Item_Equip slot opens Item_Select for its part; a two-hand primary frees the secondary; a potion takes a slot
		Tap("send " + Menu + " OnClick41");
		UIItemEquip equip = Find<UIItemEquip>("Item_Equip");
		AssertSkillShown(equip, true);
		// the page's slots show no lock, glow or equip mark, which it never sets
		Assert.DoesNotContain(equip.slots, s => s.GetIconSlot().lockIcon.activeInHierarchy || s.GetIconSlot().glow.activeInHierarchy || s.GetIconSlot().equip.activeInHierarchy);
		equip.SendMessage("OnEquipSlotClicked", equip.slots[1].gameObject);
		UIItemSelect select = Find<UIItemSelect>("Item_Select");
		// no item window, and so no item bar, sale price or window buttons, before an item is tapped
		Assert.False(select.m_selecteditembar.gameObject.activeInHierarchy || select.m_equippeditembar.gameObject.activeInHierarchy || select.m_price.gameObject.activeInHierarchy || select.m_equiproot.activeInHierarchy);
		TapSlot(select, Owned(12));
		Assert.Same(Owned(12), select.m_selecteditem);
		Tap("send " + Pages + "Item_Select OnClickEquip");
		Settle("RequestEquipItem");
		Assert.Equal(12, Stored.EquipItemSlot[(int)ItemEquipType.SECONDARY]);
		equip = Find<UIItemEquip>("Item_Equip");
		equip.SendMessage("OnEquipSlotClicked", equip.slots[0].gameObject);
		TapSlot(Find<UIItemSelect>("Item_Select"), Owned(11));
		Tap("send " + Pages + "Item_Select OnClickEquip");
		Settle("RequestEquipItem");
		Assert.Equal(11, Stored.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
		Assert.Equal(0, Stored.EquipItemSlot[(int)ItemEquipType.SECONDARY]);
		AssertSameItems();
		equip = Find<UIItemEquip>("Item_Equip");
		equip.SendMessage("OnEquipSlotClicked", equip.slots[6].gameObject);
		TapSlot(Find<UIItemSelect>("Item_Select"), Owned(13));
		Tap("send " + Pages + "Item_Select OnClickEquip");
		Settle("ChangeUsableItemSlot");
		Assert.Equal(13, Stored.UsableItemSlot[0]);
		Assert.Equal(13, (int)PlayerData.Instance.EquipConsumeItem[0].UniqueId);

		// unequip: the slot's own button empties it, a potion's and a weapon's alike
		equip = Find<UIItemEquip>("Item_Equip");
		equip.SendMessage("OnUnequipSlotClicked", equip.unequip[6]);
		Settle("ChangeUsableItemSlot");
		Assert.Equal(0, Stored.UsableItemSlot[0]);
		equip.SendMessage("OnUnequipSlotClicked", equip.unequip[0]);
		Settle("RequestEquipItem");
		Assert.Equal(0, Stored.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
		AssertSkillShown(equip, false);
		AssertSameItems();

		// sell: a locked item keeps its sell button off; unlocked, it sells for the price the page showed
		Tap("send " + Menu + " OnClick43");
		select = Find<UIItemSelect>("Item_Select");
		ItemData chest = Owned(14);
		int price = chest.GetRubitSale();
		int rubit = Stored.Account.Rubit;
		TapSlot(select, chest);
		// the item's bar shows its sale price, not its shop price
		Assert.False(select.m_selecteditembar.rubitOnBuy.gameObject.activeInHierarchy);
		Tap("send " + Pages + "Item_Select OnClickFavorite");
		Assert.True(PlayerData.Instance.CheckLock(chest));
		Assert.False(select.m_buttonsell1.isEnabled);
		Tap("send " + Pages + "Item_Select OnClickFavorite");
		Assert.True(select.m_buttonsell1.isEnabled);
		Tap("send " + Pages + "Item_Select OnClickSell");
		Answer(true);
		Settle("SellItem");
		Assert.Null(Owned(14));
		Assert.Equal(rubit + price, Stored.Account.Rubit);
		AssertSameItems();

		// expansion: the Item menu asks twice, then PlayerData buys the ITEM_INVEN good with magic stones
		Tap("send " + Menu + " OnClick43");
		GALRALIX.UI.PopPage();
		Find<UIItemMenu>("Item");
		int stones = (int)PlayerData.Instance.MagicStoneTotal;
		Tap("send " + Pages + "Item OnClick_ItemInvenExpansion");
		Answer(true);
		Answer(true);
		Settle("BuyCashItemReq");
		Assert.Equal(30, Stored.Account.InvenSlotCount);
		Assert.Equal(30, PlayerData.Instance.MaxItemInventory);
		Assert.Equal(stones - 10, Stored.Account.TotalMagicStone);
		Assert.Equal(stones - 10, (int)PlayerData.Instance.MagicStoneTotal);
		Answer(true);

		// the character-change ticket: Use on the item, a new character chosen, the ticket used up on the server
		Tap("send " + Menu + " OnClick43");
		select = Find<UIItemSelect>("Item_Select");
		TapSlot(select, Owned(15));
		Tap("send " + Pages + "Item_Select OnClickUse");
		UIChangeCharacter change = Find<UIChangeCharacter>("Common_ChangeCharacter");
		UIPCIcon other = change.m_icongrid.GetComponentsInChildren<UIPCIcon>().First(icon => (int)icon.data.ID == 10001);
		EngineHost.RunFor(1f);
		change.SendMessage("OnPCIconClicked", other.gameObject);
		EngineHost.RunFor(1f);
		Tap("send " + Pages + "Common_ChangeCharacter OnClickOk");
		Answer(true);
		Settle("UseItemReq");
		Assert.Equal(10001, Stored.Account.CharId);
		Assert.Equal(10001, PlayerData.Instance.m_charid);
		Assert.Null(Owned(15));
		Assert.True(Until(() => Page == "Inn", 5f));
		AssertSameItems();

		// refine: target, then a material; the cost and exp the page shows are what the server takes and gives
		Tap("send " + Menu + " OnClick42");
		UIItemRefine refine = Find<UIItemRefine>("ItemRefine");
		if (!GALRALIX.UI.IsSkipInfo)
			Tap("send " + Pages + "ItemRefine/ItemInventoryPanel OnClickSkipInfo");
		TapSlot(refine, Owned(10));
		TapSlot(refine, Owned(16));
		Assert.Same(Owned(16), refine.sourceSlots[0].GetItemData());
		// this list checks no slot (only the item select page numbers its picks)
		Assert.DoesNotContain(refine.GetComponentsInChildren<UIItemInventorySlot>(), s => s.m_check.activeInHierarchy);
		int cost = (int)Call(refine, "CalculateCost");
		Assert.Equal(180, cost);
		rubit = Stored.Account.Rubit;
		Tap("send " + Pages + "ItemRefine OnRefineStartButtonClicked");
		Answer(true);
		Settle("RequestRefineItem");
		Assert.Equal(rubit - cost, Stored.Account.Rubit);
		Assert.Null(Owned(16));
		Assert.Equal(Stored.Items.Find(i => i.ItemUniqueId == 10).Exp, (int)Owned(10).EXP);
		Assert.Equal(Stored.Items.Find(i => i.ItemUniqueId == 10).Level, (int)Owned(10).RefineLevel);
		Assert.True(Owned(10).RefineLevel > 1 || Owned(10).EXP > 0);
		AssertSameItems();
		Assert.True(Until(() => Page == "ItemRefine_Movie0", 5f), "no refine movie, at " + Page);
		Assert.True(Until(() => Page == "ItemRefine_Result", 10f), "no refine result after the movie, at " + Page);
	}

	/// <summary>
	/// The movie shows what was drawn; each tap shows the next result; after the last the movie returns to the draw page.
	/// </summary>
	static void SkipMovie()
	{
		UIUseTokenMovie movie = Find<UIUseTokenMovie>("UseToken_Movie");
		DropItem drawn = UIUseTokenEnter.resultItemList.First();
		Assert.True(Until(() => movie.resultRoot.activeSelf && drawn.Id == (drawn.Type == DropItemType.PET ? (int?)movie.resultPetBar.GetPetData()?.m_tableid : (int?)movie.resultItemBar.GetItemData()?.TableID), 15f), "the draw's result not shown");
		for (int i = 0; i < 3 && Page == "UseToken_Movie"; i++)
		{
			EngineHost.RunFor(5f);
			Tap("send " + Pages + "UseToken_Movie OnClick");
		}
		Find<UIUseTokenEnter>("UseToken_Enter");
	}

	[Fact]
	public void GachaDrawsFromTheOpenGamblesInTheirCurrencies()
	{
		Tap("send " + Menu + " OnClick21");
		UIUseTokenEnter enter = Find<UIUseTokenEnter>("UseToken_Enter");
		Assert.Equal(new[] { 1, 2, 3 }, DungeonManager.Instance.m_gachalist.Select(g => g.TableId));
		int stones = Stored.Account.TotalMagicStone, items = Stored.Items.Count, pets = Stored.Pets.Count;

		UIGachaUnit premium = enter.m_grid.GetComponentsInChildren<UIGachaUnit>().Single();
		premium.SendMessage("OnClick1");
		Answer(true);
		Assert.True(Until(() => Page == "UseToken_Movie", 20f), "no movie, at " + Page);
		Assert.Equal(stones - 5, Stored.Account.TotalMagicStone);
		Assert.Equal(stones - 5, (int)PlayerData.Instance.MagicStoneTotal);
		DropItem drawn = UIUseTokenEnter.resultItemList.Single();
		Assert.Equal(items + pets + 1, Stored.Items.Count + Stored.Pets.Count);
		if (drawn.Type == DropItemType.PET)
			Assert.Contains(PlayerData.Instance.PetInventory, pet => (int)pet.m_tableid == drawn.Id && pet.IsNew);
		else
			Assert.Contains(PlayerData.Instance.ItemInventory, item => (int)item.TableID == drawn.Id);
		SkipMovie();
		enter = Find<UIUseTokenEnter>("UseToken_Enter");

		Tap("send " + Pages + "UseToken_Enter OnClickTicket");
		// the ticket draws show no bonus pets: their list sits in the root only the premium draws show
		Assert.False(enter.m_bonuspetgrid.gameObject.activeInHierarchy);
		enter.m_grid.GetComponentsInChildren<UIGachaUnit>().Single().SendMessage("OnClick1");
		Answer(true);
		Assert.True(Until(() => Page == "UseToken_Movie", 20f), "no movie, at " + Page);
		Assert.Equal(1, Stored.Account.GachaTokenMap[900004]);
		Assert.Equal(1, PlayerData.Instance.GetGachaToken(900004));
		SkipMovie();

		// a draw the server refuses (the last ticket spent elsewhere meanwhile): after its error the page works again
		Stored.Account.GachaTokenMap[900004] = 0;
		enter = Find<UIUseTokenEnter>("UseToken_Enter");
		enter.m_grid.GetComponentsInChildren<UIGachaUnit>().Single().SendMessage("OnClick1");
		Answer(true);
		Answer(true);
		Assert.Equal("UseToken_Enter", Page);
		Assert.True(GALRALIX.UI.m_backbuttonenabled);
		Assert.False(enter.bgWorld.gameObject.activeSelf);
		Tap("send " + Pages + "UseToken_Enter OnClickPremiem");
		Assert.False(enter.m_tabpremiem.isEnabled);
	}

	[Fact]
	public void CashShopGatesByBirthDateSellsStoneGoodsAndGivesNothingForAnUnpaidPurchase()
	{
		Tap("send " + Menu + " OnClick22");
		Find<UICashMenu>("ItemShop_CashMenu");
		Assert.True(Until(() => UIItemShopCash.m_opensalelist.Count == 5, 5f), "no sale list");
		Tap("send " + Pages + "ItemShop_CashMenu OnBuyMagicStoneButtonClicked");
		Assert.Contains(DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), EngineHost.ScreenText());
		Answer(true);
		Assert.Equal("ItemShop_CashMenu", Page);

		// the top bar's stone button opens the shop as the code has it; a minor must give a birth date and a parent's consent
		Tap("send " + Pages + "SystemPage/TopPlayerInfo StoneClick");
		UIItemShopCash shop = Find<UIItemShopCash>("ItemShop_Cash");
		Assert.True(shop.m_birthdlg.activeSelf);
		shop.m_inputyear.label.text = (DateTime.Now.Year - 10).ToString();
		shop.m_inputmonth.label.text = "1";
		Tap("send " + Pages + "ItemShop_Cash OnInputBirthday");
		Tap("send " + Pages + "ItemShop_Cash OnOkBirthday");
		Assert.True(Until(() => Stored.Account.BirthDate == new DateTime(DateTime.Now.Year - 10, 1, 1), 5f), "birth date not registered");
		Assert.True(shop.m_agreedlg.activeSelf);
		// the birth date's fields and its confirmation close with their dialogs
		Assert.False(shop.m_inputyear.gameObject.activeInHierarchy || shop.m_inputmonth.gameObject.activeInHierarchy || shop.m_birthday.gameObject.activeInHierarchy);
		Tap("send " + Pages + "ItemShop_Cash OnNoAgree");
		Answer(true);
		Find<UICashMenu>("ItemShop_CashMenu");
		Tap("send " + Pages + "SystemPage/TopPlayerInfo StoneClick");
		shop = Find<UIItemShopCash>("ItemShop_Cash");
		Assert.True(shop.m_agreedlg.activeSelf);
		Tap("send " + Pages + "ItemShop_Cash OnYesAgree");
		Assert.True(PlayerData.Instance.m_parentagree);
		List<UIItem> bars = shop.container.GetComponentsInChildren<UIItem>().Where(b => b is UIMagicStoneBar && b.gameObject.activeInHierarchy).ToList();
		Assert.Equal(5, bars.Count);
		Assert.DoesNotContain(bars.Cast<UIMagicStoneBar>(), b => b.title.text.StartsWith("STR_") || b.desc.text.StartsWith("STR_"));

		// a magic-stone good, its price in stones in the buy window: stamina filled, stones taken
		int stones = Stored.Account.TotalMagicStone;
		// a tap on the buy window's close button closes it
		GameObject stamina = bars.First(b => b.GetItemData().Name == "STAMINA_RECOVER").gameObject;
		shop.SendMessage("OnItemShopBarClicked", stamina);
		Tap("tap " + Pages + "ItemShop_Cash/windowCashBuy/windowBuyCloseButton");
		Assert.False(shop.windowCashBuy.gameObject.activeSelf);
		shop.SendMessage("OnItemShopBarClicked", stamina);
		Assert.True(shop.windowCashBuy.itemBar.magicstoneroot.activeSelf);
		Assert.Equal("5", shop.windowCashBuy.itemBar.magicstone.text);
		shop.windowCashBuy.SendMessage("OnBuyClicked", shop.windowCashBuy.gameObject);
		Settle("BuyCashItemReq");
		Assert.Equal(stones - 5, Stored.Account.TotalMagicStone);
		Assert.Equal(stones - 5, (int)PlayerData.Instance.MagicStoneTotal);
		Assert.Equal(PlayerData.Instance.MaxStamina, (int)PlayerData.Instance.m_Stamina);

		// a real-money good goes to the store, which answers unpaid: nothing is given and the purchase is cleared
		shop.SendMessage("OnItemShopBarClicked", bars.First(b => b.GetItemData().Name == "MAGICSTONE_PACK_10").gameObject);
		shop.windowCashBuy.SendMessage("OnBuyClicked", shop.windowCashBuy.gameObject);
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog(), 20f), "no store answer");
		Assert.Contains(DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI), EngineHost.ScreenText());
		Answer(true);
		EngineHost.RunFor(2f);
		Assert.False(BillingMgr.Instance.IsProgress());
		Assert.Equal(stones - 5, Stored.Account.TotalMagicStone);
		Assert.Equal(0, Stored.Account.CashMagicStone);
		Assert.Equal(stones - 5, (int)PlayerData.Instance.MagicStoneTotal);
	}

	static object Call(object target, string method)
	{
		return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, null);
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	[Fact]
	public void RefineCostAndExpComeFromItemRefineTheSameOnThePageAndTheServer()
	{
		Assert.Equal(1.5f, ItemRefineHelper.GetRefineCategoryBonusExp(ItemCategory.ONEHAND, ItemCategory.ONEHAND));
		Assert.Equal(1f, ItemRefineHelper.GetRefineCategoryBonusExp(ItemCategory.ONEHAND, ItemCategory.CHEST));

		var target = new Shared.SharedItemData { ItemUniqueId = 1, TableId = 50, Amount = 1, Level = 1 };
		var sameKind = new Shared.SharedItemData { ItemUniqueId = 2, TableId = 49, Amount = 1, Level = 1 };
		var otherKind = new Shared.SharedItemData { ItemUniqueId = 3, TableId = 220031, Amount = 1, Level = 2 };
		Tap("send " + Menu + " OnClick42");
		UIItemRefine page = Find<UIItemRefine>("ItemRefine");
		Set(page, "targetItem", ItemData.CreateItem(target));
		Set(page, "sourceItems", new List<ItemData> { ItemData.CreateItem(sameKind), ItemData.CreateItem(otherKind) });

		// sword 02 at level 5: BASE_COST 120 per material; FEED_COST 20 (sword 01, level 1) and 30 (chest 01, refine 2 = level 2)
		Assert.Equal(120 * 2 + 20 + 30, (int)Call(page, "CalculateCost"));
		// FEED_EXP 100 × 1.5 for the same category, 150 for the chest
		Assert.Equal(150 + 150, (int)Call(page, "CalculateEXP"));
		var materials = new List<Shared.SharedItemData> { sameKind, otherKind };
		Assert.Equal(290, m_session.Server.RefineCost(target, materials));
		Assert.Equal(300, m_session.Server.RefineExp(target, materials));

	}

	[Fact]
	public void SellPriceIsTheSellRateOfThePriceRaisedByRefineLevel()
	{
		var cases = new[]
		{
			(new Shared.SharedItemData { TableId = 50, Amount = 1, Level = 1 }, 90),
			(new Shared.SharedItemData { TableId = 50, Amount = 1, Level = 3 }, 108),
			(new Shared.SharedItemData { TableId = 50, Amount = 1, Level = 0 }, 90),
			(new Shared.SharedItemData { TableId = 500003, Amount = 5, Level = 1 }, 30)
		};
		foreach (var (item, price) in cases)
		{
			Assert.Equal(price, ItemData.CreateItem(item).GetRubitSale());
			Assert.Equal(price, m_session.Server.SellPrice(item));
		}
	}

	[Fact]
	public void EquipSlotsTakeOnlyTheirKindsAndATwoHandedPrimaryBlocksTheSecondary()
	{
		PlayerData p = PlayerData.Instance;
		try
		{
			p.RemoveAllEquipItem();
			Assert.False(p.SetEquipItem(12, ItemEquipType.PRIMARY));
			Assert.False(p.SetEquipItem(14, ItemEquipType.PRIMARY));
			Assert.True(p.SetEquipItem(12, ItemEquipType.SECONDARY));
			Assert.True(p.SetEquipItem(10, ItemEquipType.PRIMARY));
			Assert.True(p.SetEquipItem(10, ItemEquipType.SECONDARY));
			Assert.False(p.SetEquipItem(13, ItemEquipType.SECONDARY));
			Assert.True(p.SetEquipItem(11, ItemEquipType.PRIMARY));
			Assert.False(p.SetEquipItem(10, ItemEquipType.SECONDARY));
			Assert.False(p.SetEquipItem(11, ItemEquipType.SECONDARY));
			Assert.True(p.DisarmEquipItem(ItemEquipType.PRIMARY));
			Assert.True(p.SetEquipItem(12, ItemEquipType.SECONDARY));
		}
		finally
		{
			p.RemoveAllEquipItem();
			for (int slot = 0; slot < 6; slot++)
				p.SetEquipItem(Stored.EquipItemSlot[slot], (ItemEquipType)slot, true);
		}
	}

	[Fact]
	public void AParentsConsentIsAskedUnderTwentyYearsCountedInYearsAndMonths()
	{
		Tap("send " + Pages + "SystemPage/TopPlayerInfo StoneClick");
		UIItemShopCash shop = Find<UIItemShopCash>("ItemShop_Cash");
		DateTime now = DateTime.Now, born = PlayerData.Instance.m_birthdate;
		bool agreed = PlayerData.Instance.m_parentagree;
		try
		{
			PlayerData.Instance.m_parentagree = false;
			var cases = new[] { (new DateTime(now.Year - 20, now.Month, 1), false), (new DateTime(now.Year - 21, 12, 1), false), (new DateTime(now.Year - 19, 1, 1), true) };
			if (now.Month < 12)
				cases = cases.Append((new DateTime(now.Year - 20, now.Month + 1, 1), true)).ToArray();
			foreach (var (birth, asked) in cases)
			{
				PlayerData.Instance.m_birthdate = birth;
				shop.m_agreedlg.SetActive(false);
				Call(shop, "ShowAgreeDlg");
				Assert.True(asked == shop.m_agreedlg.activeSelf, birth.ToString("yyyy-MM"));
			}

			// a year before 1850 or a month still to come is refused before anything is sent
			foreach (var (year, month) in new[] { (1849, 6), (now.Year + 1, 1), (now.Year - 30, 13) })
			{
				shop.m_inputyear.label.text = year.ToString();
				shop.m_inputmonth.label.text = month.ToString();
				Tap("send " + Pages + "ItemShop_Cash OnInputBirthday");
				Assert.True(GALRALIX.UI.IsShowDialog(), year + "-" + month);
				Assert.False(shop.m_confirmdlg.activeSelf);
				Answer(true);
			}
		}
		finally
		{
			PlayerData.Instance.m_birthdate = born;
			PlayerData.Instance.m_parentagree = agreed;
		}
	}
}
