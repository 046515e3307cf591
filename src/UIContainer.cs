/*
 * Places instances of a prefab in a grid, filling each row left to right and then moving down. The
 * instances are kept in a list in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIContainer : MonoBehaviour
{
	public GameObject itemPrefab;
	public int itemWidth = 120;
	public int itemHeight = 120;
	public int itemCountInARow = 5;

	// 컨테이너에 추가된 아이템들
	private List<GameObject> list = new List<GameObject>();

	public GameObject AddItem()
	{
		// 가장 최근에 추가된 아이템의 바로 다음에 넣도록 결정
		int next = list.Count;

		// 위치 결정
		int row = next / itemCountInARow;
		// With 5 items per row and 120-unit cells, item 7 falls in row 1, column 2, at x 240 and y
		// -120.
		int col = next % itemCountInARow;

		Vector3 itemPos = Vector3.zero;
		itemPos.x = col * itemWidth;
		// The y value is negative so that each new row sits below the one before it.
		itemPos.y = -row * itemHeight;

		// 인스턴스화
		GameObject go = GameObject.Instantiate(itemPrefab) as GameObject;
		go.name = "Item" + next;
		go.transform.parent = this.transform;
		go.transform.localPosition = itemPos;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		// 리스트에 추가
		list.Add(go);

		return go;
	}

	public GameObject GetItem(int i)
	{
		if (list.Count <= i)
		{
			return null;
		}

		return list[i];
	}

	public int GetItemCount()
	{
		return list.Count;
	}

	public void ClearItems()
	{
		list.Clear();
		DSUtil.ClearChildren(gameObject);
	}

	public void SetMaxSize(int p_MaxSize)
	{
		// Items are removed from the end, newest first, so the remaining items keep their
		// positions.
		while (list.Count > p_MaxSize)
		{
			Destroy(list[list.Count - 1]);
			list.RemoveAt(list.Count - 1);
		}
	}

	public void Reposition()
	{
		return;
	}
}
