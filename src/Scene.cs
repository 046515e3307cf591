/*
 * Loads the level named after its GameObject additively when the object starts. A static counter
 * shared by all instances keeps DSSceneManager.isLoadingScene true while any scene is loading.
 * Each instance leaves that count exactly once, and objects registered into gos are destroyed with
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene : MonoBehaviour
{
	#region Public Field
	public bool	loaded	= false;

	public Dictionary<string, GameObject> gos = new Dictionary<string, GameObject>();

	private static int loadingCount = 0;
	private bool countedAsLoading = false;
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

		loadingCount++;
		countedAsLoading = true;
		DSSceneManager.Instance.isLoadingScene = true;
		
		// Holds the load while a transition runs, unless loading is explicitly allowed.
		while (DSSceneManager.Instance.IsTransition && !DSSceneManager.Instance.isAllowLoadScene)
		{
			yield return null;
		}

		yield return Application.LoadLevelAdditiveAsync(gameObject.name);

		EndLoading();

		loaded = true;
	}

	/// <summary>
	/// Takes this scene out of the loading count once, when its load ends or when it is destroyed
	/// while still loading.
	/// </summary>
	void EndLoading()
	{
		if (!countedAsLoading)
			return;
		countedAsLoading = false;
		loadingCount--;
		DSSceneManager.Instance.isLoadingScene = loadingCount > 0;
	}

	void OnDestroy()
	{
		EndLoading();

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
