/*
 * Shows a single reward after a result sequence and, on click, either opens the stranger-request
 * page or closes itself. The reward is taken from the stage's spot-clear reward if there is one,
 * otherwise from the first entry of the duel result packet. If neither exists, the page pops at
 * once. m_decidetimer counts down every frame, and a click is accepted only when it is at or below
 * zero; each accepted click pushes it back to three seconds.
 */
using UnityEngine;

public class UIDungeonReward : MonoBehaviour
{
	/// <summary>
	/// UIDungeonResultDuel sets this to false; SetSpotRewardInfo reads it once and sets it back to
	/// true.
	/// </summary>
	public static bool m_showtitle = true;

	public GameObject m_spotRoot;
	public UIItemBar m_spotItem;
	public UIPetBar m_spotPet;
	public UILabel m_titletext;
	public GameObject m_rewardRoot = null;
	public GameObject m_titleroot = null;

	/// <summary>
	/// Clicks are ignored while this is positive; OnEnable sets it to zero, so the first click is
	/// accepted immediately.
	/// </summary>
	float m_decidetimer;

	void OnEnable ()
	{
		if (null != m_rewardRoot) {
			// Hidden here and shown again by the first Update, so the reward root appears one
			// frame after the page.
			m_rewardRoot.SetActive(false);
		}
		GALRALIX.UI.ShowConnecting (false);
		m_decidetimer = 0.0f;
		//2014/04/17 add codes for show spot reward infomation on result process
		m_spotRoot.SetActive(false);
		// Spot rewards take priority over the duel packet.
		if (DungeonManager.Instance.IsSpotClearReward())
		{
			SetSpotRewardInfo(DungeonManager.Instance.StageFinishResult.SpotRewardItem);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
		}
		// DR2APK-14 unlimited show result bug fix
		else if (UIDungeonResultDuel.m_resultpacket != null) 
		{
			if (UIDungeonResultDuel.m_resultpacket.RewardList.Count > 0)
				SetSpotRewardInfo(UIDungeonResultDuel.m_resultpacket.RewardList[0]);
			// Cleared after use so that a later enable can't show the same duel reward again.
			UIDungeonResultDuel.m_resultpacket = null;
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");
		}
		else 
		{
			//2014/04/17 add codes for error
			GALRALIX.UI.PopPage();
			// With no reward to show, the page is popped and clicks are blocked for three seconds.
			m_decidetimer = 3.0f;
		}
	}

	void Update()
	{
		m_decidetimer -= Time.deltaTime;
		if (null != m_rewardRoot) {
			m_rewardRoot.SetActive(true);
		}
	}

	//2014/04/17 add codes for show spot reward infomation on result process
	void SetSpotRewardInfo(DS_ServerClient.DropItemEx aRewardItem)
	{
		// A null reward leaves the spot root hidden, which happens when the duel packet's list is
		// empty.
		if (aRewardItem == null) {
			return;
		}

		m_spotRoot.SetActive(true);

		if (aRewardItem.Type == DS_ServerClient.DropItemType.ITEM)
		{
			m_spotItem.gameObject.SetActive(true);
			m_spotPet.gameObject.SetActive(false);

			int nItemID = aRewardItem.Id;
			
			ItemData item = ItemData.CreateItem(nItemID, 0, 1, 0, aRewardItem.Amount);
			m_spotItem.SetItemData(item, true);
		}
		else if (aRewardItem.Type == DS_ServerClient.DropItemType.PET)
		{
			m_spotItem.gameObject.SetActive(false);
			m_spotPet.gameObject.SetActive(true);

			// Pet rewards here carry their level from the drop into PetData.Create.
			PetData pet = PetData.Create(aRewardItem.Id, aRewardItem.Level);
				
			m_spotPet.SetPetData(pet);
		}

		// The title needs both m_showtitle and spot table data, and shows m_lastspotclearcount
		// through the string table format.
		if( m_showtitle && DungeonManager.Instance.m_spotdata.TableData != null ) 
		{
			m_titleroot.SetActive(true);
			m_titletext.text = string.Format(DSUtil.OutputString("STR_UI_SPOTREWARDCOUNT",StringTableType.UI),DungeonManager.Instance.m_lastspotclearcount);
		}
		else 
		{
			m_titleroot.SetActive(false);
		}
		m_showtitle = true;
	}

	void OnClick()
	{
		if(m_decidetimer > 0.0f) {
			return;
		}
		m_decidetimer = 3.0f;

		// A free friend slot plus at least one stranger leads to the stranger-request page with
		// its dirty flag set; otherwise the page pops and a raid boss spawn check runs.
		if( FriendManager.Instance.friendList.Count < FriendManager.Instance.friendCoutnMax && DungeonManager.Instance.m_strangerlist.Count > 0 ) {
			//친구 미만이고 소개팅 대상이 있으면
			UIStrangerRequest.m_dirty = true;
			GALRALIX.UI.ChangePage("DungeonResult_StrangerRequest");
		}
		else {
			GALRALIX.UI.PopPage();
			DungeonManager.Instance.CheckRaidBossSpawn();
		}
	}
}
