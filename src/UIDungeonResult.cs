/*
 * Shows the end-of-dungeon result. On enable it tears down dungeon objects, fills the reward
 * labels from DungeonManager's finish result and starts ResultAnimation. That coroutine checks
 * each stranger party member with the server and loads the portrait. It then sets the title,
 * records the clear or flags the gate pages for restore, reveals the panels on short delays and
 * hands over to ExpAnim. Stat changes are measured against the static snapshot taken by
 * CapturePrevPlayerStat. Screen touches advance the page in steps through three skip flags, and
 * the last step asks DungeonManager for the next page.
 */
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class UIDungeonResult : MonoBehaviour
{
    /// <summary>
    /// Snapshot taken by CapturePrevPlayerStat. It is static so it can be taken before this page is
    /// enabled, and every level, exp and stat difference on this page is computed against it.
    /// </summary>
    private static UIPlayerStat m_playerPrevStat;
    public GameObject m_titleRoot;
    public GameObject m_titleSuccess;
    public GameObject m_titleFail;
    public GameObject m_levelup;

    public GameObject m_resultInfoTitle;
    public GameObject m_inforoot1;
    public GameObject m_inforoot2;

    public UILabel m_playerLevel;
    public UILabel m_playerName;
    public UILabel m_titleLabel;
    public UILabel m_rewardText;
    public UILabel m_acquriedText;
    public UILabel m_remainExpNum;
    public UILabel m_gainExp;
    public GameObject m_expmax;

    public GameObject m_raidpointroot;
    public UILabel m_raidpoint;

    public UILabel m_hp;
    public UILabel m_atk;
    public UILabel m_acc;
    public UILabel m_def;
    public UILabel m_eva;
    public UILabel m_rubit;
    public UILabel m_stamina;

    public UITexture m_pcPortraitCut;
    public UISprite m_playerClassIcon;
    public UISlider m_expBar;

    public float m_expAnimationStartDelay;

    //player stat
    private UIPlayerStat m_curStat;
    /// <summary>
    /// Current snapshot minus the previous one. A positive level means the player levelled up
    /// during the dungeon.
    /// </summary>
    private UIPlayerStat m_offset;

    /// <summary>
    /// Set when ExpAnim finishes the bar. Touches do nothing before then.
    /// </summary>
    private bool m_bExpAnimationDone = false;

    public static void CapturePrevPlayerStat()
    {
        m_playerPrevStat = UIPlayerStat.Capture();
    }

    void OnEnable()
    {
        // 던전끝 처리시 분명히 처리대상을 모두 처리함.
        if (Dungeon.Instance != null)
        {
            Dungeon.Instance.EndDungeonObj();
            //몬스터 이미지 캐시 정리, 캐시때문에 이미지가 잘못 표시되는 버그
            ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
        }

        // Without a finish result or stage data, the page keeps whatever it last showed and no
        // animation starts.
        if (DungeonManager.Instance == null || DungeonManager.Instance.StageFinishResult == null || DungeonManager.Instance.m_stagetabledata == null)   // 던전 결과 보여줄 수 없음. 
            return;

        // Stays hidden until portraitxCallBack receives the loaded texture.
        m_pcPortraitCut.enabled = false;

        // Reset so the touch sequence starts from its first step each time the page opens.
        result1skip = false;
        result2skip = false;
        result3skip = false;
        
        m_titleSuccess.SetActive(false);
        m_titleFail.SetActive(false);
        m_titleRoot.SetActive(false);
        m_resultInfoTitle.SetActive(false);
        m_inforoot1.SetActive(false);
        m_inforoot2.SetActive(false);

        //진동 
        if (OptionData.Instance.vibration)
            Handheld.Vibrate();

        //sound
        if (DungeonManager.Instance.StageFinishResult.Reason == StageFinishReason.CLEAR)
            SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
        else
            SoundMgr.Instance.PlaySound("Sound/UIEffect/B15-SE_UI_EnterStage_Fail");

        PlayerData.Instance.UpdateLevel();

        m_gainExp.text = string.Format("{0:n0}", DungeonManager.Instance.StageFinishResult.GainExp);
        m_remainExpNum.text = string.Empty;
        // Gold comes from the stage table only when the reason is CLEAR. Any other reason shows 0.
        m_rewardText.text = string.Format("{0:n0}", DungeonManager.Instance.StageFinishResult.Reason == StageFinishReason.CLEAR ? DungeonManager.Instance.m_stagetabledata.GOLD : 0);
        // Both rubit sources are cast to int and summed. For example, 120 and 30 show 150.
        m_acquriedText.text = string.Format("{0:n0}", (int)DungeonManager.Instance.m_gainedrubit + (int)DungeonManager.Instance.GainedRubitByKick);

        m_raidpointroot.SetActive(DungeonManager.Instance.IsRaid);

        if (DungeonManager.Instance.IsRaid)
        {
            DungeonManager.Instance.m_dungeonfailed = false;
            // Raid points are given only when the current tick exceeds the max tick. A current
            // tick of 31 with a max of 30 gives the stage's RAID_POINT; 30 with 30 gives 0.
            int raidpoint = (int)DungeonManager.Instance.m_currenttick > (int)DungeonManager.Instance.m_maxtick && DungeonManager.Instance.m_stagetabledata != null ? (int)DungeonManager.Instance.m_stagetabledata.RAID_POINT : 0;
            UILabelFormat.Format(m_raidpoint, raidpoint);
        }

        //animation
        StartCoroutine(ResultAnimation());  // UIDungeonResult 딜레이 : 내용갱신시간 + 0.5f(레벨딜레이) + 0.7f(레벨다운) + 0.6f(페이드인) + y(애니메이션 소요시간)
        // DontRequireReceiver keeps SendMessage from reporting an error when no method with that
        // name exists.
        DungeonManager.Instance.SendMessage("OnDungeonResultStarted", SendMessageOptions.DontRequireReceiver);
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitDungeonEnd);
    }

    void OnDisable()
    {
        m_titleSuccess.SetActive(false);
        m_titleFail.SetActive(false);
        m_titleRoot.SetActive(false);
        m_resultInfoTitle.SetActive(false);
        m_inforoot1.SetActive(false);
        m_inforoot2.SetActive(false);

        ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
    }

    // 타인이 내 길드에 든 사람들 친구리스트에서 제거
    IEnumerator CheckStranger()
    {
        GetMyRelationRetPacket ans = null;
        // One request object is reused, and only UserName changes for each stranger.
        GetMyRelationPacket req = new GetMyRelationPacket();
        JObject ansPacket = null;

        List<FriendData> todelete = new List<FriendData>();

        // One server request per stranger, in order. Those already related (friends or waiting) are
        // removed after the loop, because removing inside the foreach would throw.
        foreach (FriendData stranger in DungeonManager.Instance.m_strangerlist)
        {
            if (stranger == null)
                continue;
            req.UserName = stranger.Name;
            yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => { ansPacket = x; }));
            if (ansPacket != null)
            {
                ans = ansPacket.ToObject<GetMyRelationRetPacket>();
                if (ans.Relation != UserRelation.NONE)
                    todelete.Add(stranger);
            }
        }
        foreach (FriendData stranger in todelete)
        {
            DungeonManager.Instance.m_strangerlist.Remove(stranger);
        }
    }

    /// <summary>
    /// Load callback for the portrait. It enables the texture that OnEnable hid and sizes it to the
    /// image's pixels.
    /// </summary>
    void portraitxCallBack(object p_Texture)     // 콜백 처리
    {
        m_pcPortraitCut.enabled = true;
        m_pcPortraitCut.mainTexture = p_Texture as Texture;
        m_pcPortraitCut.MakePixelPerfect();
        m_pcPortraitCut.MarkAsChanged();
    }

    IEnumerator ResultAnimation()
    {
        // 길드원이 아닌 4인파티이면 친구에서 제거
        yield return StartCoroutine(CheckStranger());

        m_bExpAnimationDone = false;

        if (!string.IsNullOrEmpty(PlayerData.Instance.m_portraitCut))
        {
            // The coroutine waits for this load to finish before filling the title and bars.
            yield return StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, PlayerData.Instance.m_portraitCut, new ResourceMgr.DataLoadCallBack(portraitxCallBack)));
        }

        bool success = DungeonManager.Instance.StageFinishResult.Reason == StageFinishReason.CLEAR;
        int percent = (int)DungeonManager.Instance.m_clearrate;
        string dungeonName = DSUtil.OutputString(DungeonManager.Instance.m_stagetabledata.STRING_NAME, StringTableType.NORMAL);
        // Example: name Cave with 75 gives "Cave 75%  Clear ". The literal's own leading space
        // doubles the gap.
        m_titleLabel.text = string.Format("{0} {1}% {2}", dungeonName, percent, (success ? " Clear " : " Fail "));

        m_titleRoot.SetActive(false);

        m_playerClassIcon.spriteName = DSUtil.ClassSprName(PlayerData.Instance.m_class);

        m_curStat = UIPlayerStat.Capture();
        m_offset = m_curStat - m_playerPrevStat;

        // At or above MaxLevel the bar shows full with the max marker. Otherwise it starts at the
        // old exp ratio.
        if (m_playerPrevStat.level >= UserData.MaxLevel)
        {
            m_expmax.SetActive(true);
            m_expBar.value = 1.0f;
        }
        else
        {
            m_expmax.SetActive(false);
            m_expBar.value = m_playerPrevStat.expRatio;     // 미리 채우고 시작
        }

        m_playerName.text = PlayerData.Instance.m_name;
        m_playerLevel.text = string.Format("Lv.{0}", m_playerPrevStat.level.ToString());

        // A clear is recorded through DungeonManager. A failure instead flags the three gate pages
        // to reopen the spot popup on their next enable.
        if (success)
        {
            DungeonManager.Instance.ClearCurrentStage();
        }
        else
        {
            UIDungeonGate.m_update = WorldmapUpdate.RestoreSpotPopup;
            UIDungeonGateEvent.m_update = WorldmapUpdate.RestoreSpotPopup;
            UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;
        }
            
            

        // Both titles are set before the root turns on, so only the matching one appears when the
        // root shows 0.2 seconds later.
        m_titleSuccess.SetActive(success);
        m_titleFail.SetActive(!success);
        yield return new WaitForSeconds(0.2f);
        m_titleRoot.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        //levelup
        if (m_offset.level > 0)
        {
            // The level-up banner replays its position tween from the start and holds for an extra
            // second.
            m_levelup.SetActive(true);
            m_levelup.GetComponent<TweenPosition>().ResetToBeginning();
            m_levelup.GetComponent<TweenPosition>().enabled = true;
            yield return new WaitForSeconds(1.0f);
        }

        m_resultInfoTitle.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_inforoot1.SetActive(true);
        yield return new WaitForSeconds(0.6f);

        // Stops every coroutine on this component, then starts ExpAnim as the only one running.
        StopAllCoroutines();
        StartCoroutine(ExpAnim());
    }

    bool result1skip = false;
    bool result2skip = false;
    bool result3skip = false;

    void OnScreenTouchToResultFinish()
    {
        // The first touch after the bar finishes lets ExpAnim show the stats. A later touch, once
        // result2skip is set, calls OnNextPageEvent a single time.
        if (m_bExpAnimationDone == true)
        {
            result1skip = true;

            if (result2skip == true && result3skip == false)    // 스탯에니가 아직 안끝나고, 표시만 해준 상태
            {
                result3skip = true; // OnScreenTouchToResultFinish 버튼을 길게 누를경우 메세지가 중복으로 올 수도 있음.
                DungeonManager.Instance.OnNextPageEvent(name);
            }
        }
    }

    void SetUpgradedLabel(UILabel label, int oldvalue, int newvalue)
    {
        SetUpgradedLabel(label, oldvalue, newvalue, false);
    }

    /// <summary>
    /// Example: 1200 to 1500 is formatted with both values through UILabelFormat. 5 to 5, or a
    /// drop, shows only the new value, with group separators such as 1,500 when comma is true.
    /// </summary>
    void SetUpgradedLabel(UILabel label, int oldvalue, int newvalue, bool comma)
    {
        if (oldvalue < newvalue)
            UILabelFormat.Format(label, oldvalue, newvalue);
        else label.text = string.Format(comma ? "{0:n0}" : "{0}", newvalue);
    }

    IEnumerator ExpAnim()
    {
        // Recomputed here so the offsets reflect the player's state when the bar animation begins.
        m_curStat = UIPlayerStat.Capture();
        m_offset = m_curStat - m_playerPrevStat;

        //PC 레벨 표시, 처름 레벨 넣어주기
        m_playerLevel.text = string.Format("Lv.{0}", m_playerPrevStat.level.ToString());

        //현재 경험치 계산
        if (m_playerPrevStat.level >= UserData.MaxLevel)
        {
            m_remainExpNum.gameObject.SetActive(false);
            m_expmax.gameObject.SetActive(true);
            m_expBar.value = 1.0f;
        }
        else
        {
            // Example: 300 of 1000 exp gives 0.3, the ratio the bar ends on.
            float curExpRatio = (float)PlayerData.Instance.EXP / (float)PlayerData.Instance.MaxEXP;

            m_remainExpNum.gameObject.SetActive(true);
            m_expmax.gameObject.SetActive(false);
            m_expBar.value = m_playerPrevStat.expRatio;     // 미리 채우고 시작

            //경험치가 오른상태
            if (m_offset.level > 0)
            {
                //최초 100% 상태까지 채우기
                yield return new WaitForSeconds(DSUtil.TweenSliderConstSpeed(m_expBar, 0.8f, 1.0f));

                //100% 채우경험치 계산
                PlayerData.Instance.PlayVoice(VoiceType.LevelUp);
                m_playerLevel.text = DSStr.Get(DSStrID.STR_UI_DUNGEONRESULT_LEVELUP_A_TO_B);

                // The level text is formatted with the old level and the new one.
                UILabelFormat.Format(m_playerLevel, m_playerPrevStat.level.ToString(), PlayerData.Instance.m_level);

                if (PlayerData.Instance.IsMaxLevel == true)      // 만렙이면 더 못채운다.
                {
                    m_remainExpNum.gameObject.SetActive(false);
                    m_expmax.gameObject.SetActive(true);
                    m_expBar.value = 1.0f;
                }
                else
                {
                    //게이지를 0으로 초기화
                    m_expBar.value = 0.0f;
                    TweenSlider.Begin(m_expBar, 0.0f, 0.0f);

                    //다시 현재 경험지 채우기
                    yield return new WaitForSeconds(DSUtil.TweenSliderConstSpeed(m_expBar, 0.8f, curExpRatio));
                }

                // 필요한 경험치 표시, [ffff00]
                m_remainExpNum.text = DSUtil.OutputString("STR_UI_DUNGEONRESULT_REWARD_REMAIN_EXP", StringTableType.UI) + " " + string.Format("[ffff00]{0:n0}[-]", (int)PlayerData.Instance.MaxEXP - (int)PlayerData.Instance.EXP);
            }
            // 경험치 상승 없음
            else
            {
                //처음에서 현재 경험치 값까지 step만큼 채우기
                TweenSlider.Begin(m_expBar, 0.0f, m_playerPrevStat.expRatio);
                yield return new WaitForSeconds(DSUtil.TweenSliderConstSpeed(m_expBar, 0.8f, curExpRatio));

                // 필요한 경험치 표시, [ffff00]
                m_remainExpNum.text = DSUtil.OutputString("STR_UI_DUNGEONRESULT_REWARD_REMAIN_EXP", StringTableType.UI) + " " + string.Format("[ffff00]{0:n0}[-]", (int)PlayerData.Instance.MaxEXP - (int)PlayerData.Instance.EXP);
            }
        }

        m_bExpAnimationDone = true;

        // Checks once per frame until a touch sets result1skip.
        while (result1skip == false)
        {
            yield return null;
        }

        m_inforoot1.SetActive(false);
        m_inforoot2.SetActive(true);

        // 스탯과 소지금 표시
        SetUpgradedLabel(m_rubit, m_playerPrevStat.rubit, m_playerPrevStat.rubit + (int)DungeonManager.Instance.TotalGainedRubitByClear, true);
        SetUpgradedLabel(m_stamina, m_playerPrevStat.stamina, m_curStat.stamina);
        SetUpgradedLabel(m_hp, m_playerPrevStat.hp, (int)PlayerData.Instance.m_adjustedstat.m_maxhp);
        SetUpgradedLabel(m_atk, m_playerPrevStat.attack, m_curStat.attack);
        SetUpgradedLabel(m_acc, m_playerPrevStat.accuracy, m_curStat.accuracy);
        SetUpgradedLabel(m_def, m_playerPrevStat.defence, m_curStat.defence);
        SetUpgradedLabel(m_eva, m_playerPrevStat.evade, m_curStat.evade);

        yield return new WaitForSeconds(0.4f);
        // Only after this can the next touch move on to the next page.
        result2skip = true;
    }
}
