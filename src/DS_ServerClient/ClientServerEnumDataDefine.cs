/*
 * Declares the enumerations for game states, categories, results and error codes. Most count up
 * from 0 in declaration order. A few start at NONE = -1 so their first real member is 0, one
 * starts at 1, and one uses single-bit values. Inserting or reordering members shifts every later
 * value.
 */
namespace DS_ServerClient
{
    /// <summary>
    /// 0 is none of these: an item or pet gain, which the handler shows in its default branch.
    /// </summary>
    public enum BroadcastingType
    {
        /// <summary>
        /// Setting STAGE_CLEAR to 1 makes PLAYER_DIE 2, PVP_WIN 3 and ARENA_TIER 4.
        /// </summary>
        STAGE_CLEAR = 1,
        PLAYER_DIE,
        PVP_WIN,
        ARENA_TIER
    }

    /// <summary>
    /// The purchase steps in the order BillingMgr.NextStep walks them; each X_TO_SERVER comes just
    /// before the X it sends, since answers are compared with &lt;= and &gt;=.
    /// </summary>
    public enum CashProgressState
    {
        /// <summary>
        /// NONE is 0, BUY_REQUEST_SHOP_TO_SERVER 1, BUY_REQUEST_SHOP 2, and so on up to
        /// CONSUME_ITEM_RESPONSE 8. Adding a member between two steps moves every later step and
        /// changes the result of the ordered comparisons.
        /// </summary>
        NONE,
        BUY_REQUEST_SHOP_TO_SERVER,
        BUY_REQUEST_SHOP,
        BUY_RESPONSE_SHOP_TO_SERVER,
        BUY_RESPONSE_SHOP,
        CONSUME_ITEM_REQUEST_TO_SERVER,
        CONSUME_ITEM_REQUEST,
        CONSUME_ITEM_RESPONSE_TO_SERVER,
        CONSUME_ITEM_RESPONSE
    }

    public enum CashShopType
    {
        /// <summary>
        /// As the only member, GOOGLE is 0 and is also default(CashShopType); the same holds for
        /// SUCCESS and NORMAL in the next two enums.
        /// </summary>
        GOOGLE
    }

    public enum ChattingErrorType
    {
        SUCCESS
    }

    public enum ChattingLoginType
    {
        NORMAL
    }

    public enum ComposeSuccessType
    {
        GOOD,
        GREAT,
        AWSOME
    }

    /// <summary>
    /// SUCCESS is 0. Each name is also the suffix of its "STR_CAUTION_" message key.
    /// </summary>
    public enum ContentsErrorCode
    {
        /// <summary>
        /// The error codes after SUCCESS run from 1 to 26, ending with USED_FRIENDCODE. Renaming a
        /// member changes which caution message key is built from it.
        /// </summary>
        SUCCESS,
        ALL_CONSUMED_COUPON,
        ALREADY_BOUGHT_CASHITEM,
        ALREADY_DELETE_FRIEND,
        ALREADY_GIVEN_TUTORIAL_ITEMS,
        ALREADY_RAID_BOSS_ESCAPE,
        ALREADY_RAID_BOSS_REPULSE,
        ALREADY_RAID_BOSS_SUPPRESSION,
        ALREADY_REVIEW_REWARD,
        ALREADY_USED_COUPON,
        CANNOT_USE_SAME_SEASON_COUPON_GROUP,
        CANNOT_WORK_WITH_EQUIPPED_ITEM,
        DOUBT_DUPLICATE_CASHITEM_DATA,
        EXPIRED_COUPON,
        INVALID_CASH_STATE,
        INVALID_COUPON_CODE,
        INVALID_PASSWORD_LENGTH,
        INVALID_TARGET,
        INVALID_VALUE,
        INVITE_CODE_USE_SUCCESS,
        LEVEL_LIMIT_REFINE,
        NOT_ENOUGH_MAGICSTONE,
        NOT_ENOUGH_RUBIT,
        NOT_ENOUGH_STAMINA,
        NOT_SELL_EQUIPED_ITEM,
        NOTIFY_SERVER_CHECK,
        USED_FRIENDCODE
    }

