/*
 * Wraps DSSceneManager with scene placeholders that are either reserved for the whole run or
 * LRU-cached by name. Each placeholder is a child GameObject named after a level, with a Scene
 * component whose Start loads that level additively. Asking GetScene for an unknown name therefore
 * starts its load. Objects announced by SceneContent reach AddToScene through
 * SceneContentRegister.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene Streaming
/// 
/// DSSceneManager가 가지고 있는 Scene 리스트들을 가지고서
/// 메모리 관리 기능을 더한 Wrapper.
/// 
/// 메모리 관리 방식
/// 	LRU 리스트 (cachedScenes)
/// 	capacity (N개)
/// 	reserved (i.e. always cached)
/// </summary>
public class SceneManager : MonoBehaviour
{
	#region Public Field
	public float			loadProgress = 0f;
	public int				cacheCapacity;
	#endregion

	#region Private Field
	static SceneManager instance;
	public DSSceneManager	old;
	#endregion

	#region Private Field
	string[] reservedSceneNames = { "Common", "Dungeon", "UseToken", "Record" };
	Dictionary<string, Scene> reservedScenes = new Dictionary<string, Scene>();
	SceneCache cachedScenes = new SceneCache();
	#endregion


	#region Public Property
	public static SceneManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Both components are created together, so Init can take DSSceneManager from the
				// same object.
				GameObject go = new GameObject("SceneManager", new Type[] { typeof(SceneManager), typeof(DSSceneManager) });
				instance = go.GetComponent<SceneManager>();
				instance.Init();
			}

			return instance;
		}
	}
	#endregion

	#region Private Method
	void Update()
	{
		cacheCapacity = cachedScenes.GetCapacity();
	}

	void Init()
	{
		DontDestroyOnLoad(gameObject);

		old = GetComponent<DSSceneManager>();

		// The level already running is marked loaded, so its Scene does not load it again.
		string defaultSceneName = Application.loadedLevelName;
		GameObject go = new GameObject(defaultSceneName, new Type[] { typeof(Scene) });
		go.transform.parent = transform;

		Scene scene = go.GetComponent<Scene>();
		scene.loaded = true;
		

		if (IsReservedScene(defaultSceneName))	reservedScenes.Add(defaultSceneName, scene);
		else									cachedScenes.Add(defaultSceneName, scene);

		foreach (var sceneName in reservedSceneNames)
		{
			// Skipped when the current level is itself reserved, because it was added above and
			// Dictionary.Add throws on a duplicate.
			if( sceneName != defaultSceneName )
			{
				go = new GameObject(sceneName, new Type[] { typeof(Scene) });
				go.transform.parent = transform;

				scene = go.GetComponent<Scene>();
				reservedScenes.Add(sceneName, scene);
			}
		}
	}

	bool IsReservedScene(string sceneName)
	{
		foreach (var name in reservedSceneNames)
			if (name == sceneName)	return true;

		return false;
	}
	#endregion

	#region Public Method
	public void LoadAllScenes()
	{
		// The coroutine sets loadProgress to 1, so later calls do nothing unless the field is
		// reset.
		if(gameObject.activeInHierarchy && enabled
		&& loadProgress == 0f)
			StartCoroutine(LoadAllScenesCoroutine());
	}

	IEnumerator LoadAllScenesCoroutine()
	{
		loadProgress = 1;

		yield return null;
	}

	public Scene GetScene(string sceneName)
	{
		if (IsReservedScene(sceneName))
			return reservedScenes[sceneName];

		Scene scene = cachedScenes.Get(sceneName);
		
		if (scene == null)
		{
			scene = new GameObject(sceneName, new Type[] { typeof(Scene) }) { transform = { parent = transform } }
				.GetComponent<Scene>();

			cachedScenes.Add(sceneName, scene);
		}

		return scene;
	}

	/// <summary>
	/// SceneContentRegister에서 호출될 함수
	/// </summary>
	public bool AddToScene(string sceneName, GameObject go)
	{
		// An empty name or a duplicate object name returns false, and the register then destroys
		// the object.
		if (string.IsNullOrEmpty(sceneName))	return false;

		var scene = GetScene(sceneName);

		if (scene.gos.ContainsKey(go.name))	return false;

		scene.gos.Add(go.name, go);

		return true;
	}

	public void SetCacheCapacity(int capacity)
	{
		cachedScenes.SetCapacity(capacity);
	}
	#endregion
}
