/*
 * Places a native web view over the screen rectangle of an NGUI widget and hides it while a game
 * dialog is open. Awake turns the widget's bounds, measured relative to the UI camera, into pixel
 * insets on the web view and assigns the url. Update then checks the dialog state every frame, and
 * isShow records the last state applied so Show or Hide runs only when that state changes.
 * OnEnable and OnDisable show and hide the view together with the component.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using GALRALIX;


public class UIWebView : MonoBehaviour
{
	public UIWidget widget;
	public UniWebView uniWebView;
	
	public string url;
	
	bool isShow = true;

	void Awake()
	{
		// Prefers the camera that is handling current input and falls back to the main UI camera.
		Camera camera = UICamera.currentCamera;
		if (camera == null)
		{
			camera = UICamera.mainCamera;
		}
		if (camera == null)
		{
		}
		
		// 화면의 중점.
		float halfScreenX = Screen.width * 0.5f;
		float halfScreenY = Screen.height * 0.5f;
		
		// 현재 해상도에서 가로 대 세로 비율
		float screenAspect = (float)Screen.width / (float)Screen.height;
		// 기본해상도에서 가로 대 세로 비율
		float baseAspect = 640 * 1.0f / 960;
		
		
		// 현재 디바이스에서 기본 해상도에 맞춘 픽셀 배율.
		float scaleScreenToBase = screenAspect > baseAspect ? Screen.height / 960f : Screen.width / 640f;
		Vector2 anchor =  NGUIMath.CalculateRelativeWidgetBounds(camera.transform, widget.transform).center;
		
		// The scale factor follows the axis that limits a 640x960 layout. On a 1080x1920 screen
		// the aspect is 0.5625, which is below 0.667, so the factor is 1080/640 = 1.6875, and the
		// widget's center offset from the camera is multiplied by it to get pixels.
		anchor.x *= scaleScreenToBase;
		anchor.y *= scaleScreenToBase;
		
		float webCenterOffsetX = anchor.x;
		float webCenterOffsetY = anchor.y;

		float halfWidth = (( widget.drawingDimensions.z - widget.drawingDimensions.x )) * scaleScreenToBase * 0.5f;
		float halfHeight = (( widget.drawingDimensions.w - widget.drawingDimensions.y )) * scaleScreenToBase * 0.5f;

		// Each inset is the screen half-size minus the widget half-size, shifted by the center
		// offset in opposite directions on opposite sides, so a centered widget gets equal
		// margins.
		float left = halfScreenX - halfWidth + webCenterOffsetX;
		float top = halfScreenY - halfHeight + webCenterOffsetY;
		float right = halfScreenX - halfWidth - webCenterOffsetX;
		float bottom = halfScreenY - halfHeight - webCenterOffsetY;
		
		uniWebView.insets.left = (int)left;
		uniWebView.insets.bottom = (int)top;
		uniWebView.insets.right = (int)right;
		uniWebView.insets.top = (int)bottom;
		
		uniWebView.url = url;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(uniWebView == null)
		{
			return;
		}

		// Comparing against isShow keeps Hide and Show from being called every frame while the
		// dialog state stays the same.
		if(GALRALIX.UI.IsShowDialog() && isShow == true)
		{
			uniWebView.Hide();
			isShow = false;
		}
		else if(!GALRALIX.UI.IsShowDialog() && isShow == false)
		{
			uniWebView.Show();
			isShow = true;
		}
	}


	void OnEnable()
	{
		if(uniWebView != null)
		{
			uniWebView.Show ();
		}
		else
		{
		}
	}
	
	void OnDisable()
	{
		if(uniWebView != null)
		{
			uniWebView.Hide ();
		}
		else
		{
		}
	}
}
