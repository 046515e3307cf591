/*
 * Lays out slot instances in a grid of countInRow columns under this object, naming them in
 * creation order. Clear removes the children through DSUtil and restarts the count.
 */
using UnityEngine;

public class UIInventorySlotRoot : MonoBehaviour
{
	public			GameObject		slotPrefab;
	private			int				count = 0;
	const			float			midPosX = 320.0f;
	
	public float	slotWidth = 120.0f;
	public float	slotHeight = 120.0f;
	public int		countInRow = 5;

	public GameObject AddSlot(string slotName)
	{
		// Rows grow downward. With the defaults, the seventh slot (count 6) lands in row 1, column
		// 1, at x = 120 − 320 + 60 = −140 and y = −120.
		int yCount = count / countInRow;
		int xCount = count % countInRow;

		Vector3 newPos = Vector3.zero;
		newPos.x = (xCount * slotWidth) - midPosX + (slotWidth*0.5f);
		newPos.y = -yCount * slotHeight;

		GameObject instance = Instantiate(slotPrefab) as GameObject;
		instance.transform.parent = this.gameObject.transform;
		instance.transform.localPosition = newPos;
		instance.transform.localRotation = Quaternion.identity;
		instance.transform.localScale = Vector3.one;
		// The running count is appended to the name, so slot number 3 gets slotName followed by 3.
		instance.name = slotName + count;
		
		count++;
		
		return instance;
	}
	
	public int GetCount()
	{
		return count;
	}
	
	public void Clear()
	{
		DSUtil.ClearChildren(this.gameObject);
		count = 0;
	}
}
