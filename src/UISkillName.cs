using UnityEngine;

// Skill name shown in battle while the player's skill fires.
public class UISkillName : MonoBehaviour
{
	public UILabel m_label;

	public void SetText(SkillInfo info)
	{
		m_label.text = DSUtil.OutputString(info.m_skilldata.STRING_NAME, StringTableType.SKILL);
	}
}
