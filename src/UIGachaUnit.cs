/*
 * Shows one gacha entry: its title, banner, and how many single and ten-pull draws the player can
 * afford from the cost item's category. SetGamble stores the entry and its Gamble table row, then
 * redraws. Setting m_update redraws on the next frame. The pull buttons send the entry upward as
 * StartGacha1 or StartGacha10.
 */
using UnityEngine;
using DS_ServerClient;


public class UIGachaUnit : MonoBehaviour
{
	public UILabel m_title;
	public UITexture m_banner;
	public GameObject m_premiemroot;	// プレミアム
	public GameObject m_normalroot;		// 通常
	public UIAvailableCount m_count1;	// 1回引ける個数.
	public UIAvailableCount m_count10;	// 10回引ける個数.

	OpenGambleData m_gambledata;
	Gamble_Data m_gambletabledata;

	void OnEnable()
	{
		m_count1.SetCount(0, 999);
		m_count10.SetCount(10, 999);
	}

	[System.NonSerialized] public bool m_update=false;
	void Update()
	{
		if ( m_update )
		{
			UpdateUI();
			m_update = false;
		}
	}

	// 引ける回数を獲得する.
	int GetAvailableCount(int repeat)
	{
		if (m_gambledata == null )
		{
			return 0;
		}

		int count = 0;

		System.Collections.Generic.List<Item_Data> id_list = DSTableDB.Item.SelectByID(m_gambledata.CostItemTableId);
		if (id_list.Count == 0) return 0;

		// MAGICSTONE and A_POINT costs read the player's totals; any other category counts the
		// gacha tokens held for that item id.
		if (id_list[0].CATEGORY == "MAGICSTONE")
		{
			count = (int)PlayerData.Instance.MagicStoneTotal;
		}
        else if (id_list[0].CATEGORY == "A_POINT")
        {
            count = (int)PlayerData.Instance.m_advpoint;
        }
		else
		{
			count = PlayerData.Instance.GetGachaToken(m_gambledata.CostItemTableId);
		}

		// Draws are held / (cost × repeat), rounded down. For example, 250 held at a cost of 25
		// gives 10 singles and 1 ten-pull. A zero cost gives 0.
		int cmp = m_gambledata.CostAmount * repeat;
		if ( cmp == 0 )
		{
			return 0;
		}
		return count / cmp;
	}

	void UpdateUI()
	{
		System.Collections.Generic.List<Item_Data> list = DSTableDB.Item.SelectByID(m_gambledata.CostItemTableId);
		if (list.Count == 0)
		{
			return;
		}

        // A_POINT costs show the normal root, and every other category shows the premium root.
        m_premiemroot.SetActive(list[0].CATEGORY != "A_POINT");
        m_normalroot.SetActive(list[0].CATEGORY == "A_POINT");

		m_count1.SetCount( GetAvailableCount( 1 ), 999 );
		m_count10.SetCount( GetAvailableCount( 10 ), 999 );

		// The title and banner need the table row; without it, only the counts are updated.
		if (m_gambletabledata == null)
			return;

        m_title.text = DSUtil.OutputString(m_gambletabledata.STRING_NAME, StringTableType.NORMAL);
        UIBanner b = m_banner.GetComponent<UIBanner>();
        b.SetDirectUML(m_gambletabledata.BANNER_URL);
	
        b.SetLinkUrl(m_gambletabledata.URL);
	}

	public void SetGamble(OpenGambleData gambledata)
	{
		m_gambledata = gambledata;
		// TryGetValue leaves m_gambletabledata null when the TableId has no row.
		DSTableDB.Gamble.rowsByID.TryGetValue(m_gambledata.TableId, out m_gambletabledata);
		UpdateUI();
	}


	void OnClick1()
	{
		SendMessageUpwards("StartGacha1", m_gambledata, SendMessageOptions.DontRequireReceiver);
	}

	void OnClick10()
	{
		SendMessageUpwards("StartGacha10", m_gambledata, SendMessageOptions.DontRequireReceiver);
	}

}
