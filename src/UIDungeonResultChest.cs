/*
 * Shows the reward chest at the end of a dungeon stage and moves the result sequence on once the
 * player has opened it. On enable it rewinds the tweens and hides every panel. If the stage result
 * carries a reward, it loads the box grade and reward into the chest and reveals the chest 0.2
 * seconds later; otherwise it sends OnNextPageEvent upward at once. The first chest click opens
 * the chest, fills the item or pet bar and sets m_chestclicked, which makes Update start counting
 * m_enddelay. Later clicks or screen touches advance only once the chest reports PhaseDone and at
 * least one second has passed, and only once per showing.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;

public class UIDungeonResultChest : MonoBehaviour
{
	public GameObject m_chestRewardWindow;
	public GameObject m_effectLayer;
	public UIChest m_chest;
	public GameObject m_modalLayer;
	public UITweener m_title;
	public UIItemBar m_itemBar;
	public UIPetBar m_petBar;

	public UITweener m_pet;
	public UITweener m_item;
	public UITweener m_rubit;

	/// <summary>
	/// Static handle assigned in Awake, so it refers to whichever instance awoke last.
	/// </summary>
	static private UIDungeonResultChest m_instance = null;
	static public UIDungeonResultChest Instance { get { return m_instance; } }

	/// <summary>
	/// Set by OpenChest; it starts the timer in Update and is the first gate in
	/// OnScreenTouchToResultFinish.
	/// </summary>
	bool m_chestclicked;
	/// <summary>
	/// Keeps OnNextPageEvent from being sent twice during one showing of the page.
	/// </summary>
	bool m_end;

	/// <summary>
	/// Seconds accumulated by Update while m_chestclicked is true; a finish request is ignored
	/// while it is below 1.
	/// </summary>
	float m_enddelay;

	void Awake()
	{
		m_instance = this;
	}
	void Update()
	{
		if(m_chestclicked)
		{
			m_enddelay += Time.deltaTime;
		}
	}

	void OnEnable ()
	{
		m_end = false;
		m_chestclicked = false;
		// Without a DungeonManager, only the two flags are reset; panels and tweens keep their
		// previous state and nothing advances.
		if (null == DungeonManager.Instance) {
			return;
		}

		m_pet.ResetToBeginning ();
		m_item.ResetToBeginning ();
		m_rubit.ResetToBeginning ();
		m_title.ResetToBeginning ();

		m_modalLayer.SetActive (false);
		m_chestRewardWindow.SetActive (false);
		m_itemBar.gameObject.SetActive (false);
		m_petBar.gameObject.SetActive (false);
		m_chest.gameObject.SetActive (false);

		// The reward stays hidden until OpenChest calls OpenReward on the chest.
		m_chest.ShowReward (false);

		if (DungeonManager.Instance.StageFinishResult != null &&
		    DungeonManager.Instance.StageFinishResult.RewardItem != null) {

			m_chest.SetOpen (false);
			m_chest.SetChest (DungeonManager.Instance.StageFinishResult.BoxGrade);
			m_chest.SetReward (DungeonManager.Instance.StageFinishResult.RewardItem);
			// Drops any pending reveal from an earlier enable, so only one ChestActive delay runs.
			StopAllCoroutines ();
			StartCoroutine (ChestActive ());
		} else {
			// With no reward the page skips itself; DontRequireReceiver lets the message go out
			// even if no parent handles it.
			gameObject.SendMessageUpwards ("OnNextPageEvent", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDisable ()
	{
		m_pet.ResetToBeginning ();
		m_item.ResetToBeginning ();
		m_rubit.ResetToBeginning ();
		m_title.ResetToBeginning ();

	}

	/// <summary>
	/// The drop supplies the id and amount, while the other CreateItem arguments are fixed at 0, 1
	/// and 0; consumable items are then forced to refine level 0.
	/// </summary>
	ItemData CreateRewardItemData (DropItem aDropItem)
	{
		ItemData itemData = ItemData.CreateItem (aDropItem.Id,
		                                         0,
		                                         1,
		                                         0,
		                                         aDropItem.Amount);

		if (itemData.IsConsumeItem) {
			itemData.RefineLevel = 0;
		}
		return itemData;
	}

	void OnClick ()
	{
		OnScreenTouchToResultFinish ();
	}


	/// <summary>
	/// The first click opens the chest and plays the title tween; every later click goes through
	/// the finish checks instead. The reward is read again from StageFinishResult, which OnEnable
	/// only shows the chest for when it is non-null.
	/// </summary>
	void OnChestClicked ()
	{
		if (m_chestclicked) {
			OnScreenTouchToResultFinish ();
		} else {
			if (null != m_chest) {
				OpenChest (DungeonManager.Instance.StageFinishResult.RewardItem);
				m_title.PlayForward ();
			}
		}
	}

	void OpenChest(DS_ServerClient.DropItem aRewardItem)
	{
		if (GALRALIX.UI.IsShowConnecting ()) {
			GALRALIX.UI.ShowConnecting (false);
		}
		if (null == m_chest) {
			m_chestclicked = false;
			return;
		}

		PlayerData.Instance.PlayVoice(VoiceType.OpenBox);

		AddEffect("FX/Chest/FX_CHEST_01", new Vector2(0f, 0f));

		// A drop type other than ITEM or PET still opens the chest and window but leaves both bars
		// hidden.
		if (aRewardItem.Type == DropItemType.ITEM) {

			ItemData itemData = CreateRewardItemData (aRewardItem);
			m_petBar.gameObject.SetActive (false);
			m_itemBar.gameObject.SetActive (true);
			m_itemBar.SetItemData (itemData, true);
			
			// Rubit items use their own tween; every other item category uses m_item.
			if (itemData.ItemCategory == ItemCategory.RUBIT) {
				m_rubit.PlayForward ();
			} else {
				m_item.PlayForward ();
			}
		} else if (aRewardItem.Type == DropItemType.PET) {

			PetData pet = PetData.Create (aRewardItem.Id);
			
			m_itemBar.gameObject.SetActive (false);
			m_petBar.gameObject.SetActive (true);
			m_petBar.SetPetData (pet);
			m_petBar.m_nameroot.SetActive (true);

			m_pet.PlayForward ();
		}
		
		m_chest.OpenReward ();
		m_chestRewardWindow.SetActive (true);
		
		m_modalLayer.SetActive (true);

		// Set last, so the one-second timer in Update starts only after the reward is on screen.
		m_chestclicked = true;
	}

	/// <summary>
	/// All four guards must pass. For example, a touch 0.6 seconds after opening returns at the
	/// delay check, while a touch at 1.2 seconds with PhaseDone set sends the event and sets m_end,
	/// so later touches are ignored.
	/// </summary>
	void OnScreenTouchToResultFinish()
	{
		if(!m_chestclicked)
		{
			return;	
		}
		if(!m_chest.PhaseDone)
		{
			return;
		}
		if(m_end)
		{
			return;
		}
		if(m_enddelay < 1f)
		{
			return;
		}

		m_end = true;
		
		gameObject.SendMessageUpwards("OnNextPageEvent", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	#region effect
	/// <summary>
	/// Loads a prefab by resource path; if the load yields no GameObject, nothing is added. The
	/// copy is parented to the effect layer at unit scale and z = -100 local, with x and y taken
	/// from pos.
	/// </summary>
	void AddEffect(string name, Vector2 pos)
	{
		var obj = Resources.Load(name) as GameObject;
		if ( obj ) {
			obj = Instantiate( obj ) as GameObject;
			obj.transform.Rotate( 0f, 0f, 0f );
			obj.transform.parent = m_effectLayer.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( pos.x , pos.y, -100 );
		}
	}
	#endregion

	void SetChest (DS_ServerClient.RewardBoxGrade aBoxGrade)
	{
	}

	/// <summary>
	/// Started from OnEnable, so the chest appears 0.2 seconds after the page does.
	/// </summary>
	IEnumerator ChestActive()
	{
		yield return new WaitForSeconds(0.2f);
		m_chest.gameObject.SetActive(true);
	}

}
