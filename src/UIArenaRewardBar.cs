/*
 * A reward row that creates both an item icon and a pet icon under RewardIconRoot in Awake, then
 * shows whichever matches the reward type. Raid rewards named by string are resolved into a
 * DropItemExDesc and go through the same SetRewardData path. Clicking passes the stored data up to
 * any ancestor handler.
 */
using UnityEngine;
using DS_ServerClient;

/// <summary>
/// 報酬シーン用の要素
/// </summary>
public class UIArenaRewardBar : MonoBehaviour {

	// 報酬が入るFrame
	public GameObject RewardIconRoot;
	// 個数
	public UILabel m_count;
	// 名称
	public UILabel m_name;
	// 報酬アイコン（アイテム）
	UIItemIcon m_itemicon = null;
	// 報酬アイコン（ペット）
	UIPetIcon m_peticon = null;

	public GameObject m_randomicon;
	public UITexture m_randomtexture;

	public GameObject m_cleared;		// 到達状態
	public UISprite m_bg;				// バナー

	// 外割り要素
	private DropItemExDesc m_data = null;

	/// <summary>
	/// Both icons must exist before SetRewardData runs; they are reused on every later call.
	/// </summary>
	private void Awake () {
		// アイテムアイコンを生成
		GameObject dropIcon = Resources.Load("UI/Prefab/ItemIcon") as GameObject;
		GameObject go = Instantiate(dropIcon) as GameObject;
		
		// アイテム報酬生成
		go.transform.parent        = RewardIconRoot.transform;
		go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale    = Vector3.one;
		m_itemicon = go.GetComponent<UIItemIcon>();
		
		// ペットアイコンを生成
		GameObject petIcon = Resources.Load("UI/Prefab/PetIcon") as GameObject;
		GameObject petgo = Instantiate(petIcon) as GameObject;
		
		// ペット報酬生成
		petgo.transform.parent        = RewardIconRoot.transform;
		petgo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		petgo.transform.localRotation = Quaternion.identity;
		petgo.transform.localScale    = Vector3.one;
		m_peticon = petgo.GetComponent<UIPetIcon>();
	}
	
	// アプリリスト用の報酬設定関数
	public void SetRewardData(DropItemExDesc data) {
		m_data = data;
		int itemCount = data.Amount;
		// Stays "?" when the type is NONE or unhandled.
		string name = "?";

		// The question texture is loaded on every call, whatever the type.
		m_randomtexture.mainTexture = ResourceMgr.Instance.LoadData("0001ICON_E1_QUESTION_01", ResourceType.MONSTER_ICON) as Texture;
		// For NONE the icons keep whatever visibility the last call left.
		if (data.Type != DropItemType.NONE) {
			m_itemicon.gameObject.SetActive (data.Type == DropItemType.ITEM);
			m_peticon.gameObject.SetActive (data.Type == DropItemType.PET);
			if (m_randomicon != null) {
				m_randomicon.SetActive (data.Type == DropItemType.DROPGROUP);
			}
			switch (data.Type) {
			case DropItemType.PET: {
				PetData petData = PetData.Create(data.Id);
				name = petData.StringName;
				m_peticon.SetPetData (petData);
				break;
			}
			case DropItemType.ITEM: {
				ItemData itemData = ItemData.CreateItem (data.Id, 0, 1, 0, 1);
				name = itemData.StringName;
				m_itemicon.SetItemData (itemData, false);
				break;
			}
			case DropItemType.DROPGROUP: {
				// For drop groups, Desc is a string-table key.
				name = DSUtil.OutputString (data.Desc, StringTableType.NORMAL);
				break;
			}
			default: {
				break;
			}
			}
		}

		m_name.text = name;
		// The amount is shown even when the type is NONE.
		UILabelFormat.Format(m_count, itemCount);
	}

	public void SetRaidRewardData(string reward, int amount, bool random, string randomstring, bool cleared) {
		DropItemExDesc data = new DropItemExDesc();

		m_cleared.SetActive(cleared);
		m_bg.spriteName = cleared ? "banner_event_001" : "banner_blue_001";
		
		// Type stays NONE when the reward is not random and the name is found in neither table.
		data.Type = DropItemType.NONE;
		data.Amount = amount;
		if (random) {
			data.Type = DropItemType.DROPGROUP;
			data.Desc = randomstring;
		} else {
			Item_Data itemData;
			// The item table is checked first, so a name present in both resolves to an item.
			if (DSTableDB.Item.rowsByNAME.TryGetValue(reward, out itemData)) {
				data.Type = DropItemType.ITEM;
				data.Id = (int) itemData.ID;
			} else {
				Pet_Data petData;
				if (DSTableDB.Pet.rowsByNAME.TryGetValue(reward, out petData)) {
					data.Type = DropItemType.PET;
					data.Id = (int) petData.ID;
				}
			}
		}
		SetRewardData(data);
	}

	// 押したときに親にメッセージを送る（親は自身でOnカスタムイベントを探す）
	void OnClick() {
		SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12_SelectItem");
		// m_data is null until SetRewardData has run. DontRequireReceiver avoids an error when no
		// ancestor handles the message.
		SendMessageUpwards("OnArenaRewardClicked", m_data, SendMessageOptions.DontRequireReceiver);
	}
}
