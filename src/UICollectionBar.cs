using UnityEngine;
using System.Collections.Generic;
using TABLE;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS_Client_Network.Network;

/// <summary>
/// One row of the recycling collection list. It shows one collection table row's materials, its
/// reward and its claim state, and it sends the claim request for that row.
/// </summary>
public class UICollectionBar : UIRecyclingUpdater
{
	// 도감 이름 라벨
	public UILabel CollectionName;
	public GameObject CollectionRewardRoot;
	// 재료 아이콘
	public List<UICollectionIcon> BaseIcon;
	// 보상 아이템에 씌우는 Collider
	public GameObject RewardCollider;
	// 보상 아이템 바
	private GameObject RewardItemBar;
	private GameObject RewardPetBar;

	// 완료시 넉어가는 세부정보 윈도우의 펫정보 버튼
	public GameObject m_petinfobutton;
	// 도감 등급 라벨
	public UILabel m_gradetext;
	// 보상 라벨 변경
	public UILabel CollectionRewardText;

	// 본 콜렉션 팝랍의 손가락
	public UISprite hand;

	/// <summary>
	/// This is the table ID of the row currently bound. SetTableId sets it, and the reward, claim
	/// and pet info handlers read it later.
	/// </summary>
	private int m_CollectionTableID;							// 박스의 Collection		// Table ID
	/// <summary>
	/// Every SetTableId call overwrites this through GetCollectionInfo. It is true only when every
	/// material slot is satisfied.
	/// </summary>
	private bool m_IsSuccess = false;						// 도감을 채웠는지 체크 하는

	// UI에 출력 되는 아이템 데이터
	private CollectionInfoEX[] m_CollectionInfos = new CollectionInfoEX[5];

	// 박스가 보이는가
	public override bool IsExistenceContent(int Index)
	{
		// Index -1 and Count + 1 still count as existing, one slack slot past each end. Any filter
		// other than the three lists always reports true.
		List<int> TableList = null;
		// 출력할 도감 정보를 얻는다
		if (UICollection.SelectedFilter == UICollection.CollectionFilter.COMPLETE)
		{
			TableList = UICollection.m_CompleteList;
		}
		else if(UICollection.SelectedFilter == UICollection.CollectionFilter.PROGRESS)
		{
			TableList = UICollection.m_ProgressList;
		}
		else if (UICollection.SelectedFilter == UICollection.CollectionFilter.RECOMMENDED)
		{
			TableList = UICollection.m_RecommendedList;
		}
		else
		{
			return true;
		}

		// TableList의 범위를 벗어났는가
		if (Index < -1 || Index > (TableList.Count + 1))
		{
			return false;
		}

		return true;
	}

	// 갱신
	public override void UpdateWrapContent(int Index)
	{
		// Only indices inside the list get a visible row. The slack slots accepted by
		// IsExistenceContent are hidden here.
		List<int> TableList = null;
		
		// 정렬에 맞는 도감 리스트를 읽어 들인다
		if (UICollection.SelectedFilter == UICollection.CollectionFilter.COMPLETE)
		{
			TableList = UICollection.m_CompleteList;
		}
		else if(UICollection.SelectedFilter == UICollection.CollectionFilter.PROGRESS)
		{
			TableList = UICollection.m_ProgressList;
		}
		else if (UICollection.SelectedFilter == UICollection.CollectionFilter.RECOMMENDED)
		{
			TableList = UICollection.m_RecommendedList;
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}

		if (Index >= 0 && Index < TableList.Count)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}

