/*
 * Shows a character portrait texture and a class badge sprite, filled from table rows or from a
 * texture name. The SetImage overloads load the texture through ResourceMgr. They either show it
 * at its pixel size or hide the portrait and badge together. SetClass turns the badge back on with
 * the sprite for a class.
 */
using UnityEngine;
using DS_ServerClient;

public class UIPCIcon : MonoBehaviour
{
    public UITexture image = null;
    public UISprite ClassIcon;
    public GameObject glow;
    public GameObject NewIcon;
    public GameObject m_lockIcon;

    public Character_Data data = null;
    public void SetData(Character_Data _data, PetClass p_Class)
    {
        data = _data;
        // ICON is indexed by the class's enum value, so the table row needs an entry for every
        // class that is passed in.
        SetImage(data.ICON[(int)p_Class]);
    }

    public void SetData(Mercenary_Data _data)
    {
        Texture texture = null;
        if (!string.IsNullOrEmpty(_data.ICON))
        {
            texture = ResourceMgr.Instance.LoadData(_data.ICON, ResourceType.MONSTER_ICON) as Texture;
        }

        // A missing texture leaves the previous portrait in place here, whereas SetImage would
        // blank it.
        if (texture)
        {
            image.gameObject.SetActive(true);
            image.mainTexture = texture;

            image.MakePixelPerfect();
            image.MarkAsChanged();
        }

        ClassIcon.gameObject.SetActive(true);
        Preset_Data preset;
        if (DSTableDB.Preset.rowsByNAME.TryGetValue(_data.PRESET, out preset))
        {
            Item_Data mainItem;
            // The badge defaults to WAR when the preset's main item is not in the item table. If
            // the preset itself is missing, the badge is shown with its previous sprite.
            PetClass primaryPetClass = PetClass.WAR;
            if (DSTableDB.Item.rowsByNAME.TryGetValue(preset.MAIN, out mainItem))
            {
                primaryPetClass = DSUtil.Str2Class(mainItem.CLASS);
            }
            SetClass(primaryPetClass);
        }
    }

    public void SetImage(string imageName, PetClass p_Class)
    {
        SetImage(imageName);
        SetClass(p_Class);
    }

    public void SetBlank()
    {
        image.gameObject.SetActive(false);
        ClassIcon.gameObject.SetActive(false);
    }

    public void SetTexture(Texture texture)
    {
        image.gameObject.SetActive(true);
        image.mainTexture = texture;

        image.MakePixelPerfect();
        image.MarkAsChanged();
    }

    public void SetImage(string imageName)
    {
        if (string.IsNullOrEmpty(imageName))
        {
            return;
        }
        Texture texture = ResourceMgr.Instance.LoadData(imageName, ResourceType.MONSTER_ICON) as Texture;

        if (texture)
        {
            SetTexture(texture);
        }
        else
        {
            SetBlank();
        }
    }

    public void SetClass(PetClass p_Class)
    {
        ClassIcon.gameObject.SetActive(true);
        ClassIcon.spriteName = DSUtil.ClassSprName(p_Class);
    }
}
