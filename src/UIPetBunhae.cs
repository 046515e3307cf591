/*
 * Shows the player's soul stone counts for grades 1 to 6, and opens either the pet select page in
 * BUNHAE mode or the combine page for type 1, 2 or 3.
 */
using UnityEngine;

public class UIPetBunhae : MonoBehaviour {

    public UILabel[] m_itemamount = new UILabel[6];

    private void OnEnable()
    {
        for(int i=0; i<6; ++i)
            m_itemamount[i].text = PlayerData.Instance.SoulStoneAmount(i + 1).ToString();
    }

    private void OnPetBunhae()
    {
        // These statics are set, and the old selection cleared, before the page is pushed.
        UIPetSelect.m_mode = PetSelectMode.BUNHAE;
        UIPetSelect.m_dirty = true;
        UIPetSelect.m_selectedpetlist.Clear();
        GALRALIX.UI.PushPage("Pet_Select");        
    }

    private void OnPetCombine1()
    {
        UIPetCombine.m_type = 1;
        GALRALIX.UI.PushPage("Pet_Combine");        
    }

    private void OnPetCombine2()
    {
        UIPetCombine.m_type = 2;
        GALRALIX.UI.PushPage("Pet_Combine");        
    }

    private void OnPetCombine3()
    {
        UIPetCombine.m_type = 3;
        GALRALIX.UI.PushPage("Pet_Combine");        
    }

}
