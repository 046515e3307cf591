/*
 * Counts frames per second and shows the count on a label on the same object, which starts hidden
 * and is shown or hidden through SetRender.
 */
using UnityEngine;

public class UIFPSDisplay : MonoBehaviour 
{
	private float timeA = 0;
    private int fps = 0;
	private int lastFPS = 0;
	UILabel label;
	
	bool bRender = false;
	
	static UIFPSDisplay instance = null;
	
	public static UIFPSDisplay Instance
	{
		get
		{
			// The engine's object comparison also treats a destroyed instance as missing, which
			// triggers a search by name.
			if(false == instance)
			{
				GameObject root = GameObject.Find( "CommandInput" );
				GameObject instanceObj = DSUtil.FindChild(root, "FPS");
				instance = instanceObj.GetComponent<UIFPSDisplay>();
			}
		
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
		
        label = GetComponent<UILabel>();
		gameObject.SetActive( false );
		label.text = string.Empty;
	}
	
	void Start() 
	{
		SetRender( false );	
	}

	public void SetRender( bool bRenderFps ) 
	{
		bRender = bRenderFps;
		
		if( bRender )
		{
			timeA = Time.timeSinceLevelLoad;
			gameObject.SetActive( true );
		}
		else
		{
			gameObject.SetActive( false );
		}
	}
	
	void Update()
	{
		Render();
	}
	
	void Render() 
	{
	    if (Time.timeSinceLevelLoad - timeA <= 1)
	    {
	        fps++;
	    }
	    else
	    {
		    // Adds the frame that crosses the one-second mark, e.g. 59 counted frames show as 60.
		    lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
			label.text = "FPS:" + lastFPS;
		}
	}
}
