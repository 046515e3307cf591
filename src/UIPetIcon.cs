/*
 * Fills one pet icon widget either from an owned pet (SetPetData) or from a pet table row
 * (SetPetGuideData). SetPetData keeps the pet for GetPetData and UpdateFavoriteIcon and sets
 * image, level, grade, class, favorite, new mark, skill-tier mark and bonus. SetPetGuideData shows
 * only image, grade and class, with a placeholder image for a null row. ShowType_LevelNGrade
 * afterwards picks which of level and grade stay visible.
 */
using UnityEngine;

public class UIPetIcon : UIPetEx {
	public UITexture image;

	public UILabel level;
	
	public GameObject newIcon;

	public GameObject frameC;

	public UILabel m_grade;
	public UILabel m_tiercount;
	public GameObject m_tiermax;
	public UISprite m_petclass;
	public GameObject m_switch;
	public UILabel m_bonus;
	public UILabel emptylabel;
	public GameObject m_favorite;
	public UISprite m_bg;

	/// <summary>
	/// Only SetPetData writes this; SetPetGuideData leaves it unchanged.
	/// </summary>
	PetData petData = null;
	
	public enum ShowType
	{
		LEVEL,
		GRADE,
		LEVEL_GRADE,
		NONE_LEVEL_GRADE,
	}
	
	public override void SetPetData (PetData pet)
	{
		petData = pet;
		if (petData == null)
		{
			frameC.SetActive(true);
		}
	
		Texture img = null;
		if (petData != null && !string.IsNullOrEmpty(petData.ICon))
		{
            img = ResourceMgr.Instance.LoadData(petData.ICon, ResourceType.MONSTER_ICON) as Texture;
		}
		
		// Unity's object bool test is false when nothing loaded or the icon name was empty, which
		// hides the image.
		if (img)
		{
			image.gameObject.SetActive(true);
			image.mainTexture = img;
			image.MakePixelPerfect();
			image.MarkAsChanged();
		}
		else
		{
			image.gameObject.SetActive(false);
		}
		m_bg.spriteName = "ICON_BG_N_01";
		if (petData != null)
		{
			m_switch.SetActive(true);
			level.text = "Lv." + petData.m_level;
			Pet_Stat_Adj_Data tempRow = DSTableDB.Pet_Stat_Adj.rowsByTYPE[petData.m_tabledata.STRING_TYPE];
			// The grade text is prefixed with the COLOR of the Pet_Stat_Adj row found by the pet's
			// STRING_TYPE.
			m_grade.text = tempRow.COLOR + petData.m_grade;		
			
			m_petclass.gameObject.SetActive(true);
			m_petclass.spriteName = DSUtil.ClassSprName(petData.m_class);

			emptylabel.gameObject.SetActive(false);
		}
		else
		{
			m_bg.spriteName = "ICON_BG_N_01";
            m_switch.SetActive(false);
			m_petclass.gameObject.SetActive(false);
			// The empty label appears only if it already holds text, as after SetEmptyText.
			if (emptylabel.text.Length > 0)
			{
				emptylabel.gameObject.SetActive(true);
			}			
		}
		
		UpdateFavoriteIcon();
		
		newIcon.SetActive((petData != null) ? petData.IsNew : false);
		
		// Priority: a new mark or no pet hides both tier marks, then all tiers done shows the max
		// mark, then a positive count shows text such as "+2".
		if (newIcon.activeSelf || petData == null)
		{
			m_tiercount.gameObject.SetActive(false);
			m_tiermax.SetActive(false);
		}
		else if (petData.AllSkillTierUp)
		{
			m_tiercount.gameObject.SetActive(false);
			m_tiermax.SetActive(true);
		}
		else if (petData.SkillTierUpCount > 0)
		{
			m_tiercount.gameObject.SetActive(true);
			m_tiermax.SetActive(false);
			m_tiercount.text = "+" + petData.SkillTierUpCount;
		}
		else
		{
			m_tiercount.gameObject.SetActive(false);
			m_tiermax.SetActive(false);
		}
		
		int percentage = (petData != null) ? DungeonManager.Instance.GetPetPowerUp(petData.m_tableid) : 0;
			
		// Example: 120 shows "[00ff00]120%" (NGUI color tag). A value of 100 or less, or no pet,
		// clears the bonus text and makes it transparent.
		if (petData != null && percentage > 100)
			m_bonus.text = "[00ff00]" + percentage + "%";
		else
		{
			m_bonus.text = string.Empty;
			m_bonus.alpha = 0;
			m_petclass.alpha = 1;
			m_tiercount.alpha = 1;
			m_tiermax.GetComponent<UISprite>().alpha = 1;
		}
	}

