using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DS_ServerClient;

/// <summary>
/// Shared helpers: localized strings, class and grade lookups, list comparers and child object
/// handling.
/// </summary>
public static class DSUtil
{
	const string SERVER_STRING_PREFIX = "@str:";

	public static string Clipboard { get; set; }

	public static bool IsTutorialRunning
	{
		get { return UISystemPage.Instance.m_tutorial.IsRunning; }
	}

	#region String
	static Dictionary<string, DSStringData> GetStringTable(StringTableType type)
	{
		switch (type)
		{
		case StringTableType.NORMAL:	return TableDataMgr.Instance.StringTable;
		case StringTableType.ITEM:		return TableDataMgr.Instance.ItemStringTable;
		case StringTableType.SKILL:		return TableDataMgr.Instance.SkillStringTable;
		default:						return TableDataMgr.Instance.UIStringTable;
		}
	}

	static string GetLanguageString(DSStringData data)
	{
		return data.STRING[(int)GameOption.Instance.SelectLanguage];
	}

	/// <summary>
	/// The text of the key in the selected language. UI keys are stored upper-cased. A key the
	/// table lacks comes back unchanged.
	/// </summary>
	public static string OutputString(this string key, StringTableType type)
	{
		DSStringData data;
		if (key != null && GetStringTable(type).TryGetValue(type == StringTableType.UI ? key.ToUpper() : key, out data))
			return GetLanguageString(data);

		return key;
	}

	public static string OutputString(string key)
	{
		return OutputString(key, StringTableType.UI);
	}

	/// <summary>
	/// Looks the text up by the row ID instead of the name; an ID the table lacks comes back as
	/// its number.
	/// </summary>
	public static string OutputString(int id, StringTableType type)
	{
		foreach (DSStringData data in GetStringTable(type).Values)
		{
			if (data.ID == id)
				return GetLanguageString(data);
		}

		return id.ToString();
	}

	/// <summary>
	/// Server text of the form "@str:id,arg,..." is the string-table entry id formatted with the
	/// arguments; any other text is shown as sent.
	/// </summary>
	public static string GetServerString(string text)
	{
		if (text == null || !text.StartsWith(SERVER_STRING_PREFIX))
			return text;

		string[] param = text.Substring(SERVER_STRING_PREFIX.Length).Split(',');
		string msg = OutputString(int.Parse(param[0]), StringTableType.NORMAL);
		if (param.Length > 1)
		{
			string[] args = new string[param.Length - 1];
			Array.Copy(param, 1, args, 0, args.Length);
			msg = string.Format(msg, args);
		}
		return msg;
	}

	/// <summary>
	/// Maps each value of the enum to prefix + name + postfix.
	/// </summary>
	public static Dictionary<int, string> GetEnumToString(Type enumType, string prefix, string postfix)
	{
		Dictionary<int, string> result = new Dictionary<int, string>();
		foreach (object value in Enum.GetValues(enumType))
		{
			int key = Convert.ToInt32(value);
			if (!result.ContainsKey(key))
				result.Add(key, prefix + Enum.GetName(enumType, value) + postfix);
		}
		return result;
	}

	public static string OuputShareErrorString(ContentsErrorCode code)
	{
		string key;
		if (ServerMgr.Instance.GetServerErrorMessageKey().TryGetValue((int)code, out key))
			return OutputString(key, StringTableType.UI);

		return code.ToString();
	}

	public static void ShowShareErrorMessage(ContentsErrorCode code)
	{
		GALRALIX.UI.ShowDialog(UIDialog.Type.OK, OuputShareErrorString(code), true, null);
	}

	/// <summary>
	/// The memo is stored in a comma separated save file, so it is written as Base64 of its UTF-8
	/// bytes.
	/// </summary>
	public static string encode(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
	}

