using UnityEngine;
/// <summary>
/// 마법석의 정보를 확인할 수 있는 창
/// 마법석의 구매 구분에 따라 현금 마법석/일반 마법석/총 마법석의 정보를 표시.
/// </summary>
public class UICheckMagicstone : MonoBehaviour 
{
	public UILabel m_cashstone;
	public UILabel m_normalstone;
	public UILabel m_totalstone;

	void OnEnable()
	{
		// Each total is cast to int before formatting, so it must fit in an int.
		UILabelFormat.Format(m_cashstone, (int)PlayerData.Instance.MagicStoneCash);
		UILabelFormat.Format(m_normalstone, (int)PlayerData.Instance.MagicStoneNormal);
		UILabelFormat.Format(m_totalstone, (int)PlayerData.Instance.MagicStoneTotal);
	}
}