		// The index was proven in range just above.
		SetTableId(TableList[Index]);
	}

	// Table ID 설정
	public void SetTableId(int p_TableID)
	{
		// 도감 제출 버튼 제거
		m_petinfobutton.SetActive(false);

		// Stored before the lookups so later handlers act on this row's ID.
		m_CollectionTableID = p_TableID;

		// 재료 아이템 정보를 얻는다
		CollectionInfoEX[] p_CollectionInfos = GetCollectionInfo(m_CollectionTableID, ref m_IsSuccess);

		Collection_Data tempCollectionData = DSTableDB.Collection.rowsByID[m_CollectionTableID];

		// 도감 이름을 얻는다
		string tempStr = DSUtil.OutputString(DSTableDB.Collection.rowsByID[m_CollectionTableID].STRING_NAME, StringTableType.NORMAL);
		string strComplete = DSUtil.OutputString("STR_UI_COLLECTION_COMPLETE", StringTableType.UI);
		string strAvailable = DSUtil.OutputString("STR_UI_COLLECTION_AVAILABLE", StringTableType.UI);

		// 완성도에 의한 손가락 표시는 숨김
		hand.gameObject.SetActive(false);

		// 도감명 표시와 손가락 표기
		if (m_IsSuccess && UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE)
		{
			// The finger and the green "available" title appear only when the row can be claimed
			// and the view is not COMPLETE. [00ff00] opens the NGUI colour markup and [-] closes
			// it.
			hand.gameObject.SetActive(true);
			CollectionName.text = "[00ff00][" + strAvailable +"] " + tempStr + "[-]";
		}
		else if (UICollection.SelectedFilter == UICollection.CollectionFilter.COMPLETE)
		{
			CollectionName.text = "[" + strComplete + "] " + tempStr;
		}
		else
		{
			CollectionName.text = tempStr;
		}

		// 도감 등급 표시
		m_gradetext.text = tempCollectionData.GRADE.ToString();

		// 재료 아이콘을 세팅한다
		for (int i = 0; i < BaseIcon.Count; i++)
		{
			// Icons past the material count, or with a null entry, are hidden and their cached
			// slot is cleared so no earlier row's data remains. m_CollectionInfos holds five
			// slots, so this loop relies on BaseIcon having at most five entries.
			if (p_CollectionInfos.Length <= i || p_CollectionInfos[i] == null)
			{
				m_CollectionInfos[i] = null;
				BaseIcon[i].gameObject.SetActive(false);
				continue;
			}

			m_CollectionInfos[i] = p_CollectionInfos[i];
			BaseIcon[i].gameObject.SetActive(true);
			BaseIcon[i].GetComponent<UICollectionIcon>().SetCollectionInfo(m_CollectionInfos[i]);
		}

		// 보상 아이템 정보를 얻는다
		CollectionRewardText.text = DSUtil.OutputString("STR_UI_COLLECTION_COLLECTION_REWARD", StringTableType.UI);

		// REPLAY 데이터가 있을때
		if (tempCollectionData.REPLAY > 1)
		{
			// 블로깅 비트 얻기
			byte tempBitData = 0;
			// A REPLAY above 1 means the collection can be claimed repeatedly. The flag byte holds
			// the claims made so far, for example 2 of 3 shows " ( 2 / 3 )".
			PlayerData.Instance.CollectionBitFlag.GetCollectionFlag(p_TableID, ref tempBitData);

			// 보상 라벨에 파라미터 추가
			CollectionRewardText.text += string.Format(" ( {0} / {1} )", tempBitData, tempCollectionData.REPLAY);
		}


		ShowReward(GetRewardCollection(m_CollectionTableID), m_IsSuccess);

		// Rows are recycled for other IDs, so any earlier focus marker on the reward collider is removed
		// first. DestroyImmediate makes the removal visible within the same frame.
		TutorialFocusObj t = RewardCollider.GetComponent<TutorialFocusObj>();
		if(t != null)
			DestroyImmediate(t);

		if (m_CollectionTableID == UICollection.m_focusid)
		{
			// The tutorial focus goes on the reward collider only for the row whose ID matches
			// m_focusid.
			TutorialFocusObj _t = RewardCollider.AddComponent<TutorialFocusObj>();
			_t.m_name = "COLLECT_COMP";
		}
	}

	// 보상물 표시
	private void ShowReward(CollectionInfoEX p_CollectionInfo, bool p_Success)
	{
		// Both bars are created once, together, and reused afterwards. Because they are always
		// created as a pair, checking one of them is enough.
		if (RewardItemBar == null)
		{
			GameObject Prefab = Resources.Load("UI/Prefab/ItemBar") as GameObject;
			RewardItemBar = GameObject.Instantiate(Prefab) as GameObject;
			RewardItemBar.transform.parent = CollectionRewardRoot.transform;
			RewardItemBar.transform.localPosition = new Vector3(0, 0, 0);
			RewardItemBar.transform.localRotation = Quaternion.identity;
			RewardItemBar.transform.localScale = Vector3.one;

			Prefab = Resources.Load("UI/Prefab/PetBar") as GameObject;
			RewardPetBar = GameObject.Instantiate(Prefab) as GameObject;
			RewardPetBar.transform.parent = CollectionRewardRoot.transform;
			RewardPetBar.transform.localPosition = new Vector3(0, 0, 0);
			RewardPetBar.transform.localRotation = Quaternion.identity;
			RewardPetBar.transform.localScale = Vector3.one;
		}

		// 완성일 경우 버튼 모습이 없도록
		if (UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE && p_Success == true)
		{
			// The claim collider is active only when the row can be claimed and the view is not
			// COMPLETE.
			RewardCollider.SetActive(true);
		}
		else
		{
			RewardCollider.SetActive(false);
		}

		// 아이템 타입
		if (p_CollectionInfo.Type == DS_ServerClient.DropItemType.ITEM)
		{
			RewardPetBar.SetActive(false);
			RewardItemBar.SetActive(true);

			// The shown amount comes from RESULT_COUNT.
			ItemData rewardItem = ItemData.CreateItem(p_CollectionInfo.DropItemName, 0, 1, 0, p_CollectionInfo.UIAmount);
			UIItemBar tempExchangeWindow = RewardItemBar.GetComponent<UIItemBar>();
			tempExchangeWindow.SetItemData(rewardItem, true);

			// The reward is not for sale, so the buy and sale price roots stay hidden.
			tempExchangeWindow.rubitOnBuyRoot.SetActive(false);
			tempExchangeWindow.rubitOnSaleRoot.SetActive(false);

			if (UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE)
			{
				if (m_IsSuccess == true)
				{
					// BG_Select marks a claimable row, BG a row still in progress, and BG_Disable
					// any row in the COMPLETE view.
					tempExchangeWindow.BG.SetActive(false);
					tempExchangeWindow.BG_Disable.SetActive(false);
					tempExchangeWindow.BG_Select.SetActive(true);
				}
				else
				{
					tempExchangeWindow.BG.SetActive(true);
					tempExchangeWindow.BG_Disable.SetActive(false);
					tempExchangeWindow.BG_Select.SetActive(false);				
				}
			}
			else
			{
				tempExchangeWindow.BG.SetActive(false);
				tempExchangeWindow.BG_Disable.SetActive(true);
				tempExchangeWindow.BG_Select.SetActive(false);
			}
		}
		// 펫 타입
		else if (p_CollectionInfo.Type == DS_ServerClient.DropItemType.PET)
		{
			RewardItemBar.SetActive(false);
			RewardPetBar.SetActive(true);

			// Only a pet reward turns on the pet info button. SetTableId hides it again on every
			// rebind.
			PetData rewardPet = PetData.Create(p_CollectionInfo.DropItemName);
			UIPetBar tempExchangeWindow = RewardPetBar.GetComponent<UIPetBar>();
			tempExchangeWindow.SetPetData(rewardPet);

			// 도감 완료 버튼(펫정보) 표기
			m_petinfobutton.SetActive(true);
			tempExchangeWindow.expBar.gameObject.SetActive(false);
			tempExchangeWindow.rubitRoot.SetActive(false);
			// 펫 이름 출력 바를 켬
			tempExchangeWindow.m_nameroot.SetActive(true);

			if (UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE)
			{
				if (m_IsSuccess == true)
				{
					tempExchangeWindow.BG.SetActive(false);
					tempExchangeWindow.BG_Disable.SetActive(false);
					tempExchangeWindow.BG_Select.SetActive(true);
				}
				else
				{
					tempExchangeWindow.BG.SetActive(true);
					tempExchangeWindow.BG_Disable.SetActive(false);
					tempExchangeWindow.BG_Select.SetActive(false);				
				}
			}
			else
			{
				tempExchangeWindow.BG.SetActive(false);
				tempExchangeWindow.BG_Disable.SetActive(true);
				tempExchangeWindow.BG_Select.SetActive(false);
			}
		}
	}

	// 답이 왔을 경우 처리 : 현재 보상물 보내기 답변만 처리.
	private void OnAnsPacket(Session.RecvPacket ans)
	{
		// 도감 보상 응답이 아니면 무시
		if (ans.ID != 1068)
			return;

		// Any result other than SUCCESS is shown through the shared error message.
		RewardCollectionRetPacket p_Packet =  ans.PacketObject.ToObject<RewardCollectionRetPacket>();
		if (p_Packet.Result == DS_ServerClient.ContentsErrorCode.SUCCESS)
		{
			// 도감 블록핑 정보 수정
			PlayerData.Instance.CollectionBitFlag.BitData[p_Packet.TableId]++;

			PlayerData.Instance.SaveDataToFile(false);
			base.gameObject.SendMessageUpwards("UpdateCompleteCollection", null, SendMessageOptions.DontRequireReceiver);	
		}
		else
		{
			DSUtil.ShowShareErrorMessage(p_Packet.Result);
		}
	}

	// Collection Table ID를 입력 할경우 Collection에 필요한 아이템 정보를 읽어 들인다.
	public static CollectionInfoEX[] GetCollectionInfo(int p_CollectionTableID, ref bool p_IsSuccess)
	{
		Collection_Data recipe = DSTableDB.Collection.rowsByID[p_CollectionTableID];

		// 현재 레시피에 유효한 값이 몇개인지 확인한다
		int tempRecordCrystalCount = 0;
		// "0" marks an unused material slot. The array length is the number of other entries, and
		// slots 0 to count-1 are read, so the used entries must come first.
		foreach (string tempName in recipe.BASE)
		{
			if (tempName != "0")
				tempRecordCrystalCount++;
		}

		// 결과값 배열
		CollectionInfoEX[] p_CollectionInfos = new CollectionInfoEX[tempRecordCrystalCount];

		// 도감을 만족시키는가 테스트 용
		p_IsSuccess = true;
		for (int i = 0; i < tempRecordCrystalCount; i++)
		{
			p_CollectionInfos[i] = GetBaseCollection(p_CollectionTableID, i, ref p_IsSuccess);
		}
		return p_CollectionInfos;
	}

	// 보상 목록 읽기
	private CollectionInfoEX GetRewardCollection(int p_CollectionTableID)
	{
		CollectionInfoEX p_CollectionInfo = new CollectionInfoEX();

		// 레시피 데이터를 읽는다
		Collection_Data recipe = DSTableDB.Collection.rowsByID[p_CollectionTableID];


		// A reward whose name contains "PET_" is treated as a pet. Everything else is treated as
		// an item.
		if (recipe.RESULT.Contains("PET_") == true)
		{
			p_CollectionInfo.Type = DS_ServerClient.DropItemType.PET;
		}
		else
		{
			p_CollectionInfo.Type = DS_ServerClient.DropItemType.ITEM;
		}

		p_CollectionInfo.UIMaxAmount = (int)recipe.RESULT_COUNT;
		p_CollectionInfo.UIAmount = (int)recipe.RESULT_COUNT;
		p_CollectionInfo.DropItemName = recipe.RESULT;

		return p_CollectionInfo;
	}

	public CollectionInfoEX GetCurrentRewardCollection()
	{
		return GetRewardCollection(m_CollectionTableID);
	}

	// 보상 아이템 처리.
	public void SendCompleteCollection()
	{
		CollectionInfoEX TempCollectionInfo = GetCurrentRewardCollection();

		// 해당 타입의 인벤이 부족할 경우 아이템을 보낼 수 없음
		if (TempCollectionInfo.Type == DS_ServerClient.DropItemType.ITEM && !PlayerData.Instance.ItemInventoryExpansionCommon())
			return;

		if (TempCollectionInfo.Type == DS_ServerClient.DropItemType.PET && !PlayerData.Instance.PetInventoryExpansionCommon())
			return;

		// Reward 패킷 / 실물 아이템 보상
		RewardCollectionReqPacket l_Packet = new RewardCollectionReqPacket();
		l_Packet.TableId = m_CollectionTableID;
		bool l_Success = false;
		// Materials are recomputed at send time so the unique IDs match the current inventory. The
		// local success flag is not used.
		l_Packet.InfoArr = GetCollectionInfo(m_CollectionTableID, ref l_Success);
		// The reply comes back to OnAnsPacket through this gameObject.
		GALRALIX.Server.Send(l_Packet, this.gameObject);
	}

	// 베이스 조건 읽기
	private static CollectionInfoEX GetBaseCollection(int p_CollectionTableID, int p_BaseID, ref bool p_IsSuccess)
	{
		CollectionInfoEX p_CollectionInfo = new CollectionInfoEX();

		// Collection 데이터를 읽는다
		Collection_Data recipe = DSTableDB.Collection.rowsByID[p_CollectionTableID];

		p_CollectionInfo.DropItemName = recipe.BASE[p_BaseID];
		p_CollectionInfo.UIMaxAmount = (int)recipe.BASE_COUNT[p_BaseID];
		p_CollectionInfo.stagename = recipe.BASE_STAGE[p_BaseID];

		// 해당하는 펫이 있는가 표시한다
		if (recipe.BASE[p_BaseID].Contains("PET_") == true)
		{
			// 보유한 펫 리스트
			List<PetData> tempPets = new List<PetData>();

			// 아이템 타입
			p_CollectionInfo.Type = DS_ServerClient.DropItemType.PET;

			// 펫의 등급
			int tempGrade = (int)DSTableDB.Pet.rowsByNAME[recipe.BASE[p_BaseID]].GRADE;

			// 장착하지 않은 같은 이름, 같은 등급의 펫 찾아내기
			foreach (PetData p_data in PlayerData.Instance.PetInventory)
			{
				// Only unequipped pets with the same name and the same grade as the table entry
				// count.
				if (p_data.Name != recipe.BASE[p_BaseID]) continue;

				if ((int)p_data.m_grade != tempGrade) continue;

				if (PlayerData.Instance.IsEquipedPet(p_data)) continue;

				tempPets.Add(p_data);
			}

			// 보유한 펫이 필요한 수량보다 적은가
			if ((int)recipe.BASE_COUNT[p_BaseID] > tempPets.Count)
			{
				p_IsSuccess = false;
			}
			else if ((int)recipe.BASE_COUNT[p_BaseID] < tempPets.Count)
			{
				// 펫 정렬
				tempPets.Sort(CompareCollectionPet);
			}

			// UI 아이디
			for (int i = 0; i < (int)recipe.BASE_COUNT[p_BaseID]; i++)
			{
				if (tempPets.Count > i)
				{
					// UIDList never holds more than BASE_COUNT entries, so UIAmount is the number
					// held, capped at the need.
					p_CollectionInfo.UIDList.Add((int)tempPets[i].UniqueId);
				}
			}

			p_CollectionInfo.UIAmount = p_CollectionInfo.UIDList.Count;
			// Amount stays 0 for pets and unstackable items. For those, the count is the length of
			// UIDList.
			p_CollectionInfo.Amount = 0;
		}
		else
		{
			// 보유한 아이템 리스트
			List<ItemData> tempItems = new List<ItemData>();

			p_CollectionInfo.Type = DS_ServerClient.DropItemType.ITEM;

			// 스택형 아이템일 경우 스택이 가장 많은것으로 출력하고
			// 스택형이 아닌 아이템일 경우 개수가 조건을 넘지 못하면 실패로 처리한다
			bool p_Stackable = (int)DSTableDB.Item.rowsByNAME[recipe.BASE[p_BaseID]].MAX_STACK > 1 ? true : false;

			if (p_Stackable == true)
			{
				// Only the first unequipped matching stack is considered, because the loop breaks
				// after it.
				foreach (ItemData p_data in PlayerData.Instance.ItemInventory)
				{
					if (p_data.Name == recipe.BASE[p_BaseID])
					{
						// 장착중인가
						if (PlayerData.Instance.IsEquipItem((int)p_data.UniqueId) == true ||
							PlayerData.Instance.IsEquipConsumeItem((int)p_data.UniqueId) == true)
						{
							continue;
						}

						tempItems.Add(p_data);

						// 스택이 조건을 만족시킬만큼은 되는가 확인
						if ((int)recipe.BASE_COUNT[p_BaseID] > (int)p_data.Amount)
						{
							p_IsSuccess = false;
						}

						// 아이템(스택형)은 첫번째 ID를 기록시키기
						p_CollectionInfo.UIDList.Add((int)tempItems[0].UniqueId);

						// 스택으로 해당 아이템의 스택이 Collectin 기준값보다 작을 경우 스택값으로만 재료를 제출한다
						p_CollectionInfo.Amount = Mathf.Min((int)p_data.Amount, p_CollectionInfo.UIMaxAmount);

						p_CollectionInfo.UIAmount = p_CollectionInfo.Amount;
						break;
					}
				}
			}
			else
			{
				// 장착하지 않은 아이템 찾아내기
				foreach (ItemData p_data in PlayerData.Instance.ItemInventory)
				{
					if (p_data.Name == recipe.BASE[p_BaseID])
					{
						// 장착중인가
						if (PlayerData.Instance.IsEquipItem((int)p_data.UniqueId) == true ||
							PlayerData.Instance.IsEquipConsumeItem((int)p_data.UniqueId) == true)
						{
							continue;
						}

						tempItems.Add(p_data);
					}
				}

				// 스택이 아닐경우 개수가 조건을 만족시키는지 확인
				if ((int)recipe.BASE_COUNT[p_BaseID] > tempItems.Count)
				{
					p_IsSuccess = false;
				}
				else if ((int)recipe.BASE_COUNT[p_BaseID] < tempItems.Count)
				{
					// 아이템 정렬
					tempItems.Sort(CompareCollectionItem);
				}

				// UId값 기록시키기
				for (int i = 0; i < (int)recipe.BASE_COUNT[p_BaseID]; i++)
				{
					if (tempItems.Count > i)
					{
						p_CollectionInfo.UIDList.Add((int)tempItems[i].UniqueId);
					}
				}

				// 스택이 없을 경우 리스트 카운트로 체크
				p_CollectionInfo.UIAmount = p_CollectionInfo.UIDList.Count;
				p_CollectionInfo.Amount = 0;
			}
		}

		// If nothing usable was found, the slot fails. This includes a stackable item with no
		// stack held.
		if (p_CollectionInfo.UIDList.Count == 0)
		{
			p_IsSuccess = false;
		}

		return p_CollectionInfo;
	}

	// 펫 정렬 비교
	private static int CompareCollectionPet(PetData x, PetData y)
	{
		// Ascending order, so the lowest grade, fewest fail points, lowest level and lowest EXP
		// come first.
		if (x.m_grade > y.m_grade)
			return 1;
		if (x.m_grade < y.m_grade)
			return -1;

		// 성장실패포인트, 합성주문연비(Temp), 레벨, 경험치 순으로 정렬한다
		if (x.BuildUpFailPoint > y.BuildUpFailPoint)
			return 1;
		if (x.BuildUpFailPoint < y.BuildUpFailPoint)
			return -1;

		int xTemp = 0;
		int yTemp = 0;

		if (xTemp > yTemp)
			return 1;
		if (xTemp < yTemp)
			return -1;

		if (x.m_level > y.m_level)
			return 1;
		if (x.m_level < y.m_level)
			return -1;

		if (x.m_EXP > y.m_EXP)
			return 1;
		if (x.m_EXP < y.m_EXP)
			return -1;

		return 0;
	}

	// 아이템 정렬 비교
	private static int CompareCollectionItem(ItemData x, ItemData y)
	{
		// Ascending order, so the lowest refine level and then the lowest EXP come first.
		if (x.RefineLevel > y.RefineLevel)
			return 1;
		if (x.RefineLevel < y.RefineLevel)
			return -1;

		if (x.EXP > y.EXP)
			return 1;
		if (x.EXP < y.EXP)
			return -1;

		return 0;
	}

	// 펫정보 버튼을 눌렀을 경우 처리
	void OnClickPetInfo() // 펫정보 버튼을 누를 경우 펫 상세 정보 표시하기
	{
		// Uses the reward of the row currently bound.
		CollectionInfoEX p_CollectionInfo = GetRewardCollection(m_CollectionTableID);

		if (p_CollectionInfo.Type != DS_ServerClient.DropItemType.PET)
		{
			return;
		}

		PetData p_Pet = PetData.Create(p_CollectionInfo.DropItemName);

		if (p_Pet == null)
		{
			return;
		}

		UIPetInfomation.Init(UIPetInfomation.Mode.GUIDE, p_Pet, null, null);
		GALRALIX.UI.PushPage("Pet_Info");
	}
}
