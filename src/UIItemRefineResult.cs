/*
 * Shows the refine outcome from the statics that UIItemRefine fills: a title and voice chosen by
 * SuccessType, the item before the refine, and an after bar that starts from that same before
 * state. ExpAnim fills the experience bar once per level gained, then to the final ratio, and
 * ShowAfter sets the final data. The first confirm click jumps straight to that end state, and the
 * next click pops the page.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;

public class UIItemRefineResult : MonoBehaviour 
{
	GameObject titleGood;
	GameObject titleGreat;
	GameObject titleAwsome;
	GameObject windowBefore;
	GameObject windowAfter;

	UISlider expBar;
	UISlider expBarBefore;
	GameObject expMax;
	
	public UIItemBar itemBarBefore;
	public UIItemBar itemBarAfter;
	private ItemData	m_curInfo	= null;
	
	private bool m_animationfinished = false;
	public float expAnimDelay = 1.0f;
	public float expAnimSpeed = 0.8f;
	

	void Awake()
	{
		titleGood = DSUtil.FindChild(gameObject, "TitleGood");
		titleGreat = DSUtil.FindChild(gameObject, "TitleGreat");
		titleAwsome = DSUtil.FindChild(gameObject, "TitleAwsome");
		windowBefore = DSUtil.FindChild(gameObject, "WindowBefore");
		windowAfter = DSUtil.FindChild(gameObject, "WindowAfter");
		expBar = DSUtil.FindChild<UISlider>(windowAfter, "ExpBar");
		expBarBefore = DSUtil.FindChild<UISlider>(windowBefore, "ExpBar");
		expMax = DSUtil.FindChild(windowAfter, "ExpMax");
	}

	void OnEnable()
	{
		
		// Without a stored result the page is left untouched.
		if (UIItemRefine.result == null)
			return;
		SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
		
		m_curInfo = null;
		m_animationfinished = false;
		
		titleGood.SetActive(false);
		titleGreat.SetActive(false);
		titleAwsome.SetActive(false);

		// Success types other than the three listed leave every title hidden and play no voice.
		switch (UIItemRefine.result.SuccessType)
		{
			case RefineSuccessType.NORMAL:
					titleGood.SetActive(true);
					PlayerData.Instance.PlayVoice(VoiceType.RefineResult1);
				break;
			case RefineSuccessType.JACKPOT:	
					titleGreat.SetActive(true);
					PlayerData.Instance.PlayVoice(VoiceType.RefineResult2);
				break;
			case RefineSuccessType.SUPER_JACKPOT:	
					titleAwsome.SetActive(true);
					PlayerData.Instance.PlayVoice(VoiceType.RefineResult3);
				break;
		}
							
		expMax.SetActive(false);
		itemBarBefore.SetItemData(UIItemRefine.beforeItem, false);
		
		windowAfter.SetActive(true);

		// The after bar starts as the before item so the animation can raise it level by level.
		itemBarAfter.SetItemDataPrev(UIItemRefine.beforeItem);
		itemBarAfter.SetItemData(UIItemRefine.beforeItem, false);
		
					
        float expratio = (float)UIItemRefine.beforeItem.EXP / (float)UIItemRefine.beforeItem.GetMaxExp();

		expBarBefore.value = expratio;
		expBar.value = expratio;

		m_curInfo = UIItemRefine.beforeItem.Clone() ;
		StopAllCoroutines();
		StartCoroutine(ExpAnim());
	}
	
	void ShowAfter()
	{
		// Stopping coroutines lets a skip cut ExpAnim off mid-level before the final data is
		// shown.
		StopAllCoroutines();
		itemBarAfter.SetItemData(UIItemRefine.afterItem, false);
		
		if (expBar)
		{
			if (UIItemRefine.afterItem.RefineLevel >= UIItemRefine.afterItem.MaxRefineLevel)
			{
				DSUtil.TweenSliderConstSpeed(expBar, 0.0f, 1.0f);
				expMax.SetActive(true);
			}
			else
			{
				DSUtil.TweenSliderConstSpeed(expBar, 0.0f, ((float)UIItemRefine.afterItem.EXP / (float)UIItemRefine.afterItem.GetMaxExp()));
			}
			SoundMgr.Instance.PlaySound("Sound/UIEffect/SE13_Token") ;
		}
		m_animationfinished = true;
	}
	
	void OnClickedConfirm()
	{
		if (!m_animationfinished)
		{
			ShowAfter();
			return;
		}
		
		GALRALIX.UI.PopPage();
	}
	
	/// <summary>
	/// Each level gap between a working clone and afterItem fills the bar to 1, waits the returned
	/// time, raises the clone one level and empties the bar. E.g. going from level 3 to 5 fills the
	/// bar twice before the last partial fill.
	/// </summary>
	IEnumerator ExpAnim()
	{
		yield return new WaitForSeconds(expAnimDelay);
		
		while(true)
		{
			if( m_curInfo.RefineLevel < UIItemRefine.afterItem.RefineLevel )
			{
				yield return new WaitForSeconds( DSUtil.TweenSliderConstSpeed(expBar, expAnimSpeed, 1.0f) );
				SoundMgr.Instance.PlaySound("Sound/UIEffect/SE13_Token") ;
				m_curInfo.ChangeLevel(m_curInfo.RefineLevel+1);
				itemBarAfter.SetItemData( m_curInfo, false ) ;
				expBar.value = 0.0f;
			}
			else
			{
				// The partial fill is skipped at max level; ShowAfter then shows a full bar with
				// the MAX marker.
				if(m_curInfo.RefineLevel < m_curInfo.MaxRefineLevel)
					yield return new WaitForSeconds( DSUtil.TweenSliderConstSpeed(expBar, expAnimSpeed, ((float)UIItemRefine.afterItem.EXP / (float)UIItemRefine.afterItem.GetMaxExp()) ) );
				break;
			}
		}
		
		ShowAfter();
	}
}
