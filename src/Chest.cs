/*
 * Drives a chest's visuals through three phases: it stays idle in Move, cycles texture frames
 * after Open, and after Delete fades out over half a second before destroying itself. Start gives
 * both meshes their own materials built from the template materials, so color and texture changes
 * affect only this chest. Update advances the phase timer only while no dialog or connecting
 * indicator is shown, which pauses both animation and fade.
 */
using System;
using UnityEngine;

public class Chest : MonoBehaviour {
	private ChestPhase m_phase;

	private float m_phasetime;

	public MeshRenderer m_chestmesh;

	public MeshRenderer m_shadowmesh;

	public Texture2D[] m_textures;

	public Material m_chestmaterial;

	public Material m_shadowmaterial;

	public Chest () {
		return;
	}

	private void Start () {
		this.m_chestmesh.material = new Material(this.m_chestmaterial);
		this.m_chestmesh.material.mainTexture = this.m_textures[0];
		this.m_chestmesh.material.color = new Color(1f, 1f, 1f, 1f);
		this.m_shadowmesh.material = new Material(this.m_shadowmaterial);
		this.m_shadowmesh.material.color = new Color(1f, 1f, 1f, 1f);
		return;
	}

	private void Update () {
		if (GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting()) {
			return;
		}
		this.m_phasetime = this.m_phasetime + Time.deltaTime;
		if (this.m_phase == ChestPhase.Move) {
			return;
		}
		if (this.m_phase == ChestPhase.Open) {
			// Frames advance ten per second and wrap; with 4 textures, 0.35 s gives index 3 and
			// 0.4 s gives index 0.
			this.m_chestmesh.material.mainTexture = this.m_textures[(int)(this.m_phasetime * 10f) % this.m_textures.GetLength(0)];
		}
		else if (this.m_phase == ChestPhase.Delete) {
			if (this.m_phasetime < 0.5f) {
				this.m_chestmesh.material.color = new Color(1f, 1f, 1f, 1f - this.m_phasetime * 2f);
				this.m_shadowmesh.material.color = new Color(1f, 1f, 1f, 1f - this.m_phasetime * 2f);
			}
			else {
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}

	public void Open () {
		this.m_phasetime = 0f;
		this.m_phase = ChestPhase.Open;
		return;
	}

	public void Delete () {
		if (this.m_phase == ChestPhase.Delete) {
			return;
		}
		this.m_phasetime = 0f;
		this.m_phase = ChestPhase.Delete;
		this.m_chestmesh.material.mainTexture = this.m_textures[0];
	}

	private enum ChestPhase {
		Move = 0,
		Open = 1,
		Delete = 2,
	}
}