	public static string decode(string text)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(text));
	}

	public static T ParseEnum<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value.Trim(), true);
	}

	/// <summary>
	/// The tier's name from the arena table and the rank, each shown as at least 1.
	/// </summary>
	public static string GetArenaTierRankText(short tier, short rank)
	{
		if (tier <= 0)
			tier = 1;
		if (rank <= 0)
			rank = 1;

		return string.Format("{0} {1}", OutputString(DSTableDB.Arena.rowsByTIER[tier].STRING, StringTableType.NORMAL), rank);
	}

	/// <summary>
	/// NGUI colour tag for the grade; the caller closes it with "[-]".
	/// </summary>
	public static string GetItemGradeColor(ItemGrade grade)
	{
		switch (grade)
		{
		case ItemGrade.RARE:	return "[4aa5ff]";
		case ItemGrade.LEGEND:	return "[c864ff]";
		case ItemGrade.UNIQUE:	return "[ffa500]";
		default:				return "[ffffff]";
		}
	}
	#endregion

	#region Class
	/// <summary>
	/// Table class names are the PetClass names (WAR, ROG, MAG), in any case. Anything else is WAR.
	/// </summary>
	public static PetClass Str2Class(string name)
	{
		PetClass result;
		if (name != null && Enum.TryParse(name.Trim(), true, out result) && result >= PetClass.WAR && result < PetClass.MAXCOUNT)
			return result;

		return PetClass.WAR;
	}

	/// <summary>
	/// The class of the item table row with this ID; WAR when no row has it.
	/// </summary>
	public static PetClass ItemID2Class(int itemId)
	{
		List<Item_Data> rows = DSTableDB.Item.SelectByID(itemId);
		return rows.Count > 0 ? Str2Class(rows[0].CLASS) : PetClass.WAR;
	}

	public static PetClass ItemID2Class(SharedItemData item)
	{
		return ItemID2Class(item.TableId);
	}

	/// <summary>
	/// The class this one beats: WAR beats ROG, ROG beats MAG, MAG beats WAR.
	/// </summary>
	public static PetClass NextClass(PetClass petclass)
	{
		return (PetClass)(((int)petclass + 1) % (int)PetClass.MAXCOUNT);
	}

	/// <summary>
	/// The class that beats this one.
	/// </summary>
	public static PetClass PrevClass(PetClass petclass)
	{
		return (PetClass)(((int)petclass + (int)PetClass.MAXCOUNT - 1) % (int)PetClass.MAXCOUNT);
	}

	public static string ClassSprName(PetClass petclass)
	{
		return "icon_class_" + petclass.ToString().ToLower();
	}

	/// <summary>
	/// Skill effect class filter: the effect applies to the class whose number is given.
	/// </summary>
	public static bool CheckPetClass(PetClass petclass, int classfilter)
	{
		return (int)petclass == classfilter;
	}
	#endregion

	#region Player
	/// <summary>
	/// Pet slots opened at the player's level, from the PC_Level_Up table.
	/// </summary>
	public static int GetOpenedPetSlot()
	{
		int level = PlayerData.Instance.m_level;
		int opened = 0;
		foreach (PC_Level_Up_Data data in DSTableDB.PC_Level_Up.rowsByLEVEL.Values)
		{
			if (data.LEVEL <= level && data.PET_SLOT > opened)
				opened = data.PET_SLOT;
		}
		return opened;
	}

	/// <summary>
	/// Sums the rank points of the equipped items (PC_RANK_POINT) and pets (PC_Rank_Point_Type by
	/// the pet's level), then returns the highest rank whose PC_Rank threshold for the player's
	/// level the sum reaches; D below all of them.
	/// </summary>
	public static string GetPowerRank(int level, List<ItemData> items, List<PetData> pets)
	{
		int point = 0;
		foreach (ItemData item in items)
		{
			if (item != null)
				point += item.m_tabledata.PC_RANK_POINT;
		}
		foreach (PetData pet in pets)
		{
			if (pet == null)
				continue;
			foreach (PC_Rank_Point_Type_Data type in DSTableDB.PC_Rank_Point_Type.SelectByNAME(pet.m_tabledata.PC_RANK_POINT_TYPE))
				point += type.LV[pet.m_level - 1];
		}

		PC_Rank_Data rank = DSTableDB.PC_Rank.rowsByLEVEL[level];
		for (int i = 0; i < rank.RANK.Length; i++)
		{
			if (point >= rank.RANK[i])
				return ((PowerRank)i).ToString();
		}
		return PowerRank.D.ToString();
	}

	public static void SlotIndexToEquipType(ItemSlotIndex slot, out ItemEquipType equipType, out ConsumeItemEquipType consumeType)
	{
		equipType = ItemEquipType.NONE;
		consumeType = ConsumeItemEquipType.NONE;
		switch (slot)
		{
		case ItemSlotIndex.PRIMARY:		equipType = ItemEquipType.PRIMARY; break;
		case ItemSlotIndex.SECONDARY:	equipType = ItemEquipType.SECONDARY; break;
		case ItemSlotIndex.UPPER:		equipType = ItemEquipType.CHEST; break;
		case ItemSlotIndex.LOWER:		equipType = ItemEquipType.LEGGINGS; break;
		case ItemSlotIndex.ACC1:		equipType = ItemEquipType.ACCESSORIES1; break;
		case ItemSlotIndex.ACC2:		equipType = ItemEquipType.ACCESSORIES2; break;
		case ItemSlotIndex.CONSUMABLE1:	consumeType = ConsumeItemEquipType.SLOT_1; break;
		case ItemSlotIndex.CONSUMABLE2:	consumeType = ConsumeItemEquipType.SLOT_2; break;
		case ItemSlotIndex.CONSUMABLE3:	consumeType = ConsumeItemEquipType.SLOT_3; break;
		case ItemSlotIndex.CONSUMABLE4:	consumeType = ConsumeItemEquipType.SLOT_4; break;
		case ItemSlotIndex.CONSUMABLE5:	consumeType = ConsumeItemEquipType.SLOT_5; break;
		}
	}

	/// <summary>
	/// True when a roll in [0, range) falls under rate.
	/// </summary>
	public static bool CheckDice(int range, int rate)
	{
		return UnityEngine.Random.Range(0, range) < rate;
	}
	#endregion

	#region Compare
	/// <summary>
	/// Inventory order chosen in the item sort window; ties go to the newest item first.
	/// </summary>
	public static int CompareItem(ItemData x, ItemData y)
	{
		int result = 0;
		switch (UIItemSortWindow.m_sorttype)
		{
		case ItemSortType.LOCK:		result = PlayerData.Instance.CheckLock(y).CompareTo(PlayerData.Instance.CheckLock(x)); break;
		case ItemSortType.CATEGORY:	result = x.ItemCategory.CompareTo(y.ItemCategory); break;
		case ItemSortType.UID_A:	result = ((int)x.UniqueId).CompareTo(y.UniqueId); break;
		case ItemSortType.LEVEL_D:	result = ((int)y.level).CompareTo(x.level); break;
		case ItemSortType.LEVEL_A:	result = ((int)x.level).CompareTo(y.level); break;
		case ItemSortType.RANK_D:	result = y.ItemGrade.CompareTo(x.ItemGrade); break;
		case ItemSortType.RANK_A:	result = x.ItemGrade.CompareTo(y.ItemGrade); break;
		}
		return result != 0 ? result : ((int)y.UniqueId).CompareTo(x.UniqueId);
	}

	/// <summary>
	/// Pet inventory order chosen in the pet sort window; ties go to the newest pet first.
	/// </summary>
	public static int ComparePet(PetData x, PetData y)
	{
		int result = 0;
		switch (UIPetSortWindow.m_sorttype)
		{
		case PetSortType.LOCK:		result = PlayerData.Instance.CheckLock(y).CompareTo(PlayerData.Instance.CheckLock(x)); break;
		case PetSortType.CATEGORY:	result = x.m_class.CompareTo(y.m_class); break;
		case PetSortType.UID_A:		result = ((int)x.UniqueId).CompareTo(y.UniqueId); break;
		case PetSortType.LEVEL_D:	result = ((int)y.m_level).CompareTo(x.m_level); break;
		case PetSortType.LEVEL_A:	result = ((int)x.m_level).CompareTo(y.m_level); break;
		case PetSortType.RANK_D:	result = ((int)y.m_grade).CompareTo(x.m_grade); break;
		case PetSortType.RANK_A:	result = ((int)x.m_grade).CompareTo(y.m_grade); break;
		}
		return result != 0 ? result : ((int)y.UniqueId).CompareTo(x.UniqueId);
	}

	/// <summary>
	/// Pet sets in their INDEX order, then by ID.
	/// </summary>
	public static int CompareAllPetSet(Pet_Set_Data x, Pet_Set_Data y)
	{
		int result = ((int)x.INDEX).CompareTo(y.INDEX);
		return result != 0 ? result : ((int)x.ID).CompareTo(y.ID);
	}

	/// <summary>
	/// Recommended sets in their REC_SET order, then as CompareAllPetSet.
	/// </summary>
	public static int CompareRecommendedPetSet(Pet_Set_Data x, Pet_Set_Data y)
	{
		int result = ((int)x.REC_SET).CompareTo(y.REC_SET);
		return result != 0 ? result : CompareAllPetSet(x, y);
	}
	#endregion

	#region GameObject
	/// <summary>
	/// The child at the path, or else the first descendant with that name, searched depth first.
	/// </summary>
	public static GameObject FindChild(this GameObject parent, string name)
	{
		Transform found = parent.transform.Find(name);
		if (found == null)
			found = FindDescendant(parent.transform, name);

		return found != null ? found.gameObject : null;
	}

	static Transform FindDescendant(Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
				return child;

			Transform found = FindDescendant(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static T FindChild<T>(this GameObject parent, string name) where T : Component
	{
		GameObject child = FindChild(parent, name);
		return child != null ? child.GetComponent<T>() : null;
	}

	/// <summary>
	/// The component on the object or its nearest ancestor that has one.
	/// </summary>
	public static T FindParent<T>(this GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
				return component;
		}
		return null;
	}

	public static List<GameObject> GetChildren(GameObject parent)
	{
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in parent.transform)
			children.Add(child.gameObject);
		return children;
	}

	public static void SetActiveChildren(this GameObject parent, bool active)
	{
		foreach (GameObject child in GetChildren(parent))
			child.SetActive(active);
	}

	public static void ClearChildren(GameObject parent)
	{
		foreach (GameObject child in GetChildren(parent))
			UnityEngine.Object.Destroy(child);
	}

	public static void ClearChildrenImmediate(GameObject parent)
	{
		foreach (GameObject child in GetChildren(parent))
			UnityEngine.Object.DestroyImmediate(child);
	}

	/// <summary>
	/// Keeps the first count children and destroys the rest.
	/// </summary>
	public static void CutChildren(GameObject parent, int count)
	{
		List<GameObject> children = GetChildren(parent);
		for (int i = count; i < children.Count; i++)
			UnityEngine.Object.DestroyImmediate(children[i]);
	}

	/// <summary>
	/// True when the object belongs to content a scene has registered (SceneContentRegister).
	/// </summary>
	public static bool IsRegisteredUI(GameObject go)
	{
		return FindParent<SceneContentRegister>(go) != null;
	}

	/// <summary>
	/// Instantiates the FX prefab under the parent at the local position; null when there is no
	/// such prefab.
	/// </summary>
	public static GameObject AddEffect(GameObject parent, string name, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject prefab = ResourceMgr.GetFxPrefab(name);
		if (prefab == null)
			return null;

		GameObject effect = (GameObject)UnityEngine.Object.Instantiate(prefab);
		effect.name = name;
		effect.transform.parent = parent.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(x, y, z);
		return effect;
	}

	/// <summary>
	/// Sets each renderer's material back to the shader of the same name, as loaded asset bundles
	/// need.
	/// </summary>
	public static void RefreshShader(GameObject go)
	{
		if (go == null)
			return;

		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			Material material = renderer.sharedMaterial;
			if (material != null && material.shader != null)
				material.shader = Shader.Find(material.shader.name);
		}
	}

	/// <summary>
	/// Moves the slider to target at a constant speed, secondsPerFull for the whole bar, and
	/// returns the time it takes; 0 sets it at once.
	/// </summary>
	public static float TweenSliderConstSpeed(UISlider slider, float secondsPerFull, float target)
	{
		float duration = Mathf.Abs(target - slider.value) * secondsPerFull;
		if (duration <= 0f)
		{
			slider.value = target;
			return 0f;
		}

		slider.StartCoroutine(TweenSlider(slider, slider.value, target, duration));
		return duration;
	}

	static IEnumerator TweenSlider(UISlider slider, float from, float to, float duration)
	{
		for (float time = 0f; time < duration; time += Time.deltaTime)
		{
			slider.value = Mathf.Lerp(from, to, time / duration);
			yield return null;
		}
		slider.value = to;
	}
	#endregion
}
