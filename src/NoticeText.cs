/*
 * Shows one broadcast message at a time: when idle, Update pulls the next unshown message from
 * BroadCastingMgr and holds it for a type-dependent time, counted down in unscaled time.
 */
using UnityEngine;

public class NoticeText : MonoBehaviour
{
    private UILabel label;
    
    private float m_ShowTime;

	void Awake()
    {
        label = GetComponentInChildren<UILabel>();
	}
	
	void OnEnable()
	{
		
	}

	void Update()
    {
	    // m_ShowTime starts at 0, which is not idle, so polling begins only after the first
	    // countdown frame.
	    if( m_ShowTime < 0.0f )
        {
            if( BroadCastingMgr.instance.Dirty == true )
            {
                string text = string.Empty;
                BroadCastingType btype = BroadCastingType.NONE;
                BroadCastingMgr.instance.GetNotShownMessage(out text, out btype);
                if( btype == BroadCastingType.NOTIFY )
                    DisplayNoticeText(text, BattleConstValue.ImportantNoticeTime);
                else
                    DisplayNoticeText(text, BattleConstValue.NormalNoticeTime);
            }
            else
                return;
        }

        // Dividing by timeScale recovers real time: 0.008 at scale 0.5 gives 0.016.
        if(Time.timeScale != 0)
            m_ShowTime -= Time.deltaTime / Time.timeScale;
        else
            m_ShowTime -= Time.deltaTime / 0.0001f;
	}


	public bool Possible()
	{
		if( m_ShowTime < 0.0f)
			return true;
		return false;
	}


	private void DisplayNoticeText(string text)
	{
        if( m_ShowTime > 0.0f || text.Length == 0 )
			return;
		if(label)
			label.text = text;
	}
    private void DisplayNoticeText(string text, float p_ShowTime)
    {
        // Empty text leaves m_ShowTime negative, so polling continues next frame.
        if( m_ShowTime > 0.0f || text.Length == 0 )
            return;
        m_ShowTime = p_ShowTime;
        if(label)
            label.text = text;
    }
}
