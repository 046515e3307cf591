/*
 * End-to-end tests that drive the client's friend, mail and chat pages through EngineHost commands
 * while m_server answers as the game and chat servers. Each test writes accounts into
 * m_server.Store with Seed. LoginToInn then boots the client and hands this machine's MachineId to
 * the chosen account, so a second player is played by booting again under that account. Open, Bar
 * and Popup poll with Until for the expected page, row or idle state, and the checks compare the
 * client's managers with the store's records. ChatPeer speaks the chat protocol on its own socket
 * as a second chat user.
 */
extern alias gameserver;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using DS_ServerClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

// Friends, mail and chat from the start against the stand-in servers; the second player takes this machine's
// MachineId in the store between two boots (the client's statics allow one player at a time), or speaks chat on its own socket.
public class SocialJobTests : ClientTest
{
	/// <summary>
	/// Temporary copy of the data patch folder, which every LoginToInn boots with.
	/// </summary>
	readonly string m_patch;

	public SocialJobTests()
	{
		// the patch folder as an operator sets it up: ServerList.xml's CHATTING row on this machine's chat port
		m_patch = Directory.CreateTempSubdirectory("social-patch").FullName;
		string source = Path.Combine(DataRoot(), "patch");
		// Every file is copied under the same relative path, creating its subfolders first.
		foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(m_patch, Path.GetRelativePath(source, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		string list = Path.Combine(m_patch, "ServerList.xml");
		// Only this exact attribute text is rewritten; if it is absent, Replace leaves the file
		// unchanged and the client keeps port 20500.
		File.WriteAllText(list, File.ReadAllText(list).Replace("NAME=\"CHATTING\" SERVERPATH=\"127.0.0.1\" PORT=\"20500\"", "NAME=\"CHATTING\" SERVERPATH=\"127.0.0.1\" PORT=\"" + m_server.ChatPort + "\""));
	}

	public override void Dispose()
	{
		// The chat connection is held by the client's static ServerMgr_Chat, so it is closed
		// before the base cleanup; when chat never connected, the instance is null and the step is
		// skipped.
		if (ServerMgr_Chat.Instance != null)
			ServerMgr_Chat.Instance.Disconnect();
		base.Dispose();
	}

	/// <summary>
	/// Idle means no connecting overlay and no scene transition; the new modifier hides the base
	/// class's members of the same name.
	/// </summary>
	new static bool Idle() { return !GALRALIX.UI.IsShowConnecting() && !DSSceneManager.Instance.IsTransition; }

	/// <summary>
	/// Paths are given relative to the Pages root, as in "Friend_Accept OnAllAcceptButtonClicked".
	/// </summary>
	new static void Send(string line) { EngineHost.Command("send " + Pages + line); }

	// a stored account past the prologue, with a weapon and a leader pet
	StandIn.Player Seed(string name, string machineId, int level = 1)
	{
		StandIn.Player p = Seed(name, machineId, level, -1);
		Shared.UserFullData a = p.Account;
		// The invite code is 1000000000 plus the account Id as text, so an Id of 5 gives
		// "1000000005", and codes differ between accounts.
		a.InviteCode = (1000000000L + a.Id).ToString();
		a.LastStaminaRegenTime = DateTime.UtcNow.AddHours(-10);
		a.LastLoginDate = DateTime.UtcNow;
		a.ResetSpotDay = Today;
		// Two ids are taken from the store: uid for the weapon in the PRIMARY slot and uid + 1 for
		// the pet in pet slot 0. NextUid then moves past both, so later seeds and mails never
		// reuse them.
		int uid = m_server.Store.NextUid;
		p.Items.Add(new Shared.SharedItemData { ItemUniqueId = uid, TableId = 49, Amount = 1 });
		p.EquipItemSlot[(int)ItemEquipType.PRIMARY] = uid;
		p.Pets.Add(new Shared.PetInfo { PetUID = uid + 1, PetTableID = 3223, Lv = 5, Grade = 2 });
		p.EquipPetIds[0] = uid + 1;
		m_server.Store.NextUid = uid + 2;
		return p;
	}

	// the host's boot as the given player: this machine's MachineId is given to that account in the store
	void LoginToInn(StandIn.Player player)
	{
		// a fresh process: no mail bars of the previous player
		UIMailBox.m_mailbarlist.Clear();
		// Both static lists must be emptied, not only the bars, or the previous player's mail ids
		// would stay in the client across the boot.
		UIMailBox.m_mailidlist.Clear();
		BootToTitle(m_patch);
		// MachineId is read only after BootToTitle has booted the client.
		string machine = ServerMgr.Instance.MachineId;
		StandIn.Player previous = m_server.Store.Find(machine);
		// Whoever holds this machine's key moves to its own key, its name plus "-machine", so it
		// can still be found later. The target's old key is dropped before it takes the machine's
		// key, which leaves one entry per player.
		if (previous != null && previous != player)
		{
			previous.Account.MachineId = previous.Account.Name + "-machine";
			m_server.Store.Players[previous.Account.MachineId] = previous;
		}
		m_server.Store.Players.Remove(player.Account.MachineId);
		player.Account.MachineId = machine;
		m_server.Store.Players[machine] = player;
		ToInn();
	}

	void Open(string page, string via)
	{
		EngineHost.Command(via);
		// The failure message names the page actually reached, which tells a wrong page apart from
		// a slow one.
		Assert.True(Until(() => Page == page && Idle()), page + " not reached, at " + Page);
	}

	// the bar on the open page that shows that player, its popup opened as a tap on it does
	static UIFriendBar Bar(string name)
	{
		UIFriendBar bar = null;
		// Only bars active in the hierarchy count, so rows of hidden lists are never matched.
		Assert.True(Until(() => (bar = UnityEngine.Object.FindObjectsOfType<UIFriendBar>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.friendNameStr == name)) != null), "no bar for " + name + " on " + Page);
		return bar;
	}

	// the friend page's list behind that button: its first row shown, and its last after a swipe up the list
	void FirstAndLastRow(string button, string panel, Func<List<FriendData>> rows, int count)
	{
		// The Friend page is reopened from the menu each time; the sub-page is the panel path's
		// first segment, so "Friend_List/MailBundleRootPanel" opens Friend_List.
		Open("Friend", "send " + Menu + " OnClick15");
		Open(panel.Split('/')[0], "tap " + Pages + "Friend/" + button);
		Assert.True(Until(() => rows().Count == count), panel + ": rows not listed");
		Bar(rows()[0].Name);
		// A drag at x 640 from y 10 to y 710 over the panel; the last row's bar must be active
		// afterwards for Bar to find it.
		EngineHost.Command("swipe " + Pages + panel + " 640 10 640 710");
		Bar(rows()[count - 1].Name);
	}

	static void Popup(UIFriendBar bar, string command)
	{
		// The popup button and the command may each start a server request with its connecting
		// overlay, so each step waits for Idle.
		bar.SendMessage("OnPopupOpenButtonClicked", bar.gameObject);
		Assert.True(Until(Idle));
		bar.SendMessage(command, bar.gameObject);
		Assert.True(Until(Idle), command + " left the overlay up");
	}

	[Fact]
	public void AFriendRequestFoundBySearchIsAcceptedByTheOtherPlayer()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		Seed("Brenda", "brenda-machine");
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		LoginToInn(alice);
		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_Search", "tap " + Pages + "Friend/SearchButton");
		// The search text is meant to match two seeded accounts; the wait below is for the second
		// row, FriendBar001.
		Find("Friend_Search/input").GetComponent<UIInput>().value = "br";
		Send("Friend_Search OnSearchButtonClicked");
		// the second row found is picked by its own name
		Assert.True(Until(() => Find("Friend_Search/resultGrid/FriendBar001") != null), "no second result");
		Popup(Find("Friend_Search/resultGrid/FriendBar001").GetComponent<UIFriendBar>(), "OnPopupCommandReqFriend");
		// The request is stored on the receiver, keyed by the sender's account Id.
		Assert.True(bruno.FriendRequests.ContainsKey(alice.Account.Id));

		LoginToInn(bruno);
		// After the receiver logs in, the pending request alone raises FriendManager's NEW mark,
		// before the Friend page is opened.
		Assert.True(Until(() => FriendManager.Instance.IsNewMark), "no NEW mark for the request");
		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_Accept", "tap " + Pages + "Friend/AcceptButton");
		Assert.Equal(new[] { "Alice" }, FriendManager.Instance.friendAcceptList.Select(f => f.Name));
		Send("Friend_Accept OnAllAcceptButtonClicked");
		Assert.True(Until(() => Idle() && FriendManager.Instance.friendList.Count == 1), "not accepted");

		Assert.Equal("Alice", FriendManager.Instance.friendList[0].Name);
		Assert.Empty(FriendManager.Instance.friendAcceptList);
		// Accepting clears the stored request and writes the friendship into both accounts; its
		// value is true only for the one who asked, which marks the friend as NEW there.
		Assert.Empty(bruno.FriendRequests);
		Assert.True(alice.Friends[bruno.Account.Id], "the new friend is not NEW for the one who asked");
		Assert.False(bruno.Friends[alice.Account.Id]);
	}

