/*
 * Runs a single web view page that is found by name through the scene manager and driven by static
 * calls. Show stores the url in a static field and activates the page's object. That activation
 * makes OnEnable clear the cache, register the "extlink" scheme and message handler, load the url
 * and show the view. Hide deactivates the object, and OnDisable undoes the registration. Awake
 * fits the view's insets to the widget's screen rectangle using the 640x960 scaling.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIWebViewPage : MonoBehaviour
{
	public UIWidget widget;
	public UniWebView uniWebView;

	public UIPanel m_panel;

	/// <summary>
	/// Filled in by the Instance getter; it stays null, and is looked up again on each access,
	/// until a "Common_WebView" page exists.
	/// </summary>
	private static UIWebViewPage instance;
	
	/// <summary>
	/// Static so that Show can set it before the page is active; OnEnable reads it when the
	/// activation happens.
	/// </summary>
	static string url = string.Empty;
	
	public static UIWebViewPage Instance
	{
		get {
			if(instance == null)
			{
				UIPage page = DSSceneManager.Instance.GetPage("Common_WebView");
				if(page)
					instance = page.GetComponent<UIWebViewPage>();
			}
			return instance;
		}
	}

	void Awake()
	{
		// 화면의 중점.
		float halfScreenX = Screen.width * 0.5f;
		float halfScreenY = Screen.height * 0.5f;
		
		// 현재 해상도에서 가로 대 세로 비율
		float screenAspect = (float)Screen.width / (float)Screen.height;
		// 기본해상도에서 가로 대 세로 비율
		float baseAspect = 640 * 1.0f / 960;
		
		float scaleScreenToBase = screenAspect > baseAspect ? Screen.height / 960f : Screen.width / 640f;

		Transform target;
		// With no current input camera, the camera is taken from the nearest parent that carries a
		// UICamera.
		if(UICamera.currentCamera == null)
			target = DSUtil.FindParent<UICamera>(gameObject).transform;
		else
			target = UICamera.currentCamera.transform;
		Vector2 anchor =  NGUIMath.CalculateRelativeWidgetBounds(target, widget.transform).center;
		
		anchor.x *= scaleScreenToBase;
		anchor.y *= scaleScreenToBase;

		float halfWidth = (( widget.drawingDimensions.z - widget.drawingDimensions.x )) * scaleScreenToBase * 0.5f;
		float halfHeight = (( widget.drawingDimensions.w - widget.drawingDimensions.y )) * scaleScreenToBase * 0.5f;
		
		float left = halfScreenX - halfWidth + anchor.x;
		float top = halfScreenY - halfHeight + anchor.y;
		float right = halfScreenX - halfWidth - anchor.x;
		float bottom = halfScreenY - halfHeight - anchor.y;

		uniWebView.insets.left = (int)left;
		uniWebView.insets.bottom = (int)top;
		uniWebView.insets.right = (int)right;
		uniWebView.insets.top = (int)bottom;
	}

	void OnEnable()
	{
		if(uniWebView != null)
		{
			uniWebView.CleanCache();
			
			// The scheme and handler are added here and removed in OnDisable, which keeps one
			// subscription for each enabled period.
			uniWebView.AddUrlScheme("extlink");
			uniWebView.OnReceivedMessage += OnReceivedMessage;
			uniWebView.url = url;
			uniWebView.Load(url);
			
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
			uniWebView.CleanCache();
			
			uniWebView.RemoveUrlScheme("extlink");
			uniWebView.OnReceivedMessage -= OnReceivedMessage;
			
			uniWebView.Hide ();
		}
		else
		{
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(uniWebView == null)
		{
			return;
		}
	}

	public static void Show(string _url)
	{
		// Null or empty urls are ignored and leave the page as it was.
		if(_url == null || _url == string.Empty)
		{
			return;
		}

		url = _url;

		// If the page can't be found, the url is still stored and is loaded the next time the page
		// is enabled.
		if(Instance)
			Instance.gameObject.SetActive(true);
	}

	public static void Hide()
	{
		if(Instance)
			Instance.gameObject.SetActive(false);
	}

	public static bool GetVisible()
	{
		if(Instance)
			return Instance.gameObject.activeInHierarchy;

		return false;
	}

	void OnGoBackButtonClicked( GameObject source )
	{
		if(uniWebView == null)
		{
			return;
		}

		uniWebView.GoBack();
	}

	void OnGoForwardButtonClicked( GameObject source )
	{
		if(uniWebView == null)
		{
			return;
		}

		uniWebView.GoForward();
	}

	public static void GoBack()
	{
		// The static navigation calls do nothing while the page is inactive.
		if(Instance && Instance.gameObject.activeInHierarchy && Instance.uniWebView != null)
		{
			Instance.uniWebView.GoBack();
		}
	}
	
	public static void GoForward()
	{
		if(Instance && Instance.gameObject.activeInHierarchy && Instance.uniWebView != null)
		{
			Instance.uniWebView.GoForward();
		}
	}

	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) 
	{
		// Every occurrence of "extlink:" is replaced with "http:" before the text is passed to
		// Application.OpenURL.
		if(message.rawMessage.IndexOf("extlink:")>-1)
			Application.OpenURL(message.rawMessage.Replace("extlink:","http:"));
	}
}
