/*
 * Drives the friend screens: search, pending requests, friend list, detail view, add, accept,
 * refuse and remove, plus a relation lookup for one user. Some requests go out through Send with
 * this gameObject, and answer handlers refill UIData lists. Others run as coroutines that
 * SendAndWait and check the answer's ErrorCode inline. List answers are written to numbered
 * children such as Friend000 and Friend001 under a list path. The list's own value is set to the
 * count, and DSUtil.CutChildren trims entries past it. A successful accept or refuse re-requests
 * the lists, and a remove re-requests the friend list.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

// 소셜
// 친구 추가, 받기, 친구 리스트, 등급, 선물주기, 선물받기 등
public class UIAdaptorFriend : MonoBehaviour
{
	/// <summary>
	/// Fetches up to five pages of search results (reqIndex 0 to 4) and stops at the first empty
	/// page; a null or empty name ends without touching the list.
	/// </summary>
	IEnumerator FriendSearch(string name)
	{
		if(name == null || name.Length == 0)
			yield break;
		UIData list = UIData.Get("Friend_Search/List");
		int index = 0;
		short reqIndex = 0;
		// index runs across all pages, so each page continues the numbering; for example, 3
		// results then 2 fill Friend000 to Friend004.
		while(reqIndex < 5)
		{
			FindFriendListAnsPacket ans = null;
			FindUserListReqPacket req = new FindUserListReqPacket();
			req.Name = name;
			req.Index = reqIndex;
			
			JObject ansPacket = null;
			yield return StartCoroutine(GALRALIX.Server.SendAndWait (req, (x) => ansPacket = x));
			ans = ansPacket.ToObject<FindFriendListAnsPacket>();
			// On an error a dialog is shown and the coroutine ends before the count and trimming
			// below run.
			if(ans != null && ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
			{
				string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
				UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
				yield break;
			}//if
			// A null answer or an empty page ends paging normally rather than as an error.
			if(ans == null || ans.FindUserList == null || ans.FindUserList.Count == 0)
				break;
			foreach(var cur in ans.FindUserList)
			{
				UIDataSerializer.SaveFriendData(cur, "Friend_Search/List/Friend" + string.Format("{0:D3}", index), null);
				index++;
			}//foreach
			reqIndex++;
		}//while
		// Setting the total and cutting extra children removes leftovers from an earlier, longer
		// search.
		list.SetValue(index, null);
		DSUtil.CutChildren(list.gameObject, index);
		
		// Friend_Search becomes true only when at least one result was found.
		UIData.SetValue("Friend_Search", index > 0);
	}//FriendSearch()

	void OnFriendSearch(string name)
	{
		StartCoroutine(FriendSearch(name));
	}//OnFriendSearch()

	/// <summary>
	/// Requests both the friend list and the pending-request list; nothing is sent while
	/// DSServerStub reports no connection.
	/// </summary>
	void OnFriendAcceptPageEnabled()
	{
		if(DSServerStub.IsConnected())
		{
			FriendListReqPacket req = new FriendListReqPacket();
			GALRALIX.Server.Send(req, gameObject);
			AcceptFriendListReqPacket req2 = new AcceptFriendListReqPacket();
			GALRALIX.Server.Send(req2, gameObject);
		}//if
	}//OnFriendAcceptPageEnabled()

	void OnAcceptFriendListAnsPacket(AcceptFriendListAnsPacket ans)
	{
		// A missing WaitList counts as empty, so the count becomes 0 and every previous entry is
		// cut.
		if (ans.WaitList == null)
		{
			ans.WaitList = new System.Collections.Generic.List<DS_ServerClient.FriendData>();
		}
		UIData list = UIData.Get("Friend_Accept_Page/List");
		int count = ans.WaitList.Count;
		int index = 0;
		foreach(var cur in ans.WaitList)
		{
			UIDataSerializer.SaveFriendData(cur, "Friend_Accept_Page/List/Friend" + string.Format("{0:D3}", index), null);
			index++;
		}//foreach
		list.SetValue(count, null);
		DSUtil.CutChildren(list.gameObject, count);
	}//OnAcceptFriendListAnsPacket()

	void OnFriendView(UIData friend)
	{
		// The detail request identifies the friend by the Name child, not by UserID.
		string name = friend.Child("Name").GetValueStr();
		DetailFriendInfoReqPacket request = new DetailFriendInfoReqPacket();
		request.Name = name;
		GALRALIX.Server.Send(request, gameObject);
	}//OnFriendView()
	
	void OnDetailFriendInfoAnsPacket(DetailFriendInfoAnsPacket ans)
	{
		// Turns the answer into a UIPC and spreads it under Friend_Info_Page: PC fields, six
		// equipment slots from items[0] to items[5], and six pet slots. It then pushes the
		// Friend_Info scene. items and pets need at least six entries each.
		UIPC data = new UIPC();
		data.LoadFromDetailFriendInfoAnsPacket(ans);
		UIDataSerializer.SavePC(data, "Friend_Info_Page", null);
		UIDataSerializer.SaveItem(data.items[0],	"Friend_Info_Page/ItemPrimary", null);
		UIDataSerializer.SaveItem(data.items[1],	"Friend_Info_Page/ItemSecondary", null);
		UIDataSerializer.SaveItem(data.items[2],		"Friend_Info_Page/ItemUpper", null);
		UIDataSerializer.SaveItem(data.items[3],		"Friend_Info_Page/ItemLower", null);
		UIDataSerializer.SaveItem(data.items[4],"Friend_Info_Page/ItemAcc1", null);
		UIDataSerializer.SaveItem(data.items[5],"Friend_Info_Page/ItemAcc2", null);
		
		// Each pet slot's lock comes from the friend's level compared with that slot's unlock
		// level, so a lower-level friend shows more locked slots.
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 0), "Friend_Info_Page/PetSlot0/Slot", null);
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 1), "Friend_Info_Page/PetSlot1/Slot", null);
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 2), "Friend_Info_Page/PetSlot2/Slot", null);
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 3), "Friend_Info_Page/PetSlot3/Slot", null);
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 4), "Friend_Info_Page/PetSlot4/Slot", null);
		UIDataSerializer.SaveIconSlot(UIIconSlotState.CreatePetSlot(data.level, 5), "Friend_Info_Page/PetSlot5/Slot", null);
		UIDataSerializer.SavePet(data.pets[0],			"Friend_Info_Page/PetSlot0/Pet", null);
		UIDataSerializer.SavePet(data.pets[1],			"Friend_Info_Page/PetSlot1/Pet", null);
		UIDataSerializer.SavePet(data.pets[2],			"Friend_Info_Page/PetSlot2/Pet", null);
		UIDataSerializer.SavePet(data.pets[3],			"Friend_Info_Page/PetSlot3/Pet", null);
		UIDataSerializer.SavePet(data.pets[4],			"Friend_Info_Page/PetSlot4/Pet", null);
		UIDataSerializer.SavePet(data.pets[5],			"Friend_Info_Page/PetSlot5/Pet", null);
		
		UIManager.Instance.PushScene("Friend_Info");
	}

	/// <summary>
	/// Sends an add-friend request by name; on success it asks for the entry's Relation field to be
	/// refreshed.
	/// </summary>
	IEnumerator ReqFriendAndRelationUpdate(UIData pc)
	{
		string name = pc.Child("Name").GetValueStr();
		AddFriendAnsPacket ans = null;
		DS_ServerClient.CSPacket.AddFriendReqPacket req = new DS_ServerClient.CSPacket.AddFriendReqPacket();
		req.Name = name;
		JObject ansPacket = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => ansPacket = x));
		ans = ansPacket.ToObject<DS_ServerClient.SCPacket.AddFriendAnsPacket>();
		if(ans != null)
		{
			if(ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
			{
				string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
				UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
				yield break;
			}//if
			// SendMessage reaches OnReqRelation on every component of this GameObject that has it;
			// DontRequireReceiver avoids an error when none does.
			SendMessage("OnReqRelation", pc, SendMessageOptions.DontRequireReceiver);
		}//if
	}//ReqFriendAndRelationUpdate()

	void OnFriendAddReq(UIData pc)
	{
		StartCoroutine(ReqFriendAndRelationUpdate(pc));
	}//OnFriendAddReq()

	IEnumerator FriendAccept(UIData friend)
	{
		// Accepts by UserID. On success it refreshes the friend's relation and re-requests both
		// lists, so the accepted entry leaves the pending list.
		int userID = friend.Child("UserID").GetValueInt();
		AcceptFriendAnsPacket ans = null;
		AcceptFriendReqPacket req = new AcceptFriendReqPacket();
		req.UserId = userID;
		
		JObject ansPacket = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => ansPacket = x));
		ans = ansPacket.ToObject<AcceptFriendAnsPacket>();
		// A null answer ends silently, with no dialog and no refresh.
		if(ans == null)
			yield break;
		if(ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
		{
			string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
			UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
			yield break;
		}//if
		if(friend != null)
		{
			// save relation
			OnReqRelation(friend);
		}//if
		OnFriendAcceptPageEnabled();
	}

	void OnFriendAccept(UIData friend)
	{
		StartCoroutine(FriendAccept(friend));
	}//OnFriendAccept()
	
	/* Friend Refuse */
	void OnFriendRefuse(UIData friend)
	{
		// UserID is read as int and widened to long for the packet.
		long userID = friend.Child("UserID").GetValueInt();
		RefuseFriendReqPacket req = new RefuseFriendReqPacket();
		req.UserId = userID;
		GALRALIX.Server.Send(req, gameObject);
	}
	void OnRefuseFriendAnsPacket(RefuseFriendAnsPacket ans)
	{
		if(ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
		{
			string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
			UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
			return;
		}//if
		
		// if you don't get 100% the list idea... then have to get the list again.
		OnFriendAcceptPageEnabled();
	}//OnRefuseFriendAnsPacket()

	void OnFriendListSceneEnabled()
	{
		if(DSServerStub.IsConnected())
		{
			FriendListReqPacket req = new FriendListReqPacket();
			GALRALIX.Server.Send(req, gameObject);
		}//if
	}//OnFriendListSceneEnabled()

	void OnFriendListAnsPacket(FriendListAnsPacket ans)
	{
        // A null answer or list returns without touching the UI, so the previous list stays shown.
        if (ans == null || ans.FriendList == null)
            return;
        
        UIData.SetValue("Player/GiftCount", (int)ans.MyPresentPoint);
        // The gift cap (3) and the friend cap (50 below) are fixed here, not taken from the
        // answer.
        UIData.SetValue("Player/GiftCountMax", 3);
		
		int count = ans.FriendList.Count;
		UIData list=UIData.Get("Friend_List/List");
        list.SetValue(count, null);
        UIData.SetValue("Player/FriendCount", count);
        UIData.SetValue("Player/FriendCountMax", 50);
		int index = 0;
		foreach(var cur in ans.FriendList)
		{
			UIDataSerializer.SaveFriendData(cur, "Friend_List/List/Friend" + string.Format("{0:D3}", index), null);
			index ++;
		}
		DSUtil.CutChildren(list.gameObject, count);
	}//OnFriendListAnsPacket()

	void OnFriendRemove(UIData friend)
	{
		StartCoroutine(FriendRemove(friend));
	}//OnFriendRemove()

    IEnumerator FriendRemove(UIData friend)
    {
        // Asks for confirmation in an OK/Cancel dialog and sends the delete request only on OK; on
        // success OnDeleteFriendAnsPacket re-requests the friend list.
        bool confirm = false;
        string msg = DSUtil.OutputString("STR_SCRIPT_FRIEND_UIADAPTORFRIEND_FRIENDREMOVE", StringTableType.UI);
        yield return StartCoroutine(DSDialog.Show(DSDialog.Type.OK_CANCEL, msg, true, (x) => confirm = x));
        if (confirm)
        {
            int userID = friend.Child("UserID").GetValueInt();
            DeleteFriendReqPacket req = new DeleteFriendReqPacket();
            req.UserId = userID;
            GALRALIX.Server.Send(req, gameObject);
        }
    }

	void OnDeleteFriendAnsPacket(DeleteFriendAnsPacket ans)
	{
		if(ans.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
		{
			string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
			UIManager.Instance.ShowDialog(DSDialog.Type.OK, msg);
			return;
		}//if
        
		FriendListReqPacket req = new FriendListReqPacket();
		GALRALIX.Server.Send(req, gameObject);
	}

	//
	// 릴레이션 
	//
	void OnReqRelation(UIData pc)
	{
		StartCoroutine(ReqAndUpdateRelation(pc));
	}//OnReqRelation()

	IEnumerator ReqAndUpdateRelation(UIData pc)
	{
		// Fetches the player's relation to the named user and writes it to the entry's Relation
		// child; a null entry or empty name ends before anything is sent.
		if(pc == null)
			yield break;
		string name = pc.Child("Name").GetValueStr();
		if(name.Length == 0)
			yield break;
		GetMyRelationRetPacket ans = null;
		DS_ServerClient.CSPacket.GetMyRelationPacket req = new DS_ServerClient.CSPacket.GetMyRelationPacket();
		req.UserName = name;
		
		JObject ansPacket = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => ansPacket = x));
		ans = ansPacket.ToObject<DS_ServerClient.SCPacket.GetMyRelationRetPacket>();
		if(pc != null && ans != null)
		{
			int userID = pc.Child("UserID").GetValueInt();
			// Applies the relation only when the answer's UserUID matches the entry's UserID, so
			// it is not written onto an entry now holding a different user.
			if(userID == ans.UserUID)
				pc.Child("Relation").SetEnum(ans.Relation, null);
		}//if
	}//ReqAndUpdateRelation()
}
