// Stand-in game server: friends, friend requests, search, detail, relation and invite codes over the stored players (network notes 3.1, 5.4).
using System;
using System.Collections.Generic;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Search results per page; the client asks for page Index = results held / 10 (UIFriendSearch).
		/// </summary>
		const int SearchPage = 10;

		void RegisterFriendHandlers()
		{
			On(PacketIdEnum.CS_FriendListReqId, (c, o) => c.Send(new FriendListAnsPacket { FriendList = Friends(c.Player, c.Player.Friends), MyPresentPoint = (short)PresentPoints(c.Player) }));
			On(PacketIdEnum.CS_AcceptFriendListReqId, (c, o) => c.Send(new AcceptFriendListAnsPacket { WaitList = Friends(c.Player, c.Player.FriendRequests) }));
			On(PacketIdEnum.CS_FriendListConfirmReqId, FriendListConfirm);
			On(PacketIdEnum.CS_AddFriendReqId, AddFriend);
			On(PacketIdEnum.CS_AcceptFriendReqId, AcceptFriend);
			On(PacketIdEnum.CS_RefuseFriendReqId, RefuseFriend);
			On(PacketIdEnum.CS_DeleteFriendReqId, DeleteFriend);
			On(PacketIdEnum.CS_FindUserListReqId, FindUsers);
			On(PacketIdEnum.CS_DetailFriendInfoReqId, DetailFriendInfo);
			On(PacketIdEnum.CS_GetMyRelationReqId, MyRelation);
			On(PacketIdEnum.CS_InviteCodeUseId, UseInviteCode);
		}

		Player ById(long id) { return Store.Players.Values.FirstOrDefault(x => x.Account.Id == id); }

		Player ByName(string name) { return Store.Players.Values.FirstOrDefault(x => x.Account.Name == name); }

		/// <summary>
		/// The friend cap of the player's level (PC_Level_Up FRIEND_LIST), as the client shows it.
		/// </summary>
		int FriendCap(Player p) { return Tables.Int(Tables.Find("PC_Level_Up", "LEVEL", p.Account.Level), "FRIEND_LIST"); }

		/// <summary>
		/// True while a friend or a request received is unseen (cleared by FriendListConfirmReq).
		/// </summary>
		static bool HasNewFriends(Player p) { return p != null && (p.Friends.ContainsValue(true) || p.FriendRequests.ContainsValue(true)); }

		List<FriendData> Friends(Player me, Dictionary<long, bool> ids)
		{
			var list = new List<FriendData>();
			foreach (var entry in ids)
			{
				Player other = ById(entry.Key);
				if (other != null)
					list.Add(Friend(me, other, entry.Value));
			}
			return list;
		}

		FriendData Friend(Player me, Player other, bool isNew)
		{
			DateTime cool;
			SharedItemData primary = other.Items.Find(i => i.ItemUniqueId != 0 && i.ItemUniqueId == other.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
			int leader = other.EquipPetIds[other.Account.PetGroupId * 6];
			return new FriendData
			{
				UserId = other.Account.Id,
				Name = other.Account.Name,
				Level = other.Account.Level,
				LoginTime = other.Account.LastLoginDate,
				CharId = other.Account.CharId,
				PrimaryItemId = primary != null ? primary.TableId : 0,
				LeaderPet = other.Pets.Find(x => x.PetUID != 0 && x.PetUID == leader),
				IsNew = isNew,
				EndCoolTime = me.PartyCoolTime.TryGetValue(other.Account.Id, out cool) ? cool : DateTime.MinValue
			};
		}

		static UserRelation Relation(Player me, Player other)
		{
			if (other == me)
				return UserRelation.ME;
			if (me.Friends.ContainsKey(other.Account.Id))
				return UserRelation.FREIND;
			if (other.FriendRequests.ContainsKey(me.Account.Id))
				return UserRelation.IM_ACCEPT_WAITING;
			if (me.FriendRequests.ContainsKey(other.Account.Id))
				return UserRelation.OPPONENT_ACCEPT_WAITING;
			return UserRelation.NONE;
		}

		void FriendListConfirm(Connection c, JObject o)
		{
			Dictionary<long, bool> seen = o.ToObject<FriendListConfirmReqPacket>().Type == FriendListType.Friend ? c.Player.Friends : c.Player.FriendRequests;
			foreach (long id in seen.Keys.ToList())
				seen[id] = false;
		}

		/// <summary>
		/// Stores a request for the other player; refused for an unknown name or oneself, an existing relation, or a full friend list.
		/// </summary>
		void AddFriend(Connection c, JObject o)
		{
			Player me = c.Player, other = ByName(o.ToObject<AddFriendReqPacket>().Name);
			ContentsErrorCode error = ContentsErrorCode.SUCCESS;
			if (other == null || other == me)
				error = ContentsErrorCode.INVALID_TARGET;
			else if (Relation(me, other) != UserRelation.NONE || me.Friends.Count >= FriendCap(me))
				error = ContentsErrorCode.INVALID_VALUE;
			else
				other.FriendRequests[me.Account.Id] = true;
			c.Send(new AddFriendAnsPacket { ErrorCode = error });
		}

		/// <summary>
		/// Makes both players friends, while neither list is at its cap; the new friend is NEW for the one who asked.
		/// </summary>
		void AcceptFriend(Connection c, JObject o)
		{
			Player me = c.Player, other = ById(o.ToObject<AcceptFriendReqPacket>().UserId);
			var answer = new AcceptFriendAnsPacket();
			if (other == null || !me.FriendRequests.ContainsKey(other.Account.Id))
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
			else if (me.Friends.Count >= FriendCap(me) || other.Friends.Count >= FriendCap(other))
				answer.ErrorCode = ContentsErrorCode.INVALID_VALUE;
			else
			{
				me.FriendRequests.Remove(other.Account.Id);
				other.FriendRequests.Remove(me.Account.Id);
				me.Friends[other.Account.Id] = false;
				other.Friends[me.Account.Id] = true;
				answer.NewFriendData = Friend(me, other, false);
			}
			c.Send(answer);
		}

		void RefuseFriend(Connection c, JObject o)
		{
			long id = o.ToObject<RefuseFriendReqPacket>().UserId;
			c.Send(new RefuseFriendAnsPacket
			{
				ErrorCode = c.Player.FriendRequests.Remove(id) ? ContentsErrorCode.SUCCESS : ContentsErrorCode.INVALID_TARGET,
				RequestorUserId = id
			});
		}

		void DeleteFriend(Connection c, JObject o)
		{
			long id = o.ToObject<DeleteFriendReqPacket>().UserId;
			bool removed = c.Player.Friends.Remove(id);
			Player other = ById(id);
			if (other != null)
				other.Friends.Remove(c.Player.Account.Id);
			c.Send(new DeleteFriendAnsPacket { ErrorCode = removed ? ContentsErrorCode.SUCCESS : ContentsErrorCode.ALREADY_DELETE_FRIEND, DeleteUserId = id });
		}

		/// <summary>
		/// The other players whose name holds the text, in the order they were made, page Index of SearchPage.
		/// </summary>
		void FindUsers(Connection c, JObject o)
		{
			FindUserListReqPacket req = o.ToObject<FindUserListReqPacket>();
			var answer = new FindFriendListAnsPacket();
			foreach (Player other in Store.Players.Values
				.Where(x => x != c.Player && x.Account.Name != null && x.Account.Name.IndexOf(req.Name ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
				.OrderBy(x => x.Account.Id).Skip(Math.Max(0, (int)req.Index) * SearchPage).Take(SearchPage))
				answer.FindUserList.Add(Friend(c.Player, other, false));
			c.Send(answer);
		}

		/// <summary>
		/// The other player's profile, worn equipment (6 slots) and the 30 deck slots of pets.
		/// </summary>
		void DetailFriendInfo(Connection c, JObject o)
		{
			Player other = ByName(o.ToObject<DetailFriendInfoReqPacket>().Name);
			if (other == null)
			{
				c.Send(new DetailFriendInfoAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			UserFullData a = other.Account;
			var answer = new DetailFriendInfoAnsPacket
			{
				UserId = a.Id,
				LoginTime = a.LastLoginDate,
				Name = a.Name,
				Level = a.Level,
				Exp = a.Exp,
				Memo = a.Memo,
				Relation = Relation(c.Player, other),
				CharId = a.CharId
			};
			for (int i = 0; i < answer.EquipmentList.Length; i++)
				answer.EquipmentList[i] = other.Items.Find(x => x.ItemUniqueId != 0 && x.ItemUniqueId == other.EquipItemSlot[i]);
			// the 6 pets of the friend's current group, as UIPC.LoadFromPacket takes them
			answer.PetList = new PetInfo[6];
			for (int i = 0; i < answer.PetList.Length; i++)
				answer.PetList[i] = other.Pets.Find(x => x.PetUID != 0 && x.PetUID == other.EquipPetIds[a.PetGroupId * 6 + i]);
			c.Send(answer);
		}

		void MyRelation(Connection c, JObject o)
		{
			Player other = ByName(o.ToObject<GetMyRelationPacket>().UserName);
			c.Send(other == null
				? new GetMyRelationRetPacket { Result = ContentsErrorCode.INVALID_TARGET }
				: new GetMyRelationRetPacket { UserUID = other.Account.Id, Relation = Relation(c.Player, other) });
		}

		/// <summary>
		/// Another player's invite code, once per player; the code's owner counts one more use.
		/// </summary>
		void UseInviteCode(Connection c, JObject o)
		{
			string code = o.ToObject<InviteCodeUsePacket>().Code;
			Player owner = Store.Players.Values.FirstOrDefault(x => x.Account.InviteCode == code);
			ContentsErrorCode result = ContentsErrorCode.INVITE_CODE_USE_SUCCESS;
			if (c.Player.Account.FriendInviteCodeUsed)
				result = ContentsErrorCode.USED_FRIENDCODE;
			else if (owner == null || owner == c.Player)
				result = ContentsErrorCode.INVALID_TARGET;
			else
			{
				c.Player.Account.FriendInviteCodeUsed = true;
				owner.Account.InviteCodeUsedCount++;
			}
			c.Send(new InviteCodeUseResultPacket { ErrorCode = result });
		}
	}
}
