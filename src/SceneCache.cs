/*
 * Keeps the most recently used streamed scenes by name, five by default.
 */
using UnityEngine;

/// <summary>
/// Put SceneCache in SceneManager.
/// </summary>
public class SceneCache : LRUCache<string, Scene>
{
	#region Public Field
	public static int DEFAULT_CAPACITY = 5;
	public static int MAX_CAPACITY = 100;
	#endregion

	#region Public Method
	public SceneCache() : base(DEFAULT_CAPACITY) { }
	protected override void OnCacheHit(string key, Scene val) { }
	protected override void OnCacheMiss(string key) { }
	protected override void OnCacheIn(string key, Scene val) { }

	protected override void OnCacheOut(string key, Scene val)
	{
		// Destroying the scene's GameObject runs Scene.OnDestroy, which destroys the objects
		// registered into it.
		Object.Destroy(val.gameObject);
	}
	#endregion
}
