/*
 * Tests for item creation from table rows, class parsing and the class cycle, skill effect
 * duration lookup, pet set sort orders, and scene cache eviction. The item test fills the static
 * DSTableDB tables before calling ItemData.CreateItem, because CreateItem reads its row and sell
 * settings from those tables. The scene test works on the SceneManager singleton, so
 * EngineHost.Init must run before SceneManager.Instance is used.
 */
using System.Collections.Generic;
using System.IO;
using DS_ServerClient;
using UnityEngine;
using Xunit;

public class UtilsTests
{
	[Fact]
	public void ItemStatsKeepTheirValuesThroughDSIntArithmetic()
	{
		Item_Data row = new Item_Data
		{
			ID = 1001, NAME = "SWORD", CATEGORY = "ONEHAND", EQUIP_SLOT = "MAIN", GRADE = "RARE", CLASS = "rog",
			AREA_ATK = "False", NO_SELL = "FALSE", PRICE_GOLD = 250, REQUIRE_LEVEL = 10, MAX_REFINE = 5, ATK_TURN = 2,
		};
		row.STAT_NAME = new[] { "ATK", "HP", "NONE", "NONE", "NONE" };
		row.STAT_BASE = new DSInt[] { 30, 100, 0, 0, 0 };
		row.REFINE_STAT = new[] { "ATK", "NONE", "NONE" };
		row.REFINE_BASE = new DSInt[] { 5, 0, 0 };
		// The tables are replaced with fresh instances, so rows added by an earlier run cannot
		// collide with these Add calls.
		DSTableDB.Item = new Item_Table();
		DSTableDB.Item.rowsByNAME.Add(row.NAME, row);
		DSTableDB.SharedConfig = new SharedConfig_Table();
		DSTableDB.SharedConfig.rowsByNAME.Add("ITEM_SELL_RATE", new SharedConfig_Data { NAME = "ITEM_SELL_RATE", INTVALUE = 30 });
		DSTableDB.SharedConfig.rowsByNAME.Add("ITEM_SELL_REFINE_WEIGHT", new SharedConfig_Data { NAME = "ITEM_SELL_REFINE_WEIGHT", INTVALUE = 10 });

		ItemData item = ItemData.CreateItem("SWORD", 7, 3, 0, 2);

		// base 30 plus the refine stat 5 for each of the 2 levels above the first
		Assert.Equal(40, (int)item.m_ATK);
		Assert.Equal(100, (int)item.m_HP);
		Assert.Equal(12, (int)item.level);
		Assert.Equal(14, (int)item.maxlevel);
		Assert.Equal(2, (int)item.m_ATKTurn);
		// 250 * 30 / 100 = 75, times 1.2 for refine 3 = 90, times 2 items
		Assert.Equal(180, item.GetRubitSale());
		Assert.Equal(ItemGrade.RARE, item.ItemGrade);
		Assert.Equal(PetClass.ROG, item.m_class);
	}

	[Fact]
	public void ClassNamesAndTheClassTriangle()
	{
		Assert.Equal(PetClass.WAR, DSUtil.Str2Class("WAR"));
		// The lowercase "rog" is expected to parse the same as "ROG", which is also how the item
		// row's CLASS value reaches ROG.
		Assert.Equal(PetClass.ROG, DSUtil.Str2Class("rog"));
		Assert.Equal(PetClass.MAG, DSUtil.Str2Class("MAG"));
		Assert.Equal(PetClass.WAR, DSUtil.Str2Class(""));

		// WAR beats ROG, ROG beats MAG, MAG beats WAR (DungeonManager.GetClassAtk)
		Assert.Equal(PetClass.ROG, DSUtil.NextClass(PetClass.WAR));
		// NextClass is expected to wrap from the last class, MAG, back to WAR, and PrevClass to
		// step the other way.
		Assert.Equal(PetClass.WAR, DSUtil.NextClass(PetClass.MAG));
		Assert.Equal(PetClass.MAG, DSUtil.PrevClass(PetClass.WAR));
		Assert.Equal(PetClass.ROG, DSUtil.PrevClass(PetClass.MAG));
	}

	[Fact]
	public void ASkillsLongestEffectOfANameIsFoundWhateverFollowsIt()
	{
		// a heal for three turns, then a shorter one: the first is the longest (BuffEffectInfo.SetInfo)
		SkillEffectData lasting = new SkillEffectData { EffectName = SkillEffectName.HEAL, Base = new DSInt[] { 10 }, Duration = 3 };
		SkillEffectData brief = new SkillEffectData { EffectName = SkillEffectName.HEAL, Base = new DSInt[] { 10 }, Duration = 1 };
		SkillInfo skill = new SkillInfo(new DSSkillTableData { EFFECT = new[] { lasting, brief } }, null, 100, 1);
		// Both effects are HEAL, and only the Duration 3 entry counts as the longest, even though
		// a shorter one follows it.
		Assert.True(skill.IsLongestEffect(skill.m_effectlist[0]));
		Assert.False(skill.IsLongestEffect(skill.m_effectlist[1]));
	}

	static Pet_Set_Data Set(int id, int index, int rec)
	{
		return new Pet_Set_Data { ID = id, INDEX = index, REC_SET = rec };
	}

	[Fact]
	public void PetSetListsSortByIndexAndRecommendation()
	{
		List<Pet_Set_Data> all = new List<Pet_Set_Data> { Set(1, 30, 0), Set(2, 10, 2), Set(3, 20, 1), Set(4, 10, 1) };
		all.Sort(DSUtil.CompareAllPetSet);
		// Sets are expected in ascending INDEX order, with the higher REC_SET first on a tie: IDs
		// 2 (rec 2) and 4 (rec 1) share index 10, then 3 at index 20, then 1 at index 30.
		Assert.Equal(new[] { 2, 4, 3, 1 }, all.ConvertAll(s => (int)s.ID));

		List<Pet_Set_Data> recommended = new List<Pet_Set_Data> { Set(2, 10, 2), Set(3, 20, 1), Set(4, 10, 1) };
		recommended.Sort(DSUtil.CompareRecommendedPetSet);
		// Sets are expected in ascending REC_SET order, then by INDEX: 4 and 3 have rec 1 at
		// indexes 10 and 20, and 2 has rec 2.
		Assert.Equal(new[] { 4, 3, 2 }, recommended.ConvertAll(s => (int)s.ID));
	}

	[Fact]
	public void SceneCacheEvictsTheLeastRecentlyUsedSceneButNeverAReservedOne()
	{
		string dir = Directory.CreateTempSubdirectory("utils-scenes").FullName;
		EngineHost.Init(dir, Path.Combine(dir, "persistent"));
		SceneManager manager = SceneManager.Instance;
		manager.SetCacheCapacity(2);
		Scene common = manager.GetScene("Common");

		Scene a = manager.GetScene("Inn");
		Scene b = manager.GetScene("Item");
		// Fetching Inn again makes it the most recently used scene, so loading Friend evicts Item
		// instead.
		Assert.Same(a, manager.GetScene("Inn"));
		manager.GetScene("Friend");

		// Item was used least recently, so it went; Inn stayed
		Assert.Same(a, manager.GetScene("Inn"));
		Assert.NotSame(b, manager.GetScene("Item"));

		manager.SetCacheCapacity(1);
		manager.GetScene("Arena");
		// With capacity 1, loading Arena still leaves the cached Common instance in place.
		Assert.Same(common, manager.GetScene("Common"));
		Assert.True(common);
	}
}
