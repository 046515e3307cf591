using UnityEngine;
using TABLE;

/// <summary>
/// One material slot inside a collection row.
/// </summary>
public class UICollectionIcon : MonoBehaviour
{
	// 구매 완료 시 켜져야 할 것
	public GameObject Acquire;

	// 구매 불가능 하다면 켜져야 할 것
	public GameObject Disable;

	// 구매 준비 됐을때 켜질 것
	public GameObject Glow;

	// 숫자 표기
	public UILabel Count;

	// 이미지
	public UITexture Image;

	// 정보
	public CollectionInfoEX CollectionInfoEXData;
	
	// 오브 이미지
	public UISprite bgC;
	public UISprite bgR;
	public UISprite bgL;
	public UISprite bgU;

	void Start ()
	{
		return;
	}

	void Update ()
	{
		return;
	}

	// 도감 정보 세팅 : 출력물을 가진 도감 정보를 넣을 경우 Texture 출력 / null를 입력 할경우 무시.
	public void SetCollectionInfo(CollectionInfoEX p_CollectionInfo)
	{
		// A null argument is ignored, so the previous data and visuals stay as they were.
		if (p_CollectionInfo == null)
			return;

		// 데이터를 기억시킴
		CollectionInfoEXData = p_CollectionInfo;

		// 모두 숨김처리
		if (Glow)
		{
			Glow.gameObject.SetActive(false);
		}

		if (Acquire)
		{
			Acquire.gameObject.SetActive(false);
		}

		if (Disable)
		{
			// 재료가 없을 경우나 도감 완성후일 경우 Disable
			if ((CollectionInfoEXData.UIAmount == 0 && UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE) ||
				UICollection.SelectedFilter == UICollection.CollectionFilter.COMPLETE)
			{
				Disable.gameObject.SetActive(true);
			}
			else
			{
				Disable.gameObject.SetActive(false);
			}
		}

		// 숫자 표시
		if (Count)
		{
			if (UICollection.SelectedFilter == UICollection.CollectionFilter.COMPLETE)
			{
				// The COMPLETE view always shows a full count, for example 5/5, whatever is held
				// now.
				Count.text = string.Format("{0}/{1}", CollectionInfoEXData.UIMaxAmount, CollectionInfoEXData.UIMaxAmount);
			}
			else
			{
				Count.text = string.Format("{0}/{1}", CollectionInfoEXData.UIAmount, CollectionInfoEXData.UIMaxAmount);
			}
		}

		// 글로우 표시
		if (Glow)
		{
			// 보유한 재료의 수량이 도감에서 지정한 수량과 같을때
			if (UICollection.SelectedFilter != UICollection.CollectionFilter.COMPLETE && CollectionInfoEXData.UIAmount == CollectionInfoEXData.UIMaxAmount)
			{
				Glow.SetActive(true);
			}
			else
			{
				Glow.SetActive(false);
			}
		}

		// UI 출력 갱신
		UpdateUI();
	}

	/// <summary>
	/// Updates the UI.
	/// </summary>
	private void UpdateUI()
	{
		// 텍스처 출력 업데이트
		if (Image)
		{
			// 기본 이미지는 일반 등급 아이템으로
			string tempGrade = "COMMON";
			Texture tempTexture = null;
			string TextureName = string.Empty; 
			ResourceType TextureType;
			if (CollectionInfoEXData.Type == DS_ServerClient.DropItemType.ITEM)
			{
				// 아이템 이름 입력
				TextureName = DSTableDB.Item.rowsByNAME[CollectionInfoEXData.DropItemName].ICON_MALE;
				TextureType = ResourceType.ITEM_ICON;
				tempGrade = DSTableDB.Item.rowsByNAME[CollectionInfoEXData.DropItemName].GRADE;
			}
			else
			{
				TextureName = DSTableDB.Pet.rowsByNAME[CollectionInfoEXData.DropItemName].ICON;
				TextureType = ResourceType.MONSTER_ICON;
			}

			// 이미지 불러옴
			if (!string.IsNullOrEmpty(TextureName))
			{
				// A missing texture is logged and the image is hidden below.
				tempTexture = ResourceMgr.Instance.LoadData(TextureName, TextureType) as Texture;
				if (tempTexture == null)
				{
					Log.Important(Log.Category.GUI, "texture does not exist: " + TextureName);
				}
			}
			else
			{
				// 텍스처 객체 만들지 않고 임시로 블랭크로 대체
				tempTexture = Resources.Load("UI/Texture/icon_slot_blank") as Texture;
			}

			// 텍스처를 출력
			if (tempTexture)
			{
				Image.gameObject.SetActive(true);
				Image.mainTexture = tempTexture;
				Image.MakePixelPerfect();
				Image.MarkAsChanged();
			}
			else
			{
				Image.gameObject.SetActive(false);
			}

			// 등급 표시 초기화
			bgC.gameObject.SetActive(true);
			bgR.gameObject.SetActive(false);
			bgL.gameObject.SetActive(false);
			bgU.gameObject.SetActive(false);

			// 등급 표시 활성/비활성
			bgC.gameObject.SetActive("COMMON" == tempGrade);
			bgR.gameObject.SetActive("RARE" == tempGrade);
			bgL.gameObject.SetActive("LEGEND" == tempGrade);
			bgU.gameObject.SetActive("UNIQUE" == tempGrade);
		}

		return;
	}
}
