/*
 * Shows the child named Disable whenever buttonEnable is false, both at Start and on each
 * SetButtonEnable call. A missing child is skipped.
 */
using UnityEngine;

public class UIButtonDisable : MonoBehaviour
{
	private GameObject disable;
	[SerializeField] bool buttonEnable = false;

	void Awake()
	{
		disable = DSUtil.FindChild(gameObject, "Disable");
	}

	void Start ()
	{
		if(disable) disable.SetActive(!buttonEnable);
	}

	public void SetButtonEnable(bool enable)
	{
		buttonEnable = enable;
		
		if(disable) disable.SetActive(!buttonEnable);
	}
}
