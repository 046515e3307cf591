// The client's own enums and constant holders.

public enum ArenaEventType
{
	None,
	PCEnemy,
	ChangeFloor,
	Clear
}

/// <summary>
/// Auto-battle speeds in percent of normal time, as DungeonManager.SetAuto takes them.
/// </summary>
public static class AutoType
{
	public const int OFF = 0;
	public const int GAUGE = 100;
	public const int SHORT = 200;
}

public enum BattleEvent
{
	None,
	NormalAttack,
	CriticalAttack,
	DefenceAttack,
	ShieldDefence,
	EvadeAttack,
	GuardBreak,
	DoubleAttack,
	AbnormalResist,
	ATKBUFF,
	DEFBUFF,
	DEFDEBUFF,
	HEAL,
	HASTE,
	SLOW,
	SLEEP,
	STUN,
	DoubleAttackUp,
	DmgUp,
	HpUp,
	CtReset,
	CtFull,
	ResistUp,
	Purify,
	DOT_POISON,
	DOT_BURN,
	DOT_FREEZE
}

public enum BattleMsg
{
	PlayerCutIn,
	PlayerFire,
	PlayerMelee,
	PlayerConsumeDP,
	PlayerSkill,
	PlayerAfterAttack,
	PlayerDamage,
	CheckPlayerCounter,
	EndPlayerCounterSkill,
	EnemyAction,
	EnemyJump,
	EnemyCounter,
	EnemyCounterEnd,
	EnemyAtkFX,
	EnemyMelee,
	EnemySkillFire,
	EnemySkillAttack,
	EnemyAfterAttack,
	EnemyDamage,
	EnlargeEnemyTurnUI,
	Delay,
	WaitReady,
	AddEffect,
	AddClassCutIn,
	ShowSkillTimer
}

public enum BattlePhase
{
	BattleStart,
	ShowString,
	ShowBalloon,
	TurnStart,
	UpdateInterval,
	CheckBuffDelete,
	DecideOrder,
	NextUnit,
	NPC,
	Player,
	CheckPlayerPhase,
	PlayerInput,
	CheckPlayerWeapon,
	PlayerEnd,
	NextTurn,
	End
}

public enum BattleSlotType
{
	PLAYER,
	FRIEND,
	PET,
	ITEM,
	ENEMY_PET,
	PVPENEMY
}

public enum DungeonType
{
	Normal,
	Party,
	Invade,
	Raid,
	RaidBoss,
	Arena,
	Duel,
	Tutorial
}

public enum DungeonUIZOrder
{
	UI_Level,
	UI_BossTurn
}

public enum GameScene
{
	LOGO,
	TITLE,
	TERMS,
	LOGIN,
	LOADING,
	Town,
	Dungeon
}

public enum ItemSelectMode
{
	EQUIP,
	SELL
}

/// <summary>
/// The eleven equip panel slots: gear 0 to 5 (below MAX_NUM), then the potion slots from POTION1,
/// CONSUMABLE1 to CONSUMABLE5 being usable-item slots 0 to 4.
/// </summary>
public enum ItemSlotIndex
{
	NONE = -1,
	PRIMARY,
	SECONDARY,
	UPPER,
	LOWER,
	ACC1,
	ACC2,
	CONSUMABLE1,
	CONSUMABLE2,
	CONSUMABLE3,
	CONSUMABLE4,
	CONSUMABLE5,
	MAX_NUM = CONSUMABLE1,
	POTION1 = CONSUMABLE1
}

/// <summary>
/// The label key is "STR_UI_ITEM_SORT" + value, and the pet guide uses SORT2, SORT7 and SORT8
/// for CATEGORY, RANK_D and RANK_A.
/// </summary>
public enum ItemSortType
{
	LOCK = 1,
	CATEGORY,
	UID_D,
	UID_A,
	LEVEL_D,
	LEVEL_A,
	RANK_D,
	RANK_A
}

/// <summary>
/// INVALID is 0, the value of an option not yet chosen, which UIDSLocalize waits out.
/// </summary>
public enum LanguageType
{
	INVALID,
	JP,
	MAX
}

/// <summary>
/// The first REQUIRE_PC (party size with the leader) that goes through the party popup.
/// </summary>
public enum PartyCheckType
{
	CHECK_SINGLE = 2
}

/// <summary>
/// The highest grade still treated as common: UIPetInfomation asks about rare pets above 2.
/// </summary>
public enum PetGrade
{
	E = 2,
	LEGEND = E
}

public enum PetGuideSortType
{
	INDEX,
	CATEGORY,
	RANK_D,
	RANK_A
}

public enum PetSelectMode
{
	EQUIP,
	MULTIEQUIP,
	SELL,
	BUNHAE
}

/// <summary>
/// Skill slot 0 of a pet, which UIStageDesc checks for the same warning.
/// </summary>
public enum PetSkill
{
	WINDFURY
}

/// <summary>
/// The six deck slots UIStageDesc checks.
/// </summary>
public enum PetSlotType
{
	SLOT_MAIN,
	SLOT_MAX = 6
}

/// <summary>
/// The label key is "STR_UI_ITEM_SORT" + value, as for ItemSortType.
/// </summary>
public enum PetSortType
{
	LOCK = 1,
	CATEGORY,
	UID_D,
	UID_A,
	LEVEL_D,
	LEVEL_A,
	RANK_D,
	RANK_A
}

public enum PlayerPhase
{
	CheckMainWeapon,
	MainWeapon,
	CheckSubWeapon,
	SubWeapon
}

