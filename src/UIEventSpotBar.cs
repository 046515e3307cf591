/*
 * Fills one spot row from its table data: the name, a formatted level and recommended rank, and
 * cleared and new markers from player data. It refreshes when a spot is set and again on enable.
 */
using UnityEngine;

public class UIEventSpotBar : MonoBehaviour {

    public GameObject m_new;
    public GameObject m_cleared;
    public UILabel m_text;
    public UILabel m_required;

    public Spot_Data m_spotdata;
    
    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        if(m_spotdata == null)
        {
            return;
        }

        // Wraps the table row to read the level and recommended rank.
        SpotData sd = new SpotData();
        sd.SetTableData(m_spotdata);

        m_text.text = DSUtil.OutputString(m_spotdata.STRING_NAME, StringTableType.NORMAL);
        m_required.text = string.Format(DSUtil.OutputString("STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET", StringTableType.UI),
            sd.Level,
            sd.RecommendedRank);

        m_cleared.SetActive(PlayerData.Instance.GetSpotClearInfo((int)m_spotdata.ID));
        m_new.SetActive(PlayerData.Instance.IsNewSpot(m_spotdata));
    }

    public void SetSpot(Spot_Data spotdata)
    {
        m_spotdata = spotdata;

        UpdateUI();
    }
}
