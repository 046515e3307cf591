/*
 * Base for components that react to one chosen kind of UI input. The engine's UI callbacks and a
 * per-frame check each test the selected kind and call the overridable HandleUIEvent. Clicks
 * record their position and time so a double click can be checked against the previous click, and
 * press callbacks track holding for long touches. Drag delta and submitted text are stored before
 * the handler runs so subclasses can read them.
 */
using UnityEngine;

public class UIEventHandler : MonoBehaviour
{
    public enum UIEvent
    {
        CLICK,
        DOUBLE_CLICK,
        DRAG,
        SUBMIT,
        ESC,
        LONGTOUCH
    }

    public UIEvent uiEvent;

    // ダブルクリック用の情報
    private Vector2 curClickPos;
    private float curClickTime;
    private Vector2 lastClickPos;
    private float lastClickTime;

    // ドラッグ処理はUICameraが情報を渡してくれないので。
    [HideInInspector]
    public Vector2 dragDelta;

    // 入力終了処理はUICameraが情報を渡してくれないので。
    [HideInInspector]
    public string inputStr;

    // 長押しタッチ処理
    private bool m_isdown;
    private float m_lastpress;

    protected virtual void HandleUIEvent() { }

    private void Update()
    {
        // GetKeyDown fires once per press, not every frame while Escape is held.
        if( uiEvent == UIEvent.ESC &&
            Input.GetKeyDown(KeyCode.Escape))
        {
            HandleUIEvent();
        }



        // 長押し判定
        if( uiEvent == UIEvent.LONGTOUCH )
        {
            // Fires once a press has lasted over 0.5 s of real time; clearing the flag stops
            // repeats until the next press.
            if(m_isdown && Time.realtimeSinceStartup - m_lastpress > 0.5f)
            {
                HandleUIEvent();

                m_isdown = false;
            }
        }
    }

    void OnClick()
    {
        if(uiEvent == UIEvent.CLICK)
        {
            HandleUIEvent();
        }
        
        lastClickPos = curClickPos;
        lastClickTime = curClickTime;
        curClickPos = UICamera.currentTouch.pos;
        curClickTime = Time.realtimeSinceStartup;
    }

    void OnDoubleClick()
    {
		if (curClickTime == 0.0f || lastClickTime == 0.0f)
		{
			return;
		}

        // ２回目のクリックの位置からの距離と２回のクリックの時間の差を見て決める。
        float dist = (curClickPos - lastClickPos).magnitude;
        float dt = curClickTime - lastClickTime;

        // Example: clicks at (100,100) at 2.0 s and (120,110) at 2.2 s give about 22.4 px and 0.2
        // s, so the handler fires.
        if(uiEvent == UIEvent.DOUBLE_CLICK && dist < 50 && dt < 0.35f)
        {
            HandleUIEvent();
        }
    }

    void OnDrag(Vector2 delta)
    {
        dragDelta = delta;

        if(uiEvent == UIEvent.DRAG)
        {
            HandleUIEvent();
        }
    }

    void OnSubmit(string _inputStr)
    {
        inputStr = _inputStr;

        if(uiEvent == UIEvent.SUBMIT)
        {
            HandleUIEvent();
        }
    }


    void OnEnable()
    {
        m_isdown = false;
    }

    void OnPress(bool isdown)
    {
        m_isdown = isdown;

        if(isdown)
        {
            m_lastpress = Time.realtimeSinceStartup;
        }
    }

    void OnDragOut(GameObject go)
    {
        m_isdown = false;
    }
}
