// Stands in for the SplineController script: sends its object along the children of SplineRoot, in order, over Duration seconds.
using UnityEngine;

public delegate void OnPathEndCallback();

public class SplineController : MonoBehaviour
{
	public GameObject SplineRoot;
	public float Duration = 10f;

	public void FollowSpline(OnPathEndCallback onPathEnd, GameObject splineRoot, float? duration)
	{
		GameObject root = splineRoot != null ? splineRoot : SplineRoot;
		Vector3[] nodes = new Vector3[root != null ? root.transform.childCount : 0];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = root.transform.GetChild(i).position;
		}
		SplineInterpolator interpolator = GetComponent<SplineInterpolator>();
		if (interpolator == null)
		{
			interpolator = gameObject.AddComponent<SplineInterpolator>();
		}
		interpolator.StartInterpolation(nodes, duration ?? Duration, onPathEnd);
	}

	public float GetDuration()
	{
		return Duration;
	}
}
