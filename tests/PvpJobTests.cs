extern alias gameserver;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

// The arena and duel, and the raid on its own encrypted server, from the Inn the host reaches against the stand-in; then the rules they rest on.
public class PvpJobTests : ClientTest
{
	// an account past the prologue with a weapon and a pet, as the stand-in keeps it
	StandIn.Player Seed(string name, string machineId, int level)
	{
		StandIn.Player p = base.Seed(name, machineId, level);
		Shared.UserFullData a = p.Account;
		a.FriendSlotCount = 11;
		a.LastStaminaRegenTime = DateTime.UtcNow.AddHours(-10);
		a.LastLoginDate = DateTime.UtcNow;
		a.ResetSpotDay = Today;
		int uid = m_server.Store.NextUid;
		p.Items.Add(new Shared.SharedItemData { ItemUniqueId = uid, TableId = 49, Amount = 1 });
		p.EquipItemSlot[(int)ItemEquipType.PRIMARY] = uid;
		p.Pets.Add(new Shared.PetInfo { PetUID = uid + 1, PetTableID = 3223, Lv = 30, Grade = 2 });
		p.EquipPetIds[0] = uid + 1;
		m_server.Store.NextUid = uid + 2;
		return p;
	}

	// boot as the host does, the title, login and the Inn; the raid data as a fresh start has it
	StandIn.Player LoginToInn(string name, int level)
	{
		DungeonManager.m_raidinfo = new RaidInfo();
		BootToTitle();
		StandIn.Player me = Seed(name, Bridge_Android.Instance.GetMacAdress(), level);
		ToInn();
		return me;
	}

	// the dungeon page, where the fight is left to free auto as its button does
	static void Fight()
	{
		Assert.True(Until(() => Page == "Dungeon" && UIDungeon.instance != null && Idle(), 30f), "no fight, at " + Page);
		EngineHost.RunFor(1f);
		UIDungeon.instance.SendMessage("OnFreeAuto");
	}

	// the result page once its animation has run, confirmed as its button does
	static void ConfirmResult()
	{
		EngineHost.RunFor(2f);
		Send(Pages + "DungeonResult_Duel OnConfirmResult");
	}

