/*
 * Fills a class cut-in banner: a player or enemy background material and texture, a green name,
 * and class icon, background and text sprites for the given class.
 */
using DS_ServerClient;
using UnityEngine;

public class EffectClassCutIn : MonoBehaviour
{
	public UITexture m_bg;

	public UISprite m_class;

	public UISprite m_classicon;

	public UILabel m_name;

	public UISprite m_classbg;

	public void SetCutIn(bool player, string name, PetClass petclass)
	{
		if (player)
		{
			m_bg.material = (Resources.Load("FX/Cut_In/Materials/CUT_IN_BG_PLAYER") as Material);
			m_bg.mainTexture = (Resources.Load("FX/Cut_In/CUT_IN_BG_PLAYER") as Texture);
		}
		else
		{
			m_bg.material = (Resources.Load("FX/Cut_In/Materials/CUT_IN_BG_ENEMY") as Material);
			m_bg.mainTexture = (Resources.Load("FX/Cut_In/CUT_IN_BG_ENEMY") as Texture);
		}
		// NGUI color markup: [00ff00] colors the name green and [-] ends the color.
		m_name.text = "[00ff00]" + name + "[-]";
		m_classicon.spriteName = DSUtil.ClassSprName(petclass);
		m_classbg.spriteName = PetUtil.GetPetClassBGSpriteName(petclass);
		// Only WAR, ROG and MAG set the class text; other classes keep the current sprite.
		if (petclass == PetClass.WAR)
		{
			m_class.spriteName = "font_class_war_001";
		}
		if (petclass == PetClass.ROG)
		{
			m_class.spriteName = "font_class_rog_001";
		}
		if (petclass == PetClass.MAG)
		{
			m_class.spriteName = "font_class_mag_001";
		}
	}
}
