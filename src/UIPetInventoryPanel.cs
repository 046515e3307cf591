/*
 * Keeps one shared pet inventory panel and the static list of pets it shows. Instance loads the
 * panel from a prefab on first use; a later copy marks itself in Awake and destroys itself in
 * Start. Init places the panel under a parent and sets the slot filter, after which UpdateUI
 * rebuilds Pets from the player's inventory with only the non-null pets the filter accepts, sorts
 * them and lays the recycled content out again. The bundle rows read Pets, selected and
 * isEnableSlot directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetInventoryPanel : MonoBehaviour
{
	private static UIPetInventoryPanel instance = null;

	public UIScrollView draggablePanel;
	public UIRecyclingContent PetBundleRoot;
	/// <summary>
	/// When true, the next UpdateUI sorts the content root afresh and clears the flag; otherwise it
	/// only resets the children.
	/// </summary>
	public static bool resetPos = true;

	private bool needDestroy = false;

	public static List<PetData> Pets = new List<PetData>();

	public static PetData selected = null;

	public delegate bool SlotEnableFunc(PetData pet);
	/// <summary>
	/// Also gates UpdateUI: while it is null, nothing is rebuilt.
	/// </summary>
	public static SlotEnableFunc isEnableSlot = null;
	public UISprite m_skipinfobutton;

	public static UIPetInventoryPanel Instance
	{
		get {
			if (!instance) {
				GameObject pfb = Resources.Load("UI/Prefab/PetInventoryPanel") as GameObject;
				GameObject newObj = Instantiate(pfb) as GameObject;
				newObj.name = "PetInventoryPanel";

				instance = newObj.GetComponent<UIPetInventoryPanel>();
			}

			return instance;
		}
	}

	void Awake() {
		if (instance) {
			needDestroy = true;
		} else {
			needDestroy = false;
			instance = this;
		}
	}

	void OnEnable() {
		UpdateUI();
	}

	void Start() {
		if (needDestroy) {
			GameObject.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Every pet is marked as shown whenever the panel is hidden.
	/// </summary>
	void OnDisable()
	{
		PlayerData.Instance.MarkAllPetShown();
	}

	public void Init(GameObject parent, SlotEnableFunc efunc)
	{
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;

		isEnableSlot = efunc;

		UpdateUI();
	}

	public void SetSelect(PetData pet)
	{
		selected = pet;
		UpdateUI();
	}

	public void UpdateUI()
	{
		// Only the registered, active instance rebuilds, so a duplicate waiting to be destroyed or
		// a hidden panel leaves the shared list alone.
		if (instance != null && instance == this && gameObject.activeInHierarchy) {
			if(isEnableSlot == null){
				return;
			}

            SetSkipInfo();

			if(PlayerData.Instance == null || PlayerData.Instance.PetInventory == null){
				return;
			}
		
            #region /*필터링*/
            Pets.Clear();
			foreach (var aData in PlayerData.Instance.PetInventory) {
				if (aData == null) {
					continue;
				} else {
					if(!isEnableSlot(aData)){
						continue;
					}
					
					Pets.Add(aData);
				}
			}
            #endregion

            #region /*정렬*/
            Pets.Sort(DSUtil.ComparePet);
			#endregion

			if(resetPos){
				PetBundleRoot.SortAlphabetically();
				resetPos = false;
			}else{
				PetBundleRoot.ResetChild();
			}
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitItemUpdate);
			
			if(draggablePanel != null){
                // Dragging is turned off while a tutorial runs.
                draggablePanel.enabled = !UISystemPage.Instance.m_tutorial.IsRunning;
			}
		}
	}

    private void SetSkipInfo()
    {
        if (GALRALIX.UI.IsSkipInfo)
        {
            m_skipinfobutton.spriteName = "img_checkbox_full_001";
        }
        else
        {
            m_skipinfobutton.spriteName = "img_checkbox_empty_001";
        }
    }


    private void OnClickSkipInfo()
    {
        SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12_SelectItem");
        GALRALIX.UI.m_skipinfo = !GALRALIX.UI.m_skipinfo;
        SetSkipInfo();

    }
}