	[Fact]
	public void AnArenaFightIsWonAndItsPointsCounted()
	{
		StandIn.Player me = LoginToInn("Challenger", 20);
		StandIn.Player rival = Seed("Rival", "rival-machine-0001", 1);
		int stamina = PlayerData.Instance.m_Stamina;
		Send(Menu + " OnClick14");
		Assert.True(Until(() => Page == "Arena" && Idle()), "no arena, at " + Page);
		Send(Pages + "Arena OnStartButtonClicked");
		Fight();
		Assert.True(Until(() => Page == "DungeonResult_Duel", 120f), "fight not over, at " + Page);

		Assert.True(UIDungeonResultDuel.isWin);
		Assert.Equal(20, UIDungeonResultDuel.m_resultpacket.GainPoint);
		Assert.Equal(20, UIDungeonResultDuel.m_resultpacket.CurrentPoint);
		Assert.True(Until(() => Find("DungeonResult_Duel") != null), "no result page");
		UIDungeonResultDuel duel = Find("DungeonResult_Duel").GetComponent<UIDungeonResultDuel>();
		Assert.Equal("20", duel.m_playergainedpoint.text);
		Assert.Contains("20", duel.m_playertotalpoint.text);
		Assert.Equal(new[] { 20, 1, 1 }, new[] { me.Pvp.Point, me.Pvp.BattleCount, me.Pvp.WinCount });
		Assert.Equal(stamina - 5, (int)((DateTime.UtcNow - me.Account.LastStaminaRegenTime).TotalSeconds / 360));
		Assert.True(me.Pvp.History.Single().Win);
		Assert.False(rival.Pvp.History.Single().Win);
		Assert.Equal("Challenger", rival.Pvp.History.Single().Name);
		Assert.Contains("Rival", FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_a", true));

		// no rewards: the result page goes back to the arena, whose summary and world ranking show the new points
		ConfirmResult();
		Assert.True(Until(() => Page == "Arena" && Idle()), "not back at the arena, at " + Page);
		Assert.Equal(20, PlayerData.Instance.m_pvpSummaryInfo.Point);
		// the arena's buttons: the fights kept on this device, the season's time left
		EngineHost.Command("tap " + Pages + "Arena/m_resultbutton");
		Assert.True(Until(() => Page == "Arena_Stats" && Idle()), "no arena history, at " + Page);
		Assert.Equal("Rival", Find("Arena_Stats").GetComponentInChildren<UIArenaResultBar>().m_name.text);
		// a history row shows no friend's last login
		Assert.False(Find("Arena_Stats").GetComponentInChildren<UIFriendBar>().friendLastLoginTime.gameObject.activeInHierarchy);
		GALRALIX.UI.PopPage();
		Assert.True(Until(() => Page == "Arena" && Idle()));
		EngineHost.Command("tap " + Pages + "Arena/InfoButton");
		Assert.True(Until(() => Page == "Arena_Info" && Find("Arena_Info/timeBar") != null && Idle()), "no season info, at " + Page);
		Assert.InRange(Find("Arena_Info/timeBar").GetComponent<UISlider>().value, 0.01f, 1f);
		GALRALIX.UI.PopPage();
		Assert.True(Until(() => Page == "Arena" && Idle()));
		Send(Pages + "Arena OnClickArenaRanking");
		Assert.True(Until(() => Page == "Arena_ArenaWorldRanking" && UIArenaRanking.m_ranklist.Count == 2 && Idle()), "no ranking, at " + Page);
		Assert.Equal(new[] { "Challenger", "Rival" }, UIArenaRanking.m_ranklist.Select(r => r.Name));
		UIFriendBar rank = Find("Arena_ArenaWorldRanking/m_grid/FriendBar001").GetComponent<UIFriendBar>();
		Assert.Equal("Rival", rank.friendNameStr);
		// a ranking row shows no mail line
		Assert.False(rank.mailTitle.gameObject.activeInHierarchy);
	}

	// a fight from the arena's start button, its result confirmed, back to the arena
	static void FightFromTheArena()
	{
		Send(Pages + "Arena OnStartButtonClicked");
		Fight();
		Assert.True(Until(() => Page == "DungeonResult_Duel", 120f), "fight not over, at " + Page);
		ConfirmResult();
		Assert.True(Until(() => Page == "Arena" && Idle()), "not back at the arena, at " + Page);
	}

	// the arena history and a pet's lock are kept on the device: a start with the same documents folder shows them again
	[Fact]
	public void TheArenaHistoryAndALockedPetAreThereAtTheNextStart()
	{
		LoginToInn("Keeper", 20);
		Seed("Rival", "rival-machine-0003", 1);
		Send(Menu + " OnClick14");
		Assert.True(Until(() => Page == "Arena" && Idle()), "no arena, at " + Page);
		FightFromTheArena();
		// then a player with the points this win gave is the nearest
		Seed("Second", "second-machine-0003", 1).Pvp.Point = 20;
		FightFromTheArena();
		string slot = "Pet_Select/PetIBundleRootPanel/PetIBundleRoot/Bundle0/Slot0/PetInventorySlot(Clone)";
		Send(Menu + " OnClick35");
		Assert.True(Until(() => Page == "Pet_Select" && Find(slot) != null && Idle()), "no pet list, at " + Page);
		EngineHost.Command("tap " + Pages + slot);
		Assert.True(Until(() => Page == "Pet_Info" && Idle()), "no pet info, at " + Page);
		Send(Pages + "Pet_Info OnClickFavorite");

		StartClient(true, null, Application.persistentDataPath);
		ToTitle();
		ToInn();
		Send(Menu + " OnClick35");
		Assert.True(Until(() => Page == "Pet_Select" && Find(slot) != null && Idle()), "no pet list, at " + Page);
		Assert.NotNull(Find(slot + "/IconSlot(Clone)/PetIcon(Clone)/m_favorite"));
		Send(Menu + " OnClick14");
		Assert.True(Until(() => Page == "Arena" && Idle()), "no arena, at " + Page);
		EngineHost.Command("tap " + Pages + "Arena/m_resultbutton");
		Assert.True(Until(() => Page == "Arena_Stats" && Idle()), "no arena history, at " + Page);
		Assert.Equal("Second", Find("Arena_Stats").GetComponentInChildren<UIArenaResultBar>().m_name.text);
		Assert.DoesNotContain(Find("Arena_Stats").GetComponentsInChildren<UIFriendBar>(), b => b.m_itemicon.gameObject.activeInHierarchy || b.m_peticon.gameObject.activeInHierarchy);
		// the older fight's row, the second of the same name, opens its player's details
		string row = Pages + "Arena_Stats/m_scrollview/m_grid/FriendBar(Clone)#2";
		EngineHost.Command("send " + row + " OnPopupOpenButtonClicked");
		Assert.True(Until(Idle));
		EngineHost.Command("send " + row + " OnPopupCommandView");
		Assert.True(Until(() => Page == "Friend_Info" && Idle()), "no details, at " + Page);
		Assert.Equal("1 Rival", Find("Friend_Info").GetComponent<UIFriendInfo>().levelAndName.text);
	}

	// the pages after a fight, confirmed one after another as a person taps them, until the page wanted is shown
	void TapThrough(string page, float seconds = 60f)
	{
		string[] taps = { "OnScreenTouchToResultFinish", "OnNextPage", "OnClick" };
		Assert.True(Until(() =>
		{
			GameObject current = GameObject.Find(Pages + Page);
			if (Page != page && Idle() && current != null && !GALRALIX.UI.IsShowDialog())
				foreach (string tap in taps)
					current.SendMessage(tap, SendMessageOptions.DontRequireReceiver);
			return Page == page && Find(page) != null && Idle();
		}, seconds), page + " not reached, at " + Page);
	}

	// a party popup's automatic pick and start, then the fight with free auto until the dungeon is left
	void StartParty(string popup)
	{
		Assert.True(Until(() => GameObject.Find(Pages + popup) != null && Idle()), "no party popup at " + popup);
		Send(Pages + popup + " OnAuto");
		Send(Pages + popup + " OnStart");
		Fight();
		Assert.True(Until(() =>
		{
			SwipeAWaitingChest();
			return Page != "Dungeon";
		}, 180f), "fight not over");
	}

	[Fact]
	public void ARaidBossIsSpawnedFoughtToZeroByTwoPlayersAndLogged()
	{
		StandIn.Player me = LoginToInn("Finder", 20);
		StandIn.Player helper = Seed("Helper", "helper-machine-0001", 20);
		me.Friends[helper.Account.Id] = false;
		helper.Friends[me.Account.Id] = false;
		// a stranger with a comma in the name, whom the party popups list and keep on the device
		Seed("Kim,Jr", "stranger-machine-0001", 20);
		Assert.True(Until(() => DungeonManager.IsRaidOpen), "the Inn shows no raid");
		Send(Pages + "Inn OnClickRaid");
		Assert.True(Until(() => Page == "Raid" && Idle()), "no raid menu, at " + Page);

		// a raid stage cleared spawns the raid's boss for its finder
		Send(Pages + "Raid OnRaidSpot");
		Assert.True(Until(() => Page == "Raid_SpotList" && Idle()), "no raid spots, at " + Page);
		UIEventSpotBar bar = UnityEngine.Object.FindObjectsOfType<UIEventSpotBar>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
		Assert.True(bar != null, "no spot bar");
		GameObject.Find(Pages + "Raid_SpotList").SendMessage("OnClickSpot", bar.gameObject);
		Assert.True(Until(() => GameObject.Find(Pages + "Raid_SpotList/m_spotpopup") != null && Idle()), "no spot popup");
		// the spot list and its event bar close while the popup is open
		UIRaidSpotList list = Find("Raid_SpotList").GetComponent<UIRaidSpotList>();
		Assert.False(list.m_spotcontainer.gameObject.activeInHierarchy || list.m_eventbar.gameObject.activeInHierarchy);
		// the raid bonus shows, with none of the clear bonus, the random bonus's line, the item bar's price labels or the pet info
		UIDungeonSpotPopup popup = Find("Raid_SpotList/m_spotpopup").GetComponent<UIDungeonSpotPopup>();
		Assert.False(popup.m_clearbonusitem.gameObject.activeInHierarchy || popup.m_clearbonuspet.gameObject.activeInHierarchy || popup.m_clearbonusrandom.activeInHierarchy || popup.m_bonusrandombardesc.gameObject.activeInHierarchy || popup.m_bonuspetinfo.activeInHierarchy);
		Assert.False(popup.m_bonusitembar.rubitOnBuy.gameObject.activeInHierarchy || popup.m_bonusitembar.rubitOnSale.gameObject.activeInHierarchy || popup.m_bonusitembar.magicstone.gameObject.activeInHierarchy || popup.m_bonusitembar.cash.gameObject.activeInHierarchy);
		Send(Pages + "Raid_SpotList/m_spotpopup OnStart");
		// a tap on the friend's pet compares the leader skills under the friend's name
		Assert.True(Until(() => Find("Raid_SpotList/m_partypopup/m_list/PartyFriendBar(Clone)") != null && Idle()), "no party popup");
		Send(Pages + "Raid_SpotList/m_partypopup/m_list/PartyFriendBar(Clone) OnPetIconClick");
		UIPartyPopup party = Find("Raid_SpotList/m_partypopup").GetComponent<UIPartyPopup>();
		Assert.Contains("Helper", party.m_leaderskillfriendname.text);
		Assert.True(party.m_leaderSkillCompare.activeInHierarchy);
		Send(Pages + "Raid_SpotList/m_partypopup CloseLeaderSkillPopup");
		StartParty("Raid_SpotList/m_partypopup");
		TapThrough("Raid_Boss");
		Assert.True(Until(() => DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp == 1100 && Idle()), "boss info not shown");
		StandIn.RaidBoss boss = m_server.Store.RaidBosses.Single();
		Assert.Equal(me.Account.Id, boss.FindUserId);
		Assert.Equal(boss.UniqueString, DungeonManager.m_raidinfo.m_curbossdata.UniqueString);
		Assert.Equal(1100, DungeonManager.m_raidinfo.m_curbossdata.BossHp);
		Assert.Equal(50, (int)DungeonManager.m_raidinfo.m_point);

		// a friend's fight takes all but one point of its hp
		using (var wire = new RaidWire(m_server.RaidPort, helper))
		{
			wire.Write(new RaidBossEnterReqPacket { RaidBossUId = boss.UniqueString });
			Assert.Equal(1100, (int)wire.Read(RaidPacketIdEnum.SC_RaidBossEnterAnsId)["RemainBossHp"]);
			wire.Write(new RaidBossFinishReqPacket { RaidBossUId = boss.UniqueString, Damage = 1099 });
			JObject repulsed = wire.Read(RaidPacketIdEnum.SC_RaidBossFinishAnsId);
			Assert.Equal(RaidBossResult.REPULSE, repulsed["Result"].ToObject<RaidBossResult>());
			Assert.Equal(1, (int)repulsed["RemainBossHp"]);
		}

		// the finder's fight, the boss picked from the list as a friend picks it, brings it to 0: suppressed, the stamina charged on the game server, and the log shows both fights
		Send(Pages + "Raid_Boss OnClickReturn");
		Assert.True(Until(() => Find("Raid_BossList/m_recyclerootPanel/m_recycleroot/Bar0") != null && Idle()), "boss not listed, at " + Page);
		EngineHost.Command("tap " + Pages + "Raid_BossList/m_recyclerootPanel/m_recycleroot/Bar0");
		Assert.True(Until(() => Page == "Raid_Boss" && DungeonManager.m_raidinfo.m_curbossdata.BossHp == 1 && Idle()), "boss not opened from the list, at " + Page);
		int stamina = PlayerData.Instance.m_Stamina;
		Send(Pages + "Raid_Boss OnStart");
		StartParty("Raid_Boss/m_partypopup");
		Assert.True(Until(() => Page == "Raid_BossDefeat"), "not suppressed, at " + Page);
		Assert.Equal(RaidBossResult.SUPPRESSION, UIRaidResult.m_resultpacket.Result);
		Assert.Equal(new[] { 0, 0 }, new[] { boss.Hp, DungeonManager.m_raidinfo.m_curbossdata.BossHp });
		Assert.True(Until(() => PlayerData.Instance.m_Stamina == stamina - 2), "stamina not charged");
		TapThrough("Raid_Log");
		Assert.True(Until(() => UIRaidLog.m_timelinelist.Count == 2));
		Assert.Equal(new[] { "Finder", "Helper" }, UIRaidLog.m_timelinelist.Select(t => t.UserName));
		Assert.Equal(new[] { RaidBossResult.SUPPRESSION, RaidBossResult.REPULSE }, UIRaidLog.m_timelinelist.Select(t => t.Result));
		Assert.Equal(new[] { RaidResultAward.FIND, RaidResultAward.LASTHIT, RaidResultAward.JOIN }, UIRaidLog.m_rewardlist.Select(r => r.AwardKind));
		Assert.Equal(3, me.Mails.Count);

		// the raid ranking's rows and the past raids' support rows show their own lines, with no arena mark, raid result, popup button,
		// item or pet icon
		Send(Pages + "Raid_Log OnClickReturn");
		Assert.True(Until(() => Page == "Raid" && Idle()), "not back at the raid menu, at " + Page);
		Send(Pages + "Raid OnRanking");
		Assert.True(Until(() => Page == "Raid_Ranking" && Find("Raid_Ranking/m_grid/FriendBar000") != null && Idle()), "no raid ranking, at " + Page);
		UIFriendBar rank = Find("Raid_Ranking").GetComponentsInChildren<UIFriendBar>().Single(b => b.friendNameStr == "Finder");
		Assert.True(rank.raidrankinglevelname.gameObject.activeInHierarchy);
		Assert.False(rank.arenaOutOfRank.activeInHierarchy || rank.raidresult.gameObject.activeInHierarchy || rank.popupMenuViewFree.activeInHierarchy
			|| rank.m_itemicon.gameObject.activeInHierarchy || rank.m_peticon.gameObject.activeInHierarchy);
		Send(Pages + "Raid_Ranking OnClickReturn");
		Assert.True(Until(() => Page == "Raid" && Idle()), "not back at the raid menu, at " + Page);
		Send(Pages + "Raid OnPast");
		Assert.True(Until(() => Page == "Raid_Past" && Idle()), "no past raids, at " + Page);
		Send(Pages + "Raid_Past OnClickSupport");
		string supportRow = "Raid_Past/m_supportroot/m_supportrecyclinglistPanel/m_supportrecyclinglist/Bar0/FriendBar";
		Assert.True(Until(() => Find(supportRow) != null && Find(supportRow).GetComponent<UIFriendBar>().friendNameStr == "Helper" && Idle()), "no support row, at " + Page);
		UIFriendBar support = Find(supportRow).GetComponent<UIFriendBar>();
		Assert.True(support.raidsupportlevelname.gameObject.activeInHierarchy);
		Assert.False(support.arenaOutOfRank.activeInHierarchy || support.raidresult.gameObject.activeInHierarchy || support.popupMenuViewFree.activeInHierarchy
			|| support.m_itemicon.gameObject.activeInHierarchy || support.m_peticon.gameObject.activeInHierarchy);

		// at the next start, the finder's gift box shows each raid gift in a row of its own, with its item's icon and the string table's texts,
		// and one opens by its row
		StartClient(true, null, Application.persistentDataPath);
		ToTitle();
		ToInn();
		Send(Pages + "Inn OnClick " + Pages + "Inn/MailboxButton");
		UIFriendBar[] gifts = null;
		Assert.True(Until(() => Page == "MailBox" && Idle() && (gifts = Find("MailBox").GetComponentsInChildren<UIFriendBar>().Where(b => b.gameObject.activeInHierarchy).ToArray()).Length > 0),
			"no gift box, at " + Page);
		Assert.Equal(me.Mails.Select(m => m.MailUID).OrderBy(x => x), gifts.Select(b => b.m_maildata == null ? 0 : b.m_maildata.MailUID).OrderBy(x => x));
		Assert.All(gifts, b => Assert.True(b.m_itemicon.gameObject.activeInHierarchy));
		Assert.Equal(new[] { "FIND", "LASTHIT", "JOIN" }.Select(k => DSUtil.OutputString("STR_RAID_MAIL_" + k, StringTableType.NORMAL)).OrderBy(x => x), gifts.Select(b => b.mailText.text).OrderBy(x => x));
		string sender = DSUtil.OutputString("STR_RAID_MAIL_SENDER", StringTableType.NORMAL);
		Assert.All(gifts, b => Assert.Contains(sender, b.mailTitle.text));
		gifts[0].SendMessage("OnModeMailClicked", null);
		Assert.True(Until(() => UISystemPage.Instance.maildialog.windowReceiveGift.activeInHierarchy), "no gift dialog");
		Assert.Contains(sender, UISystemPage.Instance.maildialog.sender.text);
	}

	// the rules under the fights: no duel is left for the day, then a result with rewards goes on to their page (without, back, as above)
	[Fact]
	public void ADuelIsRefusedWithNoneLeftAndARewardedResultGoesOnToTheRewardPage()
	{
		StandIn.Player me = LoginToInn("Dueller", 20);
		StandIn.Player rival = Seed("Rival", "rival-machine-0002", 1);
		// the rival's deck forms the Amazoness and Ranger pet set, the duellist's does not
		rival.Pets.Add(new Shared.PetInfo { PetUID = m_server.Store.NextUid, PetTableID = 3202, Lv = 1 });
		rival.EquipPetIds[1] = m_server.Store.NextUid++;
		me.Pvp.DuelCount = 0;
		FriendManager.Instance.RequestBattle("Rival");
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog()), "no refusal");
		Assert.False(DungeonManager.Instance.m_startingpvp);
		Send(Pages + "SystemPage/dialog OnOkButtonClicked");

