/*
 * Wraps a FriendBar prefab as a child. The child is created on the first SetFriendData with
 * non-null data, and later data, present-point refreshes and selection changes are forwarded to
 * it.
 */
using UnityEngine;
using DS_ServerClient;
using DSEntity;

public class UIStrangerBar : MonoBehaviour 
{	
	/// <summary>
	/// Stays null until SetFriendData receives non-null data.
	/// </summary>
	private UIFriendBar m_friendbar;
	public FriendData m_data;

	public void UpdatePresentPoint()
	{
		if (m_friendbar!=null)
		   m_friendbar.UpdatePresentPoint();
	}

	public void SetFriendData(FriendData data)
	{
		// Null data is ignored, so the bar keeps whatever it showed before.
		if (data==null)
			return;

		m_data = data;

		if( m_friendbar == null )
		{
			// The prefab is loaded and added as a child only once; later calls reuse the same bar.
			GameObject contentsprefab = Resources.Load("UI/Prefab/FriendBar") as GameObject;
			m_friendbar = NGUITools.AddChild( gameObject, contentsprefab ).GetComponent<UIFriendBar>();
		}
		
		m_friendbar.SetFriendData( data );
	}
	
	public void Select( bool enable )
	{
		// Needs SetFriendData to have created the child bar first; with DontRequireReceiver a
		// missing handler is ignored silently.
		m_friendbar.SendMessage("SetFriendBarSelect",enable, SendMessageOptions.DontRequireReceiver	);
	}
}
