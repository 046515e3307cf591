// Stands in for FXMaker's NcUvAnimation: holds the texture offsets (nothing is drawn).
using UnityEngine;

public class NcUvAnimation : MonoBehaviour
{
	public float m_fOffsetX;
	public float m_fOffsetY;
}
