/*
 * Shows the outcome of a pet build-up from three static fields that the caller fills before
 * enabling the page: result, beforePet and afterPet. OnEnable compares the two pets' grades to
 * pick the success or failure title, then fills both pet bars, the stars and the after pet's skill
 * slots. When the grade stayed the same, it starts a delayed coroutine that redraws the after bar.
 * Update resets the scroll view once per enable.
 */
using UnityEngine;
using System.Collections;

public class UIPetBuildUpResult : MonoBehaviour
{
    public static DS_ServerClient.SCPacket.PetBuildUpAnsPacket result = null;
    public static PetData beforePet;
    public static PetData afterPet;

    public static bool isLimitBreak = false;

    public GameObject titleSuccess;
    public GameObject titleFail;

    public UIPetBar petBefore;
    public UIPetBar petAfter;
    
    public float expAnimDelay = 1.0f;
    public float expAnimSpeed = 0.8f;

    public UIGradeStar beforestar;
    public UIGradeStar afterstar;

    public UIGrid skillGrid;
    public UIPetSkillBar[] skillBar = new UIPetSkillBar[8];

    public UIGrid pageGrid;

    public UIScrollView scrollView;
    bool dirty = true;

    public UIPetName m_petname;

    void OnEnable()
    {
        // These flags are set before the null check, so the build-up and inventory pages reset
        // even when no result is stored.
        UIPetBuildUp.needreset = true;
        UIPetInventoryPanel.resetPos = true;

        if (result == null)
            return;

        SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");

        dirty = true;

        m_petname.SetPetData(afterPet);

        // A changed grade shows the success title, and equal grades show the failure title.
        titleSuccess.SetActive(beforePet.m_grade != afterPet.m_grade);
        titleFail.SetActive(beforePet.m_grade == afterPet.m_grade);

        petBefore.updateExpBar = false;
        petBefore.updateBuildUpFailBar = true;
        petAfter.updateExpBar = true;

        petBefore.SetPetData(beforePet);
        petAfter.SetPetDataPrev(beforePet);

        // Slots whose skill entry is null are hidden, and the grid then repositions the visible
        // ones.
        for (int i = 0; i < 8; ++i)
        {
            skillBar[i].gameObject.SetActive(afterPet.m_skilllist[i] != null);
            skillBar[i].SetPetSkillData(afterPet, i);
        }

        skillGrid.Reposition();

        if (beforePet == null || afterPet == null)
            return;

        beforestar.SetGrade((int)beforePet.m_grade);
        afterstar.SetGrade((int)afterPet.m_grade);
		petAfter.SetPetData(afterPet);

        StopAllCoroutines();
        if (beforePet.m_grade == afterPet.m_grade)
        {
            StartCoroutine(BuildUpFailPointAnim());
        }

    }

    void Update()
    {
        // The dirty flag delays the scroll reset to the first Update after OnEnable and limits it
        // to one reset per enable.
        if (dirty)
        {
            scrollView.ResetPosition();
            dirty = false;
        }
    }

    IEnumerator BuildUpFailPointAnim()
    {
        yield return new WaitForSeconds(expAnimDelay);

        // After expAnimDelay, the after bar shows a copy of the before pet that carries only the
        // after pet's Limit_Level.
        PetData curPet = beforePet.Clone();
        curPet.Limit_Level = afterPet.Limit_Level;

        petAfter.SetPetData(curPet);
    }
}