		me.Pvp.DuelCount = 1;
		FriendManager.Instance.RequestBattle("Rival");
		Fight();
		Assert.Equal(1, (int)EnemyLayer.Instance.GetEnemy(0).m_petsetdata.ID);
		Assert.Null(PlayerData.Instance.m_petsetdata);
		Assert.True(Until(() => Page == "DungeonResult_Duel", 120f), "duel not over, at " + Page);
		Assert.Equal(0, (int)PlayerData.Instance.duelPoint);
		Assert.Equal(new[] { 0, 0 }, new[] { UIDungeonResultDuel.m_resultpacket.GainPoint, me.Pvp.Point });
		Assert.Equal(PvpType.DUEL, me.Pvp.History.Single().PvpType);
		// a duel shows no arena rows
		Assert.True(Until(() => Find("DungeonResult_Duel") != null), "no result page");
		Assert.DoesNotContain(Find("DungeonResult_Duel").GetComponentsInChildren<UILabel>(), l => l.text.Contains("{0}"));
		UIDungeonResultDuel.m_resultpacket.RewardList.Add(new DropItemEx { Type = DropItemType.ITEM, Id = 49, Amount = 1, Level = 1 });
		ConfirmResult();
		Assert.True(Until(() => Page == "DungeonResult_Reward" && Find("DungeonResult_Reward") != null && Idle()), "no reward page, at " + Page);
		// a duel's reward shows no spot title
		Assert.False(Find("DungeonResult_Reward").GetComponent<UIDungeonReward>().m_titletext.gameObject.activeInHierarchy);

