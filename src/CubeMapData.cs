using UnityEngine;

// The scrolling map's material and its main texture offset.
public struct CubeMapData
{
	public Material _material;
	public Vector2 _texOffset;
}
