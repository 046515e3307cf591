/*
 * Carries one hit's damage, dominant value and attacking class.
 */
using UnityEngine;
using DS_ServerClient;

public struct DamageInfo
{
	public DamageInfo(int dmg, int dom, PetClass atk)
	{
		damage = dmg;
		dominant = dom;
		atkclass = atk;
	}

	public DSInt damage;
	public DSInt dominant;
	public PetClass atkclass;
}
