/*
 * Holds only the texture used to show one buff.
 */
using UnityEngine;

public class BuffState
{
	public Texture texture;
}
