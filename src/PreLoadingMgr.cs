/*
 * Runs a queue of loading functions one after another as coroutines on a single persistent object,
 * which is found or created on first access. Functions are added with AddFunc_PreLoading and then
 * started with PreLoading. Each function gets the shared progress field by reference, and that
 * field is set back to 0 before each function starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PreLoadingMgr : MonoBehaviour {
	public delegate IEnumerator delPreLoadind( ref float p_LoadingProgress );
	private struct PreLoadingBundle {
		public delPreLoadind FuncPreLoading;
		public float LoadingProgress;
		public PreLoadingBundle( delPreLoadind p_FuncPreLoading ) {
			FuncPreLoading = p_FuncPreLoading;
			LoadingProgress = 0.0f;
		}
	};
	private static PreLoadingMgr mInstance;
	private float m_PreLoadingBundleProgress;
	private List<PreLoadingBundle> PreLoadingBundleList = new List<PreLoadingBundle>();
	public static PreLoadingMgr instance {
		get {
			if( mInstance == null ) {
				// If no PreLoadingMgr exists in the scene, one is created on a new object that
				// lasts across scene loads.
				mInstance = FindObjectOfType( typeof( PreLoadingMgr ) ) as PreLoadingMgr;
				if( mInstance == null ) {
					GameObject go = new GameObject( "_PreLoadingMgr" );
					DontDestroyOnLoad( go );
					mInstance = go.AddComponent<PreLoadingMgr>();
				}
			}
			return mInstance;
		}
	}
	void Start(){
		DontDestroyOnLoad(gameObject);
	}
	void OnApplicationQuit(){
		mInstance = null;
		System.GC.Collect();
	}
	public float PreLoadingBundleProgress { get { return m_PreLoadingBundleProgress; } }
	public int CountPreLoadingBundle { get { return PreLoadingBundleList.Count; } }
	public void AddFunc_PreLoading( delPreLoadind p_FuncPreLoading ) {
		PreLoadingBundleList.Add( new PreLoadingBundle( p_FuncPreLoading ) );
	}
	public void PreLoading() {
		StartCoroutine( _PreLoading() );
	}
	private IEnumerator _PreLoading() {
		// Background loading priority is raised while the queue runs and lowered after the last
		// function ends.
		Application.backgroundLoadingPriority = ThreadPriority.High;
		for( int Index = 0; Index < PreLoadingBundleList.Count; ++Index ) {
			m_PreLoadingBundleProgress = 0.0f;
			// Each function finishes before the next one starts, so PreLoadingBundleProgress only
			// shows the progress of the function now running.
			yield return StartCoroutine( PreLoadingBundleList[Index].FuncPreLoading( ref m_PreLoadingBundleProgress ) );
		}
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}
}
