/*
 * Base for pet widgets; defaults ignore the pet and return null.
 */
using UnityEngine;

public class UIPetEx : MonoBehaviour {
	
	public virtual void SetPetData(PetData pet)
	{
		
	}
	
	public virtual PetData GetPetData()
	{
		return null;
	}
}