	[Fact]
	public void AFriendsDetailShowsTheirEquipmentAndPetsAndTheFriendCanBeRemoved()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		StandIn.Player bruno = Seed("Bruno", "bruno-machine", 3);
		// Bruno plays deck 1, led by a ranger
		bruno.Account.PetGroupId = 1;
		// Deck 1's pet slots start at index 6: the pet put in slot 6 is the one the detail page
		// lists first.
		bruno.EquipPetIds[6] = m_server.Store.NextUid;
		// NextUid++ gives the pet the same value just stored in slot 6, then advances the counter.
		bruno.Pets.Add(new Shared.PetInfo { PetUID = m_server.Store.NextUid++, PetTableID = 3202, Lv = 7 });
		// Friendship is written into both accounts directly, with false meaning not NEW, so no
		// request flow is needed.
		alice.Friends[bruno.Account.Id] = false;
		bruno.Friends[alice.Account.Id] = false;
		LoginToInn(alice);
		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_List", "tap " + Pages + "Friend/ListButton");
		UIFriendBar bar = Bar("Bruno");
		Assert.Equal(new[] { "Bruno", "3" }, new[] { bar.friendName.text, bar.friendLevel.text });
		// a friend row shows no mail line, and its popup's buttons only within the popup
		Assert.False(bar.mailTitle.gameObject.activeInHierarchy || bar.mailText.gameObject.activeInHierarchy);
		Assert.False(bar.popupMenuRemove.activeInHierarchy);
		Popup(bar, "OnPopupCommandView");
		Assert.True(Until(() => Page == "Friend_Info" && Idle()), "no detail page, at " + Page);
		// The detail shows level then name; the relation, the equipped weapon and the six deck
		// pets come from UIFriendInfo's static data.
		Assert.Equal("3 Bruno", Find("Friend_Info").GetComponent<UIFriendInfo>().levelAndName.text);
		Assert.Equal(UserRelation.FREIND, UIFriendInfo.data.relation);
		Assert.Equal(49, (int)UIFriendInfo.data.items[(int)ItemEquipType.PRIMARY].TableID);
		Assert.Equal(6, UIFriendInfo.data.pets.Count);
		Assert.Equal(3202, (int)UIFriendInfo.data.pets[0].m_tableid);

		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_List", "tap " + Pages + "Friend/ListButton");
		bar = Bar("Bruno");
		// Remove goes straight to the bar without opening the popup, and it asks for confirmation
		// through the system dialog before the friendship is removed from both accounts.
		bar.SendMessage("OnPopupCommandRemove", bar.gameObject);
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog()), "no confirmation");
		Send("SystemPage/dialog OnOkButtonClicked");
		Assert.True(Until(() => Idle() && FriendManager.Instance.friendList.Count == 0), "not removed");
		Assert.Empty(alice.Friends);
		Assert.Empty(bruno.Friends);
	}

	[Fact]
	public void AFriendPresentReachesTheOtherPlayersMailBoxAndIsOpened()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		alice.Friends[bruno.Account.Id] = false;
		bruno.Friends[alice.Account.Id] = false;
		LoginToInn(alice);
		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_List", "tap " + Pages + "Friend/ListButton");
		Popup(Bar("Bruno"), "OnPopupCommandGift");
		Assert.True(Until(() => GALRALIX.UI.IsShowMailDialog()), "no mail dialog");
		Send("SystemPage/maildialog OnOkButtonClicked");
		// Confirming the mail dialog sends the present; the client's present points must then
		// match the server's record of 2.
		Assert.True(Until(() => Idle() && (int)PlayerData.Instance.presentPoint == 2), "present points not spent");
		Assert.Equal(2, alice.PresentPoint);
		Shared.MailInfo mail = Assert.Single(bruno.Mails);
		Assert.True(mail.IsPresent);

		LoginToInn(bruno);
		// Adventure points are sampled after login, so the rise from opening the present can be
		// seen.
		int points = bruno.Account.AdventurePoint;
		Find("Inn").SendMessage("OnClick", Find("Inn/MailboxButton"));
		Assert.True(Until(() => Page == "MailBox" && Idle()), "MailBox not reached, at " + Page);
		Assert.True(Until(() => MailManager.Instance.m_maillist.ContainsKey(mail.MailUID)), "the mail did not arrive");
		Send("MailBox OnClickMailBox");
		// a mail row shows no friend's last login
		Assert.False(Bar("Alice").friendLastLoginTime.gameObject.activeInHierarchy);
		Bar("Alice").SendMessage("OnModeMailClicked", null);
		// the gift shows once the client has the answer, and the points the server pushes before it
		Assert.True(Until(() => Idle() && UISystemPage.Instance.maildialog.windowReceiveGift.activeInHierarchy), "no gift dialog");
		Assert.True(bruno.Account.AdventurePoint > points, "present not opened");
		Assert.Equal(bruno.Account.AdventurePoint, (int)PlayerData.Instance.m_advpoint);
		// An opened present keeps its mail in the client's list, but with ItemId 0, as the gift
		// has been taken.
		Assert.Equal(0, MailManager.Instance.m_maillist[mail.MailUID].ItemId);
		Send("SystemPage/maildialog OnOkButtonClicked");
		Assert.True(Until(() => !GALRALIX.UI.IsShowMailDialog()));
	}

	[Fact]
	public void AcceptAllTakesEveryGiftOfTheGiftBoxAndLeavesTheMailBox()
	{
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		// Six gift mails worth 100, 250, 10, 20, 30 and 40 rubit, 450 in total, plus one plain
		// mail that take-all must leave.
		int[] rubits = { 100, 250, 10, 20, 30, 40 };
		for (int i = 0; i < rubits.Length; i++)
			bruno.Mails.Add(new Shared.MailInfo { MailUID = m_server.Store.NextUid++, SenderName = "GM" + i, Content = "gift", IsPresent = true, ItemType = DropItemType.ITEM, ItemId = 900002, ItemAmount = rubits[i], CharId = 10000, SendTime = DateTime.UtcNow, ExpireTime = DateTime.UtcNow.AddDays(7) });
		bruno.Mails.Add(new Shared.MailInfo { MailUID = m_server.Store.NextUid++, SenderUID = 77, SenderName = "Alice", Content = "hi", CharId = 10000, SendTime = DateTime.UtcNow, ExpireTime = DateTime.UtcNow.AddDays(7) });
		LoginToInn(bruno);
		Assert.True(Until(() => MailManager.Instance.m_maillist.Count == 7), "mail not received");
		// the box left and reopened within the list's three-minute refresh: take-all then asks from the oldest (-1)
		Open("MailBox", "send " + Pages + "Inn OnClick " + Pages + "Inn/MailboxButton");
		Open("Inn", "send " + Menu + " OnClick11");
		Open("MailBox", "send " + Pages + "Inn OnClick " + Pages + "Inn/MailboxButton");
		// the gift box lists the newest gift first, its item's icon shown, and a swipe up the list brings the oldest
		Assert.True(Bar("GM5").m_itemicon.gameObject.activeInHierarchy);
		EngineHost.Command("swipe " + Pages + "MailBox/MailBundleRootPanel 640 100 640 600");
		Bar("GM0");
		Send("MailBox AllOkButtonClicked");
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog()), "no confirmation");
		Send("SystemPage/dialog OnOkButtonClicked");
		var shown = new List<Shared.SCPacket.OpenPresentRetPacket>();
		// Each gift dialog carries a new m_giftpacket; the loop records it and confirms, and ends
		// when no unseen packet shows within 3 seconds.
		while (Until(() => GALRALIX.UI.IsShowMailDialog() && !shown.Contains(MailManager.Instance.m_giftpacket), 3f))
		{
			shown.Add(MailManager.Instance.m_giftpacket);
			Send("SystemPage/maildialog OnOkButtonClicked");
		}
		// Amounts are compared as sorted lists, so the order in which the gift dialogs appear is
		// not checked.
		Assert.Equal(rubits.OrderBy(x => x), shown.Select(g => g.Amount).OrderBy(x => x));
		Assert.Equal(450, bruno.Account.Rubit);
		// The server's total is checked first, then the client's value is awaited, since the push
		// may arrive later.
		Assert.True(Until(() => (int)PlayerData.Instance.Rubit == 450), "rubit not pushed");
		Assert.Equal("Alice", Assert.Single(bruno.Mails).SenderName);
		Assert.Equal(new[] { "Alice" }, MailManager.Instance.m_maillist.Values.Select(m => m.SenderName));
	}

	[Fact]
	public void AChatLineReachesEveryoneInTheChannelOnlyAndTheGameServersNoticesJoinTheLog()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		LoginToInn(alice);
		// The chat login follows the Inn login, so the channel id is awaited before it is checked.
		Assert.True(Until(() => ServerMgr_Chat.Instance.ChatChannelId != null), "no chat channel");
		Assert.Equal("1", ServerMgr_Chat.Instance.ChatChannelId);
		UIChat chat = UISystemPage.Instance.m_uiChat;
		Send("Inn/ChatButton OnChatOpen");
		Assert.True(Until(() => chat.IsInstance), "chat window not open");
		// The peer asks for channel "0" and, as asserted, is placed in channel 1, the same as the
		// client.
		using (var bruno = new ChatPeer(m_server.ChatPort, "Bruno", "0"))
		{
			Assert.Equal(1, bruno.Channel);
			chat.m_inputStr.value = "hello";
			Send("SystemPage/Chat OnSubmit");
			// The peer receives the client's line as a SendMessageAns packet, and the client's own
			// log shows it as well.
			Assert.Equal("hello", bruno.Next<Shared.SCPacket.SendMessageAnsPacket>(ChatPacketIdEnum.SC_SendMessageId).Message);
			Assert.True(Until(() => Logged("<Alice>", "hello")), "own line not echoed");

			bruno.Send(new Shared.CSPacket.SendMessageReqPacket { Message = "hi Alice" });
			Assert.True(Until(() => Logged("<Bruno>", "hi Alice")), "the other player's line did not arrive");

			Send("SystemPage/Chat OnOpenChannelWindow");
			Send("SystemPage/Chat OnSubmitEnteredChannel " + Pages + "SystemPage/Chat/m_channelWindow/Channel2");
			Assert.True(Until(() => ServerMgr_Chat.Instance.ChatChannelId == "2"), "channel not changed");
			// This line is sent while the peer is still in channel 1, which the client has left,
			// so it must never reach the client's log; the peer's next line is sent after it
			// follows to channel 2.
			bruno.Send(new Shared.CSPacket.SendMessageReqPacket { Message = "left behind" });
			bruno.Send(new Shared.CSPacket.ChangeChannelReqPacket { ChannelId = "2" });
			Assert.Equal(2, bruno.Next<Shared.SCPacket.ChangeChannelAnsPacket>(ChatPacketIdEnum.SC_ChangeChannelId).ChannelId);
			bruno.Send(new Shared.CSPacket.SendMessageReqPacket { Message = "followed" });
			Assert.True(Until(() => Logged("<Bruno>", "followed")), "no line in the new channel");
			Assert.False(Logged("<Bruno>", "left behind"), "a line of another channel arrived");
		}
		// A game server notice, sent after the peer has disconnected, still lands in the chat log.
		m_server.Broadcast(new Shared.SCPacket.NotifyMessage { Message = "maintenance at noon" });
		Assert.True(Until(() => Logged("maintenance at noon")), "notice not in the chat log");
	}

	/// <summary>
	/// True when any line of the chat log contains every given part, such as both the sender tag
	/// and the text.
	/// </summary>
	static bool Logged(params string[] parts) { return BroadCastingMgr.instance.GetContent().Any(line => parts.All(line.Contains)); }

	[Fact]
	public void TheMailListIsFetchedPageByPageFromTheOldestUidHeldUntilTheServersTotal()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		// 25 mails go to the first player and one to the second; the second player's mail must
		// never appear in the first player's list.
		foreach (StandIn.Player p in Enumerable.Repeat(alice, 25).Append(bruno))
			p.Mails.Add(new Shared.MailInfo { MailUID = m_server.Store.NextUid++, SenderUID = 0, SenderName = "GM", Content = "notice", CharId = 10000, SendTime = DateTime.UtcNow, ExpireTime = DateTime.UtcNow.AddDays(7) });
		LoginToInn(alice);
		// once the Inn's own requests are answered (any answer ends every wait, ServerMgr.Send), the list is fetched again
		Until(() => false, 3f);
		// DataReset empties the client's list, so UpdateMailList fetches again from nothing, page
		// by page.
		MailManager.Instance.DataReset();
		MailManager.Instance.UpdateMailList();
		Assert.True(Until(() => Idle() && MailManager.Instance.m_maillist.Count >= 25), "mail not paged in: " + MailManager.Instance.m_maillist.Count);
		// The ids must equal the first player's exactly, with m_latestmailid and m_oldestmailid as
		// the highest and lowest of them.
		Assert.Equal(alice.Mails.Select(m => m.MailUID).OrderBy(x => x), MailManager.Instance.m_maillist.Keys.OrderBy(x => x));
		Assert.Equal(alice.Mails.Max(m => m.MailUID), MailManager.Instance.m_latestmailid);
		Assert.Equal(alice.Mails.Min(m => m.MailUID), MailManager.Instance.m_oldestmailid);
	}

	[Fact]
	public void TheFriendCapOfThePlayersLevelRefusesAnAcceptAndARequest()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		// Eleven mutual friendships fill the level-1 cap of 11 that friendCoutnMax reports below.
		for (int i = 0; i < 11; i++)
		{
			StandIn.Player friend = Seed("Friend" + i, "friend-machine" + i);
			alice.Friends[friend.Account.Id] = false;
			friend.Friends[alice.Account.Id] = false;
		}
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		StandIn.Player carl = Seed("Carl", "carl-machine");
		// Six pending requests go to the capped player: one from the account checked later and
		// five more.
		alice.FriendRequests[bruno.Account.Id] = false;
		foreach (string name in new[] { "Dan", "Eve", "Fay", "Gus", "Hal" })
			alice.FriendRequests[Seed(name, name + "-machine").Account.Id] = false;
		LoginToInn(alice);
		Assert.Equal(11, FriendManager.Instance.friendCoutnMax);

		// the friend page asks for the friends, then the requests, and drops what is left of that once it closes
		Open("Friend", "send " + Menu + " OnClick15");
		Assert.True(Until(() => FriendManager.Instance.friendAcceptList.Count == 6), "requests not listed");
		// each list shows its first row (Bar0), however many rows follow, and a swipe up the list brings its last
		FirstAndLastRow("ListButton", "Friend_List/MailBundleRootPanel", () => FriendManager.Instance.friendList, 11);
		FirstAndLastRow("AcceptButton", "Friend_Accept/m_bundlerootPanel", () => FriendManager.Instance.friendAcceptList, 6);
		Send("Friend_Accept OnAllAcceptButtonClicked");
		// Accepting all past the cap brings up a refusal dialog; afterwards the friend count stays
		// 11 and the request stays stored.
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog()), "accepted past the cap");
		Send("SystemPage/dialog OnOkButtonClicked");
		Assert.Equal(11, alice.Friends.Count);
		Assert.True(alice.FriendRequests.ContainsKey(bruno.Account.Id));
		Assert.Empty(bruno.Friends);

		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_Search", "tap " + Pages + "Friend/SearchButton");
		Find("Friend_Search/input").GetComponent<UIInput>().value = "Carl";
		Send("Friend_Search OnSearchButtonClicked");
		UIFriendBar bar = Bar("Carl");
		bar.SendMessage("OnPopupOpenButtonClicked", bar.gameObject);
		Assert.True(Until(Idle));
		bar.SendMessage("OnPopupCommandReqFriend", bar.gameObject);
		// A request from a player at the cap is refused with a dialog, and nothing is stored on
		// the receiver.
		Assert.True(Until(() => GALRALIX.UI.IsShowDialog()), "requested past the cap");
		Assert.Empty(carl.FriendRequests);
	}

	[Fact]
	public void AnotherPlayersInviteCodeIsTakenOnceAndOnesOwnIsRefused()
	{
		StandIn.Player alice = Seed("Alice", "alice-machine");
		StandIn.Player bruno = Seed("Bruno", "bruno-machine");
		LoginToInn(alice);
		Open("Friend", "send " + Menu + " OnClick15");
		Open("Friend_Invite", "tap " + Pages + "Friend/InviteFriend");
		UIInput code = Find("Friend_Invite").GetComponent<UIFriendInvite>().FriendCodeInput;
		// The codes are tried in order: one's own, then another player's twice; each answer dialog
		// is dismissed before the next try.
		foreach (string own in new[] { alice.Account.InviteCode, bruno.Account.InviteCode, bruno.Account.InviteCode })
		{
			code.value = own;
			Send("Friend_Invite OnEnterFrindCodeClicked");
			Assert.True(Until(() => GALRALIX.UI.IsShowDialog() && Idle()), "no answer to " + own);
			Send("SystemPage/dialog OnOkButtonClicked");
			Assert.True(Until(() => !GALRALIX.UI.IsShowDialog()));
		}
		// Only the first use of the other player's code counted; the user's used flag is set on
		// both the server and the client.
		Assert.Equal(1, bruno.Account.InviteCodeUsedCount);
		Assert.Equal(0, alice.Account.InviteCodeUsedCount);
		Assert.True(alice.Account.FriendInviteCodeUsed);
		Assert.True(PlayerData.Instance.FriendInviteCodeUsed);
	}

	// the second chat player on its own socket, with the client's packet classes and framing (plain: chat is not encrypted)
	sealed class ChatPeer : IDisposable
	{
		readonly TcpClient m_client = new TcpClient();
		readonly NetworkStream m_stream;
		public readonly int Channel;

		public ChatPeer(int port, string name, string channel)
		{
			m_client.Connect("127.0.0.1", port);
			// A 10-second receive timeout makes a missing answer throw instead of blocking the
			// test.
			m_client.ReceiveTimeout = 10000;
			m_stream = m_client.GetStream();
			// Logging in is the first packet; the answer's ChannelId is the channel the server
			// placed this peer in.
			Send(new Shared.CSPacket.LoginReqPacket { UserId = 99, Name = name, ChannelId = channel });
			Channel = Next<Shared.SCPacket.LoginAnsPacket>(ChatPacketIdEnum.SC_LoginId).ChannelId;
		}

		/// <summary>
		/// A frame is a 4-byte header, the BSON body and 4 zero bytes. The header packs the whole
		/// frame length (body plus 8) into its high 16 bits and the packet id into its low 16, so a
		/// 40-byte body gives (48 &lt;&lt; 16) | id.
		/// </summary>
		public void Send(ChatPacketBase packet)
		{
			var body = new MemoryStream();
			using (var writer = new BsonWriter(body))
				new JsonSerializer().Serialize(writer, packet);
			byte[] bson = body.ToArray();
			m_stream.Write(BitConverter.GetBytes(((bson.Length + 8) << 16) | (int)packet.PacketId));
			m_stream.Write(bson);
			m_stream.Write(new byte[4]);
		}

		/// <summary>
		/// Reads frames until one carries the wanted id and discards the rest; other packets sent
		/// meanwhile are lost to later calls.
		/// </summary>
		public T Next<T>(ChatPacketIdEnum id)
		{
			while (true)
			{
				byte[] header = Read(4);
				int value = BitConverter.ToInt32(header, 0);
				// After the header, length minus 4 bytes remain: the body plus the 4 trailing
				// bytes. A 48-byte frame leaves 44.
				byte[] frame = Read(((value >> 16) & 0xffff) - 4);
				if ((value & 0xffff) != (int)id)
					continue;
				using (var reader = new BsonReader(new MemoryStream(frame)))
					return new JsonSerializer().Deserialize<JObject>(reader).ToObject<T>();
			}
		}

		byte[] Read(int count)
		{
			byte[] buffer = new byte[count];
			for (int read = 0; read < count;)
				read += m_stream.Read(buffer, read, count - read) is int n && n > 0 ? n : throw new IOException("chat server closed");
			return buffer;
		}

		public void Dispose() { m_client.Close(); }
	}
}
