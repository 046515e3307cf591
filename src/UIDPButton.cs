/*
 * Each frame, updates a DP button from one of several states. For an enemy button it uses the
 * first enemy during a user battle. Otherwise it checks, in order, DP-skill selection, a reserved
 * DP action, or the player's own DP. A value of 1000 or more shows the full indicator. It also
 * refreshes the percent label and lets the fill mask catch up smoothly.
 */
using UnityEngine;

public class UIDPButton : MonoBehaviour
{
	public UILabel			m_rate;
	
	public GameObject		m_dpnormal;
	public GameObject		m_dpfull;
	public GameObject		m_dptouch;
	public GameObject		m_dpwait;
	
	public UISprite			m_rateshadow;
	public UISprite			m_mask;
	
	public bool				m_pcenemy;
	
	void Update()
	{
		Unit target = null;
		
		if(m_pcenemy)
		{
			target = EnemyLayer.Instance.GetEnemy(0);
		}
		
		if(DungeonManager.Instance.IsUserBattle && target != null)
		{
			m_dptouch.SetActive(false);
			m_dpnormal.SetActive(target.m_dp < 1000);
			m_dpfull.SetActive(target.m_dp >= 1000);
		}
		else if(m_pcenemy)
		{
		}
		else if(DungeonManager.Instance.m_selectingdpskill)
		{
			m_dpnormal.SetActive(false);
			m_dpfull.SetActive(false);
			m_dptouch.SetActive(true);
			
			if(m_dpwait != null)
			{
				m_dpwait.SetActive(false);
			}
		}
		else if(DungeonBattle.Instance.m_dpreserved)
		{
			m_dptouch.SetActive(false);
			m_dpnormal.SetActive(false);
			m_dpfull.SetActive(false);
			
			if(m_dpwait != null)
			{
				m_dpwait.SetActive(true);
			}
		}
		else
		{
			m_dptouch.SetActive(false);
			m_dpnormal.SetActive(PlayerData.Instance.m_dp < 1000);
			m_dpfull.SetActive(PlayerData.Instance.m_dp >= 1000);
			
			if(m_dpwait != null)
			{
				m_dpwait.SetActive(false);
			}
		}
	
		// DP is shown in tenths: 1000 becomes 100%, and at 100 or more the text gets a color tag.
		int rate = target != null ? target.m_dp/10 : PlayerData.Instance.m_dp/10;
		string str = (rate >= 100 ? "[00ff00]" : string.Empty)+rate+"%";
		
		if(m_rate.text != str)
		{
			m_rate.text = str;
			m_rateshadow.width = (int)m_rate.width+40;
		}
		
		float f = Mathf.Min(rate/100.0f, 100.0f);
		
		// The fill drops at once but rises gradually. Each frame it closes d*6*deltaTime of the
		// gap, so at 60 fps that is one tenth of the remaining gap per frame.
		if(m_mask.fillAmount > f)
		{
			m_mask.fillAmount = f;
		}
		else if(m_mask.fillAmount < f)
		{
			float d = f-m_mask.fillAmount;
			
			m_mask.fillAmount = m_mask.fillAmount+d*60.0f*Time.deltaTime/10.0f;
		}
	}
	
	/// <summary>
	/// Only the player's button forwards the click to DungeonManager as OnDpAction.
	/// </summary>
	void OnClick()
	{
		if(m_pcenemy)
			return;
		
		DungeonManager.Instance.SendMessage("OnDpAction", SendMessageOptions.DontRequireReceiver);
	}
}
