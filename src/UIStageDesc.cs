/*
 * Shows one stage's detail panel and decides whether it can be entered. On enable it sets the
 * recommended-class icons, turns off world map refreshes, and locks or unlocks the start and party
 * buttons from the stage's open state and level cap. A press on either button first passes the
 * stamina flag and inventory checks. It then runs a coroutine that may ask up to three OK/Cancel
 * warnings in a fixed order. After that the button's object name picks between entering the
 * dungeon and opening the party popup. Update keeps the grade and class markers aligned to the end
 * of the stage name label each frame.
 */
using UnityEngine;
using DS_ServerClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityCommon;
using Newtonsoft.Json.Linq;
using DSEntity;

public class UIStageDesc : MonoBehaviour
{
	/// <summary>
	/// Stage shown by this panel; while it is null OnEnable returns at once and leaves the widgets
	/// as they were.
	/// </summary>
	Stage_Data m_stagedata = null;

	public UILabel m_rubit;
	public UILabel m_exp;
	public UILabel m_ap;
	public UILabel m_stagename;
	public UITexture m_banner;
	public UIDragScrollView m_dragpanelcontents;
	public UISlider m_rewardslider;

	public UITexture m_itemicon;
	public UILabel m_itemcount;
	public UISprite m_itembg;
	public UISprite m_itemframe;
	public UISprite m_new;
	public UISprite m_lock;
	public UILabel m_levellimit;

	public GameObject m_graderoot;
	public UILabel m_gradetext;

	public GameObject m_bonuspet;
	public UIPetIcon[] m_pet;
	public GameObject[] m_petglow;
	public UILabel m_bonuspetnote;
	public UILabel m_bonuspetrate;

	public GameObject m_start;
	public GameObject m_party;
	public  UISprite m_collectionstage;
	
	public GameObject m_RecommendClassRoot;
	public UISprite  m_NonRecommendClass;
	public UISprite  m_NonRecommendClassGlow;
	public UISprite  m_RecommendClass;
	public UISprite  m_RecommendClassGlow;

	/// <summary>
	/// When true, OnStart shows the not-enough-stamina dialog and stops there, before any inventory
	/// check or warning.
	/// </summary>
	bool bStartableFromAp = false;

	void Update()
	{
		// Both markers follow the label's current width, e.g. a width of 120 puts the grade root
		// at x = -174 and the class root 16 further left at -190.
		m_graderoot.transform.localPosition = new Vector3( -294 + m_stagename.width, -7.6f, 0f);

		m_RecommendClassRoot.transform.localPosition = new Vector3( -294 + m_stagename.width - 16, 0f, 0f);
	}

	void OnEnable()
	{
		if( m_stagedata == null )
			return;

		// 추천클래스 관련 표시
		if( m_stagedata.RECOMMEND_CLASS == "0" )
		{
			// A RECOMMEND_CLASS of "0" means the stage has no recommendation, so the whole
			// recommended-class group is hidden.
			m_RecommendClassRoot.SetActive( false );
		}
		else
		{
			PetClass l_recommendclass = DSUtil.Str2Class( m_stagedata.RECOMMEND_CLASS );
			// The second icon shows the class that DSUtil.PrevClass returns for the recommended
			// one.
			PetClass l_NonRecommendClass =  DSUtil.PrevClass( l_recommendclass );
			m_RecommendClassRoot.SetActive( true );

			SetSpriteImage( m_RecommendClass, DSUtil.ClassSprName( l_recommendclass ) );
			SetSpriteImage( m_NonRecommendClass, DSUtil.ClassSprName( l_NonRecommendClass ) );

			// A glow sprite, named as the class sprite plus "_glow", lights up only on the icon
			// whose class equals the player's own class.
			if( l_recommendclass == PlayerData.Instance.m_class )
			{
				m_RecommendClassGlow.gameObject.SetActive( true );
				SetSpriteImage( m_RecommendClassGlow, DSUtil.ClassSprName( l_recommendclass ) + "_glow" );
			}
			else 
			{
				m_RecommendClassGlow.gameObject.SetActive( false );
			}

			if( l_NonRecommendClass == PlayerData.Instance.m_class )
			{
				m_NonRecommendClassGlow.gameObject.SetActive( true );
				SetSpriteImage( m_NonRecommendClassGlow, DSUtil.ClassSprName( l_NonRecommendClass ) + "_glow" );
			}
			else
			{
				m_NonRecommendClassGlow.gameObject.SetActive( false );
			}
		}


		// World map refreshes stay off while this panel is open; only the party path in
		// OnStartTermsConfirms turns them back on.
		UIDungeonGate.m_update = WorldmapUpdate.NoUpdate;
		UIDungeonGateEvent.m_update = WorldmapUpdate.NoUpdate;
		UIRaidSpotList.m_update = WorldmapUpdate.NoUpdate;

        // 스테미나 이외의 스테이지 오픈 조건을 체크
        m_levellimit.text = string.Empty;

         // Unlocked needs the stage opened and either no cap (MAX_LEVEL 0) or a player level at or
         // below the cap, e.g. cap 30 allows level 30 but locks level 31.
         if (PlayerData.Instance.IsOpenedStage((int)m_stagedata.ID) && 
            (m_stagedata.MAX_LEVEL == 0 || PlayerData.Instance.m_level <= m_stagedata.MAX_LEVEL))
        {
            m_lock.gameObject.SetActive(false);
            m_new.gameObject.SetActive(PlayerData.Instance.IsNewStage(m_stagedata.NAME));

            m_start.GetComponent<UIButton>().isEnabled = true;
            m_party.GetComponent<UIButton>().isEnabled = true;
        
            // The collection marker shows only when the dungeon gate's collection stage name
            // equals this stage's NAME.
            m_collectionstage.gameObject.SetActive( UIDungeonGate.m_collectionstage == m_stagedata.NAME);
        }
        else
        {
            // The level-limit text is written only when the lock comes from the cap; a stage that
            // is simply unopened keeps the empty text set above.
            if (m_stagedata.MAX_LEVEL != 0 && PlayerData.Instance.m_level > m_stagedata.MAX_LEVEL)
            {
                m_levellimit.text = "Lv."+m_stagedata.MAX_LEVEL+DSUtil.OutputString("STR_UI_STAGEDESC_LEVELLIMIT", StringTableType.UI);
            }
            
            m_new.gameObject.SetActive(false);
            m_lock.gameObject.SetActive(true);

            m_start.GetComponent<UIButton>().isEnabled = false;
            m_party.GetComponent<UIButton>().isEnabled = false;

			// The banner is darkened to 30% of its colour while alpha stays at 1.
			m_banner.color = new Color( 0.3f, 0.3f, 0.3f, 1f );
        }
    }

