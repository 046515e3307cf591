/*
 * Keeps one terrain holder that survives scene loads and replaces any earlier holder. SetTerrains
 * resets the holder to the origin and lays out five copies of a prefab 20 units apart along z.
 * SetArena places a single copy at the origin. Both clear the previous blocks first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Terrains : MonoBehaviour
{
	private float m_interval = 20f;

	private int m_terrain = 5;

	private List<GameObject> m_terrainlist = new List<GameObject>();

	private static Terrains m_Instance = null;

	public static Terrains Instance => m_Instance;

	private void Awake()
	{
		if (m_Instance != null)
		{
			// A newer holder destroys the older one at once, so Instance points to the newest
			// holder.
			UnityEngine.Object.DestroyImmediate(m_Instance.gameObject);
		}
		m_Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		DeleteTerrains();
	}

	public void DeleteTerrains()
	{
		foreach (GameObject terrain in m_terrainlist)
		{
			UnityEngine.Object.Destroy(terrain);
		}
		m_terrainlist.Clear();
	}

	public void SetTerrains(GameObject prefab)
	{
		DeleteTerrains();
		base.transform.position = Vector3.zero;
		base.transform.rotation = Quaternion.identity;
		for (int i = 0; i < m_terrain; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
			gameObject.name = "terrainblock" + i;
			m_terrainlist.Add(gameObject);
			gameObject.transform.parent = base.gameObject.transform;
			// Block i sits at z = 20·i, so the five blocks span z 0 to 80.
			gameObject.transform.localPosition = new Vector3(0f, 0f, (float)i * m_interval);
		}
	}

	public void SetArena(GameObject prefab)
	{
		DeleteTerrains();
		base.transform.position = Vector3.zero;
		base.transform.rotation = Quaternion.identity;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
		gameObject.name = "terrainblock" + 0;
		m_terrainlist.Add(gameObject);
		gameObject.transform.parent = base.gameObject.transform;
		gameObject.transform.localPosition = Vector3.zero;
	}
}
