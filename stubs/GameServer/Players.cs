// Stand-in game server: each player's state by MachineId, kept in memory and in one JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using DS_ServerClient;
using Newtonsoft.Json;

namespace GameServer
{
	public class Player
	{
		public UserFullData Account = new UserFullData();
		public List<SharedItemData> Items = new List<SharedItemData>();
		public int[] EquipItemSlot = new int[(int)ItemEquipType.MAXCOUNT];
		public int[] UsableItemSlot = new int[(int)ConsumeItemEquipType.MAXCOUNT];
		public List<PetInfo> Pets = new List<PetInfo>();
		public int[] EquipPetIds = new int[30];
		public Dictionary<int, int> Spots = new Dictionary<int, int>();
		public Dictionary<int, int> Stages = new Dictionary<int, int>();
		public byte[] CollectionBits = new byte[500];
		public List<MailInfo> Mails = new List<MailInfo>();
		public int PresentPoint;
		public int PresentPointDay;
		public Dictionary<long, bool> Friends = new Dictionary<long, bool>();
		public Dictionary<long, bool> FriendRequests = new Dictionary<long, bool>();
		public PvpRecord Pvp = new PvpRecord();
		public int RaidPoint;
		public Dictionary<int, List<int>> SpotProgress = new Dictionary<int, List<int>>();
		public Dictionary<long, DateTime> PartyCoolTime = new Dictionary<long, DateTime>();
		public int GivenAdventurePoint;
		public StageRun Run;
		public List<int> GainPetIds = new List<int>();
		public string MachineChangePassword;
		public List<string> UsedCoupons = new List<string>();
		public int LoginBonusDay;
		public int LoginBonusCount;
		public bool PushOn = true;
		public string DeviceId;
	}

	public class PvpRecord
	{
		public short Tier;
		public int Point;
		public int BattleCount;
		public int WinCount;
		public short DuelCount;
		public int DuelDay;
		public List<PvpHistoryUser> History = new List<PvpHistoryUser>();
		public PvpMatch Match;
	}

	public class PlayerStore
	{
		public Dictionary<string, Player> Players = new Dictionary<string, Player>();
		public long NextUserId = 1;
		public int NextUid = 1;
		public List<RaidBoss> RaidBosses = new List<RaidBoss>();
		public HashSet<string> MovedMachines = new HashSet<string>();

		string m_path;
		static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace, Formatting = Formatting.Indented };

		public static PlayerStore Load(string path)
		{
			PlayerStore store = File.Exists(path) ? JsonConvert.DeserializeObject<PlayerStore>(File.ReadAllText(path), Settings) : new PlayerStore();
			store.m_path = path;
			return store;
		}

		public void Save()
		{
			string temp = m_path + ".tmp";
			File.WriteAllText(temp, JsonConvert.SerializeObject(this, Settings));
			File.Move(temp, m_path, true);
		}

		public Player Find(string machineId)
		{
			Player player;
			return machineId != null && Players.TryGetValue(machineId, out player) ? player : null;
		}
	}
}
