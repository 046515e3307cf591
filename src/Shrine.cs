/*
 * Holds a shrine's phase. Move and Drink leave the shrine in place, while Delete removes the
 * object 0.5 seconds later. The timer pauses while a dialog or connecting indicator shows.
 */
using UnityEngine;

public class Shrine : MonoBehaviour
{
	private enum ShrinePhase
	{
		Move,
		Drink,
		Delete
	}

	private ShrinePhase m_phase;

	private float m_phasetime;

	public MeshRenderer m_shrinemesh;

	public Material m_shrinematerial;

	private void Start()
	{
	}

	private void Update()
	{
		if (GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting())
		{
			return;
		}
		m_phasetime += Time.deltaTime;
		if (m_phase == ShrinePhase.Move)
		{
			return;
		}
		if (m_phase == ShrinePhase.Delete && !(m_phasetime < 0.5f))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void Drink()
	{
		m_phasetime = 0f;
		m_phase = ShrinePhase.Drink;
	}

	public void Delete()
	{
		// Repeated Delete calls keep the first countdown.
		if (m_phase != ShrinePhase.Delete)
		{
			m_phasetime = 0f;
			m_phase = ShrinePhase.Delete;
		}
	}
}
