/*
 * Enables or disables this object's UISprite and UITexture from a boolean UIData value, optionally
 * inverted.
 */
using UnityEngine;

public class UIActivateImage : UIDataObserver
{
	public bool invert;
	private UISprite sprite;
	private UITexture texture;
	void Awake()
	{
		sprite = GetComponent<UISprite>();
		texture = GetComponent<UITexture>();
	}//Awake()
	
	public override void UpdateUI ()
	{
		bool value = Data.GetValueBool();
		if(invert)
			value = !value;
		// Either component may be missing; only those found in Awake are toggled.
		if(sprite)
			sprite.enabled = value;
		if(texture)
			texture.enabled = value;
	}//UpdateUI()
}
