/*
 * Shows one pet's data in child widgets that Awake finds by name and that a prefab may or may not
 * contain. Callers hand in the current pet and an optional earlier snapshot through the
 * On...Changed methods, which only store the data and set a dirty flag. The next Update then
 * redraws everything once: icon and large image, grade stars, a rebuilt skill list, and stat
 * labels colored by how each value differs from the snapshot. A null pet switches the widgets back
 * to their empty look.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DS_ServerClient.SCPacket;

/// <summary>
/// UIPet class
/// new kind of UI container that has a PetData type member variable
/// </summary>
public class UIPet : MonoBehaviour
{
    /// <summary>
    /// The pet being displayed; setting it through OnPetDataChanged also schedules a redraw, while
    /// assigning the field directly does not.
    /// </summary>
    public PetData petData;
    /// <summary>
    /// Earlier copy of the same pet, used only to work out per-value differences; when it is null
    /// every difference is 0, so all labels are drawn white.
    /// </summary>
    public PetData petDataPrev;

    private GameObject skillPrefab = null;
    /// <summary>
    /// Set by Awake and by the data setters, cleared at the end of Update, so any number of changes
    /// within one frame cause a single redraw.
    /// </summary>
    private bool dirty = false;
    private UITexture image = null;
    private UITexture imageLarge = null;
    private GameObject imageEmpty = null;
    private UISprite imageGlow = null;
    private UILabel text = null;
    private UITexture equip = null;
    private UILabel nameLabel = null;
    private GameObject levelAndGrade = null;
    /// <summary>
    /// Filled in Awake from children named GradeStar0, GradeStar1 and so on, in index order; the
    /// folded list below is filled the same way.
    /// </summary>
    private List<GameObject> gradeStars = new List<GameObject>();
    private List<GameObject> gradeStarsFolded = new List<GameObject>();
    private UIGrid skillList = null;            // not UITable but UIGrid
    private UILabel hp = null;
    private UILabel attack = null;
    private UILabel defence = null;
    private UILabel accuracy = null;
    private UILabel evade = null;
    private UILabel level = null;
    private UILabel levelSwitched = null;
    private UILabel level2 = null;             // added in pet build up UI v2
    private UILabel levelAnimed2 = null;       // added in pet build up UI v2
    private UISlider expBar = null;
    private UILabel awake = null;
    private UILabel rubit = null;
    private GameObject newIcon = null;

    private void Awake()
    {
        // load pet skill prefab
        skillPrefab = Resources.Load("UI/Prefab/PetSkillBar") as GameObject;

        // Any of these lookups may find nothing, so the same script serves layouts that contain
        // only some of the widgets, and the drawing code tests a reference before touching it.
        image = DSUtil.FindChild<UITexture>(gameObject, "Image");
        imageEmpty = DSUtil.FindChild(gameObject, "ImageEmpty");
        imageLarge = DSUtil.FindChild<UITexture>(gameObject, "ImageLarge");
        imageGlow = DSUtil.FindChild<UISprite>(gameObject, "ImageGlow");
        // The glow starts hidden, and nothing else in this class shows it again.
        if (imageGlow) imageGlow.gameObject.SetActive(false);
        text = DSUtil.FindChild<UILabel>(gameObject, "Text");
        equip = DSUtil.FindChild<UITexture>(gameObject, "Equip");
        nameLabel = DSUtil.FindChild<UILabel>(gameObject, "Name");

        skillList = DSUtil.FindChild<UIGrid>(gameObject, "SkillList");

        hp = DSUtil.FindChild<UILabel>(gameObject, "HP");
        attack = DSUtil.FindChild<UILabel>(gameObject, "Attack");
        defence = DSUtil.FindChild<UILabel>(gameObject, "Defence");
        accuracy = DSUtil.FindChild<UILabel>(gameObject, "Accuracy");
        evade = DSUtil.FindChild<UILabel>(gameObject, "Evade");
        level = DSUtil.FindChild<UILabel>(gameObject, "Level");
        level2 = DSUtil.FindChild<UILabel>(gameObject, "Level2");
        levelAnimed2 = DSUtil.FindChild<UILabel>(gameObject, "LevelAnimed2");
        levelSwitched = DSUtil.FindChild<UILabel>(gameObject, "LevelSwitched");
        expBar = DSUtil.FindChild<UISlider>(gameObject, "ExpBar");
        awake = DSUtil.FindChild<UILabel>(gameObject, "Awake");
        rubit = DSUtil.FindChild<UILabel>(gameObject, "Rubit");
        levelAndGrade = DSUtil.FindChild(gameObject, "LevelAndGrade");
        newIcon = DSUtil.FindChild(gameObject, "New");

        // Stops at the first missing index and reads at most 10 names, so a prefab with GradeStar0
        // to GradeStar4 yields five entries even if GradeStar6 exists.
        for (int i = 0; i < 10; ++i)
        {
            string name = "GradeStar" + i;
            GameObject child = DSUtil.FindChild(gameObject, name);
            if (child == null)
                break;

            gradeStars.Add(child);
        }

        for (int i = 0; i < 10; ++i)
        {
            string name = "GradeStarFolded" + i;
            GameObject child = DSUtil.FindChild(gameObject, name);
            if (child == null)
                break;

            gradeStarsFolded.Add(child);
        }
        // Forces a first draw even if no pet has been set yet, which shows the empty state.
        dirty = true;
    }

    void OnEnable()                 // visibility of children
    {
        // Hides the grade and awakening widgets while there is no pet, before the next dirty
        // Update redraws them.
        if (levelAndGrade)
            levelAndGrade.SetActive(petData != null);

        if (awake)
            awake.gameObject.SetActive(petData != null);
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (dirty)
        {
            // get parent scroll view, reset position
            UIScrollView sv = DSUtil.FindParent<UIScrollView>(gameObject);
            if (sv)
                sv.ResetPosition();

            if (petData != null)
            {
                if (image)
                {
                    Texture tex = null;
                    string imagename = petData.ICon;
                    // A null or empty icon name leaves tex null, which falls through to the empty
                    // placeholder below.
                    if (imagename != null && imagename.Length > 0)
                    {
                        tex = ResourceMgr.Instance.LoadData(imagename, ResourceType.MONSTER_ICON) as Texture;
                    }

                    // Unity's bool conversion is false for a null texture or for one whose load
                    // returned something other than a Texture.
                    if (tex)
                    {
                        image.gameObject.SetActive(true);

                        if (imageEmpty) imageEmpty.SetActive(false);
                        image.mainTexture = tex;
                        image.MakePixelPerfect();
                        image.MarkAsChanged();
                    }
                    else
                    {
                        image.gameObject.SetActive(false);
                        if (imageEmpty) imageEmpty.SetActive(true);
                    }
                }

                if (imageLarge)
                {
                    string impageName = petData.Texture;
                    if (impageName != null && impageName.Length > 0)
                    {
                        // The large image is disabled and handed to ResourceMgr.LoadPetImage; this
                        // class never re-enables it itself.
                        imageLarge.enabled = false;
                        ResourceMgr.Instance.LoadPetImage(impageName, imageLarge);
                    }
                }

                // display pet name
                if (nameLabel)
                    UILabelFormat.Format(nameLabel, petData.StringName);

                // levelandgrade
                if(levelAndGrade)
                    levelAndGrade.SetActive(true);

                // grade
                int count = 0;
                // Star index i is lit when i is below the grade, so grade 3 lights stars 0, 1 and
                // 2 and hides the rest.
                foreach (GameObject obj in gradeStars)
                {
                    if (count < (int)petData.m_grade)
                        obj.SetActive(true);
                    else
                        obj.SetActive(false);

                    ++count;
                }


                // Below grade 5 the folded row uses the same rule as the full row. From grade 5
                // up, folded stars 0 to 3 are hidden and only indices 4 to grade-1 are lit, so
                // grade 6 shows folded stars 4 and 5.
                if ((int)petData.m_grade < 5)
                {
                    count = 0;
                    foreach (GameObject obj in gradeStarsFolded)
                    {
                        if (count < (int)petData.m_grade)
                            obj.SetActive(true);
                        else
                            obj.SetActive(false);

                        ++count;
                    }
                }
                else
                {
                    count = 0;
                    foreach (GameObject obj in gradeStarsFolded)
                    {
                        if (count < 4)
                            obj.SetActive(false);
                        else if (count < (int)petData.m_grade)
                            obj.SetActive(true);
                        else
                            obj.SetActive(false);

                        ++count;
                    }
                }

                // skill
                if (skillList && skillPrefab)
                {
                    // Removes the bars from the previous draw, so repeated redraws do not stack
                    // duplicate skill bars.
                    DSUtil.ClearChildren(skillList.gameObject);

                    // Looks at slots 0 to 7 of the skill list and skips empty ones. Each bar
                    // receives its slot index so it can read that same slot from both the current
                    // and the earlier data.
                    for (int i = 0; i < 8; ++i)
                    {
                        if (petData.m_skilllist[i] == null)
                            continue;

                        GameObject obj = UnityEngine.Object.Instantiate(skillPrefab) as GameObject;
                        // The parent is set first and the local transform then reset, so each new
                        // bar starts at the grid origin with unit scale before the grid lays it
                        // out.
                        obj.transform.parent = skillList.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;

                        UIPetSkillBar bar = obj.GetComponent<UIPetSkillBar>();
                        bar.SetPetSkillData(petData, petDataPrev, i);
                    }

                    // Repositions right away and again after 0.1 s through SkillRepositionLater.
                    skillList.Reposition();
                    StartCoroutine(SkillRepositionLater());
                }

                {
                    // Each stat shows its current value, colored by current minus earlier; for
                    // example, attack 120 after 100 gives a difference of 20 and the text
                    // "[00ff00]120[-]".
                    DisplayStatText(hp, (int)petData.m_basestat.m_maxhp, 
                        (petDataPrev != null) ? (int)petData.m_basestat.m_maxhp - (int)petDataPrev.m_basestat.m_maxhp : 0);
                    DisplayStatText(attack, (int)petData.m_basestat.m_atk, 
                        (petDataPrev != null) ? (int)petData.m_basestat.m_atk - (int)petDataPrev.m_basestat.m_atk : 0);
                    DisplayStatText(defence, (int)petData.m_basestat.m_def, 
                        (petDataPrev != null) ? (int)petData.m_basestat.m_def - (int)petDataPrev.m_basestat.m_def : 0);
                    DisplayStatText(accuracy, (int)petData.m_basestat.m_accuracy, 
                        (petDataPrev != null) ? (int)petData.m_basestat.m_accuracy - (int)petDataPrev.m_basestat.m_accuracy : 0);
                    DisplayStatText(evade, (int)petData.m_basestat.m_evade, 
                        (petDataPrev != null) ? (int)petData.m_basestat.m_evade - (int)petDataPrev.m_basestat.m_evade : 0);


                    if (level)
                    {
                        // The level label is shown whenever a pet is set and hidden again in the
                        // empty state.
                        level.gameObject.SetActive(true);
                        DisplayStatText(level, (int)petData.m_level,
                            (petDataPrev != null) ? (int)petData.m_level - (int)petDataPrev.m_level : 0);
                    }

                    if (levelSwitched)
                    {
                        DisplayStatText(levelSwitched, (int)petData.m_level,
                            (petDataPrev != null) ? (int)petData.m_level - (int)petDataPrev.m_level : 0);
                    }

                    if (level2)
                    {
                        // Level2 gets two separately colored strings, level and level limit, each
                        // colored by its own difference.
                        string lv = MakeStatText(string.Empty, (int)petData.m_level,
                            (petDataPrev != null) ? (int)petData.m_level - (int)petDataPrev.m_level : 0);
                        string lvlimit = MakeStatText(string.Empty, (int)petData.Limit_Level,
                            (petDataPrev != null) ? (int)petData.Limit_Level - (int)petDataPrev.Limit_Level : 0);

                        UILabelFormat.Format(level2, lv, lvlimit);
                    }

                    if (levelAnimed2)
                    {
                        // The animated label starts from the earlier level as plain text,
                        // uncolored, while the limit uses the current value colored by its
                        // difference.
                        string lv = petDataPrev == null ? petData.m_level.ToString() : petDataPrev.m_level.ToString();
                        string lvlimit = MakeStatText(string.Empty, (int)petData.Limit_Level,
                            (petDataPrev != null) ? (int)petData.Limit_Level - (int)petDataPrev.Limit_Level : 0);

                        UILabelFormat.Format(levelAnimed2, lv, lvlimit);
                    }

                    if (expBar)
                    {
                        // With a maximum of 0 the bar keeps its old value; otherwise, for example,
                        // 30 of 120 sets it to 0.25.
                        if ((int)petData.m_MaxEXP > 0)
                        {
                            float val = (float)(int)petData.m_EXP / (float)(int)petData.m_MaxEXP;
                            expBar.value = val;
                        }
                    }

                    if (awake)
                    {
                        // The awakening label appears only for a positive awakening value.
                        if ((int)petData.m_Awakening > 0)
                        {
                            awake.gameObject.SetActive(true);
                            DisplayStatText(awake, (int)petData.m_Awakening,
                                (petDataPrev != null) ? (int)petData.m_Awakening - (int)petDataPrev.m_Awakening : 0);
                        }
                        else
                        {
                            awake.gameObject.SetActive(false);
                        }
                    }

                    if (rubit)
                        UILabelFormat.Format(rubit, petData.SaleRubitPrice);

                    // The New marker is shown once: the flag is cleared and player data is saved
                    // right after it is read, so the next redraw hides it.
                    if (newIcon)
                    {
                        newIcon.SetActive(petData.IsNew);
                        petData.IsNew = false;
                        PlayerData.Instance.SaveDataToFile();
                    }
                }
            }
            else                // revert to initial state
            {
                // Only the visibility of widgets is reset here; stat label texts, the name and the
                // skill bars from an earlier pet keep their contents.
                if (image)
                    image.gameObject.SetActive(false);

                if (imageEmpty)
                    imageEmpty.SetActive(true);

                if (text)
                    text.text = string.Empty;

                if (equip)
                    equip.gameObject.SetActive(false);

                foreach (GameObject obj in gradeStars)
                    obj.SetActive(false);

                foreach (GameObject obj in gradeStarsFolded)
                    obj.SetActive(false);

                if(levelAndGrade)
                    levelAndGrade.SetActive(false);

                if (level)
                    level.gameObject.SetActive(false);

                if (awake)
                    awake.gameObject.SetActive(false);

                if (newIcon)
                    newIcon.SetActive(false);
            }

            // Cleared only after the whole pass, so the next setter call triggers another full
            // redraw.
            dirty = false;
        }
	}

    /// <summary>
    /// Gives the newly created bars time to settle before the grid lays them out again; one
    /// coroutine starts per redraw that has a skill list.
    /// </summary>
    IEnumerator SkillRepositionLater()
    {
        yield return new WaitForSeconds(0.1f);
        skillList.Reposition();
    }

    public void OnPetDataReset()
    {
        // Clearing the pet makes the next Update draw the empty state.
        OnPetDataChanged(null);
    }

    public void OnPetDataChanged(PetData data)
    {
        // Stores the reference only; the actual drawing happens on the next Update.
        this.petData = data;
        this.dirty = true;
    }

    public void OnPetPrevDataChanged(PetData data)
    {
        // Changing just the earlier data also redraws, because every label color depends on it.
        this.petDataPrev = data;
        this.dirty = true;
    }

    /// <summary>
    /// display stat label
    /// </summary>
    private void DisplayStatText(UILabel label, int val, int diff)
    {
        // A missing label is skipped, so callers can pass widgets the prefab lacks.
        if (label == null)
            return;
     
        string statText = MakeStatText(string.Empty, val, diff);
        UILabelFormat.Format(label, statText);
    }

    /// <summary>
    /// Builds NGUI color markup as title, then a color tag picked by the sign of diff, then the
    /// value and "[-]"; for example ("", 45, -3) gives "[ff0000]45[-]".
    /// </summary>
    private string MakeStatText(string title, int val, int diff)
    {
        string statText = title;

        if (diff > 0)
            statText += "[00ff00]";
        else if (diff < 0)
            statText += "[ff0000]";
        else
            statText += "[ffffff]";

        statText += (val + "[-]");

        return statText;
    }
}
