/*
 * Launches a coin sprite upward at a random tilt and speed, spins it through four animation frames
 * and pulls it down with gravity. It is destroyed once it leaves the 640 by 960 area around the
 * origin.
 */
using System;
using UnityEngine;

public class KickCoin : MonoBehaviour
{
	private Vector3 m_speed;

	private float m_time;

	private int m_frame;

	private float m_rotatespeed;

	public UISprite m_sprite;

	private void Start()
	{
		base.gameObject.SetActive(value: true);
		// The angle stays within 30 degrees of vertical, so sin gives the sideways part and cos
		// the upward part.
		float angle = UnityEngine.Random.Range(-30f, 30f) * ((float)Math.PI / 180f);
		float speed = UnityEngine.Random.Range(1000f, 2000f);
		m_speed.x = Mathf.Sin(angle) * speed;
		m_speed.y = Mathf.Cos(angle) * speed;
		m_speed.z = 0f;
		m_rotatespeed = UnityEngine.Random.Range(5f, 10f);
	}

	private void Update()
	{
		// Freezes while a dialog or connecting indicator shows, or while the tutorial's
		// DungeonProcess flag is off.
		if (GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting())
		{
			return;
		}
		if (!UISystemPage.Instance.m_tutorial.DungeonProcess)
		{
			return;
		}
		m_time += Time.deltaTime;
		// The frame index cycles 0 to 3: at a rotate speed of 8, 0.5 s gives 4 % 4 = frame 0
		// again.
		SetFrame((int)(m_time * m_rotatespeed) % 4);
		Vector3 localPosition = base.transform.localPosition;
		localPosition.x = base.transform.localPosition.x;
		localPosition.y = base.transform.localPosition.y;
		localPosition += m_speed * Time.deltaTime;
		m_speed.y -= Time.deltaTime * 6000f;
		base.transform.localPosition = localPosition;
		if (localPosition.x < -320f || localPosition.x > 320f || localPosition.y < -480f || localPosition.y > 480f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void SetFrame(int frame)
	{
		if (m_frame != frame)
		{
			m_frame = frame;
			m_sprite.spriteName = "coin_ani_0" + (m_frame + 1);
		}
	}
}
