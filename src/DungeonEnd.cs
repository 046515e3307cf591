/*
 * Runs the closing phase of a dungeon as a state that can be entered again. Enter sets a countdown
 * and hides the dungeon UI, and UpdateState drives a fade each frame from the remaining fraction
 * of that countdown. When the countdown reaches zero, it opens a result page chosen by the dungeon
 * mode. Leave clears both leader skill lists. One lazily created instance is shared.
 */
using UnityEngine;

public class DungeonEnd : iDungeonState
{
    static private DungeonEnd m_Instance;
    static public DungeonEnd Instance
    {
        get
        {
            if ( m_Instance == null )
            {
                m_Instance = new DungeonEnd();
            }

            return m_Instance;
        }
    }

    private float m_time;
    private bool isend;

    private float m_maxTime = 1.0f;

    public void Enter()
    {
        // A raid boss suppression result gets a 0.1-second fade, and every other case gets 1
        // second.
        m_maxTime = DungeonManager.Instance.IsRaidBoss && UIRaidResult.m_resultpacket.Result == DS_ServerClient.RaidBossResult.SUPPRESSION ? 0.1f : 1.0f;
        isend = false;
        m_time = m_maxTime;
        UIDungeon.ShowUI( false );
    }

    private void End()
    {
        // 한번 만 실행
        if ( isend == true ) return;

        SoundMgr.Instance.StopBGM();

        // The mode flags are checked in order (invade, duel, raid boss), so the first true flag
        // picks the page.
        if ( DungeonManager.Instance.IsInvade == true )
        {
            GALRALIX.UI.ChangePage( "DungeonResult_Invade" );
        }
        else if ( DungeonManager.Instance.IsUserBattle == true )
        {
            GALRALIX.UI.ChangePage( "DungeonResult_Duel" );
        }
        else if ( DungeonManager.Instance.IsRaidBoss == true )
        {
            if( UIRaidResult.m_resultpacket.Result == DS_ServerClient.RaidBossResult.SUPPRESSION )
            {
                GALRALIX.UI.ChangePage( "Raid_BossDefeat" );
            }
            else
            { 
                GALRALIX.UI.ChangePage( "Raid_Result" );
            }
        }
        else
        {
            GALRALIX.UI.ChangePage( "DungeonResult" );
        }

        isend = true;
    }

    public void UpdateState()
    {
        m_time -= Time.deltaTime;

        // t is computed before clamping, so on the last frame it can dip below zero: with m_time
        // at -0.02 and a max of 1, t is -0.02.
        float t = m_time / m_maxTime; 
        if ( m_time <= 0.0f )
        {
            m_time = 0.0f;
        }

        UIDungeon.SetFade( t );

        // End is called on every frame after zero, and isend makes each later call return at once.
        if ( m_time <= 0.0f )
        {
            End();
        }
    }
    public void Leave()
    {
        DungeonManager.Instance.m_playerleaderskill.Clear();
        DungeonManager.Instance.m_enemyleaderskill.Clear();
    }
}
