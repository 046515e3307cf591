// Stands in for the SplineInterpolator script: moves its object along a Catmull-Rom curve through the nodes, then calls the path-end callback.
using UnityEngine;

public class SplineInterpolator : MonoBehaviour
{
	Vector3[] nodes;
	float duration;
	float elapsed;
	OnPathEndCallback onPathEnd;
	bool running;

	public void StartInterpolation(Vector3[] points, float seconds, OnPathEndCallback callback)
	{
		nodes = points;
		duration = seconds;
		elapsed = 0f;
		onPathEnd = callback;
		running = true;
	}

	public void Reset()
	{
		running = false;
		nodes = null;
		onPathEnd = null;
		elapsed = 0f;
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < duration)
		{
			if (nodes.Length > 0)
			{
				transform.position = PointAt(elapsed / duration);
			}
			return;
		}
		if (nodes.Length > 0)
		{
			transform.position = nodes[nodes.Length - 1];
		}
		running = false;
		OnPathEndCallback callback = onPathEnd;
		onPathEnd = null;
		if (callback != null)
		{
			callback();
		}
	}

	Vector3 PointAt(float t)
	{
		if (nodes.Length == 1)
		{
			return nodes[0];
		}
		float f = t * (nodes.Length - 1);
		int i = Mathf.Min((int)f, nodes.Length - 2);
		float u = f - i;
		Vector3 p0 = nodes[Mathf.Max(i - 1, 0)];
		Vector3 p1 = nodes[i];
		Vector3 p2 = nodes[i + 1];
		Vector3 p3 = nodes[Mathf.Min(i + 2, nodes.Length - 1)];
		return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
	}
}
