/*
 * Places a persistent camera each frame starting from zero: a short out-and-back offset in the
 * direction given to MoveCamera, a walking bob paced by the tick passed to Walk, and no rotation.
 * Shake moves the UI anchor rather than the camera, fading out over its duration. Only one move
 * runs at a time, and Update ends it after MoveTime seconds. Awake also fits the viewport to a 640
 * by 960 aspect.
 */
using UnityEngine;
using System;

public class CameraController : MonoBehaviour {
	
	const float CameraWalkRange = 0.3f;
	const float CameraMoveRange = 1.4f;
	const float MoveTime = 0.6f;
	const float cameradownrange = 0.9f;
	
	private InputDirection m_movedir	= InputDirection.None;
	private float m_movecounter			= 0.0f;
	private float m_walkcounter			= 0.0f;
	
	// shake
	private float m_shakewidth			= 0.0f;
	private float m_shaketime			= 0.0f;
	private float m_shakestarttime		= 1.0f;
	private Transform m_uianchor		= null;
	

	private static CameraController m_Instance = null;
	public static CameraController Instance {
		get {return m_Instance;}
	}
	
	void Awake() {
		// A newer controller destroys the earlier one's object, so one survives scene loads.
		if( m_Instance != null ) {
			DestroyImmediate( m_Instance.gameObject );
		}
		m_Instance = this;
		DontDestroyOnLoad(gameObject);
		
		Camera cam = GetComponent<Camera>();
		
		// Scales against a 640×960 reference and trims the wider axis. For example, 1280×960 gives
		// 2 against 1, so deltaWidth = (2 − 1) × 0.5 / 2 = 0.25, and a full rect becomes x 0.25,
		// width 0.5, which is 640 by 960 pixels, centred.
		float screenscale = Screen.width / 640.0f;
		float cameraheightscale = Screen.height / 960.0f;
		
		if( screenscale > cameraheightscale ) {
			// 좌우로 흘러넘칠경우 스케일 조정
			float deltaWidth = (screenscale - cameraheightscale) * 0.5f / screenscale;
			cam.rect = new Rect( Screen.width * deltaWidth / Screen.width + cam.rect.x * (1.0f - 2.0f * deltaWidth), cam.rect.y, cam.rect.width * (1.0f - 2.0f * deltaWidth), cam.rect.height);
		} else if( screenscale < cameraheightscale ) {
			// 상하로 흘러넘칠경우 스케일 조정
			float deltaHeight = (cameraheightscale - screenscale) * 0.5f / cameraheightscale;
			cam.rect = new Rect( cam.rect.x, Screen.height * deltaHeight/ Screen.height + cam.rect.y * (1.0f - 2.0f * deltaHeight), cam.rect.width, cam.rect.height * (1.0f - 2.0f * deltaHeight) );
		}
	}
	
	void Start() {
		StartDungeon();
	}
	
	void Update() {
		if( m_uianchor == null ) {
			m_uianchor = DSUtil.FindChild(DSUIRoot.Instance.gameObject, "Anchor").transform;
		}
		
		
		Vector3 CameraPos = Vector3.zero;
		Vector3 CameraRot = Vector3.zero;
		
		if (m_movedir != InputDirection.None) {
			m_movecounter += Time.deltaTime;
			if( m_movecounter >= MoveTime ) {
				m_movecounter = 0.0f;
				m_movedir = InputDirection.None;
			}
			
			
		}
		// This is zero while no move runs, because the counter then sits at 0.
		float moveoffset = GetOffset(m_movecounter, MoveTime);
		if( m_movedir == InputDirection.UP ) {
			CameraPos.y = moveoffset * CameraMoveRange;
		}
		else
		{
			float walkOffset = GetWalkOffset( m_walkcounter, MoveTime );
			
			CameraPos.y = walkOffset * CameraWalkRange;
			if( m_movedir == InputDirection.LEFT ) {
				CameraPos.x = -moveoffset * CameraMoveRange;
			} else if( m_movedir == InputDirection.RIGHT ) {
				CameraPos.x = moveoffset * CameraMoveRange;
			} else if( m_movedir == InputDirection.DOWN ) {
				CameraPos.y -= moveoffset * cameradownrange;
			}
		}
		
		
		// shake
		if( m_shaketime > 0.0f ) {
			m_shaketime -= Time.deltaTime;
			
			// Amplitude shrinks linearly with the time left; width 10 and duration 0.5 give ±5
			// with 0.25 seconds left.
			float shakex = UnityEngine.Random.Range(-m_shakewidth, m_shakewidth) * (m_shaketime / m_shakestarttime);
			float shakey = UnityEngine.Random.Range(-m_shakewidth, m_shakewidth) * (m_shaketime / m_shakestarttime);
			
			m_uianchor.localPosition = new Vector3( shakex, shakey, 0.0f );
		}
		else {
			m_uianchor.localPosition = Vector3.zero;
		}
		
		
		
		transform.position = CameraPos;
		transform.rotation = Quaternion.Euler (CameraRot);
	}
	
	public void StartDungeon() {
		m_movedir = InputDirection.None;
		m_movecounter = 0.0f;
		m_walkcounter = 0.0f;
		
		transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Returns (1 − cos(2π·current/max)) / 2, which rises from 0 to 1 and back over one MoveTime;
	/// 0.3 of 0.6 gives 1, lifting the camera by 0.3. Returns 0 without a DungeonManager or when
	/// AIR_MAP is above 0.
	/// </summary>
	private float GetWalkOffset( float current, float max ) {
		if( DungeonManager.Instance == null ) {
			return 0.0f;
		}
		
		if( DungeonManager.Instance.m_stagetabledata != null && DungeonManager.Instance.m_stagetabledata.AIR_MAP > 0 ) {
			return 0.0f;
		}
		
		float rate = current / max * 2 * (float)Math.PI;
		return ( 1.0f - (float)Math.Cos( rate ) ) / 2.0f;
	}
	
	/// <summary>
	/// Computes 1 − |(2·current/max − 1)³|, which is 0 at the start and end and 1 at the midpoint;
	/// 0.15 of 0.6 gives rate −0.5, cube magnitude 0.125, offset 0.875.
	/// </summary>
	private float GetOffset( float current, float max ) {
		float rate = current / max * 2 - 1.0f;
		rate = Mathf.Abs( rate * rate * rate );
		
		return 1.0f - rate;
	}
	
	public void Walk( float tickcounter ) {
		m_walkcounter = tickcounter;
	}
	
	public void MoveCamera( InputDirection dir ) {
		if( m_movedir == InputDirection.None ) {
			m_movedir = dir;
			m_movecounter = 0.0f;
		}
	}
	
	public void ResetCameraPos() {
		transform.TransformPoint( 0.0f, 0.0f, 0.0f );
		
		m_movedir = InputDirection.None;
	}
	
	public InputDirection MoveDir {
		get {return m_movedir;}
	}
	
	public void Shake( float width, float duration ) {
		m_shakewidth = width;
		m_shaketime = duration;
		m_shakestarttime = duration;
	}
}
