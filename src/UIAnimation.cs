/*
 * Moves or scales its object from a start pose back to rest over duration seconds, after an
 * optional delay. Progress is recomputed from elapsed time every frame. OnEnable and OnDisable
 * reset it to the start pose, so it replays each time the object is shown.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
	public enum Type
	{
		MOVE_TO_LEFT,
		MOVE_TO_RIGHT,
		MOVE_TO_DOWN,
		MOVE_TO_UP,

		SCALE_VERTICAL,
		SCALE_HORIZONTAL,
	}
	public float delay;
	public float duration = 0.2f;
	public Type type;
	public float offset = 500f;

	// 開始からの経過時間
	private float elapsed;

	void Start( )
	{
		elapsed = 0;
	}

	void Update( )
	{
		elapsed += Time.deltaTime;

		if ( elapsed < delay )
		{
			ApplyRate( 0f );
			return ;
		}

		// For example, with delay 0.1, duration 0.2 and elapsed 0.2, the rate is 0.5.
		ApplyRate( Mathf.Clamp01( (elapsed-delay) / duration ) );
	}

	void ApplyRate( float rate )
	{
		switch ( type )
		{
		case Type.MOVE_TO_LEFT:
			{
				Vector3 pos = Vector3.zero;
				pos.x += offset;
				// The object starts offset away and moves to zero. With offset 500 and rate 0.5, x
				// is 250.
				transform.localPosition = pos * (1f-rate);
			}
			break;
		case Type.MOVE_TO_RIGHT:
			{
				Vector3 pos = Vector3.zero;
				pos.x -= offset;
				transform.localPosition = pos * (1f-rate);
			}
			break;
		case Type.MOVE_TO_DOWN:
			{
				Vector3 pos = Vector3.zero;
				pos.y += offset;
				transform.localPosition = pos * (1f-rate);
			}
			break;
		case Type.MOVE_TO_UP:
			{
				Vector3 pos = Vector3.zero;
				pos.y -= offset;
				transform.localPosition = pos * (1f-rate);
			}
			break;
		case Type.SCALE_VERTICAL:
			// The scale is kept at 1e-5 or more, so it never reaches exactly zero.
			rate = Mathf.Max(1e-5f,rate);
			transform.localScale = new Vector3(1f,rate,1f);
			break;
		case Type.SCALE_HORIZONTAL:
			rate = Mathf.Max(1e-5f,rate);
			transform.localScale = new Vector3(rate,1f,1f);
			break;
		}

		// 完了したら、定位置に戻す
		if ( rate == 1 )
		{
			transform.localPosition = 
				new Vector3(
					UnityEngine.Random.Range(0, 2) == 0? 0.1f : 0f, 
					0f, 
					0f
				);
		}
	}

	void OnEnable( )
	{
		elapsed = 0;
		ApplyRate( 0 );
	}
	void OnDisable( )
	{
		elapsed = 0;
		ApplyRate( 0 );
	}
	
	/// <summary>
	/// Walks up the parent chain and returns the first UIPanel found, or null once the root is
	/// passed.
	/// </summary>
	private UIPanel GetParentPanel( Transform tr )
	{
		UIPanel panel = tr.GetComponent< UIPanel >( );
		if ( panel != null )
		{
			return panel;
		}
		// もちろん、nullもありうる
		if ( tr.parent == null ) { return null; }

		return GetParentPanel( tr.parent );
	}

	private void RefreshParentPanel( )
	{
		UIPanel panel = GetParentPanel( transform );
		if ( panel != null )
		{
			panel.Refresh( );
		}
	}
}