		// the arena's duel history lists it, as the server keeps it
		Send(Pages + "DungeonResult_Reward OnClick");
		Assert.True(Until(() => Page == "Inn" && Idle()), "not back at the Inn, at " + Page);
		Send(Menu + " OnClick14");
		Assert.True(Until(() => Page == "Arena" && Idle()), "no arena, at " + Page);
		EngineHost.Command("tap " + Pages + "Arena/DuelStatsButton");
		Assert.True(Until(() => Page == "Arena_DuelStats" && Find("Arena_DuelStats")?.GetComponentInChildren<UIArenaResultBar>() != null), "no duel history, at " + Page);
		Assert.Equal("Rival", Find("Arena_DuelStats").GetComponentInChildren<UIArenaResultBar>().m_name.text);
	}

	[Fact]
	public void TheRaidConnectionIsKeyedAgainAfterADropAndSendsWhatWaitedForTheLogin()
	{
		StandIn.Player me = LoginToInn("Returner", 20);
		Assert.True(Until(() => ServerMgr_Raid.Instance.IsConnected && Idle()), "no raid login");
		ServerMgr_Raid.Instance.Disconnect();
		Assert.True(Until(() => !ServerMgr_Raid.Instance.IsConnected, 5f));
		me.RaidPoint = 70;
		m_server.Store.RaidBosses.Add(new StandIn.RaidBoss { UniqueString = "waiting", FindUserId = me.Account.Id, EndTime = DateTime.UtcNow.AddHours(1) });

		// sent while the connection is down, it waits for the next login, which comes plain with a new key, then goes encrypted
		GALRALIX.Server.Send(new RaidMenuReqPacket());
		Assert.True(Until(() => DungeonManager.m_raidinfo.m_bosscount == 1, 30f), "menu not answered after the new login");
		Assert.Equal(70, (int)DungeonManager.m_raidinfo.m_point);
	}
}

