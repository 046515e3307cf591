/*
 * Builds and orders the static pet-guide list that icon rows read. The first enable fills
 * m_allpetguidemap from the pet table and sends the sum of the player's guide table IDs. The
 * answer (case 1100) can reset the guide set; UpdatPetGuideList then flags owned entries, copies
 * all entries into ShownPetGuideList and sorts them. OnSortChanged re-sorts after the sort type
 * changes, and Update clears cached monster images every three seconds.
 */
using UnityEngine;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS_Client_Network;
using System.Collections.Generic;
using System;

public class UIPetGuide : MonoBehaviour {

	public static Dictionary<int, PetGuideData> m_allpetguidemap = new Dictionary<int, PetGuideData>();
	public static List<PetGuideData> ShownPetGuideList = new List<PetGuideData>();
	
	public UIRecyclingContent CollectionRoot;
	public UIScrollView draggablePanel;
	
	/// <summary>
	/// Read from the sort window's static when the component is created; OnSortChanged refreshes
	/// it, and ComparePetGuide reads only this copy.
	/// </summary>
	PetGuideSortType m_SortType = UIPetGuideSortWindow.m_sorttype;
	
	/// <summary>
	/// ClickGuideIcon clears this so the next enable skips the refresh; every enable sets it back
	/// to true.
	/// </summary>
	public static bool m_update = true;
	
	bool InitPetGuideList = false;
	
	float m_elapsed=0;
	
	void OnEnable()
	{
		if (m_update)
		{
			if (InitPetGuideList == false)
			{
    			FirstUpdatePetGuideList();
			}
			else
			{
				SendGuideCheckPacket();
			}
		}
		m_update = true;
		
	}

	void Update()
	{
        m_elapsed += Time.deltaTime;
        if (m_elapsed > 3.0f)
        {
            ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
            m_elapsed = 0;
        }
	}
	
	void FirstUpdatePetGuideList()
	{
		// Returning here leaves InitPetGuideList false, so every enable retries the build and no
		// packet is sent.
		if (!ServerMgr.Instance.FirstLogin)
			return;
		
		foreach (KeyValuePair<string, Pet_Data> tempData in DSTableDB.Pet.rowsByNAME)
		{
			// Rows with INDEX or BOOK zero are left out of the guide; a repeated INDEX keeps the
			// first row met.
			if (tempData.Value.INDEX == 0 || tempData.Value.BOOK == 0)
				continue;
			if (m_allpetguidemap.ContainsKey(tempData.Value.INDEX))
				continue;
			PetGuideData guide = new PetGuideData();
			guide.index = tempData.Value.INDEX;
			guide.pettabledata = tempData.Value;
			guide.petgrade = tempData.Value.GRADE;
			guide.petclass = DSUtil.Str2Class(tempData.Value.CLASS);
			m_allpetguidemap.Add(tempData.Value.INDEX, guide);
		}
		
		InitPetGuideList = true;
		
		SendGuideCheckPacket();
	}
	
	void SendGuideCheckPacket()
	{
		// Example: guide IDs 101 and 205 give 306, and this sum is the only payload sent.
		int GainPetTotalTableId = 0;
		
		HashSet<int> guideList = PlayerData.Instance.GetPetGuideList();
		foreach (int tableId in guideList)
			GainPetTotalTableId += tableId;
			
		GALRALIX.Server.Send(new GainPetIdListReqPacket() {
			GainPetTotalTableId = GainPetTotalTableId	
		}, gameObject);
	}
	
	void UpdatPetGuideList()
	{
		List<int> tempList = new List<int>();
		HashSet<int> guideList = PlayerData.Instance.GetPetGuideList();
		// The guide set holds table IDs while the map is keyed by INDEX, so IDs are translated
		// through the table first.
		foreach (Pet_Data tempRow in DSTableDB.Pet.rowsByNAME.Values)
		{
			if (guideList.Contains(tempRow.ID))
			{
				tempList.Add(tempRow.INDEX);
			}
		}
		
		foreach (KeyValuePair<int, PetGuideData> tempData in m_allpetguidemap)
		{
			tempData.Value.toshow = false;
		}
		
		foreach (int index in tempList)
		{
			if (m_allpetguidemap.ContainsKey(index))
				m_allpetguidemap[index].toshow = true;
		}
		
		ShownPetGuideList.Clear();
		
		ShownPetGuideList.AddRange(m_allpetguidemap.Values);
		
		ShownPetGuideList.Sort(ComparePetGuide);
		
		draggablePanel.ResetPosition ();
		CollectionRoot.SortAlphabetically();
	}
	
	void OnSortChanged()
	{
		if (InitPetGuideList == false)
			return;
			
		m_SortType = UIPetGuideSortWindow.m_sorttype;
		
		ShownPetGuideList.Sort(ComparePetGuide);
		
		draggablePanel.ResetPosition ();
		CollectionRoot.SortAlphabetically();
	}
	
	private void OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket ans)
	{
		int packetID = ans.ID;

		switch (packetID)
		{
   			case 1100 :
				{
					GainPetIdListAnsPacket packetObj = ans.PacketObject.ToObject<GainPetIdListAnsPacket>();
					// The player's guide set is replaced by the returned list only when isReset is
					// set; the list is rebuilt either way.
					if (packetObj.isReset)
						PlayerData.Instance.ResetPetGuide(packetObj.GainPetIdList);
					
					UpdatPetGuideList();					
				}
		        break;
		}
	}
	
	/// <summary>
	/// Ties on grade or class fall back to index order; entries with equal index compare as 0,
	/// including when x and y are the same entry.
	/// </summary>
	int ComparePetGuide(PetGuideData x, PetGuideData y)
	{	
		// Example for RANK_D: grades 5 and 3 return -1, so higher grades come first. RANK_A
		// reverses this, CATEGORY orders by ascending class, and any other type goes straight to
		// index order.
		if (m_SortType == PetGuideSortType.RANK_D)
		{
			if (x.petgrade > y.petgrade)
				return -1;
			if (x.petgrade < y.petgrade)
				return 1;
		}
		else if (m_SortType == PetGuideSortType.RANK_A)
		{
			if (x.petgrade < y.petgrade)
				return -1;
			if (x.petgrade > y.petgrade)
				return 1;
		}
		else if (m_SortType == PetGuideSortType.CATEGORY)
		{
			if (x.petclass < y.petclass)
				return -1;
			if (x.petclass > y.petclass)
				return 1;
		}
		
		if (x.index == y.index)
			return 0;
		if (x.index < y.index)
			return -1;
			
		return 1;
	}
}
