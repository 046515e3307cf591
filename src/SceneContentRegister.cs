/*
 * Registers this object with the named scene when announced, and destroys it if refused.
 */
using UnityEngine;

public class SceneContentRegister : MonoBehaviour
{
	#region Public Method
	void OnSceneContentLoaded(string sceneName)
	{
		if (!SceneManager.Instance.AddToScene(sceneName, gameObject))
			Destroy(gameObject);
	}
	#endregion
}
