/*
 * Receives decoded server packets as JObject values and applies each one to the client's game
 * state, UI pages, dialogs and local save data, and it also owns the network Session that sends
 * outgoing packets. The constructor calls InitPacketHandler, which uses reflection to fill
 * PacketHandlerTable: each server-to-client packet id is mapped by name to a public instance
 * method ending in "Handler", and the slot index is the id's integer value. Each handler converts
 * the JObject into its packet type with ToObject, usually checks ContentsErrorCode, and then
 * updates shared singletons such as PlayerData, DungeonManager, ServerMgr and FriendManager. Many
 * handlers end with PlayerData.SaveDataToFile so the local copy follows the server's. ConnectTo
 * records where to connect so that Reconnect can rebuild the session later, and Send only forwards
 * while a session exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS_Client_Network.Network;
using Newtonsoft.Json.Linq;

namespace DS_Client_Network
{
    // The class about allow network character data
    internal class User
    {
        /// <summary>
        /// Dispatch table indexed by the integer value of a PacketIdEnum member; InitPacketHandler
        /// fills it, and a slot stays null when no handler method matches that id's name.
        /// </summary>
        public Action<JObject>[] PacketHandlerTable;
        public List<Action<JObject>> PacketHandlerList = new List<Action<JObject>>();

        /// <summary>
        /// Target saved by the endpoint overload of ConnectTo so that Reconnect can reuse it when
        /// no host name has been stored.
        /// </summary>
        private IPEndPoint ConnectServerIP = null;
        /// <summary>
        /// Host name saved by the host-and-port overload of ConnectTo; Reconnect reads its length
        /// to choose between the host name and the stored endpoint.
        /// </summary>
        private String hostAdress = String.Empty;
        private int hostPost = 0;

        /// <summary>
        /// Current connection, replaced by a new Session on every ConnectTo and Reconnect call;
        /// Send does nothing while it is null.
        /// </summary>
        public Session MySession;
        /// <summary>
        /// Time of the last Rubit update, used to space out the top-bar gain effect; starting at
        /// MinValue lets the first increase always pass the two-second check.
        /// </summary>
        DateTime rubitfxtime = DateTime.MinValue;
        /// <summary>
        /// Time of the last magic stone update, used in the same way as rubitfxtime for the magic
        /// stone gain effect.
        /// </summary>
        DateTime stonefxtime = DateTime.MinValue;

        public User()
        {
            // The table has to be built before any packet arrives, because the receive path can
            // only dispatch to slots that already hold a delegate.
            InitPacketHandler();
        }

        #region Friend
        public void FriendListAnsHandler(JObject p_JObject)
        {
            // Full friend list response: stores the present point total, records today's day in
            // server time, and replaces the whole friend list.
            FriendListAnsPacket packet = p_JObject.ToObject<FriendListAnsPacket>();

            PlayerData.Instance.presentPoint = packet.MyPresentPoint;
            // The day is taken after DungeonManager.AdjustToServerTime, so the friend page
            // compares days on the server's clock rather than the device's.
            UIFriendList.m_prevdate = DungeonManager.AdjustToServerTime(DateTime.Now).Day;

            FriendManager.Instance.friendList = packet.FriendList;

            // The page is refreshed only while an instance exists; if it is closed, the new list
            // is picked up the next time the page reads FriendManager.
            if (UIFriendList.Instance)
                UIFriendList.Instance.UpdateUI();
        }

        public void AddFriendAnsHandler(JObject p_JObject)
        {
            AddFriendAnsPacket packet = p_JObject.ToObject<AddFriendAnsPacket>();

            // A failed request shows the shared error text in an OK dialog; a successful one asks
            // FriendManager to fetch the list again instead of changing it locally.
            if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
            {
                string strmessage = DSUtil.OuputShareErrorString(packet.ErrorCode);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, strmessage);
            }
            else
            {
                // The true argument is passed to FriendManager.UpdateFriendList; the refreshed
                // list then arrives through FriendListAnsHandler.
                FriendManager.Instance.UpdateFriendList(true);
            }
        }

        public void AcceptFriendAnsHandler(JObject p_JObject)
        {
            AcceptFriendAnsPacket packet = p_JObject.ToObject<AcceptFriendAnsPacket>();

            if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
            {
                string strmessage = DSUtil.OuputShareErrorString(packet.ErrorCode);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, strmessage);
            }
            else
            {
                // Handles acceptance the same way as an add: the list is reloaded from the server
                // so both sides of the new friendship appear.
                FriendManager.Instance.UpdateFriendList(true);
            }
        }
        #endregion

        #region AdminCommand
        public void AdminCommandErrorHandler(JObject p_JObject)
        {
            AdminCommandErrorPacket packet = p_JObject.ToObject<AdminCommandErrorPacket>();

            // Only a code other than SUCCESS produces feedback, so a successful admin command is
            // handled silently here.
            if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }
        #endregion

        #region Send NotifyMessage
        public void NotifyMessageHandler(JObject p_JObject)
        {
            NotifyMessage packet = p_JObject.ToObject<NotifyMessage>();
            // AddMessage returns the formatted line, and that line is what goes into the chat list
            // so the ticker and the chat show the same text.
            string strcmd = BroadCastingMgr.instance.AddMessage(packet.Message, BroadCastingType.NOTIFY);
            // The chat object name decides which chat widget receives the line: "Chat" uses the
            // system page's chat, "Chatting" uses UIChatOut(), and any other name adds nothing.
            if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                UISystemPage.Instance.m_uiChat.ListAdd(strcmd);
            }
            else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                UISystemPage.Instance.UIChatOut().ListAdd(strcmd);
            }
        }
        #endregion

        #region CashShop
        public void ChangeCashShopStateAnsHandler(JObject p_JObject)
        {
            ChangeCashShopStateAnsPacket packet = p_JObject.ToObject<ChangeCashShopStateAnsPacket>();
            // The answer is passed unchanged to BillingMgr, which holds the cash shop state flow;
            // no error check is done here.
            BillingMgr.Instance.SetServerAnswerPacket(packet);
        }

        public void BuyCashItemAnsHandler(JObject p_JObject)
        {
            BuyCashItemAnsPacket packet = p_JObject.ToObject<BuyCashItemAnsPacket>();

            // Only failures are shown here; a successful purchase changes nothing in this handler.
            if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }
        #endregion

        #region Item
        public void CollectionDataHandler(JObject p_JObject)
        {
            CollectionDataRetPacket packet = p_JObject.ToObject<CollectionDataRetPacket>();

            // Replaces the whole collection bit set with the server's data instead of merging it.
            PlayerData.Instance.CollectionBitFlag.BitData = packet.BitData;
        }
        public void FullItemListHandler(JObject p_JObject)
        {
            FullItemListPacket packet = p_JObject.ToObject<FullItemListPacket>();

            // Item lists can arrive in several packets; the one with Seq 0 clears equipped,
            // equipped-consumable and inventory items first, and later sequences only append. A
            // packet with Seq 1 that arrives without a Seq 0 packet therefore adds on top of the
            // old inventory.
            if (packet.Seq == 0)
            {
                PlayerData.Instance.RemoveAllEquipItem();
                PlayerData.Instance.RemoveAllEquipConsumeItem();
                PlayerData.Instance.RemoveAllInventoryItem();
            }

            foreach (SharedItemData itemData in packet.ItemList)
            {
                // Every shared item record is turned into a client ItemData built from its table
                // id, unique id, level, exp and amount, then added to PlayerData.
                ItemData item = ItemData.CreateItem(itemData.TableId, itemData.ItemUniqueId, itemData.Level, itemData.Exp, itemData.Amount);
                PlayerData.Instance.ADDItem(item);
            }
        }

        public void AddItemHandler(JObject p_JObject)
        {
            AddItemPacket packet = p_JObject.ToObject<AddItemPacket>();

            ItemData newitem = ItemData.CreateItem(packet.ItemData.TableId, packet.ItemData.ItemUniqueId, packet.ItemData.Level, packet.ItemData.Exp, packet.ItemData.Amount);
            // Items added one at a time are flagged IsNew, while items from the full list load are
            // not, so only live gains are marked for the UI.
            newitem.IsNew = true;
            PlayerData.Instance.ADDItem(newitem);

            PlayerData.Instance.SaveDataToFile();
        }

        public void DeleteItemHandler(JObject p_JObject)
        {
            DeleteItemPacket packet = p_JObject.ToObject<DeleteItemPacket>();

            ItemData item = PlayerData.Instance.GetItem(packet.ItemUniqueId);

            // An unknown unique id is logged and ignored, so nothing is unequipped or saved.
            if (item == null)
            {
                Log.Important(Log.Category.GUI, string.Format("The item is not exist.({0})", packet.ItemUniqueId));
                return;
            }

            // The item is taken out of both equip slot sets before RemoveItem, so no slot is left
            // pointing at an item that is no longer in the inventory.
            PlayerData.Instance.DisarmEquipItem(packet.ItemUniqueId);
            PlayerData.Instance.DisarmEquipConsumeItem(packet.ItemUniqueId);

            PlayerData.Instance.RemoveItem(item);

            // The dungeon item UI is redrawn only while the Dungeon page is current.
            if (GALRALIX.UI.GetCurrentPage() == "Dungeon")
            {
                UIDungeon.UpdateItemUI(true);
            }

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateItemAmountHandler(JObject p_JObject)
        {
            UpdateItemAmountPacket packet = p_JObject.ToObject<UpdateItemAmountPacket>();

            ItemData item = PlayerData.Instance.GetItem(packet.ItemUniqueId);
            // An id that is not found is ignored; the existing comment says equipment needs no
            // amount updates.
            if (item == null)
            {
                // 장비는 갯수 업뎃이 필요없다.
                return;
            }

            if (GALRALIX.UI.GetCurrentPage() == "Dungeon")
            {
                // In a dungeon, a server amount lower than the client's means the client's count
                // was ahead of the server, so the potion error dialog opens with its own callback.
                // The amount is still overwritten below in every case. Example: client holds 5,
                // server sends 3, so the dialog shows and the amount becomes 3.
                if (item.Amount > packet.Amount)
                {
                    string strMsg = DSUtil.OutputString("STR_CAUTION_ITEM_USEPOTIONERROR", StringTableType.UI);
                    GALRALIX.UI.ShowDialog(UIDialog.Type.OK, strMsg, true
                        , ServerCallBackFuncs.PotionDataError_Dialog);
                }
            }

            item.Amount = packet.Amount;
            // Notify lets PlayerData observers react before the save and the dungeon item UI
            // refresh.
            PlayerData.Instance.Notify();

            PlayerData.Instance.SaveDataToFile();
            UIDungeon.UpdateItemUI(true);
        }

        public void SellItemResultHandler(JObject p_JObject)
        {
            SellItemResultPacket packet = p_JObject.ToObject<SellItemResultPacket>();

            // Only failures are shown; on success the sold item's removal and the gold change are
            // handled elsewhere.
            if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }
        #endregion

        #region Equip Item
        public void EquipItemResultHandler(JObject p_JObject)
        {
            EquipItemResultPacket packet = p_JObject.ToObject<EquipItemResultPacket>();

            if (ContentsErrorCode.SUCCESS == packet.ErrorCode)
            {
                // A new unique id of 0 means the slot given by EquipType is emptied rather than
                // filled.
                if (packet.NewEquipItemUniqueId == 0)
                {
                    PlayerData.Instance.DisarmEquipItem(packet.EquipType);
                }
                else
                {
                    ItemData newEquipItem = PlayerData.Instance.GetItem(packet.NewEquipItemUniqueId);

                    // Putting a TWOHAND item in the primary slot also clears the secondary slot.
                    if (packet.EquipType == ItemEquipType.PRIMARY)
                    {
                        if (newEquipItem.ItemCategory == ItemCategory.TWOHAND)
                            PlayerData.Instance.DisarmEquipItem(ItemEquipType.SECONDARY);
                    }

                    ItemData primaryEquipItem = PlayerData.Instance.EquipItem[(int)ItemEquipType.PRIMARY];

                    // The reverse rule: a SUB-slot item cannot sit beside a primary item whose
                    // slot type is BOTH, so that primary item is removed first. The primary is
                    // read after the two-hand check, so both rules are applied to the slots as
                    // they are at that point.
                    if (newEquipItem.ItemEquipSlotType == ItemEquipSlotType.SUB)
                    {
                        if (primaryEquipItem != null)
                        {
                            if (primaryEquipItem.ItemEquipSlotType == ItemEquipSlotType.BOTH)
                                PlayerData.Instance.DisarmEquipItem(ItemEquipType.PRIMARY);
                        }
                    }

                    // The new item is placed only after the conflicting slots are cleared; the
                    // local save then happens only on success.
                    PlayerData.Instance.SetEquipItem(packet.NewEquipItemUniqueId, packet.EquipType);
                }

                PlayerData.Instance.SaveDataToFile();
            }
            else
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }

        public void FullEquipItemHandler(JObject p_JObject)
        {
            FullEquipItemPacket packet = p_JObject.ToObject<FullEquipItemPacket>();

            // Full equip state: every equip slot is cleared, then refilled from the packet.
            PlayerData.Instance.RemoveAllEquipItem();

            int eqIndex = 0;
            // The position in EquipItemSlot is the ItemEquipType value, so element 0 goes to the
            // slot whose enum value is 0, element 1 to value 1, and so on. The true argument is
            // passed to SetEquipItem for this bulk load.
            foreach (int itemUID in packet.EquipItemSlot)
            {
                PlayerData.Instance.SetEquipItem(itemUID, (ItemEquipType)eqIndex, true);
                ++eqIndex;
            }
        }

        public void ItemDataHandler(JObject p_JObject)
        {
            // Ignored while PlayerData has not been created yet, or when the packet carries no
            // item.
            if (PlayerData.Instance == null)
                return;

            ItemDataPacket packet = p_JObject.ToObject<ItemDataPacket>();

            if (packet.Item == null)
                return;

            ItemData item = PlayerData.Instance.GetItem(packet.Item.ItemUniqueId);
            // The packet's Level field is written to RefineLevel; UpdateItemInfo then recalculates
            // the item's derived information from the new values.
            item.RefineLevel = packet.Item.Level;
            item.Amount = packet.Item.Amount;
            item.EXP = packet.Item.Exp;
            item.UpdateItemInfo();

            PlayerData.Instance.SaveDataToFile();
        }
        #endregion

        #region ConsumeItem
        public void FullUsableItemSlotHandler(JObject p_JObject)
        {
            if (PlayerData.Instance == null)
                return;

            FullUsableItemSlotPacket packet = p_JObject.ToObject<FullUsableItemSlotPacket>();

            // The array index becomes the ConsumeItemEquipType slot, so slot i receives
            // UsableItemSlot[i]; entries are set one by one and are not cleared first.
            for (int i = 0; i < packet.UsableItemSlot.Length; i++)
            {
                PlayerData.Instance.SetEquipConsumeItem(packet.UsableItemSlot[i], (ConsumeItemEquipType)i);
            }
        }
        #endregion

        #region BroadcastInfo
        string GetStageName(int stageid)
        {
            // Looks up the stage name text and keeps only what follows the first '.', trimmed. For
            // example "A. B" becomes "B", while a name without a '.' is returned whole. An unknown
            // stage id gives an empty string.
            List<Stage_Data> list = DSTableDB.Stage.SelectByID(stageid);
            if (0 < list.Count)
            {
                string strResult = DSUtil.OutputString(list[0].STRING_NAME, StringTableType.NORMAL);

                // '.'으로 구분하고 사이의 문자만 출력
                int splitIndex = strResult.IndexOf(".");
                if (0 <= splitIndex)
                {
                    strResult = strResult.Substring(strResult.IndexOf(".") + 1).Trim();
                }

                return strResult;
            }

            return string.Empty;
        }

        string GetSpotName(int spotid)
        {
            // Same lookup and trimming as GetStageName, but against the spot table; used to put
            // the spot name in front of spot reward announcements.
            List<Spot_Data> list = DSTableDB.Spot.SelectByID(spotid);
            if (0 < list.Count)
            {
                string strResult = DSUtil.OutputString(list[0].STRING_NAME, StringTableType.NORMAL);

                // '.'으로 구분하고 사이의 문자만 출력
                int splitIndex = strResult.IndexOf(".");
                if (0 <= splitIndex)
                {
                    strResult = strResult.Substring(strResult.IndexOf(".") + 1).Trim();
                }

                return strResult;
            }

            return string.Empty;
        }

        public void BroadcastInfoHandler(JObject p_JObject)
        {
            // 서버로부터 브로드캐스트메시지를 받았을 경우
            BroadcastInfo info = p_JObject.ToObject<BroadcastInfo>();
            // The default sentence is the item or pet gain template; the stage clear, death, PvP
            // win and arena tier types replace it with their own template.
            string strSentence = DSUtil.OutputString("STR_BROADCAST_GET_DEFAULT_01", StringTableType.NORMAL);
            string strItemDesc = string.Empty;

            if (BroadcastingType.STAGE_CLEAR == info.BroadcastingType)
            {
                strSentence = DSUtil.OutputString("STR_BROADCAST_COMPLETE_STAGE_01", StringTableType.NORMAL);
                strSentence = string.Format(strSentence, info.UserName, GetStageName(info.StageId));
            }
            else if (BroadcastingType.PLAYER_DIE == info.BroadcastingType)
            {
                strSentence = DSUtil.OutputString("STR_BROADCAST_GAMEOVER_01", StringTableType.NORMAL);
                strSentence = string.Format(strSentence, info.UserName, GetStageName(info.StageId));
            }
            else if (BroadcastingType.PVP_WIN == info.BroadcastingType)
            {
                strSentence = DSUtil.OutputString("STR_BROADCAST_PVP_01", StringTableType.NORMAL);
                strSentence = string.Format(strSentence, info.UserName, info.UserName2);
            }
            else if (BroadcastingType.ARENA_TIER == info.BroadcastingType)
            {
                // 상단 전광판에 이미지/문자로 출력

                short tier = (short)info.Value1;

                // The tier is read from Value1 as a short, and zero or negative tiers become 1 so
                // the arena table lookup uses a positive key. Example: Value1 of 0 shows tier 1's
                // name.
                if (0 >= tier)
                    tier = 1;

                string strTierName = DSUtil.OutputString(DSTableDB.Arena.rowsByTIER[tier].STRING, StringTableType.NORMAL);

                strSentence = DSUtil.OutputString("STR_BROADCAST_COLOSSEUM_TIER_UP_01", StringTableType.NORMAL);
                strSentence = string.Format(strSentence, info.UserName, strTierName);
            }
            else
            {
                // Any other broadcast type is treated as a gain. ITEM drops show the item name
                // wrapped in its grade colour code and closed with "[-]"; all other drop types are
                // looked up as pets, showing the name and a grade label in a fixed colour.
                if (DropItemType.ITEM == info.DropType)
                {
                    List<Item_Data> listData = DSTableDB.Item.SelectByID(info.TableId);
                    // Only the first matching row is used, and the GRADE text is parsed into
                    // ItemGrade to choose the colour.
                    string strItemGrade = DSUtil.GetItemGradeColor(DSUtil.ParseEnum<ItemGrade>(listData[0].GRADE));
                    string strItemName = DSUtil.OutputString(listData[0].STRING_NAME, StringTableType.ITEM);
                    strItemDesc = string.Format("{0}{1}[-]", strItemGrade, strItemName);
                }
                else
                {
                    List<Pet_Data> listData = DSTableDB.Pet.SelectByID(info.TableId);
                    string strItemGrade = DSUtil.OutputString("STR_BROADCAST_GET_PETGRADE_01", StringTableType.NORMAL);
                    strItemGrade = string.Format(strItemGrade, (int)info.PetGrade); // For example : 1성 펫

                    string strPetName = DSUtil.OutputString(listData[0].STRING_NAME, StringTableType.NORMAL);
                    strItemDesc = string.Format("[ffb464]{0}({1})[-]", strPetName, strItemGrade);
                }

                // ex) {0:클라이언트} {1:카츠발켄} 획득
                string strGetType = string.Format("STR_BROADCAST_GET_{0}_01", info.GainType.ToString());
                // The gain-type key is built from the enum name. Example: a GainType named X reads
                // the string "STR_BROADCAST_GET_X_01"; SPOT_REWARD also puts the spot's name,
                // taken from Value1, in front.
                strGetType = DSUtil.OutputString(strGetType, StringTableType.NORMAL);
                if( info.GainType == GetDropItemType.SPOT_REWARD )
                    strGetType = GetSpotName(info.Value1) + " " + strGetType;

                // The gain template takes three arguments: user name, coloured item or pet text,
                // and gain method.
                strSentence = string.Format(strSentence, info.UserName, strItemDesc, strGetType);
            }

            // The finished sentence is queued on the broadcast ticker as BROADCAST and copied into
            // whichever chat widget is active, following the same name check as
            // NotifyMessageHandler.
            BroadCastingMgr.instance.AddMessage(strSentence, BroadCastingType.BROADCAST);

            if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
                UISystemPage.Instance.m_uiChat.ListAdd(strSentence);
            else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
                UISystemPage.Instance.UIChatOut().ListAdd(strSentence);
        }
        #endregion

        #region Gamble
        public void AvailableGambleHandler(JObject jobject)
        {
            AvailableGamblePacket Packet = jobject.ToObject<AvailableGamblePacket>();

            // The server's gamble list replaces the gacha data held by DungeonManager.
            DungeonManager.Instance.SetGachaData(Packet.GambleList);
        }
        #endregion

        #region Login
        public void MakeUserReqHandler(JObject p_JObject)
        {
            MakeUserReqPacket packet = p_JObject.ToObject<MakeUserReqPacket>();

            // The server has asked for a character to be made: the test-server flag is kept,
            // pending outgoing packets are dropped, the connecting indicator is closed, and the
            // page stack is reset to the character screen in Create mode.
            ServerMgr.Instance.IsTestServer = packet.IsTestServer;

            ServerMgr.Instance.RemovePacketAll();

            GALRALIX.UI.ShowConnecting(false);
            UIChangeCharacter.m_mode = UIChangeCharacter.Mode.Create;
            GALRALIX.UI.ClearAndPushPage("Common_ChangeCharacter");
        }

        public void UserFullDataHandler(JObject p_JObject)
        {
            UserFullDataPacket packet = p_JObject.ToObject<UserFullDataPacket>();

            // The connecting indicator stays on while both ServerMgr and PlayerData load the full
            // user data, and is closed afterwards.
            GALRALIX.UI.ShowConnecting();

            ServerMgr.Instance.SetServerFullData(packet.MyUserData);
            PlayerData.Instance.SetServerFullData(packet.MyUserData);

            GALRALIX.UI.ShowConnecting(false);
        }

        public void UserLoginDataHandler(JObject p_JObject)
        {
            UserLoginDataPacket packet = p_JObject.ToObject<UserLoginDataPacket>();

            GALRALIX.UI.ShowConnecting();

            // A redirect address means this server will not host the session: pending packets are
            // dropped, ServerMgr disconnects and connects to the new address with FirstLogin
            // cleared and IsFirstSend set, and a standard login is sent again.
            if (packet.RedirectIp != null)
            {
                ServerMgr.Instance.RemovePacketAll();

                ServerMgr.Instance.HostAdress = packet.RedirectIp;
                ServerMgr.Instance.Disconnect();
                ServerMgr.Instance.FirstLogin = false;
                ServerMgr.Instance.IsFirstSend = true;
                ServerMgr.Instance.Connection();

                LoginManager.instance.UserLogin(LoginType.STANDARD_LOGIN);
            }
            else
            {
                // With no redirect, the server counts as ready for logins before any user data is
                // applied.
                ServerMgr.Instance.ServerState = ServerMgr.ServerStateType.LOGIN_WAIT;      // 서버 접속 가능 상태

                // A RECONNECT login after the first login already finished only refreshes the
                // daily spot reset and runs the return and reconnect callbacks; the login data is
                // not reloaded and the page stack is left alone.
                if (packet.LoginType == LoginType.RECONNECT && ServerMgr.Instance.FirstLogin)
                {
                    PlayerData.Instance.DailySpotReset(packet.MyUserData.ResetSpotDay);

                    ServerMgr.Instance.CallBackFunc_Return();
                    ServerMgr.Instance.CallBackFunc_Reconnect();
                    return;
                }

                PlayerData.Instance.SetUserLoginData(packet.MyUserData);
                PlayerData.Instance.DailySpotReset(packet.MyUserData.ResetSpotDay);

                ServerMgr.Instance.IsTestServer = packet.IsTestServer;

                // 투혼오퍼 등을 시간제한시스템에 이용할 경우 서버 시간을 패킷중에 기록해서 보낸다.
                packet.StandardTime.AddHours(-9.0);
                // The server's standard time is converted to local time before it is stored.
                packet.StandardTime = packet.StandardTime.ToLocalTime();

                PlayerData.Instance.ServerStandardTime = packet.StandardTime;

                PlayerData.Instance.presentPoint = packet.PresentPoint;

                // The client-server clock offset is the device time minus server time; for example
                // device 10:00:05 against server 10:00:00 gives 5 seconds. DungeonManager's time
                // adjust helpers depend on this offset.
                DungeonManager.m_timetoadjust = System.DateTime.Now - packet.StandardTime;

                // The banner value is taken only on the first login of the run, and FirstLogin is
                // then set; when a tutorial starts, the handler returns before the Inn page is
                // opened.
                if (ServerMgr.Instance.FirstLogin == false)
                {
                    BroadCastingMgr.instance.DailyBannerValue = packet.BannerValue;
                    ServerMgr.Instance.FirstLogin = true;

                    if (LoginManager.instance.StartTutorial())
                        return;
                }

                GALRALIX.UI.ShowConnecting(false);
                // Any running tutorial and stage chat tutorial are aborted before the page stack
                // is reset to "Inn", so no overlay is carried onto the main page.
                UISystemPage.Instance.m_tutorial.AbortTutorial();
                UISystemPage.Instance.m_stagechat.AbortTutorial();
                GALRALIX.UI.ClearAndPushPage("Inn");
            }
        }

        public void ReconnectAnsHandler(JObject p_JObject)
        {
            ReconnectAnsPacket packet = p_JObject.ToObject<ReconnectAnsPacket>();

            // Reconnect answer: the server is marked ready and the return callback runs whether or
            // not the reconnect succeeded; the reconnect callback and daily spot reset run only
            // when Success is true.
            ServerMgr.Instance.ServerState = ServerMgr.ServerStateType.LOGIN_WAIT;      // 서버 접속 가능 상태
            ServerMgr.Instance.IsTestServer = packet.IsTestServer;

            ServerMgr.Instance.CallBackFunc_Return();

            packet.StandardTime.AddHours(-9.0);
            // Converted to local time in the same way as in UserLoginDataHandler before it is
            // stored as the server standard time.
            packet.StandardTime = packet.StandardTime.ToLocalTime();

            PlayerData.Instance.ServerStandardTime = packet.StandardTime;

            if (packet.Success == true)
            {
                // 재접속에 성공했다면 콜백 함수를 이용하자
                ServerMgr.Instance.CallBackFunc_Reconnect();

                PlayerData.Instance.DailySpotReset(packet.StageResetDay);
            }
        }
        #endregion

        #region AccountVerify
        public void VerifyDataAnsHandler(JObject p_JObject)
        {
            // Verification answers are ignored while the prologue is running or has been completed
            // according to the tutorial page or DungeonManager.
            if (UISystemPage.Instance.m_tutorial.PrologueCompleted || DungeonManager.Instance.m_prologueprogress)
                return;

            VerifyDataAnsPacket contentsInfo = p_JObject.ToObject<VerifyDataAnsPacket>();

            GALRALIX.UI.ShowConnecting( false );

            // A failed verification asks for the full user data again. IsLogin is true only when
            // the last verify type was ALL. The first failure sends NORMAL and sets IsVerifyData,
            // and any failure while that flag is still set sends NORMAL_INIT; a success clears the
            // flag.
            if (ContentsErrorCode.SUCCESS != contentsInfo.ErrorCode)
            {
                RequestUserFullDataPacket reqPacket = new RequestUserFullDataPacket();
                reqPacket.IsLogin = (UserData.m_lastverifytype == VerifyDataErrorType.ALL);

                if (LoginManager.instance.IsVerifyData)
                {
                    reqPacket.Reason = FullDataReason.NORMAL_INIT;
                }
                else
                {
                    LoginManager.instance.IsVerifyData = true;
                    reqPacket.Reason = FullDataReason.NORMAL;
                }
                // The server's error type is sent back so it can choose which part of the data to
                // resend.
                reqPacket.DataErrorType = contentsInfo.DataErrorType;

                GALRALIX.Server.Send(reqPacket);
            }
            else  // 통과시 통신중 닫혀있던 입력 기능을 다시 활성화,
            {
                LoginManager.instance.IsVerifyData = false;
                // Clearing m_waitingverify releases the client from waiting for verification;
                // UserFullDataEndHandler clears it too once resent data has arrived.
                UserData.m_waitingverify = false;
            }
        }
        #endregion

        #region Contents Error
        public void ContentsErrorHandler(JObject p_JObject)
        {
            ContentsErrorPacket contentsInfo = p_JObject.ToObject<ContentsErrorPacket>();

            // A server maintenance notice shows the server-check text with the failed-connection
            // callback; any other non-success code uses the shared error message, and SUCCESS does
            // nothing.
            if (ContentsErrorCode.NOTIFY_SERVER_CHECK == contentsInfo.ErrorCode)
            {
                // 서버체크 팝업 뜨고 다시 시작하도록
                string serverCheckMsg = DSUtil.OutputString("STR_CAUTION_NOTIFY_SERVER_CHECK", StringTableType.UI);

                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, serverCheckMsg, true
                        , ServerCallBackFuncs.FailConnected_Dialog);
            }
            else if (ContentsErrorCode.SUCCESS != contentsInfo.ErrorCode)
            {
                DSUtil.ShowShareErrorMessage(contentsInfo.ErrorCode);
            }
        }

        public void BlockingMessageHandler(JObject p_JObject)
        {
            UserBlockingPacket contentsInfo = p_JObject.ToObject<UserBlockingPacket>();

            // A blocked user's pending login packet is dropped before the server's blocking
            // message is shown with the failed-connection callback.
            ServerMgr.Instance.RemovePacket(PacketIdEnum.CS_LoginId);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, contentsInfo.BlockingMessage, true
                , ServerCallBackFuncs.FailConnected_Dialog);

            // Also sets the IsRooting flag on the Android bridge.
            Bridge_Android.Instance.IsRooting = true;
        }
        #endregion

        #region Stage Reset
        public void StageResetHandler(JObject p_JObject)
        {
            StageResetPacket packet = p_JObject.ToObject<StageResetPacket>();

            // The daily spot reset is applied from the server's reset day; the login and reconnect
            // handlers make the same call.
            PlayerData.Instance.DailySpotReset(packet.StageResetDay);
        }

        public void LoginBonusHandler(JObject p_JObject)
        {
            LoginBonusPacket LoginBonusInfo = p_JObject.ToObject<LoginBonusPacket>();
            // The bonus packet is kept whole on ServerMgr for later use and is not shown here.
            ServerMgr.Instance.LoginBonusInfo = LoginBonusInfo;
        }

        /// <summary>
        /// 보물상자 오픈 응답
        /// </summary>
        public void OpenPresentRetHandler(JObject p_JObject)
        {
            OpenPresentRetPacket packet = p_JObject.ToObject<OpenPresentRetPacket>();

            // On success the whole packet goes to UIMailBox.AddGiftPacket; otherwise the result
            // code is shown as an error.
            if (packet.Result == ContentsErrorCode.SUCCESS)
            {
                UIMailBox.AddGiftPacket(packet);
            }
            else
            {
                DSUtil.ShowShareErrorMessage(packet.Result);
            }
        }
        #endregion


        #region Create Pet
        public void CreatePetHandler(JObject p_JObject)
        {
            CreatePetPacket packet = p_JObject.ToObject<CreatePetPacket>();

            if (packet.ErrorCode == ContentsErrorCode.SUCCESS)
            {
                // A new PetData is built from the server's PetInfo with CreatePet, flagged IsNew
                // for the UI, added and saved.
                PetData pet = new PetData();
                PetData.CreatePet(ref pet, packet.PetInfo);
                pet.IsNew = true;

                PlayerData.Instance.ADDPet(pet);
                PlayerData.Instance.SaveDataToFile();
            }
            else
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }

        public void UpdatePetLvHandler(JObject p_JObject)
        {
            UpdatePetLvPacket packet = p_JObject.ToObject<UpdatePetLvPacket>();

            // Level update: the existing pet found by PetUID is filled again in place from the new
            // PetInfo through the same CreatePet call used for new pets.
            PetData pet = PlayerData.Instance.GetPetData(packet.PetInfo.PetUID);
            PetData.CreatePet(ref pet, packet.PetInfo);
            PlayerData.Instance.SaveDataToFile();
        }
        #endregion

        #region Pet InvenToryManager

        public void FullPetListHandler(JObject p_JObject)
        {
            FullPetListPacket packet = p_JObject.ToObject<FullPetListPacket>();

            // Like the item list, pet lists can arrive in parts; Seq 0 clears equipped pets and
            // the whole pet inventory, and later parts only append.
            if (packet.Seq == 0)
            {
                PlayerData.Instance.RemoveAllEquipPet();
                PlayerData.Instance.RemoveAllPet();
            }

            foreach (PetInfo pet in packet.PetList)
            {
                PetData petData = new PetData();

                PetData.CreatePet(ref petData, pet);

                PlayerData.Instance.ADDPet(petData);
            }
        }

        public void FullEquipPetHandler(JObject p_JObject)
        {
            FullEquipPetPacket packet = p_JObject.ToObject<FullEquipPetPacket>();

            // Equipped pet ids are copied by position into m_petlist after clearing, then the
            // server's pet group is selected as the active deck, so the deck selection sees the
            // new ids.
            PlayerData.Instance.RemoveAllEquipPet();

            for (int i = 0; i < packet.EquipPetIds.Length; i++)
            {
                PlayerData.Instance.m_petlist[i] = packet.EquipPetIds[i];
            }
			PlayerData.Instance.SelectPetDeck(packet.PetGroupId);
        }

        public void SellPetAnsHandler(JObject p_JObject)
        {
            SellPetAns packet = p_JObject.ToObject<SellPetAns>();

            if (packet.ErrorCode == ContentsErrorCode.SUCCESS)
            {
                // A successful sale plays the gold sound and removes and saves the pet; failures
                // only show the error.
                SoundMgr.Instance.PlayGUISound("SE10_Buy_Gold");

                PlayerData.Instance.RemovePet(packet.PetUID);
                PlayerData.Instance.SaveDataToFile();
            }
            else
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }

        public void DeletePetHandler(JObject p_JObject)
        {
            DeletePetAns packet = p_JObject.ToObject<DeletePetAns>();

            PetData pet = PlayerData.Instance.GetPetData(packet.PetUID);

            // An unknown pet id is logged and ignored, as in DeleteItemHandler.
            if (pet == null)
            {
                Log.Important(Log.Category.GUI, string.Format("The pet is not exist.({0})", packet.PetUID));
                return;
            }

            // The pet is unequipped before removal so no equip slot keeps its id.
            PlayerData.Instance.DisarmEquipPet(packet.PetUID);
            PlayerData.Instance.RemovePet(packet.PetUID);
            PlayerData.Instance.SaveDataToFile();
        }

        public void PetPowerUpAnsHandler(JObject p_JObject)
        {
            PetPowerUpAnsPacket packet = p_JObject.ToObject<PetPowerUpAnsPacket>();

            // The weekly power-up table is rebuilt from scratch; duplicate keys in the packet
            // would make Dictionary-style Add throw, so each key is expected once.
            DungeonManager.Instance.m_petpoweruplist.Clear();

            foreach (var item in packet.WeekPetPowerUpDataList)
            {
                DungeonManager.Instance.m_petpoweruplist.Add(item.Key, item.Value);
            }

            // Every owned pet recalculates its stats so the new power-up values take effect at
            // once.
            foreach (PetData it in PlayerData.Instance.PetInventory)
                it.UpdateStat();
        }
        #endregion

        #region PVP
		public void StartPvpHandler(JObject p_JObject)
        {
            StartPvpPacket packet = p_JObject.ToObject<StartPvpPacket>();

            // On success the stage data is cleared (this is not a normal stage), the opponent's
            // texture path is built from the character id and the class of their primary weapon,
            // the icon is loaded, the opponent's name is converted with GetServerString, and PvP
            // starts. On failure the starting flag is reset so another attempt can be made.
            if (ContentsErrorCode.SUCCESS == packet.ErrorCode)
            {
                DungeonManager.Instance.m_stagetabledata = null;
                DungeonManager.Instance.m_sendpvpstartedpacket = true;
                // The primary weapon is read at the index of ItemEquipType.PRIMARY in the
                // opponent's equipped item list.
                DungeonManager.Instance.m_duelopponentTexture = UserData.TextureIndexToPath(packet.CharId
                    , DSUtil.ItemID2Class(packet.UserData.EquippedItemList[(int)ItemEquipType.PRIMARY]));
                DungeonManager.Instance.m_pvpenemyicon = ResourceMgr.Instance.LoadData(DungeonManager.Instance.m_duelopponentTexture
                    , ResourceType.MONSTER_ICON) as Texture;

                packet.UserData.Name = DSUtil.GetServerString(packet.UserData.Name);
                DungeonManager.Instance.m_duelopponent = packet.UserData;

                DungeonManager.Instance.CachingPvpImage();
                DungeonManager.Instance.StartPvp();
            }
            else
            {
                DungeonManager.Instance.m_startingpvp = false;
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }

        public void PvpOpponentHandler(JObject p_JObject)
        {
        }

        public void PvpFinishResultHandler(JObject p_JObject)
        {
            //### 받은 패킷이 귀찮아서 결과 팝업을 띄우지 않고 UI 처리, 결과화면 종료에서 받을 수 있는 패킷을 바로 받았다.

            PvpFinishResultPacket packet = p_JObject.ToObject<PvpFinishResultPacket>();

            // Dialogs are closed, the result and gained arena points are stored for the duel
            // result page, cached monster images are released and chat is closed before the battle
            // is ended as arena or duel.
            GALRALIX.UI.HideAllDialog();

            UIDungeonResultDuel.m_resultpacket = packet;
            UIDungeonResultDuel.m_gainedarenapoint = packet.GainPoint;
            ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);

            UISystemPage.Instance.m_uiChat.Close();

            if (DungeonManager.Instance.IsArena)
                DungeonBattle.Instance.EndArena();
            else if (DungeonManager.Instance.IsDuel)
                DungeonBattle.Instance.EndDuel();
        }

        public void PvpResultAnsHandler(JObject p_JObject)
        {
        }

        public void GainRankPointHandler(JObject p_JObject)
        {
        }

        public void PvpHistoryHandler(JObject p_JObject)
        {
            // 투기장 최근결과보기 로그 받음
            PvpHistoryPacket packet = p_JObject.ToObject<PvpHistoryPacket>();

            //Stats Page에 설정해줌
            UIDuelStats.Instance.OnPvpHistoryPacket(packet);
        }

        public void DuelCountHandler(JObject p_JObject)
        {
            DuelCountPacket packet = p_JObject.ToObject<DuelCountPacket>();
            // Stores the duel count and marks the friend info page dirty so it redraws.
            PlayerData.Instance.duelPoint = packet.Count;
            UIFriendInfo.dirty = true;
        }

        public void RankPageHandler(JObject jobj)
        {
            RankPageResultPacket packet = jobj.ToObject<RankPageResultPacket>();

            // The ranking page is marked dirty before any check, so it redraws even when no
            // rankers arrive.
            UIArenaRanking.m_dirty = true;

            if (null != packet.Rankers)
            {
                if (UIArenaRanking.m_mode == UIArenaRanking.Mode.FriendRank)
                {
                    // In friend mode, the scroll target is row 0 when the list already had entries
                    // before this merge and 1 when it was empty.
                    UIArenaRanking.m_targetrank = 0 < UIArenaRanking.m_ranklist.Count ? 0 : 1;

                    UIArenaRanking.m_targetrankreserved = 0;

                    foreach (var it in packet.Rankers)
                    {
                        var cur = it;
                        if (null == cur)
                            continue;

                        // Rankers are merged by UserId: an existing entry is replaced and a new
                        // one is appended, so repeated pages never produce duplicate users. The
                        // list is then sorted by ascending Ranking.
                        int idx = UIArenaRanking.m_ranklist.FindIndex((DS_ServerClient.RankUser x) => { return x.UserId == cur.UserId; });
                        if ( 0 <= idx)
                            UIArenaRanking.m_ranklist[idx] = cur;
                        else
                            UIArenaRanking.m_ranklist.Add(cur);
                    }

                    UIArenaRanking.m_ranklist.Sort( (RankUser x, RankUser y) => { return x.Ranking - y.Ranking; });
                }
                else
                {
                    // In other modes each packet replaces the list; null rankers are skipped.
                    UIArenaRanking.m_ranklist = new List<RankUser>();

                    foreach (var it in packet.Rankers)
                    {
                        if (null == it)
                            continue;

                        UIArenaRanking.m_ranklist.Add(it);
                    }

                    // 내 유저의 등수를 먼저 찾아놓는다.
                    if (UIArenaRanking.m_targetrankreserved == -1)
                    {
                        // When the reserved target is -1, the player's own rank is searched for
                        // once, defaulting to 1 when the player is not in this page.
                        UIArenaRanking.m_targetrankreserved = 1;

                        foreach (var it in UIArenaRanking.m_ranklist)
                        {
                            if (it.UserId == ServerMgr.Instance.UserUniqueId)
                            {
                                UIArenaRanking.m_targetrankreserved = it.Ranking;
                                break;
                            }
                        }
                    }

                    // The reserved value becomes the current target and is then reset to 0, so the
                    // search above only runs again after something sets it back to -1.
                    UIArenaRanking.m_targetrank = UIArenaRanking.m_targetrankreserved;
                    UIArenaRanking.m_targetrankreserved = 0;

                    {
                            UIArenaRanking.m_ranklist.Sort((RankUser x, RankUser y) => { return x.Ranking - y.Ranking; });
                        if (UIArenaRanking.m_mode != UIArenaRanking.Mode.FriendRank)
                        {
                            // The start rank is the lowest Ranking after sorting, or 0 for an
                            // empty page.
                            if (0 < UIArenaRanking.m_ranklist.Count)
                                UIArenaRanking.m_startrank = UIArenaRanking.m_ranklist[0].Ranking;
                            else
                                UIArenaRanking.m_startrank = 0;
                        }
                    }
                }
            }
        }
        #endregion

        #region Stage&Spot
        public void EnterStageHandler(JObject p_JObject)
        {
            // Stage entry answers are applied only while one of the three gate pages is current;
            // otherwise the packet is ignored.
            if (GALRALIX.UI.GetCurrentPage() != "DungeonGate" && GALRALIX.UI.GetCurrentPage() != "DungeonGate_Event" && GALRALIX.UI.GetCurrentPage() != "Raid_SpotList")
                return;

            EnterStagePacket packet = p_JObject.ToObject<EnterStagePacket>();

            if (ContentsErrorCode.SUCCESS == packet.ErrorCode)
            {
                // On success the tick events are parsed from the packet's string form, and max
                // tick, party members and leader skill are set before the total kick count is
                // worked out.
                List<StageTickEvent> cur = StageTickListParse.StringToStageTickEvent(packet.TickList);
                DungeonManager.Instance.TickEventList = cur;
                DungeonManager.Instance.m_maxtick = (int)packet.MaxTick;
                DungeonManager.Instance.SetPartyMember(packet.FollowerList);
                DungeonManager.Instance.UpdatePlayerLeaderSkill();
                DungeonManager.Instance.m_totalkickcount = 0;

                foreach (StageTickEvent it in cur)
                {
                    if (null == it.EncounterMonsterInfo)
                        continue;

                    for (int i = 0; i < it.EncounterMonsterInfo.MobList.Count; ++i)
                    {
                        // Each mob id packs fields into a long: bits 32 and up, cast to short,
                        // give the table id, and bits 16 to 23 give the enemy type. Example: (5L
                        // << 32) | (1L << 16) gives table id 5 and type value 1.
                        long enemyid = it.EncounterMonsterInfo.MobList[i];
                        int tableId = (short)(enemyid >> 32);
                        EnemyType type = (EnemyType)((enemyid >> 16) & 0xff);

                        if (EnemyType.MONSTER == type)
                        {
                            int idx = tableId;
                            Monster_Data m = DSTableDB.Monster.rowsByID[idx];
                            // Each monster or mercenary adds the kick point of its grade, using
                            // index grade minus 1, so grade 1 reads kickpoint[0].
                            DungeonManager.Instance.m_totalkickcount += DungeonManager.kickpoint[(int)m.GRADE - 1];
                        }
                        else if (EnemyType.MERCENARY == type)
                        {
                            int idx = tableId;
                            Mercenary_Data m = DSTableDB.Mercenary.rowsByID[idx];
                            DungeonManager.Instance.m_totalkickcount += DungeonManager.kickpoint[(int)m.GRADE - 1];
                        }
                    }
                }

                // The total is kept at least 1, for example when no encounter lists any monster.
                if (0 >= (int)DungeonManager.Instance.m_totalkickcount)
                {
                    DungeonManager.Instance.m_totalkickcount = 1;
                }


                // A raid stage also sends a separate raid enter request.
                if (DungeonManager.Instance.IsRaid)     //레이드 입장 패킷은 별도로 전달.
                {
                    RaidStageEnterReqPacket sendPacket = new RaidStageEnterReqPacket();
                    GALRALIX.Server.Send(sendPacket);
                }

                GALRALIX.UI.ShowConnecting(false);

                // Only non-user battles reset the dungeon and start the waiting screen for
                // "Dungeon".
                if ( !DungeonManager.Instance.IsUserBattle )
                {
                    Dungeon.m_reset = true;
                    UISystemPage.Instance.m_waiting.Init("Dungeon");
                }
            }
            else
            {
                GALRALIX.UI.ShowConnecting(false);
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
                // On failure the party popup's starting flag is reset after the error is shown.
                UIPartyPopup.m_starting = false;
            }
        }

        public void StageFinishAnsHandler(JObject p_JObject)
        {
            // Answers that arrive when the Dungeon page is not current are ignored.
            if (GALRALIX.UI.GetCurrentPage() != "Dungeon")     //던전이 아닌 곳에서 혹시 던전을 끝낸다거나 던전이 끝나기 전에 페이지를 이탈했다면 무시.
                return;

            GALRALIX.UI.HideAllDialog();

            // The pending stage finish send state is reset before the result is stored, and cached
            // monster images are released.
            Dungeon.Instance.InitSendStageFinishPacket();

            StageFinishAnsPacket packet = p_JObject.ToObject<StageFinishAnsPacket>();
            DungeonManager.Instance.StageFinishResult = packet;
            ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);      //리소스 많이 쓰니까 클리어 해버리자.

            // An error is shown but processing continues, so the dungeon still moves to its end
            // state.
            if (ContentsErrorCode.SUCCESS != packet.ErrorCode)
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }

            DungeonManager.Instance.CheckExpiredRaidEvent();

            // When a raid is open, this is a raid, and the current tick has passed max tick, a
            // raid finish request with the stage id is sent and the handler returns, leaving the
            // end state for the raid answer.
            if (DungeonManager.IsRaidOpen && DungeonManager.Instance.IsRaid && DungeonManager.Instance.m_currenttick > DungeonManager.Instance.m_maxtick)
            {
                GALRALIX.UI.ShowConnecting();
                Dungeon.m_stagefinishpacket = new RaidStageFinishReqPacket();
                Dungeon.m_stagefinishpacket.StageId = (int)DungeonManager.Instance.m_stagetabledata.ID; //아이디를 추가하자.
                GALRALIX.Server.Send(Dungeon.m_stagefinishpacket);
                return;
            }

            // Any raid result from before is cleared so the end screen shows only the normal stage
            // result.
            DungeonManager.Instance.RaidStageFinishResult = null;
            GALRALIX.UI.ShowConnecting(false);
            Dungeon.Instance.ChangeState(DungeonState.End);
            UISystemPage.Instance.m_uiChat.Close();
        }

        public void FullStageInfoHandler(JObject jobj)
        {
            FullStageInfoPacket info = jobj.ToObject<FullStageInfoPacket>();
            // 웨이브던전 스테이지별 클리어수 최초 저장
            PlayerData.Instance.ResetStageClearInfo(info.FullStageInfo, info.IsFirst);
        }
        
        public void UpdateStageClearCountHandler(JObject p_JObject)
        {
            UpdateStageClearCountPacket info = p_JObject.ToObject<UpdateStageClearCountPacket>();
            // 웨이브던전 스테이지별 클리어수 업데이트
            foreach (var stage in info.UpdateStageDataList)
            {
                // Stage entries and spot entries are applied one by one; entries not listed keep
                // their current counts.
                PlayerData.Instance.SetStageClearInfo(stage);
            }

            foreach (var spotinfo in info.UpdateSpotInfoList)
            {
                PlayerData.Instance.SetSpotClearCount(spotinfo.SpotId, spotinfo.ClearCount);
            }
        }

        public void FullSpotInfoHandler(JObject p_JObject)
        {
            FullSpotInfoPacket packet = p_JObject.ToObject<FullSpotInfoPacket>();
            // Full spot info replaces the spot clear data; IsFirst is passed to PlayerData.
            PlayerData.Instance.ResetSpotClearInfo(packet.SpotClearInfo, packet.IsFirst);
        }

        public void UpdateSpotInfoHandler(JObject p_JObject)
        {
            UpdateSpotInfoPacket packet = p_JObject.ToObject<UpdateSpotInfoPacket>();
            PlayerData.Instance.SetSpotClearCount(packet.SpotId, packet.ClearCount);

            // After a spot is cleared more than once, a review prompt may be armed.
            // Random.Range(0, 100) gives 0 to 99, so chance < 10 holds 10 times in 100. The prompt
            // also needs the current day of the month to differ from ReviewCheckDay.
            if( 1 < packet.ClearCount )
            {
                int now = System.DateTime.Now.Day;

                int chance = UnityEngine.Random.Range(0, 100);


                if (OptionData.Instance.ReviewCheckDay != now && chance < 10 /* review on/off chance */ )
                {
                    OptionData.Instance.ShowReview = true;
                }
            }
        }

        public void SpotInfoHandler(JObject jobj)
        {
            // 던전의 스팟에 대한 정보를 서버로부터 수신 받음
            SpotInfoPacket spotinfo = jobj.ToObject<SpotInfoPacket>();
            // Spot info is handed to DungeonManager as it arrives.
            DungeonManager.Instance.SetSpotInfo(spotinfo.SpotInfo);
        }

        public void SendEventDungeonListHandler(JObject jobj)
        {
            // 이벤트던전 리스트 수신
            SendEventDungeonListPacket packet = jobj.ToObject<SendEventDungeonListPacket>();
            // The event dungeon list is replaced with the server's list.
            DungeonManager.Instance.SetEventDungeonData(packet.EventDungeonDataList);
        }

        public void SendUpdateEventDungeonListHandler(JObject jobj)
        {

            SendUpdateEventDungeonListPacket packet = jobj.ToObject<SendUpdateEventDungeonListPacket>();
            // Partial event dungeon updates go through UpdateEventDungeonData rather than the full
            // replace.
            DungeonManager.Instance.UpdateEventDungeonData( packet.EventUpdateDungeonDataList );
        }
        #endregion
        #region Update UserStateInfo
        /// <summary>
        /// 던전 진행 중 플레이어의 정보를 갱신한다.
        /// </summary>
        /// <param name="p_JObject"></param>
        public void UpdateStaminaHandler(JObject p_JObject)
        {
            UpdateStaminaPacket packet = p_JObject.ToObject<UpdateStaminaPacket>();

            // The server regen time is converted to UTC and then to client time before it is
            // stored, and ApUpdate recalculates stamina from it. The spot popup is then flagged to
            // redraw.
            PlayerData.Instance.LastApRegenTime = DungeonManager.AdjustToClientTime( packet.RegenTime.ToUniversalTime() );
            PlayerData.Instance.additionalap = (int)packet.AdditionalStamina;
            PlayerData.Instance.ApUpdate(true);
            UIDungeonSpotPopup.m_updatestamina = true;

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateRubitHandler(JObject p_JObject)
        {
            UpdateRubitPacket packet = p_JObject.ToObject<UpdateRubitPacket>();
            int prevcount = PlayerData.Instance.Rubit;
            PlayerData.Instance.Rubit = packet.Total;
            // The gain effect plays only when the total rose, the top info bar is active, and at
            // least 2 seconds have passed since the previous Rubit update. The time is reset on
            // every update, not only when the effect plays: updates at 0, 1 and 2.5 seconds play
            // the effect once, at 0, because 2.5 is only 1.5 seconds after 1.
            if (PlayerData.Instance.Rubit > prevcount && UISystemPage.Instance.TopPlayerInfo.activeSelf)
            {
                if ((System.DateTime.Now - rubitfxtime).TotalSeconds >= 2)
                {
                    DSUtil.AddEffect(UISystemPage.Instance.gameObject, "FX_DRINK_01", 222, 385);
                }
            }
            rubitfxtime = System.DateTime.Now;

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateExpLevelHandler(JObject p_JObject)
        {
            // Level and exp updates are ignored until the prologue tutorial flag is set.
            if(false == PlayerData.Instance.GetTutorialFlag( TutorialType.PROLOGUE ))
                return;

            UpdateExpLevelPacket packet = p_JObject.ToObject<UpdateExpLevelPacket>();
            PlayerData.Instance.EXP = packet.Exp;
            // The level is cast to int and then to DSInt before UpdateLevel recalculates anything
            // that depends on it.
            PlayerData.Instance.m_level = (DSInt)(int)packet.Level;
            PlayerData.Instance.UpdateLevel();

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateMagicStoneHandler(JObject p_JObject)
        {
            UpdateMagicStonePacket packet = p_JObject.ToObject<UpdateMagicStonePacket>();
            // The previous total is read before both parts change, so the gain check compares
            // totals. The effect uses the same 2-second spacing as Rubit.
            int prevcount = PlayerData.Instance.MagicStoneTotal;

            PlayerData.Instance.MagicStoneCash = packet.CashTotal;
            PlayerData.Instance.MagicStoneNormal = packet.Total;
            if (PlayerData.Instance.MagicStoneTotal > prevcount && UISystemPage.Instance.TopPlayerInfo.activeSelf)
            {
                if ((System.DateTime.Now - stonefxtime).TotalSeconds >= 2)
                {
                    DSUtil.AddEffect(UISystemPage.Instance.gameObject, "FX_DRINK_01", 222, 441);
                }
            }
            stonefxtime = System.DateTime.Now;

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateInvenSlotHandler(JObject p_JObject)
        {
            UpdateInvenSlotPacket packet = p_JObject.ToObject<UpdateInvenSlotPacket>();

            // 아이템 최대 인벤토리 수 갱신
            PlayerData.Instance.MaxItemInventory = packet.TotalSlotCount;

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdatePetSlotHandler(JObject p_JObject)
        {
            UpdatePetSlotPacket packet = p_JObject.ToObject<UpdatePetSlotPacket>();

            // 펫 최대 인벤토리 수 갱신
            PlayerData.Instance.MaxPetInventory = packet.TotalSlotCount;

            PlayerData.Instance.SaveDataToFile();
        }

        public void UpdateRoundCountHandler(JObject p_JObject)
        {
            UpdateStageRoundPacket packet = p_JObject.ToObject<UpdateStageRoundPacket>();
            // The round count is overwritten and saved.
            PlayerData.Instance.StageRound = packet.NewRoundCount;
            PlayerData.Instance.SaveDataToFile();
        }
        #endregion

        #region Etc Packets

        /// <summary>
        /// Enough UserData packets are passed to start a session
        /// </summary>
        /// <param name="p_JObject">Passed Packet</param>
        public void UserFullDataEndHandler(JObject p_JObject)
        {
            GALRALIX.UI.ShowConnecting();

            // Marks the end of a full data transfer: PlayerData is saved with true, and
            // verification waiting ends.
            PlayerData.Instance.SaveDataToFile(true);

            GALRALIX.UI.ShowConnecting(false);
            // 받기가 끝났을 때 데이터는 무결성 상태라고 판단할 수 있다.
            UserData.m_waitingverify = false;

            // When the last verify type was ALL, the friend list renewal time is reset, FirstLogin
            // is cleared and the user logs in again with LoginType.CHEAT, so UserLoginDataHandler
            // follows its first-login path again.
            if (UserData.m_lastverifytype == VerifyDataErrorType.ALL)
            {
                FriendManager.Instance.ResetFriendListRenewalTime();
                ServerMgr.Instance.FirstLogin = false;
				LoginManager.instance.UserLogin( LoginType.CHEAT );	// login with reset
            }
        }

		/// <summary>
		/// tutorial packet sent from server
		/// </summary>
		/// <param name="p_JObject">Passed Packet</param>
		public void UpdateTutorialResultHandler( JObject p_JObject )
		{
            UpdateTutorialResultPacket packet = p_JObject.ToObject<UpdateTutorialResultPacket>();
			// NewProgress is narrowed to int and then widened to long before being stored as the
			// tutorial flags, so only a 32-bit value reaches PlayerData.
			PlayerData.Instance.SetTutorialFlags( (long)(int)packet.NewProgress );
		}

        #endregion

        #region Disconnect Packets
        public void RegisterServerIpHandler(JObject p_JObject)
        {
            RegisterServerIpPacket packet = p_JObject.ToObject<RegisterServerIpPacket>();
            // The server IP is saved as the previous connection info through ServerMgr.
            ServerMgr.Instance.SaveBeforeConnectionInfo(packet.ServerIP);
        }

        public void ResetFriendCoolTimeHandler(JObject jobj)
        {
            ResetFriendCoolTimePacket packet = jobj.ToObject<ResetFriendCoolTimePacket>();

            // Cooldown ends are moved to client time; ids that match no friend are skipped.
            foreach (var it in packet.CoolTimeList)
            {
                FriendData friendData = FriendManager.Instance.GetFriendData(it.UserUID);

                if (friendData != null)
                    friendData.EndCoolTime = DungeonManager.AdjustToClientTime(it.EndCoolTime);
            }
        }

        public void SimpleMessageHandler(JObject jobj)
        {
            // Pending packets are dropped and the connecting indicator is closed before the
            // server's text is shown in an OK dialog.
            ServerMgr.Instance.RemovePacketAll();
            GALRALIX.UI.ShowConnecting(false);

            SimpleTextPacket packet = jobj.ToObject<SimpleTextPacket>();
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, packet.Message);
        }

        public void ReturnToMainHandler(JObject p_JObject)
        {
            ReturnToMainPacket packet = p_JObject.ToObject<ReturnToMainPacket>();

            if (packet != null)
            {
                // A machine change finishes the migration; any other reason shows the
                // return-to-main dialog with its callback.
                if (packet.Reason == ReturnToMainReason.BY_MACHINE_CHANGE)
                {
                    DungeonManager.Instance.MigrationComplete();
                }
                else // 다른데서 로그인 / 캐릭터를 생성 했을 경우 여기로 온다
                {
                    string msgReturnMain = DSUtil.OutputString("RETURN_TO_MAIN", StringTableType.UI);
                    GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msgReturnMain, true
                        , ServerCallBackFuncs.ReturnToMain_Dialog);
                }
            }
        }

        #endregion


        public void StartTutorialAnsHandler(JObject jobject)
        {
            // Ignored unless the tutorial is waiting for an offer. The offer list is stored, an
            // already-given result jumps to showing the offer, and the offer dialog is then
            // hidden.
            if (!UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitOffer))
                return;

            StartTutorialAnsPacket packet = jobject.ToObject<StartTutorialAnsPacket>();

            UISystemPage.Instance.m_offerdlg.m_offerlist = packet.OfferList;
            if(packet.Result == ContentsErrorCode.ALREADY_GIVEN_TUTORIAL_ITEMS)
                UISystemPage.Instance.m_tutorial.JumpShowOffer();
            UISystemPage.Instance.m_offerdlg.HideOffer();
        }

        public void CompletedTutorialAnsHandler(JObject jobject)
        {
            CompletedTutorialAnsPacket packet = jobject.ToObject<CompletedTutorialAnsPacket>();

            // The reward list is stored in the offer dialog and then shown.
            UISystemPage.Instance.m_offerdlg.m_offerlist = packet.RewardList;           
            UISystemPage.Instance.m_offerdlg.ShowOffer();
        }

        /// <summary>
        /// 보상 대화창에서 획득 버튼을 누르면 서버로 호출된다.
        /// </summary>
        /// <param name="jobject"></param>
        public void WriteReviewRewardAnsHandler(JObject jobject)
        {
            WriteReviewRewardAnsPacket packet = jobject.ToObject<WriteReviewRewardAnsPacket>();

            // The banner dialog is closed first in every case.
            UISystemPage.Instance.DialogBanner.gameObject.SetActive(false);

            // An already-claimed result is saved locally as rewarded, so it is not offered again,
            // and the message is then shown; other failures only show the message.
            if (packet.Result == ContentsErrorCode.ALREADY_REVIEW_REWARD)
            {
                PlayerData.Instance.IsReviewReward = true;
                PlayerData.Instance.SaveDataToFile();
                DSUtil.ShowShareErrorMessage(packet.Result);

                return;
            }

            if (packet.Result != ContentsErrorCode.SUCCESS)
            {
                DSUtil.ShowShareErrorMessage(packet.Result);
                return;
            }

            PlayerData.Instance.IsReviewReward = true;
            PlayerData.Instance.SaveDataToFile();

            // On success the reward flag is saved and stones are granted through BroadCastingMgr,
            // then the URL stored under the uppercased key "PLAYSTORE" in the URL table is opened.
            BroadCastingMgr.instance.SetReviewStoneProvide();
            
            Application.OpenURL(DSTableDB.Url.rowsByID["PlayStore".ToUpper()].URL );
        }

        public void UpdateAdventurePointHandler(JObject jobject)
        {
            UpdateAdventurePointPacket packet = jobject.ToObject<UpdateAdventurePointPacket>();
            // The adventure point total is replaced and the token entry UI is flagged to redraw.
            PlayerData.Instance.m_advpoint = (DSInt)packet.Total;
            UIUseTokenEnter.m_updateui = true;
        }

        public void OtherGivenAdventurePointHandler(JObject jobject)
        {
            OtherGivenAdventurePointPacket packet = jobject.ToObject<OtherGivenAdventurePointPacket>();
            // Points given by another player are kept whole on DungeonManager.
            DungeonManager.Instance.m_givenadp = packet;
        }

        public void MachineChangePasswordHandler(JObject jobject)
        {
            MachineChangePasswordPacket packet = jobject.ToObject<MachineChangePasswordPacket>();
            // The machine change password is stored as given on PlayerData.
            PlayerData.Instance.m_machinechangepassword = packet.Password;
        }

        public void RaidVerifyUserDataAnsHandler(JObject jobj)
        {
            RaidVerifyUserDataAnsPacket packet = jobj.ToObject<RaidVerifyUserDataAnsPacket>();

            // Only failures of the raid data check are shown.
            if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }
        }

        public void UpdateStaminaPointAnsHandler(JObject jobj)
        {
            UpdateStaminaPointAnsPacket packet = jobj.ToObject<UpdateStaminaPointAnsPacket>();
            // The stamina item count is replaced with the server value.
            PlayerData.Instance.m_staminaitem = (DSInt)packet.StaminaPoint;
        }

        public void UpdateGachaTokenAnsHandler(JObject jobj)
        {
            UpdateGachaTokenAnsPacket packet = jobj.ToObject<UpdateGachaTokenAnsPacket>();
            // Adds the token amount or overwrites it, keyed by item table id, so the map always
            // holds the latest amount.
            if (PlayerData.Instance.m_gachatokenmap.ContainsKey(packet.ItemTableId))
            {
                PlayerData.Instance.m_gachatokenmap[packet.ItemTableId] = packet.Amount;
            }
            else
            {
                PlayerData.Instance.m_gachatokenmap.Add(packet.ItemTableId, packet.Amount);
            }
        }

        private void InitPacketHandler()
        {
            // The array size sets the upper bound for packet ids: every registered enum value must
            // be lower than its length.
            PacketHandlerTable = new Action<JObject>[1123];
            try
            {
                foreach( PacketIdEnum value in Enum.GetValues(typeof(PacketIdEnum)) )
                {
                    // Any name containing "CS_" is a client-to-server id and gets no handler.
                    if (value.ToString().Contains("CS_"))
                        continue;

                    // Every "Id" substring and the "SC_" prefix are removed and "Handler" is
                    // added; for example SC_XxxId becomes XxxHandler. Names that contain "Id"
                    // elsewhere lose that part too.
                    string funcname = value.ToString().Replace("Id", string.Empty).Replace("SC_", string.Empty);
                    funcname += "Handler";

                    // Only public instance methods are matched, so private helpers such as
                    // GetStageName are never registered; ids without a matching method are
                    // skipped.
                    MethodInfo mi = this.GetType().GetMethod(funcname, BindingFlags.Public | BindingFlags.Instance);
                    if (mi==null)
                        continue;

                    // The delegate is bound to this instance, so handlers run against this User's
                    // fields.
                    Action<JObject> packethandler = (Action<JObject>)Delegate.CreateDelegate(typeof(Action<JObject>), this, mi);
                    PacketHandlerTable[(int)value] = packethandler;
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop, leaving later ids unregistered, and is logged
                // through Unity.
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Make Connection using IPAdress
        /// </summary>
        public void ConnectTo(IPEndPoint ep)
        {
            // The endpoint is stored for Reconnect, and a new Session tied to this User is created
            // and connected.
            ConnectServerIP = ep;
            MySession = new Session(this);
            MySession.Connect(ConnectServerIP);
            Log.Normal(Log.Category.General, "IPadress Connet");
        }
        /// <summary>
        /// Make Connection using Host name and Post 
        /// </summary>
        public void ConnectTo(string hostName, int port)
        {
            // The host and port are stored for Reconnect; the old session field is replaced by the
            // new Session.
            hostAdress = hostName;
            hostPost = port;
            MySession = new Session(this);
            MySession.Connect(hostAdress, hostPost);
            Log.Normal(Log.Category.General, "Host Connet");
        }

        /// <summary>
        /// Start Reconnection
        /// </summary>
        public void Reconnect()
        {
            // Returns when no endpoint was stored and the host name is shorter than 2 characters,
            // that is, when no target is known.
            if (null == ConnectServerIP && hostAdress.Length < 2)
                return;

            // The old session is disconnected before a new one is created, so two sessions are
            // never connected at once.
            MySession.Disconnect();
            MySession = new Session(this);
            Log.Normal(Log.Category.General, "Start Reconnet");
            // A host name longer than 2 characters takes priority; otherwise the stored endpoint
            // is used.
            if (hostAdress.Length > 2)
            {
                MySession.Connect(hostAdress, hostPost);
                Log.Normal(Log.Category.General, "Host Reconnet");
            }
            else
            {
                MySession.Connect(ConnectServerIP);
                Log.Normal(Log.Category.General, "IPadress Reconnet");
            }
        }

        /// <summary>
        /// Start sending
        /// </summary>
        public void Send(PacketBase packet)
        {
            // Packets sent before any ConnectTo call are dropped silently.
            if (MySession != null)
            {
                MySession.Send(packet);
            }
        }
    }
}
