/*
 * Shows, on this texture, the buff at position index in the player's buff list, and clears the
 * texture when the list is shorter than that.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBuff : MonoBehaviour
{
	public int index;
	UITexture texture;

	void Start()
	{
		texture = GetComponent<UITexture>();
	}

	void OnBattlePlayerBuffChanged(List<BuffState> buffs)
	{
		if (buffs.Count > index)
		{
			texture.mainTexture = buffs[index].texture;
		}
		else
		{
			texture.mainTexture = null;
		}
	}
}
