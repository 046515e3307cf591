/*
 * Builds, lays out and queries the set of enemies for the current battle through one scene-wide
 * instance set in Awake. CreateEnemies clears the old list, picks arena, duel, raid boss or
 * encounter setup from DungeonManager, then spaces the enemies in a centred row and randomises
 * each one's starting main-turn countdown. The Add methods create enemies from prefabs in
 * Resources, initialise them and append them to the shared list. The remaining members loop over
 * that list to pass on turn, UI and attack calls, or to derive targets from alive and sleep state,
 * grade and level.
 */
using System.Collections.Generic;
using UnityEngine;
using DS_ServerClient;

public class EnemyLayer : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so the most recently awakened instance wins; it is null until some EnemyLayer
    /// has awoken.
    /// </summary>
    private static EnemyLayer m_Instance;

    public static EnemyLayer Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Order matters: indexes into this list are what GetEnemy, GetIndex and the targeting
    /// properties exchange.
    /// </summary>
    List<Enemy> m_enemies = new List<Enemy>();

    void Awake()
    {
        m_Instance = this;
    }

    public void CreateEnemies()
    {
        // Destroys the previous battle's enemies first, so repeated calls rebuild the row instead
        // of adding to it.
        DeleteEnemies();

        if (DungeonManager.Instance.IsArena)
        {
            AddPCEnemy();
        }
        else if (DungeonManager.Instance.IsDuel)
        {
            AddDuelEnemy();
        }
        else if (DungeonManager.Instance.IsRaidBoss)
        {
            AddRaidBoss();
        }
        else
        {
            // Encounter battles read packed mob entries from the tick event list, one enemy per
            // entry, in list order.
            var tickevent = DungeonManager.Instance.GetTickEventList();
            var encinfo = tickevent.EncounterMonsterInfo;
            int index = 0;
            int count = encinfo.MobList.Count;
            while (count > 0)
            {
                long mobdata = encinfo.MobList[index];
                // Bits 32 and up hold the id, truncated to a signed short; bits 24 to 31 hold the
                // level, 16 to 23 the type, and 0 to 15 the dialog id. Example:
                // 0x00000005_0A01_0003 gives id 5, level 10, type 1, dialog 3.
                int enemyid = (short)(mobdata >> 32);
                EnemyType enemytype = (EnemyType)(int)((mobdata >> 16) & 0xff);
                int level = (int)((mobdata >> 24) & 0xff);
                if (DungeonManager.Instance.m_spotdata.LevelAdjusted)
                {
                    // A level-adjusted spot replaces every packed level with the spot's level.
                    level = DungeonManager.Instance.m_spotdata.Level;
                }
                int dialogid = (int)(mobdata & 0xffff);
                if (enemytype == EnemyType.MONSTER)
                {
                    AddMonsterEnemy(enemyid, level, dialogid, index);
                }
                else if (enemytype == EnemyType.MERCENARY)
                {
                    AddMercenaryEmeny(enemyid, dialogid);
                }
                // Entries whose type is neither monster nor mercenary create nothing, but index
                // still advances, so monster object names keep their list position.
                count--;
                index++;
            }
            // Cleared first so an encounter without a string id does not keep the previous
            // battle's text.
            DungeonManager.Instance.m_enemystring = string.Empty;
            if (encinfo.StringId > 0)
            {
                DungeonManager.Instance.m_enemystring = DSUtil.OutputString(encinfo.StringId, StringTableType.NORMAL);
            }
        }
        if (DungeonManager.Instance.IsUserBattle)
        {
            // User battles replace the caption with the first enemy's level and name.
            DungeonManager.Instance.m_enemystring = ("Lv." + m_enemies[0].m_level + " " + m_enemies[0].m_name);
        }

        {
            float width = 0;
            foreach (var enemy in m_enemies)
            {
                // Each enemy takes a slot of its width rounded up to a multiple of 160; a width of
                // 200 takes 320.
                width += (Mathf.CeilToInt(enemy.m_width / 160f) * 160);
                if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) == false)
                {
                    // Until the prologue tutorial flag is set, every enemy starts with a countdown
                    // of 3.
                    enemy.m_mainremain = 3;
                }
                else if ((int)enemy.m_adjustedstat.m_mainturn == 1)
                {
                    // Random.Range with ints excludes the upper bound, so a main turn of 1 gives 0
                    // or 1, and a main turn of N otherwise gives 0 to N-1.
                    enemy.m_mainremain = Random.Range(0, 2);
                }
                else
                {
                    enemy.m_mainremain = Random.Range(0, (int)enemy.m_adjustedstat.m_mainturn);
                }
            }

            // Starts at minus half the total and places each enemy at its slot's centre. Example:
            // slots 160 and 320 give a total of 480, so the centres are at -160 and 80.
            float pos = width / -2;
            foreach (var enemy in m_enemies)
            {
                float w = (Mathf.CeilToInt(enemy.m_width / 160f) * 160);
                enemy.transform.parent = transform;
                enemy.AdjustPosition(pos + w / 2);
                pos += w;
            }
        }
    }

    /// <summary>
    /// Returns null without creating anything when the mercenary id or its preset name is missing
    /// from the tables.
    /// </summary>
    Enemy AddMercenaryEmeny(int enemyid, int dialogid)
    {
        Mercenary_Data mercenarydata;
        if (DSTableDB.Mercenary.rowsByID.ContainsKey(enemyid) == false)
        {
            return null;
        }
        mercenarydata = DSTableDB.Mercenary.rowsByID[enemyid];

        Preset_Data record;
        if (DSTableDB.Preset.rowsByNAME.ContainsKey(mercenarydata.PRESET) == false)
        {
            return null;
        }
        record = DSTableDB.Preset.rowsByNAME[mercenarydata.PRESET];

        GameObject originalobject = Resources.Load("Monster/PCEnemy") as GameObject;
        GameObject go = (GameObject)Instantiate(originalobject);
        go.name = ("mercenary");

        PCEnemy pcenemy = go.GetComponent<PCEnemy>();
        pcenemy.SetMecernaryEnemy(mercenarydata, record, dialogid);

        m_enemies.Add(pcenemy);

        return pcenemy;
    }

    /// <summary>
    /// Public, so enemies can also be added outside CreateEnemies; the new enemy goes at the end of
    /// the list without being repositioned.
    /// </summary>
    public Enemy AddMonsterEnemy(int enemyid, int level, int dialogid, int index)
    {
        GameObject originalobject = Resources.Load("Monster/MonsterEnemy") as GameObject;
        GameObject go = (GameObject)Instantiate(originalobject);
        go.name = ("monster" + index);

        MonsterEnemy monsterenemy = go.GetComponent<MonsterEnemy>();
        monsterenemy.SetMonster(enemyid, level, dialogid);

        m_enemies.Add(monsterenemy);

        return monsterenemy;
    }

    Enemy AddPCEnemy()
    {
        GameObject originalobject = Resources.Load("Monster/PCEnemy") as GameObject;
        GameObject go = (GameObject)Instantiate(originalobject);
        go.name = ("pcenemy");

        PCEnemy pcenemy = go.GetComponent<PCEnemy>();
        pcenemy.SetPCEnemy(DungeonManager.Instance.m_duelopponent);

        m_enemies.Add(pcenemy);

        return pcenemy;
    }

    Enemy AddDuelEnemy()
    {
        GameObject originalobject = Resources.Load("Monster/PCEnemy") as GameObject;
        GameObject go = (GameObject)Instantiate(originalobject);
        go.name = ("pcenemy");

        PCEnemy pcenemy = go.GetComponent<PCEnemy>();
        pcenemy.SetPCEnemy(DungeonManager.Instance.m_duelopponent);

        m_enemies.Add(pcenemy);

        return pcenemy;
    }

    /// <summary>
    /// Takes id, level, dialog, max HP, current HP and display name from the static raid info, not
    /// from the encounter list.
    /// </summary>
    Enemy AddRaidBoss()
    {
        GameObject originalobject = Resources.Load("Monster/MonsterEnemy") as GameObject;
        GameObject go = (GameObject)Instantiate(originalobject);
        go.name = ("raidboss");

        MonsterEnemy monsterenemy = go.GetComponent<MonsterEnemy>();
        monsterenemy.SetMonster(DungeonManager.m_raidinfo.m_bosstableid, DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossdialogid);
        // Max HP goes into the base stats before UpdateParameters recomputes, and current HP is
        // assigned after it, then the slider is refreshed to show that value.
        monsterenemy.m_basestat.m_maxhp = (int)DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp;
        monsterenemy.UpdateParameters();
        monsterenemy.m_hp = (int)DungeonManager.m_raidinfo.m_curbossdata.BossHp;
        monsterenemy.UpdateHpSlider();

        m_enemies.Add(monsterenemy);

        DungeonManager.Instance.m_enemystring = DungeonManager.m_raidinfo.m_bossname;
        return monsterenemy;
    }

    public void DeleteEnemies()
    {
        foreach (Enemy enemy in m_enemies)
        {
            // Destroys the GameObjects and then clears the list, so no destroyed enemy stays
            // reachable by index.
            Destroy(enemy.gameObject);
        }
        m_enemies.Clear();
    }

    /// <summary>
    /// Appends to the caller's list without clearing it; order follows the enemy list.
    /// </summary>
    public void IntersectEnemy(Vector2 pos1, Vector2 pos2, List<Enemy> enemies)
    {
        foreach (Enemy enemy in m_enemies)
        {
            if (enemy.Intersect(pos1, pos2) == true)
            {
                enemies.Add(enemy);
            }
        }
    }

    /// <summary>
    /// True only when every enemy reports ready, and also true when the list is empty.
    /// </summary>
    public bool IsReady
    {
        get
        {
            foreach (Enemy enemy in m_enemies)
            {
                if (enemy.IsReady == false)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool IsReadyForEndBattle
    {
        get
        {
            foreach (Enemy enemy in m_enemies)
            {
                if (enemy.IsReadyForEndBattle == false)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void StartTurn()
    {
        foreach (Enemy enemy in m_enemies)
        {
            // Dead enemies are skipped and get no turn.
            if (enemy.IsDead == false)
            {
                enemy.StartTurn();
            }
        }
    }

    /// <summary>
    /// True when no enemy is alive, including when the list is empty.
    /// </summary>
    public bool CheckDefeated()
    {
        foreach (Enemy enemy in m_enemies)
        {
            if (enemy.IsDead == false)
            {
                return false;
            }
        }
        return true;
    }

    public Enemy GetEnemy(int index)
    {
        // Indexes outside the list give null instead of throwing.
        if (index < 0)
        {
            return null;
        }
        if (index < m_enemies.Count)
        {
            return m_enemies[index];
        }
        return null;
    }

    public int GetIndex(Enemy enemy)
    {
        for (int i = 0; i < m_enemies.Count; ++i)
        {
            if (m_enemies[i] == enemy)
            {
                return i;
            }
        }
        // -1 when the enemy is not in this layer's list.
        return -1;
    }

    public void SetTurnUI(bool flag)
    {
        foreach (Enemy enemy in m_enemies)
        {
            enemy.UpdateTurnUI(flag);
        }
    }

    public void EnableFinger(bool flag)
    {
        foreach (Enemy enemy in m_enemies)
        {
            enemy.EnableFinger(flag);
        }
    }

    /// <summary>
    /// Stops at the first enemy whose Attack returns true, so later enemies are not asked on that
    /// call.
    /// </summary>
    public bool EnemyAttack()
    {
        foreach (Enemy enemy in m_enemies)
        {
            if (enemy.Attack() == true)
            {
                return true;
            }
        }
        return false;
    }

    public bool UpdateNextInterval()
    {
        bool isdordered = false;
        // Unlike EnemyAttack, this calls every enemy and reports whether any returned true.
        foreach (Enemy enemy in m_enemies)
        {
            if (enemy.UpdateNextInterval() == true)
            {
                isdordered = true;
            }
        }
        return isdordered;
    }

    public void CheckDeleteBuff()
    {
        foreach (Enemy enemy in m_enemies)
        {
            enemy.CheckDeleteBuff();
        }
    }

    public int EnemyCount
    {
        get
        {
            return m_enemies.Count;
        }
    }

    // エネミー内のHPの最も大きい値を取得
    public int GetMaxHP
    {
        get
        {
            // Gives 0 for an empty list or when no HP is above 0.
            int maxhp = 0;
            foreach (Enemy enemy in m_enemies)
            {
                if ((int)enemy.m_hp > maxhp)
                {
                    maxhp = (int)enemy.m_hp;
                }
            }
            return maxhp;
        }
    }

    /// <summary>
    /// Gives the index of the one living enemy, or -1 when zero or several are alive.
    /// </summary>
    public int AliveEnemyIndex
    {
        get
        {
            int count = 0;
            int index = -1;
            for (int i = 0; i < m_enemies.Count; ++i)
            {
                if (m_enemies[i].IsDead == false)
                {
                    ++count;
                    index = i;
                }
            }
            if (count == 1)
            {
                return index;
            }
            return -1;
        }
    }

    // 生存エネミー数
    public int AliveEnemyCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < m_enemies.Count; ++i)
            {
                if (m_enemies[i].IsDead == false)
                {
                    ++count;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Picks the living, non-sleeping enemy with the lowest key grade*10000 + level*10 + subgrade;
    /// grade 2, level 15, subgrade 3 gives 20153. On equal keys the earlier index is kept, and -1
    /// means none qualifies.
    /// </summary>
    public int GetWeakestEnemy
    {
        get
        {
            int level = 99999999;
            int index = -1;
            for (int i = 0; i < m_enemies.Count; ++i)
            {
                if (m_enemies[i].IsDead == false && m_enemies[i].IsContain(SkillEffectName.SLEEP) == false)
                {
                    int gradelevel = (int)m_enemies[i].m_grade * 10000 + (int)m_enemies[i].m_level * 10 + (int)m_enemies[i].m_subgrade;
                    if (gradelevel < level)
                    {
                        level = gradelevel;
                        index = i;
                    }
                }
            }
            return index;
        }
    }

    public int GetSleepTarget
    {
        get
        {
            // The weakest non-sleeper's index is excluded, and the lowest-key living sleeper is
            // chosen; with no sleeper it falls back to that weakest index.
            int noneed = GetWeakestEnemy;

            int level = 99999999;
            int index = -1;
            for (int i = 0; i < m_enemies.Count; ++i)
            {
                if (i == noneed) continue;
                if (m_enemies[i].IsDead == false && m_enemies[i].IsContain(SkillEffectName.SLEEP) == true)
                {
                    int gradelevel = (int)m_enemies[i].m_grade * 10000 + (int)m_enemies[i].m_level * 10 + (int)m_enemies[i].m_subgrade;
                    if (gradelevel < level)
                    {
                        level = gradelevel;
                        index = i;
                    }
                }
            }
            if (index == -1)
            {
                return noneed;
            }
            return index;
        }
    }

    public bool SleepEnemyExists
    {
        get
        {
            // Checks every enemy whether dead or alive.
            foreach (Enemy enemy in m_enemies)
            {
                if (enemy.IsContain(SkillEffectName.SLEEP) == true)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Returns true when no listed enemy is asleep, despite the name.
    /// </summary>
    private bool CheckSleepEnemyInList(List<int> enemylist)
    {
        foreach (int enemyindex in enemylist)
        {
            if (m_enemies[enemyindex].IsContain(SkillEffectName.SLEEP) == true)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Gives the x positions of the ends of the widest awake group, searched from the longest run
    /// of consecutive living enemies downward, leftmost run first. Example: living 0, 1, 2 with 1
    /// asleep: runs of 3 and 2 fail, and [0] gives (x0, x0).
    /// </summary>
    public Vector2 GetNonsleepEnemies
    {
        get
        {
            List<int> tmplist = new List<int>();
            for (int index = 0; index < m_enemies.Count; ++index)
            {
                if (m_enemies[index].IsDead == false)
                {
                    tmplist.Add(index);
                }
            }

            for (int n = tmplist.Count; n > 0; --n)
            {
                for (int firstindex = 0; firstindex < tmplist.Count - n + 1; ++firstindex)
                {
                    List<int> enemylist = new List<int>();
                    for (int i = 0; i < n; ++i)
                    {
                        enemylist.Add(tmplist[i + firstindex]);
                    }
                    if (CheckSleepEnemyInList(enemylist) == true)
                    {
                        float pos1 = GetEnemy(enemylist[0]).transform.localPosition.x;
                        float pos2 = GetEnemy(enemylist[n - 1]).transform.localPosition.x;
                        return new Vector2(pos1, pos2);
                    }
                }
            }

            // 非睡眠エネミーなし
            Enemy target = GetEnemy(GetWeakestEnemy);
            if (target == null)
            {
                target = GetEnemy(GetSleepTarget);
            }
            return new Vector2(target.transform.localPosition.x, target.transform.localPosition.x);
        }
    }

    public int GetMaxEvade
    {
        get
        {
            // Gives -999 when there are no enemies.
            int evade = -999;
            foreach (Enemy enemy in m_enemies)
            {
                if ((int)enemy.m_adjustedstat.m_evade > evade)
                {
                    evade = (int)enemy.m_adjustedstat.m_evade;
                }
            }
            return evade;
        }
    }

    public void ShowUI(bool enable)
    {
        foreach (Enemy enemy in m_enemies)
        {
            enemy.ShowUI(enable);
        }
    }
}