// another player's raid client on the wire: the plain login frame keys AES from its MachineId, later frames are encrypted as Session_Raid does
sealed class RaidWire : IDisposable
{
	readonly TcpClient m_tcp;
	readonly NetworkStream m_stream;
	readonly PacketEncrypt m_crypt = new PacketEncrypt();
	readonly JsonSerializer m_json = new JsonSerializer();

	public RaidWire(int port, StandIn.Player player)
	{
		m_tcp = new TcpClient("127.0.0.1", port);
		m_stream = m_tcp.GetStream();
		string machine = player.Account.MachineId;
		Write(new RaidLoginReqPacket { UserId = player.Account.Id, Name = player.Account.Name, MachineId = machine }, false);
		m_crypt.SetEncryptKey(Encoding.UTF8.GetBytes(machine.Substring(0, 5)), Encoding.UTF8.GetBytes(machine.Substring(5, 5)));
		Assert.Equal(0, (int)Read(RaidPacketIdEnum.SC_LoginId)["ErrorCode"]);
	}

	public void Write(RaidPacketBase packet, bool encrypt = true)
	{
		var body = new MemoryStream();
		using (var writer = new BsonWriter(body))
			m_json.Serialize(writer, packet);
		byte[] bson = body.ToArray();
		byte[] frame = new byte[bson.Length + 24];
		Array.Copy(bson, 0, frame, 4, bson.Length);
		int size = bson.Length;
		if (encrypt)
			m_crypt.Encrypt(ref frame, bson.Length, ref size);
		Array.Copy(BitConverter.GetBytes(((size + 8) << 16) | (int)packet.PacketId), frame, 4);
		m_stream.Write(frame, 0, size + 8);
	}

	public JObject Read(RaidPacketIdEnum id)
	{
		m_stream.ReadTimeout = 10000;
		while (true)
		{
			byte[] header = new byte[4];
			m_stream.ReadExactly(header, 0, 4);
			int value = BitConverter.ToInt32(header, 0);
			int length = (value >> 16) & 0xffff;
			byte[] frame = new byte[length];
			Array.Copy(header, frame, 4);
			m_stream.ReadExactly(frame, 4, length - 4);
			m_crypt.Decrypt(ref frame, 0, length - 4);
			if ((value & 0xffff) == (int)id)
				using (var reader = new BsonReader(new MemoryStream(frame, 4, length - 4)))
					return m_json.Deserialize<JObject>(reader);
		}
	}

	public void Dispose()
	{
		m_tcp.Close();
	}
}
