/*
 * Runs a battle enemy's on-screen behaviour: each frame Update advances a timed state machine
 * keyed on Enemy.Action that moves the body, fades the panel and fires hooks when a timed action
 * runs out. Hits from melee, skills or interval damage go through Damage, which redraws the HP bar
 * and queues the DamageInfo for the per-frame UpdateDamageQueue call. SetNextActionAfterDamage
 * then picks a shake, or for a lethal critical or skill hit the kicked death with coins and a
 * bouncing flight. Subclasses supply attacks, skills, AI and death through the empty virtual
 * hooks. In this class every action change goes through SetAction, which resets the timer and the
 * idle hover together.
 */
using UnityEngine;
using DS_ServerClient;

/// <summary>
/// Selects which dialogue set and chance ShowBalloon(DialogType) reads from m_dialogdata.
/// </summary>
public enum DialogType
{
	Encounter,
	Die,
	PcDie
}

public class Enemy : Unit
{
	/// <summary>
	/// Update reads this every frame; most states end when m_actiontime reaches zero and return to
	/// None.
	/// </summary>
	public enum Action
	{
		None,
		Create,
		Damage,		//受けダメージ
		DamageCri,	//受け会心ダメージ
		MeleeAttack,//物理攻撃中
		SkillStart,	//スキル開始
		Counter,	//カウンター攻撃中
		SkillFire,	//スキル発動中
		SkillAttack,//スキル攻撃
		Evade,		//回避
		Delete,		//消去
		KickedDelete,	//蹴りとばされ消去
	}

	public UITexture							m_body;
	public UISlider								m_hpslider;
	public UIPanel								m_uipanel;
	public EnemyTurnUI							m_turnui;
	public UILabel								m_leveltext;
	public UISlicedSprite						m_hpbackground;
	public UIFilledSprite						m_hpforeground;
	public UIFilledSprite						m_hpmidground;
	public UIFilledSprite						m_deadlymid;
	public UISprite								m_finger;
	public UITexture							m_shadow;
	public UISprite								m_ready;
	public UISprite								m_light;
	public UISprite								m_counter;
	public UILabel								m_cast;
	public UISprite								m_classicon;

	/// <summary>
	/// m_actiontime counts down from m_startactiontime while an action runs; their ratio drives
	/// fades and offsets.
	/// </summary>
	protected Enemy.Action						m_action;
	protected float								m_actiontime;
	protected float								m_startactiontime;
	public float 								m_radius;
	public int 									m_width;
	public int 									m_height;
	/// <summary>
	/// Set once when death is handled, so the death branch in Update and the kick-off branch run
	/// only once.
	/// </summary>
	protected bool								m_isdead = false;
	/// <summary>
	/// Shake amplitude per second of remaining time: a 0.5 s Damage starts at up to ±5 units,
	/// DamageCri at ±10.
	/// </summary>
	protected float								m_damagewidth = 10f;
	/// <summary>
	/// Flight heading in degrees for KickedDelete: x moves by its sine and y by its cosine, so 0 is
	/// straight up and positive values drift right.
	/// </summary>
	protected float								m_angle;
	/// <summary>
	/// Wall reflections left during KickedDelete; each reflection decrements it, and at zero the
	/// enemy leaves once past the outer bounds.
	/// </summary>
	protected int								m_bound;
	protected int								m_skilltouseindex = -1;
	protected bool								m_boss = false;
	protected Monster_Dialogue_Group_Data		m_dialogdata = null;

	/// <summary>
	/// Idle hover state; an interval of 0 means a new cycle must start, and SetAction resets it to
	/// 0.
	/// </summary>
	protected float								m_airtimer;
	protected float								m_airinterval;
	protected bool								m_airdir;
	protected float								m_airvelocity = 10f;

	/// <summary>
	/// Index in EnemyLayer of the enemy found by CheckFriendHP or CheckPartyHP; -1 until one is
	/// found.
	/// </summary>
	protected int								m_targetindex = -1;

	protected virtual void PreMeleeAttack()
	{
	}

	public virtual void MeleeAttack()
	{
	}

	protected virtual void SkillAttack()
	{
	}

	protected virtual void Die()
	{
	}

	public string m_skilltext { get; set; }

	public MonsterSubgrade m_subgrade { get; set; }

