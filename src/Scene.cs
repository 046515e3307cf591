using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Placeholder object whose name is the Unity level that gets loaded additively. It owns the
/// content objects registered to it.
/// </summary>
public class Scene : MonoBehaviour
{
	#region Public Field
	public bool	loaded	= false;

	public Dictionary<string, GameObject> gos = new Dictionary<string, GameObject>();
	#endregion

	#region Unity	
	void Start()
	{
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene()
	{
		if (loaded)
			yield break;

		DSSceneManager.Instance.isLoadingScene = true;
		
		// Waits while a transition is running, unless the scene manager allows loading during it.
		while (DSSceneManager.Instance.IsTransition && !DSSceneManager.Instance.isAllowLoadScene)
		{
			yield return null;
		}

		yield return Application.LoadLevelAdditiveAsync(gameObject.name);

		DSSceneManager.Instance.isLoadingScene = false;

		loaded = true;
	}

	/// <summary>
	/// Destroys the registered content when this placeholder is destroyed, for example when the
	/// cache evicts it.
	/// </summary>
	void OnDestroy()
	{
		foreach (KeyValuePair<string, GameObject> pair in gos)
		{
			if (pair.Value)
				Destroy(pair.Value);
		}

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	#endregion
}
