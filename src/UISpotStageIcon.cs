/*
 * Draws one stage slot of a spot. SetStageInfo stores the server stage and spot, looks up the
 * stage's index and first table row, then calls UpdateUI, which sets texture, alpha and clear mark
 * from that stored state.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;

public class UISpotStageIcon : MonoBehaviour
{
    public GameObject m_clear;
    public UITexture m_icon;
    private DS_ServerClient.SpotStageInfo m_stageinfo;
    private SpotInfo m_spotinfo;
    private Stage_Data m_stagedata;

    public int m_index;  // 몇번째 스테이지인지

    private void UpdateUI()
    {
        m_icon.color = Color.white;

        // 기본 스테이지
        if (m_stagedata == null || m_stagedata.REWARD_ICON.Length == 0)
        {
            m_clear.SetActive(false);
            m_icon.mainTexture = Resources.Load("UI/Texture/white") as Texture;
            m_icon.color = Color.black;
            // 0x64 / 0xff is 100/255, about 0.39, so the placeholder shows as a dim dark square.
            m_icon.alpha = (float)0x64 / 0xff;
            m_icon.width = 100;
            m_icon.height = 100;
        }
        else
        {
            string icon = m_stagedata.REWARD_ICON;

            // 열린스테이지
            if (m_spotinfo.IsOpenedStage(m_stageinfo.StageId))
            {
                m_icon.alpha = 1;
            }
            else if (m_spotinfo.BossStageIndex == m_index) // 보스스테이지
            {
                // A boss stage still shows its real reward icon, only at half alpha.
                m_icon.alpha = 0.5f;
            }
            else   // 닫힌스테이지
            {
                m_icon.alpha = 1;
                // Closed non-boss stages hide the reward behind the question icon.
                icon = "0001REWARD_QUESTION_01";
            }

            // Try the name as a reward, then an item, then a monster icon, falling back to the
            // question icon if none of them load.
            Texture texture = ResourceMgr.Instance.LoadData(icon, ResourceType.REWARD) as Texture;
            if (texture == null)
            {
                texture = ResourceMgr.Instance.LoadData(icon, ResourceType.ITEM_ICON) as Texture;
            }
            if (texture == null)
            {
                texture = ResourceMgr.Instance.LoadData(icon, ResourceType.MONSTER_ICON) as Texture;
            }
            if (texture == null)
            {
                texture = ResourceMgr.Instance.LoadData("0001REWARD_QUESTION_01", ResourceType.REWARD) as Texture;
            }

            m_icon.mainTexture = texture;
            // MakePixelPerfect sizes the widget to the loaded texture, unlike the fixed 100x100
            // placeholder.
            m_icon.MakePixelPerfect();
        }

        // This runs after both branches, so the clear mark always ends up matching Cleared.
        m_clear.SetActive(m_stageinfo.Cleared);
    }

    public void SetStageInfo(DS_ServerClient.SpotStageInfo stageinfo, SpotInfo spotinfo)
    {
        m_stageinfo = stageinfo;
        m_spotinfo = spotinfo;

        m_index = m_spotinfo.GetStageIndex(stageinfo.StageId);

        m_stagedata = null;
        if (m_stageinfo != null)
        {
            // When several rows share the ID, only the first is used; with no rows, UpdateUI shows
            // the placeholder.
            List<Stage_Data> list = DSTableDB.Stage.SelectByID(stageinfo.StageId);
            if (list.Count > 0)
            {
                m_stagedata = list[0];
            }
        }

        UpdateUI();
    }
}