    public enum DropItemType
    {
        NONE,
        ITEM,
        PET,
        DROPGROUP
    }

    public enum DungeonEventType
    {
        /// <summary>
        /// None is 0 and EndDungeon is 9.
        /// </summary>
        None,
        UpperTrapped,
        LowerTrapped,
        LeftTrapped,
        RightTrapped,
        EncounterMonster,
        GatherRubit,
        EncounterFabledMonster,
        Shrine,
        EndDungeon
    }

    public enum EnemyType
    {
        MONSTER,
        MERCENARY
    }

    public enum EventType
    {
        NONE,
        SPOT1,
        SPOT2,
        SPOT3,
        SPOT4,
        SPOT5,
        DAILY,
        RAID
    }

    public enum FriendListType
    {
        Friend,
        AcceptWait
    }

    public enum FullDataReason
    {
        NORMAL,
        CHEAT,
        NORMAL_INIT,
        CHEAT_INIT
    }

    public enum Gender
    {
        MALE,
        FEMALE
    }

    public enum GetDropItemType
    {
        NONE,
        GAMBLE,
        PRESENT,
        TRAINING,
        SPOT_REWARD,
        REWARD_BOX,
        STAGE_REWARD,
        STAGE_CLEAR,
        BUILDUP,
        COLLECTION
    }

    public enum InvasionState
    {
        PROGRESS,
        CALC_REWARD,
        CLOSED
    }

    public enum ItemCategory
    {
        /// <summary>
        /// With NONE at -1, DAGGER is 0, POTION 7, RUBIT 9 and ETC 18.
        /// </summary>
        NONE = -1,
        DAGGER,
        ONEHAND,
        TWOHAND,
        SHIELD,
        CHEST,
        LEG,
        ACC,
        POTION,
        MAGICSTONE,
        RUBIT,
        COLLECT,
        CASH,
        A_POINT,
        R_POINT,
        STAMINA,
        STAMINA_POINT,
        CHANGE_FACE,
        GACHA,
        ETC
    }

    public enum ItemEquipSlotType
    {
        NONE = -1,
        MAIN,
        SUB,
        BOTH,
        DEFAULT,
        /// <summary>
        /// MAX is 4, one past DEFAULT at 3.
        /// </summary>
        MAX
    }

    public enum ItemEquipType
    {
        NONE = -1,
        PRIMARY,
        SECONDARY,
        CHEST,
        LEGGINGS,
        ACCESSORIES1,
        ACCESSORIES2,
        /// <summary>
        /// MAXCOUNT is 6, the count of the entries from PRIMARY through ACCESSORIES2.
        /// </summary>
        MAXCOUNT
    }

    public enum ItemGrade
    {
        COMMON,
        RARE,
        LEGEND,
        UNIQUE,
        /// <summary>
        /// COMMON through UNIQUE are 0 to 3 and MAX_GRADE is 4. MonsterSubgrade uses the same names
        /// at the same values.
        /// </summary>
        MAX_GRADE
    }

    public enum LoginType
    {
        MAKE_USER,
        STANDARD_LOGIN,
        RECONNECT,
        CHEAT
    }

    public enum MailType
    {
        Normal,
        System,
        Etc,
        MAX_COUNT
    }

    public enum MonsterSubgrade
    {
        COMMON,
        RARE,
        LEGEND,
        UNIQUE,
        MAX_GRADE
    }

    public enum NewPetClass
    {
        /// <summary>
        /// WAR, LOG and MAG are 0 to 2 with MAX at 3. PetClass below also places WAR and MAG at 0
        /// and 2, but adds NONE = -1 and ends with MAXCOUNT.
        /// </summary>
        WAR,
        LOG,
        MAG,
        MAX
    }

    public enum PartyMemberType
    {
        NONE,
        PARTYMEMBER,
        STRANGER,
        MERCENARY
    }

