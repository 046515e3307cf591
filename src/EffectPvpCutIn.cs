/*
 * Fills a PvP cut-in with each duelist's portrait, class icon and "Lv.N name" label. Init needs
 * DungeonManager.m_duelopponent set with a non-empty EquippedItemList, whose first item decides
 * the enemy's class for both portrait path and icon. The player portrait loads through a coroutine
 * and shows only when portraitxCallBack runs, while the enemy portrait is read at once from
 * ResourceMgr's cached bundle data.
 */
using UnityEngine;

public class EffectPvpCutIn : MonoBehaviour 
{
    public UITexture m_playerportrait;
	public UITexture m_enemyportrait;
	public UISprite m_playerclass;
	public UISprite m_enemyclass;
	public UILabel m_playername;
	public UILabel m_enemyname;
    public void Init()
    {
        if(!string.IsNullOrEmpty(PlayerData.Instance.m_portraitCut))
        {
            StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE,
                                                            PlayerData.Instance.m_portraitCut,
                                                            portraitxCallBack));
        }
        
        m_enemyportrait.mainTexture = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE,
                                                                                        UserData.PortraitTextureIndexToPath(DungeonManager.Instance.m_duelopponent.CharId,
                                                                                                                            DSUtil.ItemID2Class(DungeonManager.Instance.m_duelopponent.EquippedItemList[0]))) as Texture;
		m_enemyportrait.MakePixelPerfect();
        // Both class sprites use the ClassSprName result with "_b" appended.
        m_playerclass.spriteName = DSUtil.ClassSprName(PlayerData.Instance.m_class) + "_b";
        m_enemyclass.spriteName = DSUtil.ClassSprName(DSUtil.ItemID2Class(DungeonManager.Instance.m_duelopponent.EquippedItemList[0])) + "_b";
        m_playername.text = string.Format("Lv.{0} {1}", PlayerData.Instance.m_level, PlayerData.Instance.m_name);
        m_enemyname.text = string.Format("Lv.{0} {1}", DungeonManager.Instance.m_duelopponent.Level, DungeonManager.Instance.m_duelopponent.Name);
    }

    /// <summary>
    /// Turns the player portrait on once its texture arrives. If m_portraitCut is empty, Init never
    /// starts the load and this never runs.
    /// </summary>
    void portraitxCallBack(object p_Texture)
    {
        m_playerportrait.enabled = true;
        m_playerportrait.mainTexture = p_Texture as Texture;
        m_playerportrait.MakePixelPerfect();
        m_playerportrait.MarkAsChanged();
    }
}
