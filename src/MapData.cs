/*
 * Scrolls its renderer's main texture sideways to move a background map, and can swap that texture
 * by resource path.
 */
using UnityEngine;

public class MapData : MonoBehaviour
{
	public CubeMapData map;

	private void Start()
	{
		map = default(CubeMapData);
		map._material = base.gameObject.renderer.material;
		map._texOffset = map._material.GetTextureOffset("_MainTex");
	}

	private void Update()
	{
	}

	public void MoveCubeMap(float p_MapOffset)
	{
		map._texOffset.x -= Time.deltaTime * p_MapOffset;
		map._material.SetTextureOffset("_MainTex", map._texOffset);
		// Wraps the offset back to 0 past -3000, so the value stays bounded.
		if (map._texOffset.x < -3000f)
		{
			map._texOffset.x = 0f;
		}
	}

	public void ChangeMapTexture(string name)
	{
		string path = name;
		base.renderer.material.mainTexture = Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}
}