	public void SetPetGuideData (Pet_Data petdata)
	{
		GameObject info1 = DSUtil.FindChild(gameObject, "info1");
		if (info1 != null)
			info1.SetActive(false);
		
		if (m_switch != null)
			m_switch.GetComponent<UISwitch>().enabled = false;
		
		m_bg.spriteName = "ICON_BG_N_01";
		m_tiercount.gameObject.SetActive(false);
		m_tiermax.SetActive(false);
		// Tier, bonus and empty-label states are cleared because guide entries never show them.
		m_bonus.text = string.Empty;
		m_bonus.alpha = 0;
		
		emptylabel.gameObject.SetActive(false);

		// A null row is the unowned case: a placeholder item icon replaces the pet, and the class
		// sprite and info2 are hidden.
		if (petdata == null)
		{
			image.gameObject.SetActive(true);
			Texture image1 = ResourceMgr.Instance.LoadData("Reward_random_01", ResourceType.ITEM_ICON) as Texture;
			image.mainTexture = image1;
			image.MakePixelPerfect();
			image.MarkAsChanged();
			m_petclass.gameObject.SetActive(false);
			GameObject info2 = DSUtil.FindChild(gameObject, "info2");
			if (info2 != null)
				info2.SetActive(false);
		}
		else
		{
			Texture image1 = ResourceMgr.Instance.LoadData(petdata.ICON, ResourceType.MONSTER_ICON) as Texture;

			if (image1 != null)
			{
				image.gameObject.SetActive(true);
				image.mainTexture = image1;
				image.MakePixelPerfect();
				image.MarkAsChanged();
			}
			else
			{
				image.gameObject.SetActive(false);
			}
			Pet_Stat_Adj_Data tempRow = DSTableDB.Pet_Stat_Adj.rowsByTYPE[petdata.STRING_TYPE];
			m_grade.text = tempRow.COLOR + petdata.GRADE;
			m_petclass.gameObject.SetActive(true);
			m_petclass.spriteName = DSUtil.ClassSprName(DSUtil.Str2Class(petdata.CLASS));
			GameObject info2 = DSUtil.FindChild(gameObject, "info2");
			if (info2 != null)
				info2.SetActive(true);
		}
	}
	
	public void UpdateFavoriteIcon()
	{
		if (petData != null)
		{
			// Shows the favorite mark when PlayerData.CheckLock returns true for the pet.
			m_favorite.SetActive(PlayerData.Instance.CheckLock(petData));
		}
		else
		{
			m_favorite.SetActive(false);
		}
	}
	
	public void SetEmptyText(string strid)
	{
		emptylabel.gameObject.SetActive(true);
		emptylabel.text = DSUtil.OutputString(strid, StringTableType.UI);
	}
	
	public void EnableAllInfo()
	{
		m_switch.SetActive(true);
		emptylabel.gameObject.SetActive(false);
	}
	
	public void DisableAllInfo()
	{
		m_switch.SetActive(false);
		emptylabel.gameObject.SetActive(true);
	}
	
	public override PetData GetPetData()
	{
		return petData;
	}
	
	/// <summary>
	/// SetPetData turns m_switch back on for a pet, so call this after it. LEVEL_GRADE shows both
	/// without touching alpha, keeping any transparency an earlier GRADE or LEVEL call set.
	/// NONE_LEVEL_GRADE hides the whole m_switch block.
	/// </summary>
	public void ShowType_LevelNGrade(ShowType p_Type)
	{
		switch (p_Type)
		{
			case ShowType.GRADE:
				m_switch.SetActive(true);
				m_grade.transform.parent.gameObject.SetActive(true);
				level.gameObject.SetActive(false);
				m_grade.alpha = 1.0f;
				level.alpha = 0.0f;
				break;
			case ShowType.LEVEL:
				m_switch.SetActive(true);
				m_grade.transform.parent.gameObject.SetActive(false);
				level.gameObject.SetActive(true);
				m_grade.alpha = 0.0f;
				level.alpha = 1.0f;
				break;
			case ShowType.LEVEL_GRADE:
				m_switch.SetActive(true);
				m_grade.transform.parent.gameObject.SetActive(true);
				level.gameObject.SetActive(true);
				break;
			case ShowType.NONE_LEVEL_GRADE:
				m_switch.SetActive(false);
				break;
		}
	}
}
