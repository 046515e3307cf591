/*
 * Shows a pet's name, followed by + and the training step when that step is above zero.
 */
using UnityEngine;

public class UIPetName : MonoBehaviour
{   
	public UILabel m_namelabel;

	public void SetPetData(PetData petdata)
	{
		if(petdata.m_trainingstep > 0)
			m_namelabel.text = petdata.StringName + "+"+petdata.m_trainingstep+"[-]";
		else
			m_namelabel.text = petdata.StringName;
	}
}