	public void SetStageData( Stage_Data stagedata, UIScrollView draggablepanel, Spot_Data spotdata, int index )
	{
		if( stagedata == null )
			return;
 	}
  
	
	/// <summary>
	/// Checks run in this order, and a false from either inventory-expansion check ends the press
	/// with nothing started.
	/// </summary>
	public void OnStart(GameObject obj)
	{
		if (bStartableFromAp)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK_CANCEL, DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_STAMINA),
                        true, new UIDialog.Callback(this.OnStaminaNotEnoughResult));
			return;
		}

		if (!PlayerData.Instance.ItemInventoryExpansionCommon())
			return;

		if (!PlayerData.Instance.PetInventoryExpansionCommon())
			return;

		StartCoroutine(OnStartTermsConfirms(obj));
	}
	
    void OnStaminaNotEnoughResult(bool bResult)
    {
        if (bResult == true)
        {
        }
    }

	/// <summary>
	/// One result variable serves all three dialogs; a Cancel on any of them ends the coroutine
	/// before the start, the party popup and the party list clear.
	/// </summary>
	IEnumerator OnStartTermsConfirms(GameObject obj)
	{
		bool result = false;
		string msg = null;

		// An empty EquipItem slot 0 raises the main-weapon warning.
		if (PlayerData.Instance.EquipItem[0] == null)
		{
			msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_MAIN_WEAPON", StringTableType.UI);
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, 
			                                                    msg, 
			                                                    true,
			                                                    (x) => 
			                                                    { 
				result = x;
			} ) );
			if (!result)
				yield break;
		}

		bool bNotEquipSetSlot = false;
		// Only the first six EquipPet slots are checked, and one empty slot is enough for a single
		// warning.
		for (int i=0; i<6; ++i)
		{
			if (PlayerData.Instance.EquipPet[i] == null)
			{
				bNotEquipSetSlot = true;
				break;
			}
		}

		if (bNotEquipSetSlot)
		{
			msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_EMPTY_PET_SLOT", StringTableType.UI);
			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, 
			                                                    msg, 
			                                                    true,
			                                                    (x) => 
			                                                    { 
				result = x;
			} ) );
			if (!result)
				yield break;
		}

		bool brogpet = false;
		// For ROG players the warning appears unless some equipped ROG pet has a non-null first
		// skill entry; null slots are skipped.
		if (PlayerData.Instance.m_class == PetClass.ROG)
		{
			brogpet = true;
			foreach(PetData pet in PlayerData.Instance.EquipPet)
			{
				if (pet == null)
				  continue;
				
				if (pet.m_class == PetClass.ROG &&
				    pet.m_skilllist[0] != null)
				{
					brogpet = false;
					break;
				}
			}
			
			if (brogpet)
			{
				msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_ROG_PET_SLOT", StringTableType.UI);
				yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, 
				                                                    msg, 
				                                                    true,
				                                                    (x) => 
				                                                    { 
					result = x;
				} ) );
				if (!result)
					yield break;
			}
		}
		
		
		// The pressed button is told apart by its GameObject name; any other name does neither
		// action but still clears the party list.
		if("stagestart" == obj.name)
		{
			PlayerData.Instance.PlayVoice( VoiceType.EnterStage );
			DungeonManager.Instance.StartDungeon( m_stagedata );
		}
		else if("partystart" == obj.name)
		{
			// Refreshes are turned back on before the popup opens, undoing what OnEnable switched
			// off.
			UIDungeonGate.m_update = WorldmapUpdate.Update;
			UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
			UIRaidSpotList.m_update = WorldmapUpdate.Update;
			
			UIDungeonGate.Instance.OpenPartyPopup( m_stagedata );
		}

		// Runs after either path, so the party list starts empty for the next start.
		DungeonManager.Instance.m_partylist.Clear();
	}
	
    /// <summary>
    /// Enables the sprite and resizes it to the new sprite's native size through MakePixelPerfect.
    /// </summary>
    public void SetSpriteImage(UISprite p_Sprite, string spriteName)
    {
        p_Sprite.spriteName = spriteName;
        p_Sprite.enabled = true;
        p_Sprite.MakePixelPerfect();
    }
}
