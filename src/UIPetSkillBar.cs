/*
 * Draws one skill slot of a pet as a bar. A slot with a skill shows its icon, name, description
 * and type text; an empty slot shows a locked placeholder with the slot's title and open level.
 * Both setters store the pet, an optional earlier state of the pet and the slot index, then redraw
 * at once. The earlier state goes to UtilPet.GetSkillDescString so the text can compare before and
 * after; when none is given and the pet has a boost level, UpdateUI builds a boost-free clone to
 * serve as that earlier state.
 */
using UnityEngine;


using DS_ServerClient;
using Newtonsoft.Json.Linq;

public class UIPetSkillBar : MonoBehaviour
{
	public UISprite bg;
	public GameObject bgSelect;
	public UILabel nameLabel;
	public UILabel desc;
	public UILabel level;
	public UILabel type;
	
	public GameObject lockIcon;
	public UILabel lockLevel;

	public UITexture image;
	
	private PetData pet;
	/// <summary>
	/// Earlier state used for before/after text; UpdateUI may fill it with a clone, and that clone
	/// then stays until the next setter call.
	/// </summary>
	private PetData petPrev;
	private int skillIndex;

	/// <summary>
	/// Passed unchanged to UtilPet.GetSkillDescString for both the description and the type line.
	/// </summary>
	public bool m_forceupgrade = false;

	public void SetPetSkillData(PetData _pet, PetData _petPrev, int _skillIndex)
	{
		pet = _pet;
		petPrev = _petPrev;
		skillIndex = _skillIndex;
		
		UpdateUI();
	}

	public void SetPetSkillData(PetData _pet, int _skillIndex)
	{
		pet = _pet;
		petPrev = null;
		skillIndex = _skillIndex;
		
		UpdateUI();
	}
	
	void UpdateUI()
	{
		if (pet == null)
			return;
		
		// The grade table's SKILL entry for this slot controls visibility. A value of 999 or more,
		// or a pet that cannot level up, hides the whole bar.
		Pet_Grade_Data gradeData = DSTableDB.Pet_Grade.rowsByGRADE[(int)pet.m_grade];
		int skillLevel = (int)gradeData.SKILL[skillIndex];

		if (!pet.levelupable || skillLevel >= 999) {
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);

		// Slot 7 gets a different banner from every other slot.
		if (skillIndex == 7) {
			bg.spriteName = "banner_event_001";
		} else {
			bg.spriteName = "banner_green_001";
		}

		if (pet.m_skilllist[skillIndex] != null)
		{
			string iconpath = pet.m_skilllist[skillIndex].m_skilldata.ICON;
			SetImage(iconpath);

			string skillname = DSUtil.OutputString(pet.m_skilllist[skillIndex].m_skilldata.STRING_NAME, StringTableType.SKILL);
			nameLabel.text = skillname;

			// Built only when no earlier state was given. Because the clone is kept in the field,
			// later redraws reuse it.
			if (petPrev == null && (int)pet.m_boostlevel > 0)
			{
				petPrev = pet.Clone();
				petPrev.m_boostlevel = 0;

				petPrev.InitSkill();
			}

			desc.text = UtilPet.GetSkillDescString(pet, skillIndex, pet.m_skilllist[skillIndex].m_skilldata.STRING_DESC2, petPrev, m_forceupgrade);
			type.text = UtilPet.GetSkillDescString(pet, skillIndex, pet.m_skilllist[skillIndex].m_skilldata.STRING_DESC1, petPrev, m_forceupgrade);
			
			lockIcon.SetActive(false);
			lockLevel.text = string.Empty;
		}
		else
		{
			string title = string.Empty;
			string openLevel = string.Empty;
			// For an empty slot, the pet supplies the title and the open-level text, and the image
			// is shown with no texture.
			pet.GetClosedSlotInfo(skillIndex, out title, out openLevel);

			image.gameObject.SetActive(true);
			image.mainTexture = null;
			image.MakePixelPerfect();
			image.MarkAsChanged();
			
			nameLabel.text = title;
			desc.text = openLevel;

			type.text = string.Empty;
			level.text = string.Empty;
			
			lockIcon.SetActive(true);
			lockLevel.text = string.Empty;
		}
	}
	
	public int SkillIndex
	{
		get { return skillIndex; }
	}
	
	void SetImage(string textureName)
	{
		image.gameObject.SetActive(false);
		
		// An empty name or "0" means there is no icon. The image stays hidden in that case, and
		// also when the texture fails to load.
		if (!string.IsNullOrEmpty(textureName) && textureName != "0")
		{
			Texture texture = ResourceMgr.Instance.LoadData(textureName, ResourceType.FXICON) as Texture;
			if (texture != null)
			{
				image.gameObject.SetActive(true);
				image.mainTexture = texture;
				image.MakePixelPerfect();
				image.MarkAsChanged();
			}
		}
	}
}
