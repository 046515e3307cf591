/*
 * Fits a 640 by 960 portrait layout onto any screen by adding bars on the longer side. Only the
 * first instance does the work in Awake: it computes the usable area, shrinks every active
 * camera's viewport to that area and derives the screen and battle rectangles. GetLocalPos maps
 * touch positions back into the scaled layout.
 */
using UnityEngine;

public class GameResolution : MonoBehaviour {
	
	public static GameResolution self = null;
	
	float fResolutionX = 0;
	float fResolutionY = 0;
	
	public float RatioResolutionX
	{
		get{ return fResolutionX; }
	}
	
	public float RatioResolutionY
	{
		get{ return fResolutionY; }
	}
	
	float fValueX = 0;
	float fValueY = 0;
	
	float m_OffSetX = 0;
	float m_OffSetY = 0;
	float m_OffSetWidth = 0;
	float m_OffSetHeight = 0;
    
	
	public float OffSetX
	{
		get{ return m_OffSetX;}
	}
	
	public float OffSetY
	{
		get{ return m_OffSetY;}
	}

	public float OffSetWidth
	{
		get{ return m_OffSetWidth;}
	}
	
	public float OffSetHeight
	{
		get{ return m_OffSetHeight;}
	}
	
	public float SliceRate = 0.05F;
	
	float m_SliceLength = 0;
	
	public float SliceLength
	{
		get{return m_SliceLength; }
	}
	
	Rect m_BattleSpaceRect;
	Rect m_ScreenSpaceRect;

	public Rect ScreenSpaceRect{get{return m_ScreenSpaceRect;}}
	public Rect BattleSpaceRect{get{return m_BattleSpaceRect;}}
	public GameObject m_objBackScissor;

	void Awake()
	{
		// A second instance leaves the first in charge and computes nothing.
		if(self)
		{
			return;
		}
		
		self = this;
		DontDestroyOnLoad(gameObject);
		
		m_CompleteResolution = UpdateResolution();
		
		m_ScreenSpaceRect		= new Rect( m_OffSetX,m_OffSetY,m_OffSetWidth,m_OffSetHeight );
		// The battle area starts one fifth of the way down the usable height and is 4/8.7 of that
		// height tall; with a height of 960 it starts 192 down and is about 441 tall.
		m_BattleSpaceRect	= new Rect( m_OffSetX,m_OffSetY + m_OffSetHeight/5.0F,m_OffSetWidth,m_OffSetHeight/8.7F *4.0F );
		m_SliceLength	= Screen.width * SliceRate;
		
	}
	
	bool m_CompleteResolution = false;
	
	public bool CompleteResolution
	{
		get{ return m_CompleteResolution; }
	}
	
	bool UpdateResolution()
	{
		Camera[] cams = Camera.allCameras;
		
		fResolutionX = Screen.width/640f;
		fResolutionY = Screen.height/960f;
		
		// This branch handles screens wider than 2:3. Example: a 1280 by 960 screen gives ratios 2
		// and 1, so fValueX is 0.25, the offset is 320, the usable width is 640 and the input
		// scale is 1.
		if(fResolutionX > fResolutionY)
		{
			fValueX = (fResolutionX - fResolutionY) * 0.5f / fResolutionX;
			fValueY = fResolutionY;
			
			m_inputscale = fValueY;
			m_OffSetX = Screen.width * fValueX;
			m_OffSetWidth = Screen.width * (1F - 2F * fValueX);
			
			foreach( Camera cam in cams)
			{
				// The first term reduces to fValueX; in the example above, a full-screen camera
				// rect (0,0,1,1) becomes x 0.25 with width 0.5.
				cam.rect =new Rect( Screen.width*fValueX/Screen.width + cam.rect.x*(1F-2F*fValueX),
									cam.rect.y,
									cam.rect.width*(1F-2F*fValueX),
									cam.rect.height);
			}
			
			m_OffSetY = 0;
			m_OffSetHeight = Screen.height; 
		}
		else if(fResolutionX < fResolutionY)
		{
			fValueX = fResolutionX;
			fValueY = (fResolutionY - fResolutionX) * 0.5f / fResolutionY;
			
			m_inputscale = fValueX;
			m_OffSetY = Screen.height * fValueY;
			m_OffSetHeight = Screen.height * (1F - 2F * fValueY);
			
			foreach( Camera cam in cams)
			{
				cam.rect =new Rect( cam.rect.x,
									Screen.height*fValueY/Screen.height + cam.rect.y*(1F-2F*fValueY),
									cam.rect.width,
									cam.rect.height*(1F-2F*fValueY));
			}
			
			
			m_OffSetX = 0;
			m_OffSetWidth = Screen.width;
		}else
		{	
			m_OffSetX = 0;
			m_OffSetY = 0;
			m_OffSetWidth = Screen.width;
			m_OffSetHeight = Screen.height;
			
			m_inputscale = fResolutionX;
		}
		
		m_inputoffset = new Vector2(Screen.width / 2f, Screen.height / 2f);
		
        return true;
    }
    
    float m_inputscale = 0;
    Vector2 m_inputoffset;
    
    public Vector2 GetLocalPos(Vector2 pos)
    {
        // Centres on the middle of the screen and divides by the smaller ratio, so on 1280 by 960
        // a touch at (640, 480) maps to (0, 0).
        return ((pos - m_inputoffset) / m_inputscale);
    }
			
}
