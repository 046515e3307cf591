using UnityEngine;

// A line drawn between two spots of the world map, or between two stages of the spot popup.
public class UISpotLine : MonoBehaviour
{
	public UIWidget m_line;

	public void SetSpotData(Spot_Data from, Spot_Data to)
	{
		SetSpotData(new Vector3(from.COORDINATE_X, from.COORDINATE_Y, 0), new Vector3(to.COORDINATE_X, to.COORDINATE_Y, 0), 0f, m_line.depth);
	}

	/// <summary>
	/// The line starts at from and is turned toward to; z is its depth in space, depth its draw order.
	/// </summary>
	public void SetSpotData(Vector3 from, Vector3 to, float z, int depth)
	{
		Vector2 diff = new Vector2(to.x - from.x, to.y - from.y);
		transform.localPosition = new Vector3(from.x, from.y, z);
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg));
		transform.localScale = Vector3.one;
		m_line.width = Mathf.RoundToInt(diff.magnitude);
		m_line.depth = depth;
	}
}
