/*
 * Holds one pet guide entry; a new entry starts at index -1 with no table row, grade zero, the WAR
 * class and hidden.
 */
using DS_ServerClient;

public class PetGuideData
{
    public int index;
	public Pet_Data pettabledata;
	public int petgrade;
	public PetClass petclass;
	public bool toshow;

	public PetGuideData()
	{
		index = -1;
		pettabledata = null;
		petgrade = 0;
		petclass = PetClass.WAR;
		toshow = false;
	}
}