    public enum PetClass
    {
        NONE = -1,
        WAR,
        ROG,
        MAG,
        MAXCOUNT
    }

    public enum PetSkillSlot
    {
        CHAIN1,
        CHAIN11,
        CHAIN111,
        CLASS1,
        CLASS11,
        CLASS111,
        COUNTER1,
        LEADER,
        /// <summary>
        /// SLOT_MAX is 8, equal to the number of members declared before it.
        /// </summary>
        SLOT_MAX
    }

    public enum PowerRank
    {
        /// <summary>
        /// SS is 0 and D is 5.
        /// </summary>
        SS,
        S,
        A,
        B,
        C,
        D
    }

    public enum PvpRoundType
    {
        NORMAL,
        PROMOTION,
        DEMOTION
    }

    public enum PvpType
    {
        DUEL,
        ARENA
    }

    public enum RaidBossResult
    {
        REPULSE,
        ESCAPE,
        SUPPRESSION,
        DEADLY,
        FAIL,
        FIND,
        /// <summary>
        /// NONE is last, at 6, so default(RaidBossResult) is REPULSE and not NONE.
        /// </summary>
        NONE
    }

    public enum RaidResultAward
    {
        FIND,
        MVP,
        LASTHIT,
        JOIN,
        FRIEND
    }

    public enum RefineSuccessType
    {
        NORMAL,
        JACKPOT,
        SUPER_JACKPOT
    }

    public enum ReturnToMainReason
    {
        BY_SYSTEM,
        BY_ADMIN,
        BY_MACHINE_CHANGE
    }

    public enum RewardBoxGrade
    {
        COMMON,
        RARE,
        UNIQUE
    }

    public enum SaleCashCategory
    {
        MAGICSTONE,
        GOODS,
        ITEM_INVEN,
        PET_INVEN,
        FRIEND_LIST,
        TREASURE,
        RECOVER_STAMINA
    }

    public enum SaleCashCostType
    {
        CASH,
        MAGICSTONE
    }

    public enum SaleCashPurchaseType
    {
        MAGICSTONE,
        RUBIT,
        ITEM_INVEN,
        PET_INVEN,
        FRIEND_LIST,
        POTION_AUTO_TURBO,
        RECOVER_STAMINA
    }

    public enum StageFinishReason
    {
        GIVE_UP,
        DEFEATED,
        CLEAR,
        SYSTEM_FAULT,
        TIMEOVER
    }

    /// <summary>
    /// SLOT_1 is 0 and MAXCOUNT (5) is the number of usable-item slots. NONE is not a slot.
    /// </summary>
    public enum ConsumeItemEquipType
    {
        NONE = -1,
        SLOT_1,
        SLOT_2,
        SLOT_3,
        SLOT_4,
        SLOT_5,
        MAXCOUNT
    }

    public enum UseItemType
    {
        UID,
        TABLEID
    }

    public enum UserGameState
    {
        Inn,
        InDungeon,
        InArena
    }

    public enum UserRelation
    {
        NONE,
        ME,
        FREIND,
        IM_ACCEPT_WAITING,
        OPPONENT_ACCEPT_WAITING
    }

    public enum UserStat
    {
        NONE,
        HP,
        ATK,
        DEF,
        ACC,
        EVA,
        HP_REGEN,
        STAMINA,
        BLK,
        DR,
        DEFRATE,
        MAX_STAMINA
    }

    public enum VerifyDataErrorType
    {
        /// <summary>
        /// ITEM 1, PET 2, DUNGEON 4 and STAGE 8 are single bits that can be combined with |.
        /// SPOTSTAGE is 4 | 8 = 12, and ALL is 1 | 2 | 4 | 8 = 15.
        /// </summary>
        NONE,
        ITEM,
        PET,
        DUNGEON = 4,
        STAGE = 8,
        SPOTSTAGE = DUNGEON | STAGE,
        ALL = 15
    }
}
