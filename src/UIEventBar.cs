/*
 * Shows one event's name, remaining time and a new badge. SetEvent stores the event row, looks up
 * its end time first in the regular event list and then in the raid list, and refreshes the
 * display. The display is refreshed again on enable and about once per second from Update.
 */
using UnityEngine;
using System;

public class UIEventBar : MonoBehaviour {

    public GameObject m_new;
    public UILabel m_text;
    public UILabel m_remain;

    public Event_Data m_eventdata;
    
    private DateTime m_endtime;
    private float m_timer = 0;

    void Update()
    {
        m_timer += Time.deltaTime;

        if( m_timer >= 1.0f )
        {
            // Keeps only the fractional part, e.g. 1.3 becomes 0.3, so the next refresh comes
            // after the remaining 0.7 seconds.
            m_timer -= Mathf.Floor(m_timer);

            UpdateUI();
        }       
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        if(m_eventdata == null)
        {
            return;
        }

        m_text.text = DSUtil.OutputString(m_eventdata.STRING, StringTableType.NORMAL);

        if( m_endtime.Year == 9999 )
        {
            m_remain.text = string.Empty;
        }
        else
        {
            m_remain.text = UIFriendBar.ExpireTimeToStr(m_endtime, false);
        }

        m_new.SetActive(false);

        // The badge stays off if any spot other than "0" is not new; when there are no such spots
        // it turns on.
        foreach(string spotid in m_eventdata.SPOT)
        {
            if(spotid == "0")
            {
                continue;
            }

            if(!PlayerData.Instance.IsNewSpot(spotid))
            {
                return;
            }
        }

        m_new.SetActive(true);
    }

    public void SetEvent(Event_Data eventdata)
    {
        m_eventdata = eventdata;
        
        // 日付を検索
        DS_ServerClient.EventDungeonData data = DungeonManager.Instance.GetEventData((int)eventdata.ID);
        if (data != null)
        {
            m_endtime = data.EndTime;
        }
        else
        {
            // レイドイベントかも。
            DS_ServerClient.EventDungeonData rdata = DungeonManager.Instance.GetRaidEventData((int)eventdata.ID);
            if (rdata != null)
            {
                m_endtime = rdata.EndTime;
            }
            else
            {
                m_endtime = DateTime.MinValue;
            }
        }

        UpdateUI();
    }
}
