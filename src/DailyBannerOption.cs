/*
 * Holds the state of one daily banner and stores it as comma-terminated text inside the option
 * file that OptionData writes. Save appends four fields in a fixed order. Load reads the same four
 * from a shared split array and advances the caller's index, so the next record starts right
 * after. BannerTexture is not stored.
 */
using UnityEngine;
using System.Text;
using GALRALIX;

public class DailyBannerOption
{
    public int Index;
    public int ToggleCheckDay;
    public string ResourceName;
    public bool ShownBanner = false;
    public Texture BannerTexture;

    public DailyBannerOption() { }
    public DailyBannerOption(int p_Index, string p_ResourceName, Texture p_BannerTexture)
    {
        Index = p_Index;
        ShownBanner = false;
        ToggleCheckDay = 0;
        ResourceName = p_ResourceName;
        BannerTexture = p_BannerTexture;
    }

    public void Save(ref StringBuilder p_SaveData)
    {
        p_SaveData.AppendFormat("{0},", Index);
        p_SaveData.AppendFormat("{0},", ShownBanner);
        p_SaveData.AppendFormat("{0},", ToggleCheckDay);
        p_SaveData.AppendFormat("{0},", ResourceName);
    }

    public void Load(ref string[] p_LoadData, ref int p_StringIndex)
    {
        Index = int.Parse(p_LoadData[p_StringIndex++]);
        ShownBanner = bool.Parse(p_LoadData[p_StringIndex++]);
        ToggleCheckDay = int.Parse(p_LoadData[p_StringIndex++]);
        ResourceName = p_LoadData[p_StringIndex++];
    }
}
