/*
 * Handles logging in and starting the offline prologue tutorial on a persistent singleton that is
 * created on demand. UserLogin fills a login packet from server, resource, device and option
 * state, decides packet encryption from a shared config row and sends the packet through a
 * coroutine. StartTutorial, when allowed, fakes the player's gear, pets and level, builds a guest
 * and host party, and loads tick events from a tutorial XML asset into DungeonManager. It then
 * opens the dungeon page.
 */
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using GALRALIX;
using DSEnum;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

using System.Xml;



public class LoginManager : MonoBehaviour {
	
	public bool IsVerifyData = false;
	
	private static LoginManager mInstance;
	/// <summary>
	/// Uses a scene instance if one exists; otherwise it creates a "_LoginManager" object that is
	/// kept across scene loads.
	/// </summary>
	public static LoginManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(LoginManager)) as LoginManager;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("_LoginManager");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<LoginManager>();
                }
            }
            return mInstance;
        }
    }
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnApplicationQuit()
	{
		mInstance = null;
		System.GC.Collect();
	}
	
	public void UserLogin( LoginType loginType )
	{
		LoginPacket Packet = new LoginPacket();
		Packet.MachineId = ServerMgr.Instance.MachineId;
		Packet.LoginType = loginType;
		Packet.ServerIP = ServerMgr.Instance.LoadBeforeConnectionInfo();
		Packet.Version = ResourceMgr.Instance.GetVersion();
		Packet.DeviceId = Bridge_Android.Instance.GetGCMRegId();
		Packet.IsIos = false;
		Packet.IsPushOn = OptionData.Instance.push;
		
		// Encryption stays off unless the ENCRYPTEDCOMMUNICATION row holds exactly "true" or
		// "TRUE"; any other casing, or a missing row, leaves it off.
		ServerMgr.Instance.IsUsePacketEncrypt = false;
		// Only a RECONNECT login sets IsFirstSend.
		if( loginType == LoginType.RECONNECT )
		{
			ServerMgr.Instance.IsFirstSend = true;
		}
		
		SharedConfig_Data table;
		if( DSTableDB.SharedConfig.rowsByNAME.TryGetValue( "ENCRYPTEDCOMMUNICATION", out table))
		{
			if(table.STRINGVALUE == "true" || table.STRINGVALUE=="TRUE")
			{
				ServerMgr.Instance.IsUsePacketEncrypt = true;
			}
		}		
		
		// Runs as a coroutine on this object, so it stops if this object is destroyed or disabled.
		StartCoroutine(GALRALIX.Server.SendAndWait(Packet, null));
	}
	
	/// <summary>
	/// Expects a TextAsset whose root element is named after filename, with one child element per
	/// event named filename plus "_Data"; each child needs TICK and EVENT attributes. Replaces
	/// DungeonManager's event list and sets m_maxtick to the largest tick found.
	/// </summary>
	void LoadTutorialSpawnData(string filename)
	{
		List<StageTickEvent> tickEventList = new List<StageTickEvent>();
		tickEventList.Clear();
		TextAsset asset = (TextAsset)ResourceMgr.Instance.LoadData(filename, ResourceType.TUTORIAL_SCRIPT) as TextAsset;

		XmlTextReader reader = new XmlTextReader(new StringReader(asset.text));
		// With a null resolver, external resources referenced by the XML are not resolved while
		// parsing.
		reader.XmlResolver = null;
		XmlDocument xdoc = new XmlDocument();
		xdoc.Load(reader);

		DungeonManager.Instance.m_maxtick = 0;
		
		XmlNode tick_list = xdoc.SelectSingleNode( filename );
		XmlNodeList tick_monster_list = tick_list.SelectNodes( filename+"_Data" );
		foreach(XmlNode recode in tick_monster_list)
		{	
			StageTickEvent tickEvent = new StageTickEvent();
			// The tick is parsed as an int and then narrowed to short, so values outside short
			// range wrap.
			tickEvent.Tick = (short)int.Parse(recode.Attributes["TICK"].Value);

			if(tickEvent.Tick > DungeonManager.Instance.m_maxtick)
				DungeonManager.Instance.m_maxtick = tickEvent.Tick;

			string eventType = recode.Attributes["EVENT"].Value;
			if( eventType == "MONSTER" )
			{
				tickEvent.EventType = DungeonEventType.EncounterMonster;
				tickEvent.EncounterMonsterInfo = new EncounterMonsterInfo();
				// Each event has up to three monsters; an ID of zero or less skips that slot, and
				// its LEVEL attribute is then not read.
				for(int j =1; j <= 3; ++j)
				{
					int iID = int.Parse(recode.Attributes["MONSTER" + j.ToString() +"ID"].Value);
					if(iID > 0)
					{
						int MobLevel = int.Parse(recode.Attributes["MONSTER" + j.ToString() +"LEVEL"].Value);
						// Puts the ID in the high 32 bits and the level, cut to a byte, in bits 24
						// to 31: ID 176 at level 15 gives (176 << 32) | 0x0F000000.
						tickEvent.EncounterMonsterInfo.MobList.Add((long)iID << 32 |
						                       (uint)((ushort)((byte)MobLevel << 8 | 0) << 16 | 0));
					}
				}
			}
			else if(eventType == "TRAPRIGHT")
			{
				// Trap events store TRAPDAMAGE in Value, while CHEST stores CHESTGOLD instead.
				tickEvent.EventType = DungeonEventType.RightTrapped;
				tickEvent.Value = int.Parse(recode.Attributes["TRAPDAMAGE"].Value);
			}
			else if(eventType == "TRAPLEFT")
			{
				tickEvent.EventType = DungeonEventType.LeftTrapped;
				tickEvent.Value = int.Parse(recode.Attributes["TRAPDAMAGE"].Value);
			}
			else if(eventType == "TRAPUP")
			{
				tickEvent.EventType = DungeonEventType.UpperTrapped;
				tickEvent.Value = int.Parse(recode.Attributes["TRAPDAMAGE"].Value);
			}
			else if(eventType == "TRAPDOWN")
			{
				tickEvent.EventType = DungeonEventType.LowerTrapped;
				tickEvent.Value = int.Parse(recode.Attributes["TRAPDAMAGE"].Value);
			}
			else if(eventType == "CHEST")
			{
				tickEvent.EventType = DungeonEventType.GatherRubit;
				tickEvent.Value = int.Parse(recode.Attributes["CHESTGOLD"].Value);
			}
			// An EVENT string that matches none of these is still added, with EventType and Value
			// left at their defaults.
			tickEventList.Add(tickEvent);
		}
		DungeonManager.Instance.TickEventList = tickEventList;
	}
	
	/// <summary>
	/// Takes the grade from the first Pet table row with this ID and returns null when there is
	/// none; the level is cut to a byte.
	/// </summary>
	private DS_ServerClient.PetInfo EquipTutorialPartyPet(int tableid, int level)
	{
		List<Pet_Data> Datalist= DSTableDB.Pet.SelectByID(tableid);
		if(Datalist.Count>0)
		{
			return new DS_ServerClient.PetInfo()
			{
				PetTableID = (short)tableid,
				Lv = (byte)level,
				Grade = (byte)Datalist[0].GRADE
			};
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns true only when the prologue was actually started.
	/// </summary>
	public bool StartTutorial()
	{
        string pageName = GALRALIX.UI.GetCurrentPage().ToString();
        // Runs only from the title page or the character change page.
        if (pageName != "Common_Title" && pageName != "Common_ChangeCharacter")
        {
            return false;
        }
        
		// A completed or already running prologue refuses to start again.
		if(UISystemPage.Instance.m_tutorial.PrologueCompleted || DungeonManager.Instance.m_prologueprogress) 
		{
			return false;
		}
		
		// Also requires the PROLOGUE tutorial flag to be clear.
		if( !PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) && !DungeonManager.Instance.m_prologueprogress )
		{
			/////////turorial info///////////////////////	
			Stage_Data table = DSTableDB.Stage.rowsByNAME["STAGE_TUTORIAL_01"];
			DungeonManager.Instance.m_dungeontype = DungeonType.Tutorial;
			DungeonManager.Instance.m_stagetabledata = table;
			
			///////equip default item/////////
			PlayerData.Instance.EquipTutorialItem(0, 49, 1);	//head
			PlayerData.Instance.EquipTutorialItem(1, 0, 1);	//chest
			PlayerData.Instance.EquipTutorialItem(2, 220031, 1);	//wq
			PlayerData.Instance.EquipTutorialItem(3, 200032, 1);	//sw
			PlayerData.Instance.EquipTutorialItem(5, 0, 1);	//hand
			PlayerData.Instance.EquipTutorialItem(4, 0, 1);	//leg
			
			////equip weapons pet////////
			PlayerData.Instance.EquipTutorialPet( 0, 3223, 30);
			PlayerData.Instance.EquipTutorialPet( 1, 6251, 20);
			PlayerData.Instance.EquipTutorialPet( 2, 3202, 20);
			PlayerData.Instance.EquipTutorialPet( 3, 6239, 20);
			PlayerData.Instance.EquipTutorialPet( 4, 213, 20);
			PlayerData.Instance.EquipTutorialPet( 5, 219, 20);
			
			///////////equip auto skill///////////
			PlayerData.Instance.EquipTutorialPotion(0,  500003);
			PlayerData.Instance.EquipTutorialPotion(1,  0);
			PlayerData.Instance.EquipTutorialPotion(2,  0);
			PlayerData.Instance.EquipTutorialPotion(3,  0);
			PlayerData.Instance.EquipTutorialPotion(4,  0);
			
			
			//user specific, defence/////////////
			PlayerData.Instance.m_level = 25;
			PlayerData.Instance.SetParameters();
			
			/////////party info FAKE////////////////
			List<DS_ServerClient.SharedUserData> multiple_party = new List<DS_ServerClient.SharedUserData>();
			
			SharedUserData guest_party  = new SharedUserData();
			guest_party.Level = 25;
			
			//wq/////////
			guest_party.EquippedItemList = new SharedItemData[6];
			guest_party.EquippedItemList[0] = new SharedItemData();
			guest_party.EquippedItemList[0].TableId = 60018;
			guest_party.EquippedItemList[0].Level = (byte)(int)1;
			
			////////pets///////
			guest_party.PetList = new DS_ServerClient.PetInfo[6];
			guest_party.PetList[0] = EquipTutorialPartyPet( 176, 15);
			guest_party.PetList[1] = EquipTutorialPartyPet( 180, 15);
			
			multiple_party.Add(guest_party);
			
			SharedUserData host_party  = new SharedUserData();
			host_party.Level = 25;
			
			/////////wq////////////
			host_party.EquippedItemList = new SharedItemData[6];
			host_party.EquippedItemList[0] = new SharedItemData();
			host_party.EquippedItemList[0].TableId = 120004;
			host_party.EquippedItemList[0].Level = (byte)(int)1;
			
			//////////pets///////////
			host_party.PetList = new DS_ServerClient.PetInfo[6];
			host_party.PetList[0] = EquipTutorialPartyPet( 168, 15);
			host_party.PetList[1] = EquipTutorialPartyPet( 172, 20);
						
			
			multiple_party.Add(host_party);
			// The guest is added before the host, so the guest sits at index 0 of the list.
			DungeonManager.Instance.SetPartyMember(multiple_party);

			///////////party icon///////
			DungeonManager.Instance.m_partyicon[0] = (Texture2D)ResourceMgr.Instance.LoadData("0001ICON_R2_MEDEA_01", ResourceType.MONSTER_ICON) as Texture2D;
			DungeonManager.Instance.m_partyicon[1] = (Texture2D)ResourceMgr.Instance.LoadData("0001ICON_R2_KRODINE_01", ResourceType.MONSTER_ICON) as Texture2D;

			/////////////load spawn data//////////
			LoadTutorialSpawnData("TUTORIAL_SPAWNDATA");
			
			// Set before the dungeon page is pushed, so a repeat call returns false at the earlier
			// check.
			DungeonManager.Instance.m_prologueprogress = true;
			GALRALIX.UI.ShowConnecting(false);
			
			Dungeon.m_reset = true;
			GALRALIX.UI.ClearAndPushPage(UIPage.Dungeon);
			return true;
		}
		
		return false;		
	}
}
