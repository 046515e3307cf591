/*
 * Represents one collection entry inside a combine row: it keeps the collection and combine rows,
 * shows either the result pet's icon or a question icon, and reports whether the player owns
 * enough soul stones.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class UIPetCombineIcon : MonoBehaviour {

    public UITexture m_image;
    public UILabel m_gradetext;

    public GameObject m_disable;
    public GameObject m_glow;

    [System.NonSerialized]
    public Collection_Data m_collectiondata;

    [System.NonSerialized]
    public Combine_Data m_combinedata;
    
    public void SetData(int colid, Combine_Data combinedata)
    {
        // On an unknown id, TryGetValue sets m_collectiondata to null and the method returns
        // before drawing, so IsAvailable then answers false.
        if (DSTableDB.Collection.rowsByID.TryGetValue(colid, out m_collectiondata) == false)
            return;

        m_combinedata = combinedata;
        
        UpdateUI();
    }

    public bool IsAvailable()
    {
        if (m_collectiondata == null || m_combinedata == null)
            return false;
        
        if (m_collectiondata.BASE_COUNT[0] > PlayerData.Instance.SoulStoneAmount(m_combinedata.GRADE))
            return false;
        
        return true;
    }
    
    public void UpdateUI()
    {
        if (m_collectiondata == null)
            return;
        if (m_combinedata == null)
            return;
        
        // RANDOM_RESULT 0 means a fixed result pet, whose icon is looked up by its RESULT name;
        // any other value shows the fixed placeholder texture.
        if (m_collectiondata.RANDOM_RESULT == 0)
            m_image.mainTexture =  ResourceMgr.Instance.LoadData(DSTableDB.Pet.rowsByNAME[m_collectiondata.RESULT].ICON, ResourceType.MONSTER_ICON) as Texture2D;
        else
            m_image.mainTexture = ResourceMgr.Instance.LoadData("0001ICON_E1_QUESTION_01", ResourceType.MONSTER_ICON) as Texture;
        
        m_image.MakePixelPerfect();
        m_disable.SetActive(!IsAvailable());
        m_glow.SetActive(IsAvailable());
        
        m_gradetext.text = m_combinedata.GRADE.ToString();
    }
}
