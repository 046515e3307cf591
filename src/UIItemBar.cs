/*
 * Fills one item row of the UI from an ItemData: an icon child created on demand, a grade-colored
 * name, an optional refine level, prices, up to four stat lines and a category label. SetItemData
 * runs these sections in order, and some categories return early in the middle, so the later
 * sections leave their labels as they were. Stat colors compare against an item kept by
 * SetItemDataPrev, so that call has to come first for the comparison to show; without it every
 * stat stays white. SetItemDataEx reuses SetItemData and then hides both rubit price roots.
 */
using UnityEngine;

public class UIItemBar : UIItem
{
	public UILabel level;
	public UILabel nameLabel;
	public UIItemIcon itemIcon;
	public GameObject rubitOnBuyRoot;
	public GameObject rubitOnSaleRoot;
	public UILabel rubitOnBuy;
	public UILabel rubitOnSale;

	public UILabel stat0;
	public UILabel stat1;
	public UILabel stat2;
	public UILabel stat3;
	public UILabel type;

	public GameObject itemIconRoot;
	public GameObject itemIconPrefab;

	public GameObject BG;
	public GameObject BG_Select;
	public GameObject BG_Disable;

	public GameObject inforoot;
	public UILabel description;

	public GameObject magicstoneroot;
	public GameObject cashroot;
	public UILabel magicstone;
	public UILabel cash;

	private ItemData data;
	/// <summary>
	/// Comparison item for stat coloring. It stays set across SetItemData calls until
	/// SetItemDataPrev replaces it, and null makes every difference zero.
	/// </summary>
	private ItemData dataPrev;

	public override ItemData GetItemData()
	{
		return data;
	}

