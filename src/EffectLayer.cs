/*
 * Spawns and tracks battle visuals. Effects, cut-ins, balloons and attack prefabs go under this
 * object's transform, while damage numbers and battle text go under m_numberlayer. Most Add
 * methods return early when DungeonManager reports a skip, load their prefab (many only once, into
 * a field), instantiate it at a fixed z and hand setup to a component on the spawned object. Other
 * code reaches the instance through Instance, which Awake sets. It polls IsReady or
 * IsReadyForEndBattle, which scan both child trees, to learn when visuals have finished, and Clear
 * destroys the children of both.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectLayer : MonoBehaviour
{
    public Transform		m_numberlayer;

	/// <summary>
	/// Prefabs cached on first use by their Add method. The static ones are shared by every
	/// EffectLayer, while the two cut-in prefabs below are cached per instance.
	/// </summary>
	static GameObject		m_prefabenemyskill;
	static GameObject		m_prefabdamagenumber;
	static GameObject		m_prefabclasscutin;
	GameObject				m_playercutinprefab;
	GameObject				m_enemycutinprefab;
    static GameObject       m_prefabbattletext;
    static GameObject       m_prefabballoon;

    /// <summary>
    /// Holds the last EffectLayer to run Awake, and stays null until one has.
    /// </summary>
    static EffectLayer m_Instance = null;
    public static EffectLayer Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

	public void Clear()
	{
		// DestroyImmediate is needed because Destroy defers removal to the end of the frame, so
		// childCount would never drop and these loops would not end.
		while(transform.childCount > 0)
        {
			DestroyImmediate(transform.GetChild(0).gameObject);
        }
        while(m_numberlayer.childCount > 0)
        {
            DestroyImmediate(m_numberlayer.GetChild(0).gameObject);
        }
	}

    /// <summary>
    /// Unlike AddEffect, this has no skip check and parents the effect to the given object rather
    /// than this layer. Rotation is applied before reparenting, and z -100 is local to that parent.
    /// The rename leaves the instance named after the effect rather than ending in (Clone).
    /// </summary>
    public void AddStatusFX(GameObject parent, string name, float x, float y, float angle, Vector3 scale)
    {
        GameObject prefab = ResourceMgr.GetFxPrefab(name);
        if(prefab)
		{
            GameObject obj = (GameObject)Instantiate(prefab);
			obj.transform.Rotate(0f, 0f, angle);
            obj.transform.parent = parent.transform;
            obj.transform.localScale = scale;
			obj.transform.localPosition = new Vector3(x, y, -100);
            obj.name = name;
		}
    }
	
	/// <summary>
	/// The prefab must carry an EffectBase. m_center forces the effect to the layer origin, and
	/// m_bottom lowers any y above -130 to -130: y = -50 becomes -130, while y = -200 stays.
	/// </summary>
	public void AddEffect(string name, float x, float y, float angle, Vector3 scale)
	{
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        GameObject prefab = ResourceMgr.GetFxPrefab(name);
        if(prefab)
		{
            prefab = (GameObject)Instantiate(prefab);
			prefab.transform.Rotate(0f, 0f, angle);
			prefab.transform.parent = gameObject.transform;
			prefab.transform.localScale = scale;

            if(prefab.GetComponent<EffectBase>().m_center)
            {
                x = 0;
                y = 0;
            }
            else if(prefab.GetComponent<EffectBase>().m_bottom && y > -130)
            {
                y = -130;
            }

			prefab.transform.localPosition = new Vector3(x, y, -100);
		}
	}

	/// <summary>
	/// Uses unit scale.
	/// </summary>
	public void AddEffect(string name, float x, float y, float angle = 0f)
	{
        AddEffect(name, x, y, angle, Vector3.one);
    }
	
	/// <summary>
	/// The spawned object needs both EnemySkillFX and EffectBase. A null texture keeps the prefab's
	/// own texture, and the same -130 bottom clamp as AddEffect applies.
	/// </summary>
	public void AddEnemySkillEffect(Texture texture, float x, float y)
	{
		if(DungeonManager.Instance.IsSkip){
			return;
		}
		
		if(m_prefabenemyskill == null){
			m_prefabenemyskill = Resources.Load("TEST/TEST_002") as GameObject;
		}
		if(m_prefabenemyskill)
		{
			GameObject obj = (GameObject)Instantiate(m_prefabenemyskill);
			obj.transform.parent = gameObject.transform;
			obj.transform.localScale = Vector3.one;
            if(texture != null)
            {
                obj.GetComponent<EnemySkillFX>().SetTexture(texture);
            }
            if(obj.GetComponent<EffectBase>().m_bottom && y > -130)
            {
                y = -130;
            }
			obj.transform.localPosition = new Vector3(x, y, -100);
		}
	}

	/// <summary>
	/// Numbers sit under m_numberlayer at z -200, where effects use -100. DamageNumbers.SetNumber
	/// gets the value, dominant, attacker class and font index.
	/// </summary>
	public void AddNumber(int damage, int dominant, DS_ServerClient.PetClass atkclass, int font, float x, float y)
	{
		if(DungeonManager.Instance.IsSkip){
			return;
		}
		
		if(m_prefabdamagenumber == null){
			m_prefabdamagenumber = Resources.Load("FX/DamageNumbers") as GameObject;
		}
		if(m_prefabdamagenumber)
		{
			GameObject obj = (GameObject)Instantiate(m_prefabdamagenumber);
			obj.transform.parent = m_numberlayer;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(x, y, -200);

			obj.GetComponent<DamageNumbers>().SetNumber(damage, dominant, atkclass, font);
		}
	}

	/// <summary>
	/// Always placed at the layer origin. Its prefab comes through ResourceMgr as an FX asset
	/// rather than through Resources.Load.
	/// </summary>
	public void AddClassCutIn(bool player, string name, DS_ServerClient.PetClass petclass)
	{
		if(DungeonManager.Instance.IsSkip){
			return;
		}
		if(m_prefabclasscutin == null){
			m_prefabclasscutin = ResourceMgr.Instance.LoadData("0001FX_CLASS_CUT_IN", ResourceType.FX) as GameObject;
		}
		if(m_prefabclasscutin)
		{
			GameObject obj = (GameObject)Instantiate(m_prefabclasscutin);
			obj.transform.parent = gameObject.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, -100);

			obj.GetComponent<EffectClassCutIn>().SetCutIn(player, name, petclass);
		}
	}

	/// <summary>
	/// A null texture creates nothing at all. scale is passed through to EffectCutIn.SetTexture.
	/// </summary>
	public void AddPlayerCutIn(Texture texture, float scale)
	{
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        if(texture == null)
        {
            return;
        }
		if(m_playercutinprefab == null){
            m_playercutinprefab = Resources.Load("FX/Cut_In/CUT_IN_PLAYER") as GameObject;
		}
		if(m_playercutinprefab)
		{
            GameObject obj = (GameObject)Instantiate(m_playercutinprefab);
			obj.transform.parent = gameObject.transform;
			obj.transform.localScale = Vector3.one;
            if(texture != null)
            {
                obj.GetComponent<EffectCutIn>().SetTexture(texture, scale);
            }
			obj.transform.localPosition = new Vector3(0, 0, -100);
		}
	}

	/// <summary>
	/// Same steps as AddPlayerCutIn but with the enemy prefab, which has its own cache field.
	/// </summary>
	public void AddEnemyCutIn(Texture texture, float scale)
    {
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        if(texture == null)
        {
            return;
        }
		if(m_enemycutinprefab == null){
            m_enemycutinprefab = Resources.Load("FX/Cut_In/CUT_IN_ENEMY") as GameObject;
		}
		if(m_enemycutinprefab)
		{
            GameObject obj = (GameObject)Instantiate(m_enemycutinprefab);
			obj.transform.parent = gameObject.transform;
			obj.transform.localScale = Vector3.one;
            if(texture != null)
            {
                obj.GetComponent<EffectCutIn>().SetTexture(texture, scale);
            }
			obj.transform.localPosition = new Vector3(0, 0, -100);
		}
	}
	
	/// <summary>
	/// For callers without attack details: dominant is 0 and the class is WAR.
	/// </summary>
	public void AddNumber(int damage, int font, Vector3 v)
	{
		AddNumber(damage, 0, DS_ServerClient.PetClass.WAR, font, v.x, v.y);
	}

	/// <summary>
	/// damageinfo's damage and dominant are cast to int before forwarding.
	/// </summary>
	public void AddNumber(DamageInfo damageinfo, int font, Vector3 v)
	{
		AddNumber((int)damageinfo.damage, (int)damageinfo.dominant, damageinfo.atkclass, font, v.x, v.y);
	}

	/// <summary>
	/// False as soon as any EffectBase, DamageNumbers, EnemyBalloon or MonsterString reports not
	/// ready, or any AtkFX exists. Balloons and monster strings are searched only under this
	/// transform, and damage numbers only under m_numberlayer. GetComponentsInChildren without
	/// includeInactive skips inactive objects.
	/// </summary>
	public bool IsReady
	{
		get{
			EffectBase[] effectbases = transform.GetComponentsInChildren<EffectBase>();
			foreach(var eb in effectbases)
			{
				if(!eb.IsReady){
					return false;
				}
			}

			DamageNumbers[] damagenumbers = m_numberlayer.GetComponentsInChildren<DamageNumbers>();
			foreach(var dn in damagenumbers)
			{
				if(!dn.IsReady){
					return false;
				}
			}

            EnemyBalloon[] balloons = transform.GetComponentsInChildren<EnemyBalloon>();
            foreach(var ball in balloons)
            {
                if(!ball.IsReady){
                    return false;
                }
            }

            MonsterString[] monusterstrings = transform.GetComponentsInChildren<MonsterString>();
            foreach(var mon in monusterstrings)
            {
                if(!mon.IsReady){
                    return false;
                }
            }

            // AtkFX has no ready flag to check, so its mere presence counts as busy until its
            // object is gone.
            AtkFX[] atkfxs = transform.GetComponentsInChildren<AtkFX>();
            if(atkfxs.Length > 0){
                return false;
            }
            return true;
		}
	}

	/// <summary>
	/// Looser check for ending a battle. EffectBase and DamageNumbers use their IsReadyForEndBattle
	/// flags, and AtkFX children are not counted, so they do not hold this up.
	/// </summary>
	public bool IsReadyForEndBattle
	{
		get{
			EffectBase[] effectbases = transform.GetComponentsInChildren<EffectBase>();
			foreach(var eb in effectbases)
			{
				if(!eb.IsReadyForEndBattle){
					return false;
				}
			}

			DamageNumbers[] damagenumbers = m_numberlayer.GetComponentsInChildren<DamageNumbers>();
			foreach(var dn in damagenumbers)
			{
				if(!dn.IsReadyForEndBattle){
					return false;
				}
			}

            EnemyBalloon[] balloons = transform.GetComponentsInChildren<EnemyBalloon>();
            foreach(var ball in balloons)
            {
                if(!ball.IsReady){
                    return false;
                }
            }

            MonsterString[] monusterstrings = transform.GetComponentsInChildren<MonsterString>();
            foreach(var mon in monusterstrings)
            {
                if(!mon.IsReady){
                    return false;
                }
            }

			return true;
		}
	}

    public void AddBattleText(BattleEvent battleevent, float x, float y, bool friendly)
    {
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        if(m_prefabbattletext == null)
        {
            m_prefabbattletext = Resources.Load("FX/BattleText") as GameObject;
        }
        
        if(m_prefabbattletext)
        {
            GameObject obj = (GameObject)Instantiate(m_prefabbattletext);
            obj.transform.parent = m_numberlayer;
            obj.transform.localScale = Vector3.one;
            // z -110 lies between the -100 of effects and the -200 of damage numbers.
            obj.transform.localPosition = new Vector3(x, y, -110f);
            obj.transform.localRotation = Quaternion.identity;
            obj.GetComponent<BattleText>().SetText(battleevent, friendly);
        }
    }

    public void AddBalloon(int index, string text, float x, float y)
    {
        // Default lifetime of 3 seconds.
        float time = 3.0f;
        AddBalloon(index, text, x, y, time);
    }

    public void AddBalloon(int index, string text, float x, float y, float time)
    {
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        
        // Closing the same index first keeps one live balloon per index. The old one gets m_time 0
        // and destroys itself on its next Update, so both coexist briefly.
        CloseBalloon(index);
        if(m_prefabballoon == null)
        {
            m_prefabballoon = Resources.Load("Monster/EnemyBalloon") as GameObject;
        }

        if(m_prefabballoon)
        {
            GameObject obj = (GameObject)Instantiate(m_prefabballoon);
            obj.transform.parent = gameObject.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(x, y, -200f);
            obj.transform.localRotation = Quaternion.identity;
            obj.GetComponent<EnemyBalloon>().SetText(index, text, time);
        }
    }

    /// <summary>
    /// Zeroing m_time makes each balloon destroy itself on its next Update rather than at once.
    /// </summary>
    public void CloseAllBalloons()
    {
        EnemyBalloon[] balloons = GetComponentsInChildren<EnemyBalloon>();
        foreach(var balloon in balloons)
        {
            balloon.m_time = 0f;
        }
    }

    public void CloseBalloon(int index)
    {
        EnemyBalloon[] balloons = GetComponentsInChildren<EnemyBalloon>();
        foreach(var balloon in balloons)
        {
            if(balloon.m_index == index)
            {
                balloon.m_time = 0f;
            }
        }
    }

    /// <summary>
    /// The prefab is loaded on every call instead of cached. While any instance exists, IsReady
    /// stays false.
    /// </summary>
    public void AddAtkFx(Vector3 pos)
    {
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        GameObject prefab = Resources.Load("FX/AtkFX") as GameObject;
        if(prefab)
        {
            prefab = (GameObject)Instantiate(prefab);
            prefab.transform.parent = gameObject.transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = pos;
            prefab.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Stacks DP labels by counting children named DPNumber(Clone), the name Instantiate gives, and
    /// raising each new label 25 units. With two present, the third goes at y = -291 + 50 = -241,
    /// and amount 15 shows "+15%".
    /// </summary>
    public void AddDPNumber(int amount)
    {
        if(DungeonManager.Instance.IsSkip)
        {
            return;
        }
        List<GameObject> childs = DSUtil.GetChildren(gameObject);
        int count = 0;
        foreach(var c in childs)
        {
            if(c.name == "DPNumber(Clone)")
            {
                ++count;
            }
        }
        GameObject prefab = Resources.Load("FX/DPNumber") as GameObject;
        if(prefab)
        {
            prefab = (GameObject)Instantiate(prefab);
            prefab.transform.parent = gameObject.transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = new Vector3(250, -291 + (count*25), 0);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.GetComponentInChildren<UILabel>().text = string.Format("+{0}%", amount);
        }
    }
}
