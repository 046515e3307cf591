/*
 * Plays the timed merge animation for a refine. Eight icon roots hold the target before the merge
 * at 0, up to six materials at 1 to 6, and the result at 7. InitItem or InitPet must run before
 * the page is enabled, because they fill the static data and set imagetype, which decides what
 * OnEnable loads. Run then reveals the icons and particles on a fixed timeline and changes to
 * nextPage; OnNextPageEvent skips ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;

public class UIItemRefineEffect : MonoBehaviour 
{	
	/// <summary>
	/// Awake finds these as ImageRoot0 to ImageRoot7, each with a child Image texture.
	/// </summary>
	GameObject[] itemicon = new GameObject[8];
	List<UITweener> tweeners = new List<UITweener>();
	List<ParticleSystem> particles1 = new List<ParticleSystem>();
	List<ParticleSystem> particles2 = new List<ParticleSystem>();
	private UITexture[] m_textures = new UITexture[8];

	public AudioClip startSound;
	public AudioClip insertSound;
	public AudioClip boomSound;
	public float duration1 = 0.5f;
	public float duration2 = 1.5f;
	public float duration3 = 0.5f;
	public float duration4 = 1.0f;
	public float durationCompose = 0.3f;
	public string nextPage;
	
	public float volume = 1.0f;
	public float pitch = 1.0f;
	
	GameObject particleRoot1;
	GameObject particleRoot2;
	
	static ResourceType imagetype;
	
	static List<PetData> m_sourcepet = new List<PetData>();
	static PetData m_targetpet;
	static PetData m_afterpet;
	
	static List<ItemData> m_sourceitem = new List<ItemData>();
	static ItemData m_targetitem;

	void Awake () 
	{
		for (int i = 0; i < 8; i++)
		{
			itemicon[i] = DSUtil.FindChild(gameObject, "ImageRoot" + i.ToString());
			m_textures[i] = DSUtil.FindChild<UITexture>(itemicon[i], "Image");
		}

		particleRoot1 = DSUtil.FindChild(gameObject, "Particles1");
		particleRoot2 = DSUtil.FindChild(gameObject, "Particles2");

		foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
		{
			tweeners.Add(tween);
		}

		foreach (ParticleSystem pt in particleRoot1.GetComponentsInChildren<ParticleSystem>())
		{
			// Looping is turned off so each Play burst ends on its own.
			pt.loop = false;
			particles1.Add(pt);
		}

		foreach (ParticleSystem pt in particleRoot2.GetComponentsInChildren<ParticleSystem>())
		{
			pt.loop = false;
			particles2.Add(pt);
		}
	}
	
	
	public static void InitPet(PetData targetpet, List<PetData> sourcepet, PetData afterpet)
	{
		m_targetpet = targetpet;
		m_afterpet = afterpet;
		m_sourcepet.Clear();
		foreach (var pet in sourcepet)
			m_sourcepet.Add(pet);
		imagetype = ResourceType.MONSTER_IMAGE;
	}
	
	public static void InitItem(ItemData targetitem, List<ItemData> sourceitem)
	{
		m_targetitem = targetitem;
		m_sourceitem.Clear();
		foreach (var item in sourceitem)
			m_sourceitem.Add(item);
		// imagetype records the last Init call, so OnEnable and Run read only that kind of data;
		// the other kind's static data stays in place but unread.
		imagetype = ResourceType.ITEM_ICON;
	}

	void LoadImage(GameObject root, ItemData itemdata)
	{
		UITexture op = DSUtil.FindChild<UITexture>(root, "Image");
		UISprite bg = DSUtil.FindChild<UISprite>(root, "BG");
		
		if (itemdata == null)
		{
			op.enabled = false;
			if (bg != null)
    			bg.enabled = false;
		}
		else
		{
			op.enabled = true;
	        Texture m_texture = null;
	        m_texture = ResourceMgr.Instance.LoadData(itemdata.IconName, imagetype) as Texture;
	        
	        
			op.mainTexture = m_texture;
			op.MakePixelPerfect();
			op.MarkAsChanged();

			if (bg != null)
			{
    			bg.enabled = true;
    			// Grades other than the four listed keep whatever sprite the BG already had.
    			if (itemdata.ItemGrade == ItemGrade.COMMON)
    				bg.spriteName = "ICON_BG_N_01";
    			else if (itemdata.ItemGrade == ItemGrade.RARE)
    				bg.spriteName = "ICON_BG_R_01";
    			else if (itemdata.ItemGrade == ItemGrade.LEGEND)
    				bg.spriteName = "ICON_BG_L_01";
    			else if (itemdata.ItemGrade == ItemGrade.UNIQUE)
    				bg.spriteName = "ICON_BG_U_01";
			}
		}
	}

	void LoadImage(GameObject root, PetData petdata)
	{
		UITexture op = DSUtil.FindChild<UITexture>(root, "Image");
		// The old texture is cleared first so a reused root shows nothing stale before
		// LoadPetImage runs.
		op.mainTexture = null;
		
		if (petdata == null)
		{
			op.enabled = false;
		}
		else
		{
			op.enabled = true;
			ResourceMgr.Instance.LoadPetImage(petdata.Texture, op);
		}
	}
	
	void OnEnable () 
	{
		if (imagetype == ResourceType.ITEM_ICON)
		{
			LoadImage(itemicon[0], m_targetitem);
			// Items put the same target in both end slots, while pets show a separate afterpet in
			// slot 7.
			LoadImage(itemicon[7], m_targetitem);
		}
		else if (imagetype == ResourceType.MONSTER_IMAGE)
		{
			LoadImage(itemicon[0], m_targetpet);
			LoadImage(itemicon[7], m_afterpet);
		}
		
		for (int i = 0; i < 6; i++)
		{
			if (imagetype == ResourceType.ITEM_ICON)
			{
				if (m_sourceitem.Count > i)
					LoadImage(itemicon[i + 1], m_sourceitem[i]);
				else
				{
					// A typed null selects the right LoadImage overload and hides the unused slot.
					ItemData nulldata = null;
					LoadImage(itemicon[i + 1], nulldata);
				}
			}
			else if (imagetype == ResourceType.MONSTER_IMAGE)
			{
				if (m_sourcepet.Count > i)
					LoadImage(itemicon[i + 1], m_sourcepet[i]);
				else
				{
					PetData nulldata = null;
					LoadImage(itemicon[i + 1], nulldata);
				}
			}
		}
		
		// Restarting on each enable stops an earlier Run from finishing and changing page.
		StopAllCoroutines();
		StartCoroutine(Run());
	}
	
	IEnumerator Run()
	{		
		NGUITools.PlaySound(startSound, volume, pitch);
		
		ResetTweeners();
		ClearParticle(particles1);
		ClearParticle(particles2);
		
		itemicon[0].SetActive(true);
		for (int i = 1; i < 8; i++)
		{
			itemicon[i].SetActive(false);
		}

		StopParticle(particles1);
		StopParticle(particles2);
		
		// ResetTweeners enabled every tween, so the target icon's tween is switched off again
		// until the swap to the result icon.
		UITweener tween0 = itemicon[0].GetComponent<UITweener>();
		tween0.enabled = false;
		
		
		yield return new WaitForSeconds(duration1);
		PlayParticle(particles1);
		
		yield return new WaitForSeconds(duration2);
		
		// With the default durations and three materials, the timeline runs 0.5 s to the
		// particles, 1.5 s, three reveals 0.3 s apart, 0.5 s to the burst and swap, then 1.0 s:
		// about 4.4 s before the page change.
		for (int i = 0; i < 6; i++)
		{
			if (
				((imagetype == ResourceType.ITEM_ICON) && (m_sourceitem.Count > i))
				||
				((imagetype == ResourceType.MONSTER_IMAGE) && (m_sourcepet.Count > i))
				)
			{
				NGUITools.PlaySound(insertSound, volume, pitch);
				itemicon[i+1].SetActive(true);
				yield return new WaitForSeconds(durationCompose);
			}
		}
		StopParticle(particles1);
		
		yield return new WaitForSeconds(duration3);
		NGUITools.PlaySound(boomSound, volume, pitch);
		
		itemicon[0].SetActive(false);
		itemicon[7].SetActive(true);
		tween0.enabled = true;
		PlayParticle(particles2);
		
		yield return new WaitForSeconds(duration4);
		
		GALRALIX.UI.ChangePage(nextPage);
	}

	void ResetTweeners()
	{
		foreach (UITweener tween in tweeners)
		{
			tween.enabled = true;
			tween.ResetToBeginning();
		}
	}

	void PlayParticle(List<ParticleSystem> list)
	{
		foreach (var particle in list)
		{
			particle.Play();
		}
	}

	void StopParticle(List<ParticleSystem> list)
	{
		foreach (var particle in list)
		{
			particle.Stop();
		}
	}

	void ClearParticle(List<ParticleSystem> list)
	{
		foreach (var particle in list)
		{
			particle.Clear();
		}
	}

	void OnNextPageEvent(GameObject source)
	{
		// Stopping Run first prevents a second ChangePage when the skipped timeline would have
		// ended.
		StopAllCoroutines();
		GALRALIX.UI.ChangePage(nextPage);
	}
}
