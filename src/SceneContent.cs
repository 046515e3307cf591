/*
 * On Awake, sends the scene name to components on the same object through SendMessage; no receiver
 * is required.
 */
using UnityEngine;

public class SceneContent : MonoBehaviour
{
	#region Public Field

	/// <summary>
	/// Scene 이름을 넣어줘
	/// </summary>
	public string sceneName;

	#endregion

	#region Unity
	void Awake()
	{
		SendMessage("OnSceneContentLoaded", sceneName, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
}
