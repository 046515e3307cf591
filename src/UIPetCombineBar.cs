/*
 * Draws one combine recipe row: its title, three collection icons taken from COL_ID, and the soul
 * stone of the recipe grade with an owned-versus-needed count.
 */
using UnityEngine;

public class UIPetCombineBar : MonoBehaviour {

    public UILabel m_title;

    public UIPetCombineIcon[] m_peticon = new UIPetCombineIcon[3];

    public UIItemIcon m_itemicon;
    public UILabel m_itemgrade;
    private Combine_Data m_combinedata;

    public void SetData(Combine_Data combinedata)
    {
        if (combinedata == null)
            return;

        m_combinedata = combinedata;

        UpdateUI();
    }

    public void UpdateUI()
    {
        m_title.text = DSUtil.OutputString(m_combinedata.TITLE_STR, StringTableType.NORMAL);

        for (int i = 0; i < 3; ++i)
            m_peticon[i].SetData(m_combinedata.COL_ID[i], m_combinedata);

        int soulstoneamount = PlayerData.Instance.SoulStoneAmount(m_combinedata.GRADE);

        // GRADE is 1-based here: grade 1 uses soulstonename[0].
        ItemData soulstoneitem = ItemData.CreateItem(PlayerData.Instance.soulstonename[m_combinedata.GRADE-1],0,1,0,soulstoneamount);

        m_itemgrade.text = m_combinedata.GRADE.ToString();
        m_itemicon.SetItemData(soulstoneitem,true);
        
        // The needed count comes from the first collection's BASE_COUNT[0]. With 3 stones owned
        // and 5 needed, the count reads 3 / 5 in red; otherwise it is white.
        string numbercolot = DSTableDB.Collection.rowsByID[m_combinedata.COL_ID[0]].BASE_COUNT[0] > soulstoneamount ? "[ff0000]" : "[ffffff]";

        m_itemicon.count.text = string.Format("{0}{1}[-] / {2}", numbercolot, soulstoneamount, DSTableDB.Collection.rowsByID[m_combinedata.COL_ID[0]].BASE_COUNT[0]);
    }

}
