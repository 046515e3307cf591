using UnityEngine;

// A spot on the world map: placed at the spot's map coordinates; a click selects it on the gate page.
public class UISpotButton : MonoBehaviour
{
	public UILabel m_name;
	public GameObject m_new;
	public GameObject m_cleared;

	public Spot_Data m_spotdata;

	public void SetSpotData(Spot_Data spotdata)
	{
		m_spotdata = spotdata;
		transform.localPosition = new Vector3(spotdata.COORDINATE_X, spotdata.COORDINATE_Y, 0);
		transform.localScale = Vector3.one;

		m_name.text = DSUtil.OutputString(spotdata.STRING_NAME, StringTableType.NORMAL);
		m_new.SetActive(PlayerData.Instance.IsNewSpot(spotdata));
		m_cleared.SetActive(PlayerData.Instance.GetSpotClearInfo((int)spotdata.ID));
	}

	void OnClick()
	{
		SendMessageUpwards("OnSpotButton", this, SendMessageOptions.DontRequireReceiver);
	}
}
