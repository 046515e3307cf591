/*
 * Shows the bound UIData value on whichever NGUI components share this GameObject. The text goes
 * to a label, the value as a float to a slider, and a Resources path to a texture. Every one of
 * them, including a sprite, is hidden when the value is 0 or 1 and the matching flag is set.
 */
using UnityEngine;

public class UIDataDisplay : UIDataObserver
{
	public bool disableZero = false;
	public bool disableOne = false;
	
	private UILabel		label;
	private UISlider	slider;
	private UITexture	texture;
	private Texture		textureOrigin;
	private UISprite	sprite;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
		slider = GetComponent<UISlider>();
		texture = GetComponent<UITexture>();
		
		if(texture)
		{
			// The texture assigned in the editor is kept so it can be restored when no path is
			// given.
			textureOrigin = texture.mainTexture;
		}
	
		sprite = GetComponent<UISprite>();
	}

	public override void UpdateUI()
	{
		bool disabled = (disableZero && Data.GetValueInt() == 0)
								|| (disableOne && Data.GetValueInt() == 1);
								
		if(label != null)			label.enabled = !disabled;
		if(slider != null)			slider.enabled = !disabled;
		if(texture != null)			texture.enabled = !disabled;
		if(sprite != null)			sprite.enabled = !disabled;
		
		if(label != null)
		{
			UILabelFormat.Format(label, Data.GetValueStr());
		}
		
		if(slider)
		{
			slider.value = Data.GetValueFloat();
		}
		
		if(texture)
		{
			string path = Data.GetValueStr();
			
			// An empty path or "0" restores the original texture. Any other value is loaded from
			// Resources, and the texture is refit to its pixel size.
			if(path != null && path != "0" && path.Length > 0)
			{
				Texture tex = Resources.Load(path) as Texture;
				
				texture.mainTexture = tex;
				texture.MakePixelPerfect();
				texture.MarkAsChanged();
			}
			else
			{
				texture.mainTexture = textureOrigin;
				texture.MakePixelPerfect();
				texture.MarkAsChanged();
			}
		}
	}
}