public enum PlayState
{
	Town,
	Hero,
	Friend,
	Shop,
	Pet,
	Option,
	DungeonGate,
	EndDungeon
}

/// <summary>
/// Bundle files are parsed by name into these values (AssetBundleLoad).
/// </summary>
public enum ResourceType
{
	TABLE,
	TUTORIAL_SCRIPT,
	ITEM_ICON,
	MONSTER_ICON,
	MONSTER_IMAGE,
	FX,
	FXICON,
	REWARD,
	SKYBOX,
	STAGE_BANNER,
	BGM,
	VOICE,
	EFFECT
}

/// <summary>
/// Skill table EFFECT1/EFFECT2 values, parsed by name.
/// </summary>
public enum SkillEffectName
{
	NONE,
	ATTACK,
	DAMAGE,
	DAMAGE_WEAPON,
	FIXEDDAMAGE,
	INSTANT_DAMAGE,
	INSTANT_DAMAGE_WEAPON,
	HEAL,
	INSTANT_HEAL,
	INSTANT_REGEN_HEAL,
	BOOST_POTION_HEAL,
	BOOST_SKILL_HEAL,
	INSTANT_PURIFY,
	ATKBUFF,
	DEFBUFF,
	DEFDEBUFF,
	DF_BUFF,
	DFDMG_BUFF,
	DMG_BUFF,
	HP_BUFF,
	DMG_REDUCE,
	RESIST_BUFF,
	HASTE,
	SLOW,
	SLEEP,
	STUN,
	FLASH,
	IRONWALL,
	HITTHEMARK,
	HITTHEMARK2,
	REDUCE_SKILL_COOLTURN,
	INITIALIZE_SKILL_COOLTURN,
	AUTO_BATTLE
}

/// <summary>
/// Skill table EFFECT1_TYPE/EFFECT2_TYPE values, parsed by name.
/// </summary>
public enum SkillEffectType
{
	ABSOLUTE,
	RELATIVE,
	FLAT,
	SELF_ABSOLUTE,
	SELF_RELATIVE,
	TARGET_RELATIVE
}

/// <summary>
/// Skill table TARGET values, parsed by name.
/// </summary>
public enum SkillTaget
{
	SELF_SINGLE,
	SELF_AREA,
	TARGET_SINGLE,
	TARGET_AREA
}

/// <summary>
/// Skill table SKILL_TYPE values, parsed by name.
/// </summary>
public enum SkillType
{
	ACTIVE,
	CHAIN,
	COUNTER,
	LEADER
}

public enum StringTableType
{
	UI,
	NORMAL,
	ITEM,
	SKILL
}

/// <summary>
/// Bit index in the tutorial flags (22 bits) and the Tutorial table ID; 0 is no tutorial. The
/// compose page skips its cost in tutorial 13 and the build-up page in tutorial 16.
/// </summary>
public enum TutorialType
{
	None,
	PROLOGUE,
	PET_SET,
	ITEM_EQUIP,
	STAGE_ENTER,
	CLASS_CORRELATE,
	CHEST,
	STAGE_ENTER_REWARD,
	GACHA,
	GACHA_REWARD,
	RevivePotion,
	ARENA,
	ITEM_UPGRADE,
	PET_LEVEL_UP = 13,
	PET_SKILL_UP,
	PET_RANK_UP = 16,
	COLLECT_GET,
	COLLECT_GET_REWARD,
	SPOTOPEN,
	SPOTREWARD
}

/// <summary>
/// Page names as DSSceneManager.GetCurrentPage returns them.
/// </summary>
public static class UIPageType
{
	public const string Dungeon = "Dungeon";
	public const string DungeonGate = "DungeonGate";
}

public enum UITurnMode
{
	disappear,
	invisible,
	playerturn,
	playerchain,
	playercounter,
	enemycounter
}

public enum UnitType
{
	None,
	Player,
	PartyMember,
	MonsterEnemy,
	PCEnemy
}

public enum VoiceType
{
	Incoming,
	Skip,
	RecallTown1,
	RecallTown2,
	NormalHit,
	CriticalHit,
	MaxHit,
	TrapHit,
	TrapHit1,
	TrapHit2,
	TrapHit3,
	DotHit,
	NormalAttack,
	CriticalAttack,
	Evade,
	Guard,
	EvadeTrap1,
	EvadeTrap2,
	EvadeTrap3,
	Death,
	CriticalDeath,
	GameOver,
	Shrine,
	BattleWin,
	BattleLost,
	OpenBox,
	GainReward,
	LevelUp,
	RefineResult1,
	RefineResult2,
	RefineResult3,
	GrowupResult1,
	GrowupResult2,
	GrowupResult3,
	EnterStage,
	SpotClear,
	PetSelect,
	AttackSkill,
	BuffSkill,
	FriendAttackSkill,
	FriendBuffSkill
}

/// <summary>
/// Update is 0: UIRaidSpotList leaves its flag unset, and its first showing rebuilds the list.
/// </summary>
public enum WorldmapUpdate
{
	Update,
	NoUpdate,
	StageClear,
	SpotClear,
	RestoreSpotPopup
}

namespace DS_Enum
{
	/// <summary>
	/// Tutorial ids as the item refine page checks them, the same numbers as TutorialType.
	/// </summary>
	public enum TutorialFlag
	{
		ITEM_REFINE = (int)TutorialType.ITEM_UPGRADE
	}
}
