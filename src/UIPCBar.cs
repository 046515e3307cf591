/*
 * Shows a character's portrait and five stats, colouring each stat by comparing it with an
 * optional earlier snapshot. SetPC and SetPCPrev each store their argument and redraw. Nothing is
 * drawn until SetPC has provided a character, and the colours use whichever snapshot is current.
 */
using UnityEngine;

public class UIPCBar : MonoBehaviour
{
    private UIPCIcon PCIcon;

    public GameObject PCIconRoot;
    public UILabel hp;
    public UILabel attack;
    public UILabel defence;
    public UILabel accuracy;
    public UILabel evade;

    UIPC pc;
    UIPC pcPrev;

    public void SetPC(UIPC _pc)
    {
        pc = _pc;
        UpdateUI();
    }

    public void SetPCPrev(UIPC _pcPrev)
    {
        pcPrev = _pcPrev;
        UpdateUI();
    }

    void UpdateUI()
    {
        if (pc == null)
            return;

        if (!string.IsNullOrEmpty(pc.textureName))
        {
            if (PCIcon == null)
            {
                // The icon prefab is created once, for the first character that has a texture, and
                // reused after that.
                Object prefab = Resources.Load("UI/Prefab/PCIcon") as GameObject;
                GameObject go = Instantiate(prefab) as GameObject;

                go.transform.parent = PCIconRoot.transform;
                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                PCIcon = go.GetComponent<UIPCIcon>();
            }
            PCIcon.SetImage(pc.textureName);
            PCIcon.ClassIcon.gameObject.gameObject.SetActive(false);
        }

        if (pcPrev == null)
        {
            // Without a previous snapshot, hp is compared with 0, so any positive hp shows green.
            // The other stats are compared with themselves and stay uncoloured.
            SetStatText(hp, pc.hp, 0);
            SetStatText(attack, pc.attack, pc.attack);
            SetStatText(defence, pc.defence, pc.defence);
            SetStatText(accuracy, pc.accuracy, pc.accuracy);
            SetStatText(evade, pc.evade, pc.evade);
        }
        else
        {
            SetStatText(hp, pc.hp, pcPrev.hp);
            SetStatText(attack, pc.attack, pcPrev.attack);
            SetStatText(defence, pc.defence, pcPrev.defence);
            SetStatText(accuracy, pc.accuracy, pcPrev.accuracy);
            SetStatText(evade, pc.evade, pcPrev.evade);
        }
    }

    void SetStatText(UILabel label, int val, int valPrev)
    {
        if (label == null)
            return;

        // Example: val 120 and valPrev 100 give diff 20 and a green [00ff00]120[-]. Val 90 would
        // be red, and equal values are written plain.
        int diff = val - valPrev;
        if (diff > 0)
        {
            UILabelFormat.Format(label, "[00ff00]" + val + "[-]");
        }
        else if (diff < 0)
        {
            UILabelFormat.Format(label, "[ff0000]" + val + "[-]");
        }
        else
        {
            UILabelFormat.Format(label, val);
        }
    }
}
