/*
 * Fills one pet row: an icon created once from a prefab, the name, stat labels colored by their
 * difference from an optional earlier snapshot, a level/limit line, and a bar that shows either
 * experience or build-up fail points. Only SetPetData draws, so SetPetDataPrev has to be called
 * first if the colors should reflect the snapshot. SetPetDataEx draws the same way and then hides
 * the price row.
 */
using UnityEngine;

public class UIPetBar : UIPetEx {

    public UILabel hp;
    public UILabel attack;
    public UILabel defence;
    public UILabel accuracy;
    public UILabel evade;
    public UILabel limitBreak;
    public UILabel level;
    public UILabel rubit;
    public GameObject rubitRoot;
    public UISlider expBar;
    public GameObject expMax;
    /// <summary>
    /// Chooses what the bar shows; updateExpBar wins when both are set, and with both false the bar
    /// value is left untouched.
    /// </summary>
    public bool updateExpBar = true;
    public bool updateBuildUpFailBar = false;
    public GameObject petIconRoot;
    public GameObject petIconPrefab;
    public GameObject BG;
    public GameObject BG_Select;
    public GameObject BG_Disable;
    public GameObject m_nameroot;
    public UIPetName m_petname;

    public UIPetIcon petIcon;

    /// <summary>
    /// Changed only by SetPetData and only with a non-null pet.
    /// </summary>
    PetData data;
    PetData dataPrev;

    public GameObject inforoot;

    public override PetData GetPetData()
    {
        return data;
    }

    public override void SetPetData(PetData _data)
    {
        // A null pet is ignored, so the row keeps showing the previous pet.
        if (_data == null)
            return;

        data = _data;

        // The icon is made from the prefab on the first call only and reused afterwards.
        if (!petIcon)
        {
            GameObject petIconObj = GameObject.Instantiate(petIconPrefab) as GameObject;

            petIconObj.transform.parent = petIconRoot.transform;
            petIconObj.transform.localPosition = Vector3.zero;
            petIconObj.transform.localRotation = Quaternion.identity;
            petIconObj.transform.localScale = Vector3.one;

            petIcon = petIconObj.GetComponent<UIPetIcon>();
        }
        petIcon.SetPetData(data);

        m_petname.SetPetData(data);

        int powerup = DungeonManager.Instance.GetPetPowerUp((int)data.m_tableid);
        // Above 100, hp and attack are drawn green by passing a difference of 1, whatever the
        // earlier snapshot says.
        if (powerup > 100)      // ※ 100%~200%
        {
            DisplayStatText(hp, (int)data.m_basestat.m_maxhp, 1);
            DisplayStatText(attack, (int)data.m_basestat.m_atk, 1);
        }
        else
        {
            DisplayStatText(hp, (int)data.m_basestat.m_maxhp, 
                (dataPrev != null) ? (int)data.m_basestat.m_maxhp - (int)dataPrev.m_basestat.m_maxhp : 0);
            DisplayStatText(attack, (int)data.m_basestat.m_atk, 
                (dataPrev != null) ? (int)data.m_basestat.m_atk - (int)dataPrev.m_basestat.m_atk : 0);
        }

        DisplayStatText(defence, (int)data.m_basestat.m_def, 
            (dataPrev != null) ? (int)data.m_basestat.m_def - (int)dataPrev.m_basestat.m_def : 0);
        DisplayStatText(accuracy, (int)data.m_basestat.m_accuracy,
            (dataPrev != null) ? (int)data.m_basestat.m_accuracy - (int)dataPrev.m_basestat.m_accuracy : 0);
        DisplayStatText(evade, (int)data.m_basestat.m_evade,
            (dataPrev != null) ? (int)data.m_basestat.m_evade - (int)dataPrev.m_basestat.m_evade : 0);

        string lvstring = MakeStatText(string.Empty, (int)data.m_level, 
            (dataPrev != null) ? (int)data.m_level - (int)dataPrev.m_level : 0);
        string lvlimit = MakeStatText(string.Empty, (int)data.Limit_Level, 
            (dataPrev != null) ? (int)data.Limit_Level - (int)dataPrev.Limit_Level : 0);
        // For example, level 12 of a limit of 30 with no snapshot gives "Lv.[ffffff]12[-] /
        // [ffffff]30[-]".
        level.text = "Lv." + lvstring + " / " + lvlimit;

        expBar.gameObject.SetActive(data.m_showexp);

        if (updateExpBar)
        {
            float val = (float)(int)data.m_EXP / (float)(int)data.m_MaxEXP;

            // At or above the limit the bar is full and the max marker follows m_showexp; below it
            // the marker is hidden.
            if((int)data.m_level >= (int)data.Limit_Level)
            {
                expBar.value = 1.0f;
                expMax.SetActive(data.m_showexp);
            }
            else
            {
                expBar.value = val;
                expMax.SetActive(false);
            }
        }

        else if (updateBuildUpFailBar)
        {
            // Fail points are scaled by 100000, so 25000 gives a bar value of 0.25.
            float val = (int)data.BuildUpFailPoint/100000.0f;

            if ((int)data.m_level >= (int)data.Limit_Level)
            {
                expBar.value = 1.0f;
                expMax.SetActive(data.m_showexp);
            }
            else
            {
                expBar.value = val;
                expMax.SetActive(false);
            }
        }
        limitBreak.gameObject.SetActive(false);
        UILabelFormat.Format(rubit, (int)data.SaleRubitPrice);
    }

    public void SetPetDataEx(PetData _data)
    {
        SetPetData(_data);
        // Draws like SetPetData and then hides the price row.
        rubitRoot.SetActive(false);
    }

    public void SetPetDataPrev(PetData _data)
    {
        // Only stores the snapshot without redrawing; it takes effect on the next SetPetData.
        dataPrev = _data;
    }

    /// <summary>
    /// display stat label
    /// </summary>
    private void DisplayStatText(UILabel label, int val, int diff)
    {
        if (label == null)
            return;

        string statText = MakeStatText(string.Empty, val, diff);
        UILabelFormat.Format(label, statText);
    }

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