	/// <summary>
	/// The icon is created from the prefab on first use only, so later calls reuse it. A null item
	/// clears the name, hides the level and blanks the prices and stats.
	/// </summary>
	public override void SetItemData( ItemData _data, bool bDisableMaxCount = false )
	{
		data = _data;

		// A field already assigned in the inspector skips creation entirely. The new instance is
		// parented under itemIconRoot, and its local transform is reset so it sits at the root's
		// origin at unit scale.
		if ( !itemIcon ) {
			GameObject obj = Instantiate( itemIconPrefab ) as GameObject;
			obj.transform.parent = itemIconRoot.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			itemIcon = obj.GetComponent<UIItemIcon>();
		}

		// The icon is passed the item before any null check, so a null item reaches it too.
		itemIcon.SetItemData(data, bDisableMaxCount);

		if (data == null) {
			nameLabel.text = string.Empty;
		}
		else {
			string gradeColor = DSUtil.GetItemGradeColor(data.ItemGrade);
			// The grade color prefix opens a color tag and "[-]" closes it, so only the name is
			// tinted.
			nameLabel.text = gradeColor + data.StringName + "[-]";
		}

		if( level != null ) {
			// Only items that can be refined past level 1 show the level; level 3 of 10, for
			// example, gives "Lv. 3 / 10". A null item hides the label.
			if (data != null && data.MaxRefineLevel > 1 ) {
				level.gameObject.SetActive(true);
				level.text = "Lv. " + data.level.ToString () + " / " + data.maxlevel.ToString ();
			}
			else {
				level.gameObject.SetActive(false);
			}
		}



		// Each category branch below sets which of stat0..stat3, type and description are visible.
		// RUBIT, the point types and MAGICSTONE return at once, so the price, stat and type text
		// sections never run for them and those labels keep earlier text.
		if (data != null && data.ItemCategory == DS_ServerClient.ItemCategory.RUBIT) {
			rubitOnSaleRoot.SetActive(false);
			stat0.gameObject.SetActive (true);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);
			// The n0 format adds group separators and no decimals, so an Amount of 12345 shows as
			// "12,345" in comma cultures, followed by the rubit word.
			stat0.text = string.Format("{0:n0} {1}", (int)data.Amount, DSStr.Get(DSStrID.STR_RUBIT));
			itemIcon.count.gameObject.SetActive(false);
			description.gameObject.SetActive(false);
			return;
		}
		else if( data != null && (data.ItemCategory == DS_ServerClient.ItemCategory.A_POINT || data.ItemCategory == DS_ServerClient.ItemCategory.R_POINT) ) {
			rubitOnSaleRoot.SetActive(false);
			stat0.gameObject.SetActive (true);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);
			stat0.text = string.Format("{0:n0}", (int)data.Amount);
			itemIcon.count.gameObject.SetActive(false);
			description.gameObject.SetActive(false);
			return;
		}
		else if (data != null && data.ItemCategory == DS_ServerClient.ItemCategory.MAGICSTONE) {
			rubitOnSaleRoot.SetActive(false);
			stat0.gameObject.SetActive (true);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);
			stat0.text = DSUtil.OutputString(DSTableDB.Item.rowsByNAME[data.Name].STRING_DESC, StringTableType.ITEM);
			description.gameObject.SetActive(false);
			return;
		}
		else if (data != null && data.ItemCategory == DS_ServerClient.ItemCategory.CASH) {
			rubitOnSaleRoot.SetActive(false);

			stat0.gameObject.SetActive(false);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);

			description.gameObject.SetActive (true);
			description.text = data.GetUsingItemDescription ();
			itemIcon.count.gameObject.SetActive(false);
		}
		else if( data != null && ( data.ItemCategory == DS_ServerClient.ItemCategory.STAMINA || data.ItemCategory == DS_ServerClient.ItemCategory.STAMINA_POINT ) ) {
			rubitOnSaleRoot.SetActive(false);

			stat0.gameObject.SetActive(false);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);

			description.gameObject.SetActive (true);
			description.text = data.GetUsingItemDescription ();
		}
		else if (data != null && data.ItemCategory == DS_ServerClient.ItemCategory.CHANGE_FACE) {
			rubitOnSaleRoot.SetActive(true);

			stat0.gameObject.SetActive(false);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);

			description.gameObject.SetActive (true);
			description.text = data.GetUsingItemDescription ();
		}
		else if ( data != null && data.ItemCategory == DS_ServerClient.ItemCategory.GACHA ) {
			rubitOnSaleRoot.SetActive(false);

			stat0.gameObject.SetActive(false);
			stat1.gameObject.SetActive(false);
			stat2.gameObject.SetActive(false);
			stat3.gameObject.SetActive(false);
			type.gameObject.SetActive(false);

			description.gameObject.SetActive(true);
			description.text = data.GetUsingItemDescription();
		}
		else {
			rubitOnSaleRoot.SetActive(true);
			stat0.gameObject.SetActive(true);
			stat1.gameObject.SetActive(true);
			stat2.gameObject.SetActive(true);
			stat3.gameObject.SetActive(true);
			type.gameObject.SetActive(true);

			description.gameObject.SetActive (false);
		}

		// A null item blanks both rubit labels. Unity's implicit bool check skips label references
		// that are unassigned.
		if (data == null) {
			if ( rubitOnBuy ) {
				rubitOnBuy.text = string.Empty;
			}
			
			if ( rubitOnSale ) {
				rubitOnSale.text = string.Empty;
			}
		} else if (data.ItemCategory == DS_ServerClient.ItemCategory.CASH) {
			Sale_Cash_Data sale_Cash = null;
			if( DSTableDB.Sale_Cash.rowsByNAME.TryGetValue(data.Name, out sale_Cash) )
			{
				if( sale_Cash.COST_TYPE == "CASH" ) {
					magicstoneroot.SetActive( false );
					cashroot.SetActive( true );
					rubitOnBuyRoot.SetActive( false );
					rubitOnSaleRoot.SetActive( false );
					cash.text = string.Format("{0:n0}", System.Convert.ToInt32(sale_Cash.COST_AMOUNT));
				}
				else if( sale_Cash.COST_TYPE == "MAGICSTONE" ) {
					magicstoneroot.SetActive( true );
					cashroot.SetActive( false );
					rubitOnBuyRoot.SetActive( false );
					rubitOnSaleRoot.SetActive( false );
					magicstone.text = string.Format("{0:n0}", System.Convert.ToInt32(sale_Cash.COST_AMOUNT));
				}
			}
		} else {
			// Other items show their buy and sell prices in rubit, formatted with group
			// separators.
			magicstoneroot.SetActive( false );
			cashroot.SetActive( false );
			if ( rubitOnBuy ) {
				rubitOnBuy.text = string.Format("{0:n0}", data.GetRubitBuy());
			}
			
			if ( rubitOnSale ) {
				rubitOnSale.text = string.Format("{0:n0}", data.GetRubitSale());
			}
		}

		if (data == null) {
			stat0.text = string.Empty;
			stat1.text = string.Empty;
			stat2.text = string.Empty;
			stat3.text = string.Empty;
		}
		else if (data.ItemCategory == DS_ServerClient.ItemCategory.POTION || data.ItemCategory == DS_ServerClient.ItemCategory.COLLECT) {
			string description = data.GetUsingItemDescription();

			stat0.text = description;

			stat1.text = string.Empty;
			stat2.text = string.Empty;
			stat3.text = string.Empty;
		}
		else {
			// Stats are collected in a fixed order (attack, defence, accuracy, evade, HP, block,
			// absorb) and only positive ones are added, so each label shows whatever lands at its
			// position.
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();

			// The attack line appears when max plus base attack is positive. NONE, ONEHAND and
			// TWOHAND show DPTAttack, colored by the difference from dataPrev's DPTAttack; 50
			// against a previous 40 gives +10 and green. Other categories show m_ATK through
			// MakeStatText.
			if (data.m_MaxATK + data.m_ATK > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_ATTACK", StringTableType.UI) + ": ";

				if (data.ItemCategory == DS_ServerClient.ItemCategory.NONE || data.ItemCategory == DS_ServerClient.ItemCategory.ONEHAND || data.ItemCategory == DS_ServerClient.ItemCategory.TWOHAND) {
					int diff = dataPrev != null ? data.DPTAttack - dataPrev.DPTAttack : 0;
					string colorCode = "[ffffff]";
					if (diff > 0)
						colorCode = "[00ff00]";
					else if (diff < 0)
						colorCode = "[ff0000]";
					else
						colorCode = "[ffffff]";

					string _text1 = string.Format ("{0}{1}{2}[-]", title, colorCode, data.DPTAttack);
					texts.Add (_text1);
				}
				else {
					texts.Add(MakeStatText(title, data.m_ATK, dataPrev != null ? data.m_ATK - dataPrev.m_ATK : 0));
				}
			}

			if (data.m_DEF > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_DEFENCE", StringTableType.UI) + ": ";
				texts.Add(MakeStatText(title, data.m_DEF, dataPrev != null ? data.m_DEF - dataPrev.m_DEF : 0));
			}
			
			if (data.m_ACC > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_ACCURACY", StringTableType.UI) + ": ";
				texts.Add(MakeStatText(title, data.m_ACC, dataPrev != null ? data.m_ACC - dataPrev.m_ACC : 0));
			}

			if (data.m_Evade > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_EVADE", StringTableType.UI) + ": ";
				texts.Add(MakeStatText(title, data.m_Evade, dataPrev != null ? data.m_Evade - dataPrev.m_Evade : 0));
			}

			if (data.m_HP > 0) {
				texts.Add(MakeStatText("HP: ", data.m_HP, dataPrev != null ? data.m_HP - dataPrev.m_HP : 0));
			}

			if (data.m_BLK > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_BLOCK", StringTableType.UI) + ": ";
				texts.Add(MakeStatText(title, data.m_BLK, dataPrev != null ? data.m_BLK - dataPrev.m_BLK : 0));
			}

			if (data.m_DR > 0) {
				string title = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_ABSORB", StringTableType.UI) + ": ";
				texts.Add(MakeStatText(title, data.m_DR, dataPrev != null ? data.m_DR - dataPrev.m_DR : 0));
			}

			// Only the first four collected lines appear. With six positive stats the last two are
			// dropped; with two, stat2 and stat3 are blanked.
			DisplayStat(stat0, texts, 0);
			DisplayStat(stat1, texts, 1);
			DisplayStat(stat2, texts, 2);
			DisplayStat(stat3, texts, 3);
		}

		// ONEHAND, DAGGER and TWOHAND append the attack turn count; an m_ATKTurn of 2 gives the
		// category word, then "(2", the turn word and ")". Shield, chest, leg, accessory and
		// potion show only the category word, and every other category is blank.
		if (data == null)
		{
			type.text = string.Empty;
		}
		else {
			switch(data.ItemCategory)
			{
			case DS_ServerClient.ItemCategory.NONE:
				type.text = string.Empty;
				break;
			case DS_ServerClient.ItemCategory.ONEHAND:
				string text2 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_ONEHAND", StringTableType.UI);
				text2 += string.Format("({0}{1})",data.m_ATKTurn,DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_TURN", StringTableType.UI));
				type.text = text2;
				break;
			case DS_ServerClient.ItemCategory.DAGGER:
				string text3 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_DAGGER", StringTableType.UI);
				text3 += string.Format("({0}{1})",data.m_ATKTurn,DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_TURN", StringTableType.UI));
				type.text = text3;
				break;
			case DS_ServerClient.ItemCategory.TWOHAND:
				string text4 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_TWOHAND", StringTableType.UI);
				text4 += string.Format("({0}{1})",data.m_ATKTurn,DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_TURN", StringTableType.UI));
				type.text = text4;
				break;
			case DS_ServerClient.ItemCategory.SHIELD:
				string text5 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_SHIELD", StringTableType.UI);
				type.text = text5;
				break;
			case DS_ServerClient.ItemCategory.CHEST:
				string text6 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_CHEST", StringTableType.UI);
				type.text = text6;
				break;
			case DS_ServerClient.ItemCategory.LEG:
				string text7 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_LEG", StringTableType.UI);
				type.text = text7;
				break;
			case DS_ServerClient.ItemCategory.ACC:
				string text8 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_ACC", StringTableType.UI);
				type.text = text8;
				break;
			case DS_ServerClient.ItemCategory.POTION:
				string text9 = DSUtil.OutputString("STR_SCRIPT_ITEM_COMMON_CATEGORY_POTION", StringTableType.UI);
				type.text = text9;
				break;
			default:
				type.text = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// Gives the same display as SetItemData, then hides both rubit price roots whatever that call
	/// chose, including after its early returns.
	/// </summary>
	public void SetItemDataEx( ItemData _data, bool bDisableMaxCount )
	{
		SetItemData ( _data, bDisableMaxCount );

		rubitOnBuyRoot.SetActive( false );
		rubitOnSaleRoot.SetActive( false );
	}

	/// <summary>
	/// Must be called before SetItemData for the stat differences to use this item. SetItemData
	/// does not clear it.
	/// </summary>
	public void SetItemDataPrev( ItemData _data )
	{
		dataPrev = _data;
	}

	/// <summary>
	/// Wraps val in a color tag chosen by the sign of diff: green above zero, red below, white at
	/// zero. For title "HP: ", val 120 and diff 20 the result is "HP: [00ff00]120[-]".
	/// </summary>
	private string MakeStatText(string title, int val, int diff)
	{
		string text = title;
		if (diff > 0)
			text += "[00ff00]";
		else if (diff < 0)
			text += "[ff0000]";
		else
			text += "[ffffff]";

		text += val + "[-]";
		return text;
	}

	/// <summary>
	/// Shows the i-th collected line. It blanks the label when the list has fewer than i+1 entries
	/// and does nothing for an unassigned label.
	/// </summary>
	private void DisplayStat(UILabel label, System.Collections.Generic.List<string> texts, int i)
	{
		if (label == null)
			return;

		if (i >= texts.Count)
		{
			label.text = string.Empty;
			return;
		}

		label.text = texts[i];
	}
}
