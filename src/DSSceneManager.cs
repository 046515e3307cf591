/*
 * Drives page navigation over a stack of page names: callers push, pop or replace names, and the
 * coroutine started in Start polls for a stack top that differs from the active page, then runs
 * one transition to it. A transition fades a shared black screen in and deactivates the old page.
 * It then waits until the new page exists and scene loading has ended, activates the page, waits
 * until it reports ready and fades back out. isTransition stays raised for the whole sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DSSceneManager : MonoBehaviour
{
    private const float FADE_BAKCK_DURATION = 0.5f;

    private const float FADE_ALPHA_DURATION = 0.2f;
    private const float FADE_ALPHA_SCALE_DURATION = 0.2f;

    /// <summary>
    /// The active page; the poller compares its GameObject name against the stack top, so page
    /// objects must be named exactly as their stack entries.
    /// </summary>
    UIPage currentPage;

	Boolean isTransition;

	public Boolean IsTransition { get { return this.isTransition; } }

	/// <summary>
	/// Not set within this class; transitions wait while it is true before activating the next
	/// page.
	/// </summary>
	public Boolean isLoadingScene;
	public String loadingScene = String.Empty;

	/// <summary>
	/// Held false while a transition darkens the screen, and set true once the screen is fully
	/// black.
	/// </summary>
	public Boolean isAllowLoadScene = true;

	public static DSSceneManager Instance
	{
		get { return SceneManager.Instance.old; }
	}

    IEnumerator Start()
    {
        while (true)
        {
            if (pageStack.Count > 0)
            {
                String topPageName = pageStack.Peek();
                String currentPageName = currentPage ? currentPage.gameObject.name : "null";
                
                // An empty top name is skipped, and yielding on the transition means the loop
                // resumes only after the transition finishes.
                if (topPageName != currentPageName && isTransition == false && string.IsNullOrEmpty(topPageName) == false)
                {
                    yield return StartCoroutine(Transition(currentPage, topPageName));
                }
            }

            yield return null;
        }
    }

    IEnumerator Transition(UIPage prev, String nextName)
    {
        // Only Raid_BossDefeat gets the 0.01-second fade; every other page uses the 0.25-second
        // black fade.
        if(nextName == "Raid_BossDefeat")
            yield return StartCoroutine(TransitionImmediate(prev, nextName));
        else
            yield return StartCoroutine(TransitionFadeBlack(prev, nextName));
    }

    void TransitionImmediate(UIPage prev, UIPage next)
    {
        isTransition = true;

        if (prev)
        {
            prev.gameObject.SetActive(false);
        }

        if (next)
        {
            next.gameObject.SetActive(true);
        }

        currentPage = next;

        isTransition = false;
    }
    
    IEnumerator TransitionImmediate(UIPage prev, String nextName)
    {
        isTransition = true;

		isAllowLoadScene = false;

		float halfDuration = 0.01f;

        GameObject blackScreen = UISystemPage.Instance.screenTexture.gameObject;
        blackScreen.SetActive(true);

        TweenAlpha.Begin(blackScreen, halfDuration, 1f);

		yield return new WaitForSeconds(halfDuration);

		isAllowLoadScene = true;

		if (prev)
		{
			prev.gameObject.SetActive(false);
		}
		
		UIPage next;
		// The page may belong to a scene that is still loading, so this polls each frame until
		// GetPage finds it.
		while ((next = GetPage(nextName)) == null)
		{
			yield return null;
		}

		while (this.isLoadingScene)
		{
			yield return null;
		}
		
		// A page whose CheckReady is false is ready at once; otherwise the wait below lasts until
		// isReady is set to true elsewhere.
		next.isReady = !next.CheckReady;
		currentPage = next;

		if (next)
		{
			next.gameObject.SetActive(true);
		}

		// wait while post coroutine
		while (next.isReady == false)
		{
			yield return null;
		}
		
		TweenAlpha.Begin(blackScreen, halfDuration, 0f);
		
		yield return new WaitForSeconds(halfDuration);
		
		blackScreen.SetActive(false);
		
		isTransition = false;
    }

    /// <summary>
    /// 검정 배경 페이드 인 & 페이드 아웃
    /// </summary>
    IEnumerator TransitionFadeBlack(UIPage prev, String nextName)
    {
        isTransition = true;

		isAllowLoadScene = false;

		float halfDuration = 0.25f;

        GameObject blackScreen = UISystemPage.Instance.screenTexture.gameObject;
        blackScreen.SetActive(true);

        TweenAlpha.Begin(blackScreen, halfDuration, 1f);

		yield return new WaitForSeconds(halfDuration);

		isAllowLoadScene = true;

        if (prev)
        {
            prev.gameObject.SetActive(false);
        }

		UIPage next;
		while ((next = GetPage(nextName)) == null)
		{
			yield return null;
		}

		while (isLoadingScene)
		{
			yield return null;
		}
		
		next.isReady = !next.CheckReady;
		currentPage = next;

        if (next)
        {
            next.gameObject.SetActive(true);
        }

		// wait while post coroutine
		while (next.isReady == false)
		{
			yield return null;
		}

        TweenAlpha.Begin(blackScreen, halfDuration, 0f);

        yield return new WaitForSeconds(halfDuration);

        blackScreen.SetActive(false);

		// On reaching any of these pages, the player's item data is verified once the screen is
		// visible again.
		if(nextName == "Item" || 
		   nextName == "DungeonGate" || 
		   nextName == "DungeonGate_Event" || 
		   nextName == "Raid_Boss" || 
		   nextName == "Raid_SpotList" || 
		   nextName == "Raid_BossList" ||
		   nextName == "Friend" ||
		   nextName == "Arena" ||
		   nextName == "MailBox")
		{
			PlayerData.Instance.VerifyItemData();
		}

        isTransition = false;
    }

    /// <summary>
    /// Crossfades two pages over 0.2 seconds: next is forced to alpha 0 and then tweened to 1 while
    /// prev fades to 0. prev's alpha is restored to 1 before it is deactivated, so it shows opaque
    /// when reused. When prev is null there is no wait.
    /// </summary>
    IEnumerator TransitionFadeAlpha(UIPage prev, UIPage next)
    {
        isTransition = true;

        if (prev)
        {
            TweenAlphaChildren.Begin(prev.gameObject, FADE_ALPHA_DURATION, 0f);
        }

        if (next)
        {
            next.gameObject.SetActive(true);
            TweenAlphaChildren.Begin(next.gameObject, 0f, 0f);
            TweenAlphaChildren.Begin(next.gameObject, FADE_ALPHA_DURATION, 1f);
        }

        if (prev)
        {
            yield return new WaitForSeconds(FADE_ALPHA_DURATION);

            TweenAlphaChildren.Begin(prev.gameObject, 0f, 1f);
            prev.gameObject.SetActive(false);
        }

        isTransition = false;
    }

    IEnumerator TransitionFadeAlphaScale(UIPage prev, UIPage next)
    {
        isTransition = true;

        if (prev)
        {
            TweenAlphaChildren.Begin(prev.gameObject, FADE_ALPHA_SCALE_DURATION, 0f);
            TweenScale.Begin(prev.gameObject, FADE_ALPHA_SCALE_DURATION, new Vector3(3f, 3f, 1f));
        }

        if (next)
        {
            next.gameObject.SetActive(true);
            TweenAlphaChildren.Begin(next.gameObject, 0f, 0.01f);
            TweenAlphaChildren.Begin(next.gameObject, FADE_ALPHA_SCALE_DURATION, 1f);
        }

        if (prev)
        {
            yield return new WaitForSeconds(FADE_ALPHA_SCALE_DURATION);

            // prev is checked again because a Unity object destroyed during the wait compares
            // equal to null.
            if (prev)
            {
                TweenScale.Begin(prev.gameObject, 0f, new Vector3(1f, 1f, 1f));
                TweenAlphaChildren.Begin(prev.gameObject, 0f, 1f);
                prev.gameObject.SetActive(false);
            }
        }

        isTransition = false;
    }

    public UIPage GetPage(String pageName)
    {
        // Resolves the page's scene through UIPage.GetSceneName, then finds its GameObject by page
        // name; returns null if either is missing.
        Scene s = SceneManager.Instance.GetScene(UIPage.GetSceneName(pageName));

        if (s != null && s.gos.ContainsKey(pageName))
        {
            return s.gos[pageName].GetComponent<UIPage>();
        }

        return null;
    }

    Stack<String> pageStack = new Stack<String>();

    /// <summary>
    /// Replaces the top entry. On an empty stack PopPage seeds Inn, so ChangePage("Item") gives
    /// Inn/Item, while ChangePage("Inn") leaves just Inn because PushPage skips a repeat of the
    /// top.
    /// </summary>
    public void ChangePage(String pageName)
    {
		if (string.IsNullOrEmpty(pageName) == true)
		{
			return ;
		}

		PopPage();
		PushPage(pageName);
    }

	/// <summary>
	/// Pushs the page.
	/// </summary>
	/// <param name='pageName'>
	/// Page name.
	/// </param>
	public void PushPage(String pageName)
	{		
		if (string.IsNullOrEmpty(pageName) == true)
		{
			return ;
		}
		
		// A name equal to the current top is ignored, so these methods never leave two equal
		// adjacent entries.
		if(pageName != GetCurrentPage())
		{
			pageStack.Push(pageName);

			LogPageStack();
		}
    }

    public void PopPage()
    {
        if (pageStack.Count > 0)
        {
            pageStack.Pop();

			LogPageStack();
        }
        else
        {
			// Popping an empty stack resets it to Inn instead of leaving it empty.
			ClearAndPushPage("Inn");
        }
    }

	private void LogPageStack()
	{
		String log = "PageStack(" + pageStack.Count + ")=";
		
		// ToArray lists the top first, so iterating backwards logs from bottom to top, e.g.
		// PageStack(2)=Inn/Item/.
		String[] pages = pageStack.ToArray();
		
		for (Int32 i = pages.Length - 1; i >= 0; --i)
		{
			log += pages[i] + "/";
		}
		
		Log.Trivial(Log.Category.GUI, log);
	}

	/// <summary>
	/// Clears all entry and pushs the page.
	/// </summary>
	/// <param name='pageName'>
	/// Page name.
	/// </param>
    public void ClearAndPushPage(String pageName)
    {
		if (string.IsNullOrEmpty(pageName) == true)
		{
			return ;
		}

		pageStack.Clear();
		PushPage(pageName);
    }

	public Int32 GetPageStackCount()
	{
		return this.pageStack.Count;
	}


	/// <summary>
	/// Gets the current page.
	/// </summary>
	/// <returns>
	/// The current page.
	/// </returns>
	public String GetCurrentPage()
    {
        if (pageStack.Count > 0)
        {
            return pageStack.Peek();
        }

		// The string "null" is the same sentinel the poller uses when no page is active.
		return "null";
    }

    public void OnNextPageEvent(GameObject source)
    {
        String topPageName = currentPage? currentPage.gameObject.name : "null";
        GALRALIX.Controller.SendMessage("OnNextPageEvent", topPageName);
    }
}
