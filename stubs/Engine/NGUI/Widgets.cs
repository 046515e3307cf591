// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, sprites, UITexture, UIAtlas): they hold their state and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	public override float alpha
	{
		get { return color.a; }
		set { color.a = Mathf.Clamp01(value); }
	}

	public Vector4 drawingDimensions
	{
		get
		{
			int p = (int)pivot;
			float x0 = -(p % 3) * 0.5f * width;
			float y0 = -(2 - p / 3) * 0.5f * height;
			return new Vector4(x0 + drawRegion.x * width, y0 + drawRegion.y * height, x0 + drawRegion.z * width, y0 + drawRegion.w * height);
		}
	}

	public void MarkAsChanged() { }

	public void SetDirty() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UIAtlas : MonoBehaviour
{
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public Type type = Type.Simple;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName;

	public UIAtlas atlas { get; set; }

	/// <summary>
	/// Leaves width and height as they are, unlike NGUI, which resizes the sprite to its atlas
	/// sprite's pixel size.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
}

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMaterial;
	[SerializeField] Shader mShader;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Material material { get { return mMaterial; } set { mMaterial = value; } }
	public Shader shader { get { return mShader; } set { mShader = value; } }

	public void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}
