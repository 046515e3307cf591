/*
 * Puts the text of a bundled text resource into the label on each enable, and records whether the
 * page was clicked.
 */
using UnityEngine;

public class UICaution : MonoBehaviour
{
	public static UICaution Instance = null;
	public UILabel CautionLabel;
	public bool IsClicked; // 이 페이지를 눌렀는지 확인
	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		TextAsset ta = Resources.Load("UI/JuvenileProtectoinAct") as TextAsset;
		CautionLabel.text = ta.text;
	}

	void OnCautionPageClicked()
	{
		IsClicked = true;
	}

}
