/*
 * Shows the outcome of a training: the pet's name, one skill bar per slot comparing the old and
 * new state, and either a success or a fail title. Instance is found lazily on the
 * "PetTraining_Result" page and cached. Init fills the bars and sets the static isSuccess. Update
 * lays out the grid and scroll view again on a frame where dirty is set.
 */
using UnityEngine;

public class UIPetTrainingResult : MonoBehaviour
{
	public GameObject titleSuccess;
	public GameObject titleFail;
	public UIScrollView scrollView;
	public UIGrid skillGrid;

	public UIPetSkillBar[] m_skillbarlist = new UIPetSkillBar[8];
	public UIPetName m_petname;
	
	private PetData beforePet;
	private PetData afterPet;
	private int skillIndex;
	private bool dirty = true;

	private static UIPetTrainingResult instance;

	public static UIPetTrainingResult Instance
	{
		get {
			if (!instance) {
				UIPage page = DSSceneManager.Instance.GetPage("PetTraining_Result");

				if (page) {
					instance = page.GetComponent<UIPetTrainingResult>();
				}
			}
			return instance;
		}
	}

	public static bool isSuccess = false;

	void Update()
	{
		if (dirty)
		{
			skillGrid.Reposition();
			scrollView.ResetPosition();
			dirty = false;
		}
	}
	
	public void Init(PetData _beforePet, PetData _afterPet, int _skillIndex)
	{
		beforePet = _beforePet;
		afterPet = _afterPet;
		skillIndex = _skillIndex;

		m_petname.SetPetData(afterPet);

		// Puts slot 7 first, then slots 0 to 6, and places filled slots before empty ones while
		// keeping this order within each group. For example, if only slots 0 and 7 hold skills,
		// the order is 7, 0, 1, 2, 3, 4, 5, 6. Slot 8 never gets a bar.
		int[] skillIndexArray = {7, 0, 1, 2, 3, 4, 5, 6};

		System.Collections.Generic.List<int> skillIndexList = new System.Collections.Generic.List<int>();
		for (int i=0; i<8; ++i)
		{
			if (afterPet.m_skilllist[skillIndexArray[i]] != null)
				skillIndexList.Add(skillIndexArray[i]);
		}
		for (int i=0; i<8; ++i)
		{
			if (afterPet.m_skilllist[skillIndexArray[i]] == null)
				skillIndexList.Add(skillIndexArray[i]);
		}
		
		for (int i=0; i<8; ++i)
			m_skillbarlist[i].SetPetSkillData(afterPet, beforePet, skillIndexList[i]);
		
		bool bLevelUpSuccess = beforePet.m_level < afterPet.m_level;
		// Counts as success if the level, the table skill entry at skillIndex, the grade or the
		// training step changed. The training screen passes 0 as skillIndex.
		bool bChanceSuccess = beforePet.m_tabledata.SKILL[skillIndex] != afterPet.m_tabledata.SKILL[skillIndex];
		bool bGradeUpSuccess = beforePet.m_grade < afterPet.m_grade;
		bool bTrainingStepSuccess = beforePet.m_trainingstep < afterPet.m_trainingstep;
		isSuccess = bLevelUpSuccess || bChanceSuccess || bGradeUpSuccess || bTrainingStepSuccess;

		titleSuccess.SetActive(isSuccess);
		titleFail.SetActive(!isSuccess);
		
		skillGrid.Reposition();
		scrollView.ResetPosition();
		// Setting dirty makes Update run the layout again on the next frame.
		dirty = true;
	}

	void OnEnable()
	{
		dirty = true;
		UIPetInventoryPanel.resetPos = true;

		SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
	}
}