	private void Update()
	{
		//拡大状態を元に戻す
		if (m_turnui.m_scale > 1f)
		{
			// After Enlarge the turn counter shrinks by one scale unit per second until clamped
			// back to 1.
			m_turnui.m_scale -= Time.deltaTime;
		}
		if (m_turnui.m_scale < 1f)
		{
			m_turnui.m_scale = 1f;
		}
		m_turnui.transform.localScale = new Vector3(m_turnui.m_scale, m_turnui.m_scale, m_turnui.m_scale);

		//ダメージ処理をキューに溜まっていれば順番に処理
		UpdateDamageQueue();

		//アクションの時間を減らす
		if (m_action != Enemy.Action.None)
		{
			// Time only runs while an action is active, so a dying enemy first finishes its
			// current shake or move.
			m_actiontime -= Time.deltaTime;
		}
		else if (!m_isdead && m_hp <= 0)
		{
			// Death is detected only when idle with HP at or below zero, and m_isdead keeps this
			// block from repeating.
			m_isdead = true;

			if (DungeonManager.Instance.IsRaidBoss)
			{
				//ラスボスムービー再生
				ShowSkillFX();
			}
			else
			{
				// Outside raid bosses the enemy fades out over 0.5 s through the Delete state.
				SetAction(Enemy.Action.Delete, 0.5f);
			}

			ShowBalloon(DialogType.Die);

			// 倒した場合にモンスターカウント数加算
			DungeonManager.Instance.KillMonster((int)m_grade);

			Die();
		}

		//指2の位置を計算（座標はEnemyTurnUIとパレント関係でリンクしている）
		Vector3 mainposition = m_turnui.transform.localPosition;
		mainposition.z -= 3f;
		m_light.transform.localPosition = mainposition;
		m_counter.transform.localPosition = new Vector3(0f, m_center.y, 0f);

		// Takes the fractional part of twice the time, so the finger bobs from 0 to 10 units and
		// back twice per second.
		float fingershake = Mathf.Sin(((Time.time * 2f) - (int)(Time.time * 2f)) * Mathf.PI) * 10f;
		mainposition.y += 40f + fingershake;
		m_finger.transform.localPosition = mainposition;

		//モンスターの表示位置計算
		Vector3 newbodypos = new Vector3(0f, -140f, 0f);


		if (m_action == Enemy.Action.None)
		{
			//生きていて、エアマップ
			if (!m_isdead && DungeonManager.Instance.m_stagetabledata != null && DungeonManager.Instance.m_stagetabledata.AIR_MAP > 0)
			{
				if (m_airinterval == 0f)
				{
					// The timer starts at half the interval, so the cosine below starts at 0 and
					// the body begins at its rest height.
					m_airinterval = Random.Range(1f, 2f);
					m_airtimer = m_airinterval / 2f;
					m_airdir = (Random.Range(0, 2) == 0);
				}

				m_airtimer += Time.deltaTime;

				if (m_airtimer > m_airinterval)
				{
					m_airdir = !m_airdir;
					m_airtimer -= m_airinterval;
					m_airinterval = Random.Range(0.5f, 1.0f);
				}

				// The cosine goes from 1 to -1 over each interval and the sign flips with
				// direction, so the motion stays continuous: with the direction false at the end,
				// richness is -10; after the flip with the timer near 0 it is again -10.
				float richness = Mathf.Cos(m_airtimer / m_airinterval * Mathf.PI);
				richness *= m_airvelocity * (m_airdir ? -1f : 1f);

				newbodypos = new Vector3(0f, -140f + richness, 0f);
			}
		}
		else if (m_action == Enemy.Action.Create)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);
				m_actiontime = 0f;
			}
			// Alpha rises as the remaining time falls and reaches 1 when the action ends.
			m_uipanel.alpha = 1f - m_actiontime;
		}
		else if (m_action == Enemy.Action.Damage)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);
			}
			// The jitter range shrinks with the remaining time, so the shake settles as the action
			// ends.
			newbodypos.x += Random.Range(-m_actiontime, m_actiontime) * m_damagewidth;
			newbodypos.y += Random.Range(-m_actiontime, m_actiontime) * m_damagewidth;
		}
		else if (m_action == Enemy.Action.DamageCri)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);
			}
			newbodypos.x += Random.Range(-m_actiontime, m_actiontime) * m_damagewidth * 2f;
			newbodypos.y += Random.Range(-m_actiontime, m_actiontime) * m_damagewidth * 2f;
		}
		else if (m_action == Enemy.Action.MeleeAttack)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);

				// Hook for subclass work when the lunge finishes, before the turn UI is redrawn
				// and the light is put out.
				PreMeleeAttack();

				UpdateTurnUI(true);

				//ライトの消灯
				this.SetLight(false);
			}
			// GetOffset gives 0 at the start and end and 1 midway, so the body hops up to 30
			// units.
			newbodypos.y += this.GetOffset(m_actiontime, m_startactiontime) * 30f;
		}
		else if (m_action == Enemy.Action.Counter)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);
				UpdateTurnUI(true);

				//ライトの消灯
				this.SetLight(false);
			}
			newbodypos.y += this.GetOffset(m_actiontime, m_startactiontime) * 30f;
		}
		else if (m_action == Enemy.Action.SkillStart)
		{
			// Skill states also wait for EffectLayer to be ready, so they can hold past zero time
			// until running effects finish.
			if (m_actiontime <= 0f && EffectLayer.Instance.IsReady)
			{
				ShowSkillCutIn();
				if (m_skilltext != string.Empty)
				{
					AddBalloon(m_skilltext, 1.0f);
				}

				// SkillFire is set with zero time, so it fires on the first frame EffectLayer is
				// ready again.
				SetAction(Enemy.Action.SkillFire);
			}
		}
		else if (m_action == Enemy.Action.SkillFire)
		{
			if (m_actiontime <= 0f && EffectLayer.Instance.IsReady)
			{
				if (m_skilltext != string.Empty)
				{
					AddBalloon(m_skilltext, 1.0f);
				}

				ShowSkillFire();
				SetAction(Enemy.Action.None);
			}
		}
		else if (m_action == Enemy.Action.SkillAttack)
		{
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);

				SkillAttack();

				UpdateTurnUI(true);

				//ライトの消灯
				this.SetLight(false);
			}
		}
		else if (m_action == Enemy.Action.Evade)
		{
			// Evade splits its time: the first 10% slides out, the next 40% holds at (40, 20), and
			// the rest glides back. With 0.4 s that is 0.04 s out, 0.16 s held and 0.2 s back.
			float starttime = 0.1f;
			float stoptime = 0.4f;
			if (m_actiontime <= 0f)
			{
				SetAction(Enemy.Action.None);
			}
			if (m_actiontime > (1f - starttime) * m_startactiontime)
			{
				newbodypos.x += GetOffsetEvade(m_startactiontime - m_actiontime, m_startactiontime * starttime) * 40f;
				newbodypos.y += GetOffsetEvade(m_startactiontime - m_actiontime, m_startactiontime * starttime) * 20f;
			}
			else if (m_actiontime > (1f - starttime - stoptime) * m_startactiontime)
			{
				newbodypos.x += 40f;
				newbodypos.y += 20f;
			}
			else
			{
				newbodypos.x += GetOffsetEvade(m_actiontime, m_startactiontime * (1f - starttime - stoptime)) * 40f;
				newbodypos.y += GetOffsetEvade(m_actiontime, m_startactiontime * (1f - starttime - stoptime)) * 20f;
			}
		}
		else if (m_action == Enemy.Action.Delete)
		{
			if (m_actiontime <= 0f)
			{
				m_actiontime = 0f;
				m_uipanel.alpha = 0f;
				SetAction(Enemy.Action.None);
				// Buffs are cleared only once the fade has finished.
				this.ClearBuffs();
			}
			else
			{
				m_uipanel.alpha = m_actiontime / m_startactiontime;
			}
		}
		else if (m_action == Enemy.Action.KickedDelete)
		{
			if (m_actiontime <= 0f)
			{
				this.ClearBuffs();
				m_uipanel.alpha = 0f;
				SetAction(Enemy.Action.None);
			}
			else
			{
				Vector3 pos = transform.localPosition;
				// The body flies 1000 units per second along m_angle and spins 1000 degrees per
				// second in the direction it drifts.
				float xm = Mathf.Sin(m_angle * Mathf.Deg2Rad) * Time.deltaTime * 1000f;
				pos.x += xm;
				pos.y += Mathf.Cos(m_angle * Mathf.Deg2Rad) * Time.deltaTime * 1000f;
				transform.localPosition = pos;

				Vector3 rotate = transform.localRotation.eulerAngles;
				rotate.z -= (xm > 0 ? Time.deltaTime : -Time.deltaTime) * 1000f;
				transform.localRotation = Quaternion.Euler(rotate);


				// The larger body side is used as a margin, so the enemy is fully past the ±320
				// and ±480 limits before its flight ends.
				float sw = Mathf.Max(m_width, m_height);
				if (m_bound > 0)
				{
					if (pos.x > 320f || pos.x < -320f)
					{
						// 360 minus the angle flips the sine and keeps the cosine, mirroring only
						// the horizontal motion.
						m_angle = 360f - m_angle;
						--m_bound;
					}
					if (pos.y > 480f || pos.y < -480f)
					{
						m_angle = 270f - m_angle;
						--m_bound;
					}
				}
				else if (pos.x > 320f + sw || pos.x < -320f - sw ||
					pos.y > 480f + sw || pos.y < -480f - sw)
				{
					this.ClearBuffs();
					m_uipanel.alpha = 0f;
					SetAction(Enemy.Action.None);
				}
			}
		}

		if (DungeonManager.Instance.IsSkip)
		{
			// In skip mode the timer is zeroed every frame, so each timed action ends on its next
			// frame.
			m_actiontime = 0f;
		}

		m_body.transform.localPosition = newbodypos;

		UpdateStatusIcon();
	}

	/// <summary>
	/// Maps current/max to a hop: n = 2r-1 and the result is 1-|n³|. r = 0.5 gives 1, r = 0 or 1
	/// gives 0, and r = 0.75 gives 0.875. A max of 0 returns 0.
	/// </summary>
	protected float GetOffset(float current, float max)
	{
		if (max == 0f)
		{
			return 0f;
		}
		float num = current / max * 2f - 1f;
		num = Mathf.Abs(num * num * num);
		return 1f - num;
	}

	/// <summary>
	/// Linear ratio of current to max, or 0 when max is 0.
	/// </summary>
	protected float GetOffsetEvade(float current, float max)
	{
		if (max == 0f)
		{
			return 0f;
		}
		return current / max;
	}

	public void SetAction(Enemy.Action action)
	{
		this.SetAction(action, 0f);
	}

	/// <summary>
	/// Clearing m_airinterval restarts the hover cycle when the enemy next returns to None.
	/// </summary>
	public void SetAction(Enemy.Action action, float time)
	{
		m_airinterval = 0f;
		m_action = action;
		m_actiontime = time;
		m_startactiontime = time;
	}

	/// <summary>
	/// Places the enemy at x and lays out its widgets. Bosses anchor the turn UI and status icons
	/// to the HP bar width; others place them from body height, capped at 185 above 305. A height
	/// of 200 puts the turn UI at y 80 and the cast label at y 120.
	/// </summary>
	public void AdjustPosition(float x)
	{
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = new Vector3(x, 0f, 0f);


		if (m_boss)
		{
			m_turnui.transform.localPosition = new Vector3(m_hpbackground.width / 2f - 50f, -150f, -1f);
		}
		else
		{
			m_turnui.transform.localPosition = new Vector3(0f,(m_height > 305 ? 185 : m_height - 120), -1f);
		}
		m_ready.transform.localPosition = m_turnui.transform.localPosition;
		m_cast.transform.localPosition = new Vector3(0f, (m_height > 305 ? 185 : m_height - 80), -1f);

		m_turnui.gameObject.SetActive(false);
		m_ready.gameObject.SetActive(false);

		if (m_statusiconroot == null)
		{
			// The status icon root is looked up once and reused.
			m_statusiconroot = GetStatusIconRoot();
		}

		if (m_boss)
		{
			m_statusiconroot.localPosition = new Vector3(m_hpbackground.width / 2f - 130f, -150f, -1f);
		}
		else
		{
			m_statusiconroot.localPosition = new Vector3(m_hpbackground.width / 2f - 32f, -150f, -1f);
		}


		// The hit centre sits at half the body height above the -140 body baseline, and the radius
		// is half the width.
		m_center = new Vector2(x, m_height / 2f - 140f);
		m_radius = m_width / 2f;
	}

	public void EnableFinger(bool flag)
	{
		m_finger.gameObject.SetActive(!IsDead && flag);
	}

	/// <summary>
	/// Hit reactions and removals count as ready at once. Otherwise any action with more than 0.5 s
	/// left blocks, even for a dead enemy, and below that the enemy must be dead or idle with its
	/// turn counter at normal scale.
	/// </summary>
	public bool IsReady
	{
		get
		{
			if (m_action == Enemy.Action.Damage || m_action == Enemy.Action.DamageCri || m_action == Enemy.Action.Delete || m_action == Enemy.Action.KickedDelete)
			{
				return true;
			}
			if (m_actiontime > 0.5f)
			{
				return false;
			}
			return IsDead || (m_action == Enemy.Action.None && m_turnui.m_scale == 1f);
		}
	}

	/// <summary>
	/// Stricter than IsReady: any remaining action time blocks, and hit reactions get no exemption.
	/// </summary>
	public bool IsReadyForEndBattle
	{
		get
		{
			if (m_actiontime > 0f)
			{
				return false;
			}
			return IsDead || (m_action == Enemy.Action.None && m_turnui.m_scale == 1f);
		}
	}

	/// <summary>
	/// Only dead and idle enemies are skipped, so an enemy still playing its death motion can be
	/// hit again.
	/// </summary>
	public override bool IsNontarget
	{
		get
		{
			return base.m_hp <= 0 && m_action == Action.None;
		}
	}

	public override void AddDamageNumber(DamageInfo damage)
	{
		EffectLayer.Instance.AddNumber(damage, 3, m_center);
	}

	/// <summary>
	/// At exactly 1 HP a separate mid bar replaces the normal bars and the slider is left as it is.
	/// Otherwise it tweens over 0.2 s, e.g. 50 of 200 HP tweens to 0.25.
	/// </summary>
	public override void UpdateHpSlider()
	{
		if (m_deadlymid != null)
		{
			m_deadlymid.gameObject.SetActive(m_hp == 1);
			m_hpforeground.gameObject.SetActive(m_hp != 1);
			m_hpmidground.gameObject.SetActive(m_hp != 1);
		}

		if (m_hp != 1)
		{
			TweenHealthBar.Begin(m_hpslider, 0.2f, (float)m_hp / (float)m_adjustedstat.m_maxhp);
		}
	}

	/// <summary>
	/// Updates the HP bar as UpdateHpSlider does, saves raid boss HP, and queues the hit so Update
	/// shows it through UpdateDamageQueue in later frames.
	/// </summary>
	public override bool Damage(DamageInfo damageinfo)
	{
		//ダメージ処理
		bool flag = base.Damage(damageinfo);

		if (m_deadlymid != null)
		{
			m_deadlymid.gameObject.SetActive(m_hp == 1);
			m_hpforeground.gameObject.SetActive(m_hp != 1);
			m_hpmidground.gameObject.SetActive(m_hp != 1);
		}

		if (m_hp != 1)
		{
			TweenHealthBar.Begin(m_hpslider, 0.2f, (float)m_hp / (float)m_adjustedstat.m_maxhp);
		}

		if (DungeonManager.Instance.IsRaidBoss)
		{
			//HPを保存しておく
			DungeonManager.m_raidinfo.m_curbossdata.BossHp = m_hp;
		}

		//キューに溜める
		m_damagequeue.Enqueue(damageinfo);

		return flag;
	}

	/// <summary>
	/// Always tweens the bar, but shows a number only when the heal restored something.
	/// </summary>
	public override int Heal(int amount)
	{
		int heal = base.Heal(amount);


		TweenHealthBar.Begin(m_hpslider, 0.2f, (float)m_hp / (float)m_adjustedstat.m_maxhp);

		if (heal > 0)
		{
			EffectLayer.Instance.AddNumber(heal, 6, m_center);
		}
		return heal;
	}

	/// <summary>
	/// The casts keep the ratio fractional: 30 of 100 HP with a rate of 0.3 returns true.
	/// </summary>
	public bool CheckHP(float rate)
	{
		if (((float)m_hp / (float)m_adjustedstat.m_maxhp) <= rate)
		{
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// 味方のHPが指定％以下か。
	/// </summary>
	/// <returns>true = 指定％以下.</returns>
	/// <param name="rate">Rate.</param>
	protected bool CheckFriendHP(float rate)
	{
		for (int i = 0; i < EnemyLayer.Instance.EnemyCount; ++i)
		{
			Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
			if (enemy != null && enemy != this && enemy.IsDead == false)
			{
				if (enemy.CheckHP(rate) == true)
				{
					m_targetindex = i;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 味方のHPが指定％以下か。
	/// </summary>
	/// <returns>true = 指定％以下.</returns>
	/// <param name="rate">Rate.</param>
	protected bool CheckPartyHP(float rate)
	{
		for (int i = 0; i < EnemyLayer.Instance.EnemyCount; ++i)
		{
			Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
			if (enemy != null && enemy.IsDead == false)
			{
				if (enemy.CheckHP(rate) == true)
				{
					m_targetindex = i;
					return true;
				}
			}
		}
		return false;
	}

	//ダメージアクション待ちの後に行うアクション
	private void SetNextActionAfterDamage(BattleEvent battleevent, bool skill)
	{
		if (battleevent == BattleEvent.CriticalAttack || skill || m_action == Enemy.Action.KickedDelete)
		{
			if (IsDead)
			{
				m_turnui.gameObject.SetActive(false);
				m_ready.gameObject.SetActive(false);
				m_cast.gameObject.SetActive(false);
				m_hpslider.gameObject.SetActive(false);
				m_leveltext.gameObject.SetActive(false);
				m_classicon.gameObject.SetActive(false);
				m_shadow.gameObject.SetActive(false);
				m_finger.gameObject.SetActive(false);
				m_light.gameObject.SetActive(false);
				m_isdead = true;

				//ユーザ戦、ラスボス戦以外の場合、ノックカウントを撃破時の値にする
				if (!DungeonManager.Instance.IsUserBattle && !DungeonManager.Instance.IsRaidBoss)
				{
					// KickMonster returns how many coins to spawn; the prefab is loaded only if at
					// least one is needed.
					int kickcount = DungeonManager.Instance.KickMonster((int)m_grade);

					GameObject kickcoin = null;
					for (int i = 0; i < kickcount; ++i)
					{
						if (kickcoin == null)
						{
							kickcoin = Resources.Load("Dungeon/KickCoin") as GameObject;
						}
						GameObject coin = Instantiate(kickcoin) as GameObject;
						coin.transform.parent = EffectLayer.Instance.transform;
						coin.transform.localPosition = transform.localPosition;
						coin.transform.localScale = Vector3.one;
					}

					UIDungeon.AddKickEffect();
				}

				Die();

				ShowBalloon(DialogType.Die);

				if (DungeonManager.Instance.IsRaidBoss)
				{
					//ラスボスムービー再生
					ShowSkillFX();
				}
				else
				{
					// The flight lasts at most 10 s, or ends sooner once the off-screen check
					// passes.
					SetAction(Enemy.Action.KickedDelete, 10f);
				}

				// The random spread grows by 30 degrees for each enemy the attack hit.
				float rand = 30f * DungeonBattle.Instance.m_hitenemycount;

				if (skill || m_action == Enemy.Action.KickedDelete)
				{
					// Skill kills and enemies already flying get a random upward heading from -90
					// to 91 degrees.
					m_angle = Random.Range(-90f, 90f + 1);
				}
				else
				{
					// Melee kills fly away from the swipe: 270 minus the final attack angle,
					// wrapped into -180..180 and clamped to ±90. A final angle of 180 gives 90,
					// and 300 gives -30.
					m_angle = 270f - DungeonBattle.Instance.m_finalattackangle;
					if (m_angle > 180f)
					{
						m_angle -= 360f;
					}

					if (m_angle < -90f)
					{
						m_angle = -90f;
					}

					if (m_angle > 90f)
					{
						m_angle = 90f;
					}
				}

				m_angle += Random.Range(-rand, rand + 1f);
			}
			else
			{
				SetAction(Enemy.Action.DamageCri, 0.5f);
			}
		}
		else
		{
			SetAction(Enemy.Action.Damage, 0.5f);
		}
	}

	public override void AttackedByMelee(DamageInfo damageinfo, BattleEvent battleevent, ItemData weapon = null, bool guard = false)
	{
		// Dead, idle enemies ignore the hit entirely, with no damage, effect or text.
		if (IsNontarget)
		{
			return;
		}

		this.Damage(damageinfo);

		//ヒットエフェクトの追加
		string hiteffectkey = "FX_HIT_NORMAL_ATTACK_01";
		if (battleevent == BattleEvent.CriticalAttack)
		{
			hiteffectkey = "FX_HIT_CRITICAL_01";
		}
		else if (battleevent == BattleEvent.DefenceAttack || guard)
		{
			hiteffectkey = "FX_HIT_GUARD_01";
		}
		else if (battleevent == BattleEvent.GuardBreak)
		{
			hiteffectkey = "0001FX_HIT_GUARD_BREAK_01";
		}
		// Evaded attacks still go through Damage and get battle text, but no hit effect.
		if (battleevent != BattleEvent.EvadeAttack)
		{
			EffectLayer.Instance.AddEffect(hiteffectkey, m_center.x, m_center.y, 0f);
		}

		this.AddBattleText(battleevent);

		//ダメージアクション待ちを行ってから他のアクションに移る。
		this.SetNextActionAfterDamage(battleevent, false);
	}

	/// <summary>
	/// Unlike melee, a plain hit gets no effect here; only critical, guard and guard break hits do.
	/// </summary>
	public override void AttackedBySkill(DamageInfo damageinfo, BattleEvent battleevent, SkillInfo skillinfo, bool guard)
	{
		if (IsNontarget)
		{
			return;
		}

		this.Damage(damageinfo);

		//ヒットエフェクトの追加
		if (battleevent == BattleEvent.CriticalAttack)
		{
			EffectLayer.Instance.AddEffect("FX_HIT_CRITICAL_01", m_center.x, m_center.y, 0f);
		}
		else if (battleevent == BattleEvent.DefenceAttack || guard)
		{
			EffectLayer.Instance.AddEffect("FX_HIT_GUARD_01", m_center.x, m_center.y, 0f);
		}
		else if (battleevent == BattleEvent.GuardBreak)
		{
			EffectLayer.Instance.AddEffect("0001FX_HIT_GUARD_BREAK_01", m_center.x, m_center.y, 0f);
		}

		this.AddBattleText(battleevent);

		//ダメージアクション待ちを行ってから他のアクションに移る。
		this.SetNextActionAfterDamage(battleevent, true);
	}

	public override void HealedBySkill(int heal, SkillInfo skillinfo)
	{
		if (IsDead)
		{
			return;
		}

		this.Heal(heal);
	}

	public override void AttackedByInterval(int damage)
	{
		if (IsDead)
		{
			return;
		}

		// Interval damage is passed as a skill hit, so a lethal tick sends the enemy flying.
		this.Damage(new DamageInfo(damage, 0, DS_ServerClient.PetClass.WAR));

		//ダメージアクション待ちを行ってから他のアクションに移る。
		this.SetNextActionAfterDamage(BattleEvent.NormalAttack, true);
	}

	public override void Evade()
	{
		if (IsDead)
		{
			return;
		}

		AddBattleText(BattleEvent.EvadeAttack);

		// Starts the 0.4 s evade motion that Update splits into slide, hold and return.
		SetAction(Enemy.Action.Evade, 0.4f);
	}

	public override void UpdateTurnUI(bool flag)
	{
		if (IsDead || DungeonBattle.Instance.m_startturn == false)
		{
			m_turnui.gameObject.SetActive(false);
			m_ready.gameObject.SetActive(false);
			m_cast.gameObject.SetActive(false);
		}
		else
		{
			// With no turns left the ready marker replaces the counter; otherwise the counter
			// shows the turns left and the flag decides whether it is visible.
			if (m_mainremain == 0)
			{
				m_turnui.gameObject.SetActive(false);
				m_ready.gameObject.SetActive(true);
				m_cast.gameObject.SetActive(true);
			}
			else
			{
				m_ready.gameObject.SetActive(false);
				m_turnui.gameObject.SetActive(true);

				m_turnui.SetNumber(m_mainremain);
				m_turnui.gameObject.SetActive(flag);
				m_cast.gameObject.SetActive(true);
			}

			// HP, level and class widgets stay hidden while the enemy is flying away.
			if(m_action != Enemy.Action.KickedDelete)
			{
				m_hpslider.gameObject.SetActive(true);
				m_leveltext.gameObject.SetActive(true);
				m_classicon.gameObject.SetActive(true);
			}
		}
	}

	public override void UpdateStatusIcon()
	{
		if (m_statusiconcount.Count > 0)
		{
			int count = 0;
			// One icon is shown per second in key order: at t = 7 with three icons, the second is
			// shown.
			int curicon = (int)Time.time % m_statusiconcount.Count;
			float rate = Time.time - (int)Time.time;
			// Alpha ramps over each second: up during the first quarter, held at 1, and down in
			// the last quarter. At t = 10.9 the rate is 3.6, giving 0.4.
			rate *= 4f;
			if (rate > 3f)
			{
				rate = 4f - rate;
			}
			else if (rate > 1f)
			{
				rate = 1f;
			}

			foreach (string key in m_statusiconcount.Keys)
			{
				Transform statusobj = m_statusiconroot.FindChild(key);
				UITexture tex = statusobj != null ? m_statusiconroot.FindChild(key).GetComponent<UITexture>() : null;

				if (count++ == curicon)
				{
					if (tex != null)
					{
						tex.alpha = rate;
					}
				}
				else
				{
					if (tex != null)
					{
						tex.alpha = 0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// A body taller than wide is tested as a capsule: two circles of half-width radius, offset by
	/// (height - width) / 2, joined by a rectangle. At 100 by 200 the circles sit ±50 from the
	/// centre and the rectangle is 100 by 100.
	/// </summary>
	public bool Intersect(Vector2 pos1, Vector2 pos2)
	{
		if (IsDead)
		{
			return false;
		}

		if (m_height > m_width)
		{
			Vector2 offset = new Vector2(0f, (m_height - m_width) / 2f);
			if (Intersection2D.LineToCircle(pos1, pos2, m_center + offset, m_radius))
			{
				return true;
			}

			if (Intersection2D.LineToCircle(pos1, pos2, m_center - offset, m_radius))
			{
				return true;
			}

			Rect rect = new Rect(m_center.x - m_width / 2f, m_center.y - offset.y, m_width, m_height - m_width);
			Vector2 intersection1;
			Vector2 intersection2;
			if (Intersection2D.LineToRect(pos1, pos2, rect, out intersection1, out intersection2))
			{
				return true;
			}
		}
		else
		{
			if (Intersection2D.LineToCircle(pos1, pos2, m_center, m_radius))
			{
				return true;
			}
		}

		return false;
	}

	public void ShowSkillFX()
	{
		EffectLayer.Instance.AddEnemySkillEffect(m_body.mainTexture, m_center.x, m_center.y);
	}

	public virtual void ShowSkillFire()
	{
	}
	public virtual void ShowSkillCutIn()
	{
	}
	public virtual void ProcessAI()
	{
	}

	public virtual bool CheckCounter()
	{
		return false;
	}

	public virtual bool Attack()
	{
		return false;
	}


	/// <summary>
	/// Queues a battle message with this enemy's layer index; EnlargeTurnUI does the work when that
	/// message is handled.
	/// </summary>
	public override void AddEnlargeTurnUI()
	{
		DungeonBattle.Instance.AddBattleMsg(2, BattleMsg.EnlargeEnemyTurnUI, EnemyLayer.Instance.GetIndex(this));
	}

	public override void EnlargeTurnUI()
	{
		UpdateTurnUI(true);
		m_turnui.Enlarge();
	}

	/// <summary>
	/// Grades other than the three listed fall back to white.
	/// </summary>
	protected Color GetSubgradeColor(ItemGrade subgrade)
	{
		if (subgrade == ItemGrade.RARE)
		{
			return new Color(0.39f, 1.00f, 0.39f, 1f);
		}
		else if (subgrade == ItemGrade.LEGEND)
		{
			return new Color(0.20f, 0.70f, 1.00f, 1f);
		}
		else if (subgrade == ItemGrade.UNIQUE)
		{
			return new Color(1.00f, 0.70f, 0.39f, 1f);
		}

		return Color.white;
	}

	/// <summary>
	/// Same colour mapping as the ItemGrade overload, for monster subgrades.
	/// </summary>
	protected Color GetSubgradeColor(MonsterSubgrade subgrade)
	{
		if (subgrade == MonsterSubgrade.RARE)
		{
			return new Color(0.39f, 1.00f, 0.39f, 1f);
		}
		else if (subgrade == MonsterSubgrade.LEGEND)
		{
			return new Color(0.20f, 0.70f, 1.00f, 1f);
		}
		else if (subgrade == MonsterSubgrade.UNIQUE)
		{
			return new Color(1.00f, 0.70f, 0.39f, 1f);
		}

		return Color.white;
	}

	public void SetLight(bool flag)
	{
		m_light.alpha = flag ? 1f : 0f;
	}
	public void SetCounterIcon(bool flag)
	{
		m_counter.alpha = flag ? 1f : 0f;
	}

	/// <summary>
	/// The rate is a percent chance, and the text is picked from the first three entries, so the
	/// array needs at least three.
	/// </summary>
	private void ShowBalloon(int rate, string[] str)
	{
		if (Random.Range(0, 100) < rate)
		{
			string text = str[Random.Range(0, 3)];
			AddBalloon(DSUtil.OutputString(text, StringTableType.NORMAL));
		}
	}

	private void AddBalloon(string text, float time)
	{
		// The balloon height follows the body height and is capped at 200: a 237-unit body gives
		// 100.
		float add_height = Mathf.Min(m_body.height - 137f, 200f);

		EffectLayer.Instance.AddBalloon(EnemyLayer.Instance.GetIndex(this), text, transform.localPosition.x, add_height, time);
	}

	private void AddBalloon(string text)
	{
		float add_height = Mathf.Min(m_body.height - 137f, 200f);

		EffectLayer.Instance.AddBalloon(EnemyLayer.Instance.GetIndex(this), text, transform.localPosition.x, add_height);
	}

	public void ShowBalloon(DialogType type)
	{
		// Enemies without dialogue data never show balloons.
		if (m_dialogdata == null)
		{
			return;
		}

		switch (type)
		{
			case DialogType.Encounter:
				ShowBalloon((int)m_dialogdata.DIALOGUE_ENCOUNTER_RATE, m_dialogdata.DIALOGUE_ENCOUNTER);
				break;
			case DialogType.Die:
				ShowBalloon((int)m_dialogdata.DIALOGUE_MOB_DIE_RATE, m_dialogdata.DIALOGUE_MOB_DIE);
				break;
			case DialogType.PcDie:
				ShowBalloon((int)m_dialogdata.DIALOGUE_PC_DIE_RATE, m_dialogdata.DIALOGUE_PC_DIE);
				break;
		}
	}

	/// <summary>
	/// Showing restores only the counter, ready marker and cast label; hiding also hides the HP,
	/// level, class, finger and light widgets.
	/// </summary>
	public void ShowUI(bool enable)
	{
		//死亡中であれば何もしない
		if (this.IsDead)
		{
			return;
		}

		//有効無効を切り替える
		if (enable)
		{
			if (m_mainremain == 0)
			{
				m_turnui.gameObject.SetActive(false);
				m_ready.gameObject.SetActive(true);
				m_cast.gameObject.SetActive(true);
			}
			else
			{
				m_ready.gameObject.SetActive(false);
				m_turnui.gameObject.SetActive(true);
				m_cast.gameObject.SetActive(true);
			}
		}
		else
		{
			m_turnui.gameObject.SetActive(false);
			m_ready.gameObject.SetActive(false);
			m_cast.gameObject.SetActive(false);
			m_hpslider.gameObject.SetActive(false);
			m_leveltext.gameObject.SetActive(false);
			m_classicon.gameObject.SetActive(false);
			m_finger.gameObject.SetActive(false);
			m_light.gameObject.SetActive(false);
		}
	}
}
