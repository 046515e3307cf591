/*
 * Runs the collection page. UpdateFilter walks every Collection table row and sorts each ID into
 * static complete, progress and recommended lists by comparing the player's flag byte with the
 * row's REPLAY value and checking whether the required stage is cleared. The OnComplete,
 * OnProgress and OnRecommended handlers set the static SelectedFilter and re-lay out the content.
 * Clicking a bar checks inventory room for the reward type, asks for confirmation in a dialog, and
 * then has the bar send the completion.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DS_ServerClient;

/// <summary>
/// Adds display fields (drop name, amounts, stage name) to the server's collection record.
/// </summary>
public class CollectionInfoEX : DS_ServerClient.CollectionInfo
{
    public string DropItemName;
    public int UIAmount;
    public int UIMaxAmount;
    public string stagename;
}

public class UICollection : MonoBehaviour
{
    static UICollection m_Instance = null;
    /// <summary>
    /// Looked up lazily from the "Collection" page and cached. It stays null until that page
    /// exists, and Unity's bool test makes a destroyed instance look up again.
    /// </summary>
    public static UICollection Instance {
        get {
            if(!m_Instance) {
                UIPage page = DSSceneManager.Instance.GetPage("Collection");
                if(page) {
                    m_Instance = page.GetComponent<UICollection>();
                }
            }
            
            return m_Instance;
        }
    }
    
    public enum CollectionFilter
    {
        NONE,
        RECOMMENDED,
        PROGRESS,
        COMPLETE
    }
    
    public static CollectionFilter SelectedFilter = CollectionFilter.RECOMMENDED;
    
    public UILabel CollectionCount;
    public UIToggle ProgressCheck;
    public UIToggle CompleteCheck;
    public UIToggle RecommendedCheck;
    
    public UIRecyclingContent CollectionRoot;
    

    public UIScrollView draggablePanel;
    
    public UIShowCollection UIShowCollection;
    
    public UIGetCollectionYesOrNo uiGetCollectionYesOrNo;
    
    public static List<int> m_ProgressList = new List<int>();
    public static List<int> m_CompleteList = new List<int>();
    public static List<int> m_RecommendedList = new List<int>();
    
    UICollectionBar selectCollectionBar;

    // 스타트와 온 인에이블 순서가 다르기 때문에 스타트에서 해줄 드래그되는 패널 리셋 위치를 변경해준다.
    private bool m_IsStart;
    /// <summary>
    /// One flag per filter, so each handler returns early if its filter is already selected.
    /// </summary>
    bool bProgressCheck;
    bool bCompleteCheck;
    bool bRecommendedCheck;

    public static bool IsNew = false;

    static int collectcount = 0;
    /// <summary>
    /// The focused collection sorts first in CompareIndex and is recommended whenever it is in
    /// progress and not new.
    /// </summary>
    public static int m_focusid = 31;
    public static Transform m_focusobj = null;
    /// <summary>
    /// OnEnable rebuilds only while this is true and then clears it, so it must be set again to
    /// force a refresh.
    /// </summary>
    public static bool m_update = true;

    void Start()
    {
        m_IsStart = true;
    }

    void Update()
    {
        // During the collection-get tutorial the scroll view is pinned at its start every frame.
        if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.COLLECT_GET)
        {
            draggablePanel.SetDragAmount(0, 0, false);
        }
    }

    void OnEnable()
    {
        if (PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
            return;

        if (gameObject.activeInHierarchy == false || this.enabled == false)
            return;
        
        if(m_update)
        {
            // The flags are cleared first so the guard in OnRecommended does not skip reapplying
            // the filter.
            bProgressCheck = false;
            bCompleteCheck = false;
            bRecommendedCheck = false;

            UIShowCollection.gameObject.SetActive(false);

            OnRecommended();
            UpdateUI();
            UpdateCollectionCount();
        }
        m_update = false;
    }

    void UpdateCompleteCollection()
    {
        UpdateFilter();

        // Scroll reset and sorting wait until Start has run.
        if (m_IsStart)
        {
            draggablePanel.ResetPosition();
            CollectionRoot.SortAlphabetically();
        }
        UpdateCollectionCount();
    }

    void UpdateUI()
    {
        if (gameObject.activeInHierarchy)
        {
            CollectionRoot.WrapContent();
        }
    }

    void UpdateCollectionCount()
    {
        // Counts rows whose flag byte equals REPLAY, the same completeness test UpdateFilter uses.
        int completeCount = 0;
        foreach ( KeyValuePair<int, Collection_Data> pair in DSTableDB.Collection.rowsByID)
        {
            byte collectionbyte = 0;
    
            PlayerData.Instance.CollectionBitFlag.GetCollectionFlag(pair.Key, ref collectionbyte);
            if (pair.Value.REPLAY == collectionbyte)
            {
                completeCount++;
            }
        }
    }

    public static void UpdateFilter()
    {
        m_CompleteList.Clear();
        m_ProgressList.Clear();
        m_RecommendedList.Clear();
        List<int> newlylist = new List<int>();

        IsNew = false;

        collectcount = 0;
        foreach ( KeyValuePair<int, Collection_Data> pair in DSTableDB.Collection.rowsByID)
        {
            byte collectionbyte = 0;
    
            PlayerData.Instance.CollectionBitFlag.GetCollectionFlag(pair.Key, ref collectionbyte);
            // A collection is complete when the player's flag byte equals the row's REPLAY value.
            if (pair.Value.REPLAY == collectionbyte)
            {
                collectcount++;
                m_CompleteList.Add(pair.Key);
            }
            else
            {
                string stageName = pair.Value.REQUIRE_STAGE;
                int stageClearCount = PlayerData.Instance.GetStageClearInfo(stageName);
                // Incomplete rows count only after their required stage is cleared at least once;
                // rows for uncleared stages go into no list.
                if (stageClearCount > 0)
                {
                    collectcount++;
                    // 새로운 것 체크.
                    bool isnewly = false;
                    UICollectionBar.GetCollectionInfo(pair.Key, ref isnewly);

                    // New entries go only into newlylist, not into the progress list.
                    if (isnewly == false)
                    {
                        m_ProgressList.Add(pair.Key);
                        Stage_Data tempData = DSTableDB.Stage.rowsByNAME[ pair.Value.REQUIRE_STAGE];

                        // Because && binds tighter than ||, this reads as "stage level within five
                        // of the player's, or the focused ID". At player level 20, stage levels 15
                        // to 25 qualify.
                        if (tempData.LEVEL >= PlayerData.Instance.m_level - 5 && tempData.LEVEL <= PlayerData.Instance.m_level + 5 || m_focusid == pair.Key)
                        {
                            m_RecommendedList.Add(pair.Key);
                        }
                    }
                    else
                    {
                        newlylist.Add(pair.Key);
                    }

                    if (isnewly)
                       IsNew = true;
                }
            }
        }

        newlylist.Sort(CompareIndex);
        m_RecommendedList.Sort(CompareIndex);
        m_ProgressList.Sort(CompareIndex);
        m_CompleteList.Sort(CompareIndex);
        // The final recommended list holds the sorted new entries first, followed by the sorted
        // recommended ones.
        newlylist.AddRange(m_RecommendedList);
        m_RecommendedList = newlylist;
    }
    
    /// <summary>
    /// Orders the focused ID first and then by ascending INDEX. Both rows are fetched before the
    /// equality check, so both IDs must be in the table.
    /// </summary>
    static int CompareIndex(int x, int y)
    {
        Collection_Data xData = DSTableDB.Collection.rowsByID[x];
        Collection_Data yData = DSTableDB.Collection.rowsByID[y];
        if (x == y)
            return 0;
        if (xData.ID == m_focusid)//focus on collect
            return -1;
        if (yData.ID == m_focusid)
            return 1;

        if (xData.INDEX < yData.INDEX) return -1; 
        if (xData.INDEX > yData.INDEX) return 1;
        return 0; 
    }

    void OnComplete()
    {
        if (bCompleteCheck)
            return;
        bRecommendedCheck = false;
        bCompleteCheck = true;
        bProgressCheck = false;
        SelectedFilter = CollectionFilter.COMPLETE;
        // Setting the toggle keeps the checkbox in step when the filter is changed from code, as
        // OnEnable does through OnRecommended.
        CompleteCheck.value = true;
        if (m_IsStart)
        {
            draggablePanel.ResetPosition();
            CollectionRoot.SortAlphabetically();
        }
        UpdateUI();
    }

    void OnProgress()
    {
        if (bProgressCheck)
            return;
        bProgressCheck = true;
        bRecommendedCheck = false;
        bCompleteCheck = false;
        SelectedFilter = CollectionFilter.PROGRESS;
        ProgressCheck.value = true;
        if (m_IsStart)
        {
            draggablePanel.ResetPosition();
            CollectionRoot.SortAlphabetically();
        }
        
        UpdateUI();
    }
    
    void OnRecommended()
    {
        if (bRecommendedCheck)
            return;
        bRecommendedCheck = true;
        bProgressCheck = false;
        bCompleteCheck = false;

        SelectedFilter = CollectionFilter.RECOMMENDED;
        RecommendedCheck.value = true;
        if (m_IsStart)
        {
            draggablePanel.ResetPosition();
            CollectionRoot.SortAlphabetically();
        }
        UpdateUI();
    }
    
    void OnClickCollectionIcon(GameObject p_Source)
    {
        UICollectionIcon uiCollectionIcon = p_Source.GetComponent<UICollectionIcon>();
        if (uiCollectionIcon == null)
            return;
        // Passes the clicked icon's collection data to the detail panel; clicks on objects without
        // the icon component are ignored.
        UIShowCollection.SetCollectionInfo(uiCollectionIcon.CollectionInfoEXData);
        return;
    }

    void OnClickCollectionBar(GameObject obj)
    {
        if (null == uiGetCollectionYesOrNo)
        {
            return; 
        }
        
        SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12_SelectItem");

        selectCollectionBar = obj.GetComponent<UICollectionBar>();

        // Stops before the dialog when the inventory check for the reward's type returns false.
        if( selectCollectionBar.GetCurrentRewardCollection().Type == DropItemType.ITEM && 
            !PlayerData.Instance.ItemInventoryExpansionCommon() )
        {
            return;
        }
        
        if( selectCollectionBar.GetCurrentRewardCollection().Type == DropItemType.PET && 
            !PlayerData.Instance.PetInventoryExpansionCommon() )
        {
            return;
        }

        StartCoroutine( ConfirmReceive() );
    }

    private IEnumerator ConfirmReceive()
    {
        bool result = false;
        string msg = DSUtil.OutputString("STR_UI_COLLECTION_ACQUIRE_MESSAGE", StringTableType.UI);
        // Waits for the OK/Cancel dialog; the callback stores the choice, and cancelling ends the
        // coroutine.
        yield return StartCoroutine( GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, 299, (x) => result = x) );
        if(!result) yield break;
        

        // The field is read after the dialog closes, so it refers to whichever bar was clicked
        // last.
        if( null != selectCollectionBar ) 
        {
            SoundMgr.Instance.PlaySound("Sound/UIEffect/B11-SE_UI_GachaResult_Success");
            uiGetCollectionYesOrNo.SetCollectionInfo( selectCollectionBar.GetCurrentRewardCollection() );
            selectCollectionBar.SendCompleteCollection();
        }
    }
}
