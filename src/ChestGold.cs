/*
 * Animates a coin that launches from a fixed spawn area in a random direction while cycling four
 * sprite frames. A swipe across the coin takes it, and so does skip or auto mode. Once taken, it
 * homes toward a fixed point, then calls DungeonManager.GetRubit and adds an effect. A coin that
 * is never taken is destroyed when it leaves the screen bounds.
 */
using System;
using System.Text;
using UnityEngine;

public class ChestGold : MonoBehaviour {
	private bool m_taken;

	private bool m_getfreeauto;

	private Vector3 m_speed;

	private float m_time;

	private int m_frame;

	private float m_rotatespeed;

	public UISprite m_sprite;

	public ChestGold () {
		this.m_getfreeauto = true;
		return;
	}

	private void Start () {
		float speed;
		float level;
		float angle;
		this.gameObject.SetActive(true);
		if (UnityEngine.Random.Range(0f, 100f) < DungeonManager.Instance.m_freeautorubitrate) {
			this.m_getfreeauto = true;
		}
		else {
			this.m_getfreeauto = false;
		}
		this.m_getfreeauto = false;
		speed = UnityEngine.Random.Range(200f, 600f);
		level = (float)DungeonManager.Instance.m_stagetabledata.LEVEL;
		// Level 1 maps to 0 and level 30 or above maps to 1, so the launch speed scales from half
		// to full. For example, level 15 gives 14/29 ≈ 0.48, for a speed factor of ≈ 0.74.
		level = Mathf.Clamp01((level - 1f) / 29f);
		speed = speed * Mathf.Lerp(0.5f, 1f, level);
		angle = UnityEngine.Random.Range(0f, 6.2831855f);
		this.m_speed.x = Mathf.Sin(angle) * speed;
		this.m_speed.y = Mathf.Cos(angle) * speed;
		this.m_speed.z = 0f;
		// Starts 30 units out along the launch direction from a point 60 units below the local
		// origin.
		base.transform.localPosition = new Vector3(Mathf.Sin(angle) * 30f, Mathf.Cos(angle) * 30f - 60f, -230f);
		this.m_rotatespeed = UnityEngine.Random.Range(5f, 10f);
		return;
	}

	private void Update () {
		Vector3 position;
		Vector3 delta;
		if (GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting()) {
			return;
		}
		if (!UISystemPage.Instance.m_tutorial.DungeonProcess) {
			return;
		}
		this.m_time = this.m_time + Time.deltaTime;
		this.SetFrame((int)(this.m_time * this.m_rotatespeed) % 4);
		if (this.m_taken) {
			position = base.transform.localPosition;
			delta = new Vector3(70f, 430f, -230f) - position;
			// Squared distance under 100 means the coin is within 10 units of the target.
			if (delta.sqrMagnitude < 100f) {
				DungeonManager.Instance.GetRubit();
				UnityEngine.Object.Destroy(base.gameObject);
				UIDungeon.AddGoldEffect();
			}
			else {
				// The coin covers a tenth of the remaining distance per 60 Hz frame, capped at 20
				// units, and the step is scaled by deltaTime.
				delta /= 10f;
				if (delta.sqrMagnitude > 400f) {
					delta.Normalize();
					delta *= 20f;
				}
				delta *= 60f * Time.deltaTime;
				base.transform.localPosition = position + delta;
			}
		}
		else {
			position = base.transform.localPosition;
			if (this.m_time > 0.2f) {
				if (DungeonManager.Instance.IsFreeAuto && this.m_getfreeauto) {
					this.m_taken = true;
					EffectLayer.Instance.AddEffect("FX_COIN_01", base.transform.localPosition.x, base.transform.localPosition.y, 0f);
				}
				else if ((Dungeon.m_curclick && Intersection2D.LineToCircle(Dungeon.m_curpos, Dungeon.m_prevpos, (Vector2)position, 50f)) || DungeonManager.Instance.IsSkip || DungeonManager.Instance.IsAuto) {
					this.m_taken = true;
					EffectLayer.Instance.AddEffect("FX_COIN_01", base.transform.localPosition.x, base.transform.localPosition.y, 0f);
				}
			}
			position += this.m_speed * Time.deltaTime;
			base.transform.localPosition = position;
			if (position.x < -320f || position.x > 320f || position.y < -480f || position.y > 480f) {
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private void SetFrame (int frame) {
		if (this.m_frame == frame) {
			return;
		}
		this.m_frame = frame;
		this.m_sprite.spriteName = new StringBuilder().Append("coin_ani_0").Append(this.m_frame + 1).ToString();
	}
}
