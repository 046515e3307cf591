// Stand-in for NGUI's controls and event roots (UIButton, UIToggle, UISlider, UIInput, UITextList, UICamera, UIRoot): state and messages, no drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	protected State mState = State.Normal;

	/// <summary>
	/// Only records the state in this stub; NGUI's UIButtonColor also tweens the target widget's
	/// colour toward the colour for that state.
	/// </summary>
	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}
}

public class UIButton : UIButtonColor
{
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	[SerializeField] string mNormalSprite;
	bool mDisabled;

	UISprite Sprite
	{
		get { return GetComponentInChildren<UISprite>(); }
	}

	void Awake()
	{
		if (string.IsNullOrEmpty(mNormalSprite) && Sprite != null) mNormalSprite = Sprite.spriteName;
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	// A disabled button also turns its collider off, so no touch reaches it.
	public bool isEnabled
	{
		get { return enabled && !mDisabled; }
		set
		{
			mDisabled = !value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		SetSprite(state == State.Hover ? hoverSprite : state == State.Pressed ? pressedSprite : state == State.Disabled ? disabledSprite : mNormalSprite);
	}

	void SetSprite(string name)
	{
		UISprite sp = Sprite;
		if (sp != null && !string.IsNullOrEmpty(name)) sp.spriteName = name;
	}

	void OnPress(bool pressed)
	{
		if (isEnabled) SetState(pressed ? State.Pressed : State.Normal, false);
	}
}

public class UIToggle : MonoBehaviour
{
	public int group;
	public bool startsActive;
	bool mValue;

	void Awake() { mValue = startsActive; }

	void OnClick()
	{
		if (enabled) value = !value;
	}

	// A toggle in a group is a radio button: turning one on turns the others off, and one is not turned off by itself.
	public bool value
	{
		get { return mValue; }
		set
		{
			if (!value && group != 0) return;
			mValue = value;
			if (value && group != 0)
			{
				foreach (UIToggle t in FindObjectsOfType<UIToggle>())
				{
					if (t != this && t.group == group) t.mValue = false;
				}
			}
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public Color activeTextColor = Color.white;
	[SerializeField] string mValue = string.Empty;
	string mDefaultText;
	Color mDefaultColor = Color.white;
	bool mInit;
	bool mSelected;

	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label == null) return;
		if (mDefaultText == null) mDefaultText = label.text;
		mDefaultColor = label.color;
	}

	void Awake()
	{
		Init();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		Init();
		if (label == null) return;
		bool empty = string.IsNullOrEmpty(mValue);
		label.text = empty ? mDefaultText : mValue;
		label.color = empty ? mDefaultColor : activeTextColor;
	}

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set { Init(); mDefaultText = value; UpdateLabel(); }
	}

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? string.Empty; UpdateLabel(); }
	}

	public bool isSelected
	{
		get { return mSelected; }
		set
		{
			if (value) UICamera.selectedObject = gameObject;
			else if (mSelected) UICamera.selectedObject = null;
		}
	}

	public void RemoveFocus()
	{
		isSelected = false;
	}

	void OnSelect(bool selected)
	{
		mSelected = selected;
	}

	protected virtual void Insert(string text)
	{
		value = mValue + text;
	}

	public void Submit()
	{
		SendMessage("OnSubmit", mValue, SendMessageOptions.DontRequireReceiver);
	}
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	readonly List<string> mLines = new List<string>();
	int mFirst;

	/// <summary>
	/// Every added line is kept in this stub; NGUI's UITextList drops the oldest paragraphs once
	/// its paragraph history limit is passed.
	/// </summary>
	public void Add(string text)
	{
		mLines.Add(text);
		UpdateLabel();
	}

	public void Clear()
	{
		mLines.Clear();
		mFirst = 0;
		UpdateLabel();
	}

	// A positive value scrolls back toward the first lines.
	public void OnScroll(float val)
	{
		mFirst = System.Math.Max(0, System.Math.Min(mLines.Count - 1, mFirst - Mathf.RoundToInt(val)));
		UpdateLabel();
	}

	void UpdateLabel()
	{
		UILabel lbl = textLabel != null ? textLabel : GetComponent<UILabel>();
		if (lbl != null) lbl.text = string.Join("\n", mLines.Skip(mFirst));
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	static GameObject mSelected;

	public static Camera mainCamera
	{
		get { UICamera c = FindObjectOfType<UICamera>(); return c != null ? c.GetComponent<Camera>() : null; }
	}

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			if (mSelected != null) mSelected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSelected = value;
			if (mSelected != null) mSelected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIRoot : MonoBehaviour
{
	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in FindObjectsOfType<UIRoot>()) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}
