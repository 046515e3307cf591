/*
 * Draws one item icon: the item's picture or a fallback empty picture, a grade background, a stack
 * count whose form depends on the item category, a refine-level label, and the favorite and new
 * markers. SetEmptyImage and SetEmptyText should run before SetItemData, because SetItemData reads
 * the stored empty texture and the label text to decide what an empty icon looks like.
 */
using UnityEngine;

public class UIItemIcon : UIItem
{
	public UITexture	image;
	public UISprite		bgC;
	public UISprite		bgR;
	public UISprite		bgL;
	public UISprite		bgU;
	public UILabel		count;
	public UILabel		refineLevel;
	public GameObject	newIcon;
	public UILabel		emptylabel;
	public GameObject	m_favorite;
	public UISprite		classSprite;
	public GameObject	m_refinemax;
	/// <summary>
	/// Fallback picture used when the current item has no loadable texture; it is set only by
	/// SetEmptyImage.
	/// </summary>
	Texture				emptyTexture;
	
	ItemData			data;
	ItemData			dataPrev;
	
	void				OnEnable()
	{
		UpdateNewIcon();
	}
	
	public void			SetEmptyImage(string textureName)
	{
		Texture emptyTex = null;
		if(!string.IsNullOrEmpty(textureName))
		{
			emptyTex = ResourceMgr.Instance.LoadData(textureName, ResourceType.ITEM_ICON) as Texture;
			if(emptyTex == null)
				Log.Important(Log.Category.GUI, "Item empty texture does not exist: " + textureName);
		}

		// A failed or empty load keeps the previous empty texture instead of clearing it.
		if(emptyTex)
			emptyTexture = emptyTex;
	}

	public void			SetEmptyText(string strid)
	{
		// A non-empty value is looked up as a key in the UI string table; an empty one clears the
		// label.
		if(strid.Length > 0)
			emptylabel.text = DSUtil.OutputString(strid, StringTableType.UI);
		else
		emptylabel.text = string.Empty;
	}

	public override ItemData GetItemData()
	{
		return data;
	}
	
	public override void	SetItemData(ItemData _data, bool bDisableMaxCount)
	{
		// Replaces the caller's argument, so potions below always show the plain amount at the
		// 38.9 position.
		bDisableMaxCount = true;
		data = _data;
		
		Texture tex  = null;
		if(data != null && !string.IsNullOrEmpty(data.IconName))
		{
			tex = ResourceMgr.Instance.LoadData(data.IconName, ResourceType.ITEM_ICON) as Texture;
			if(tex == null)
				Log.Important(Log.Category.GUI, "Item texture does not exist: " + data.IconName);
		}
		
		if(data != null && data.IsWeapon)
		{
			classSprite.gameObject.SetActive(true);
			classSprite.spriteName = DSUtil.ClassSprName(data.m_class);
		}
		else
		{
			classSprite.gameObject.SetActive(false);
		}
			
		// Order of choice: the item's texture, then the empty texture with the caption (shown only
		// if it has text), then nothing. An item whose icon fails to load therefore looks like an
		// empty slot.
		if(tex)
		{
			image.gameObject.SetActive(true);

			image.mainTexture = tex;
			image.MakePixelPerfect();
			image.MarkAsChanged();

			emptylabel.gameObject.SetActive(false);
		}
		else if(emptyTexture)
		{
			image.gameObject.SetActive(true);

			image.mainTexture = emptyTexture;
			image.MakePixelPerfect();
			image.MarkAsChanged();
			
			if(emptylabel.text.Length > 0)
				emptylabel.gameObject.SetActive(true);
		}
		else
		{
			image.gameObject.SetActive(false);
			emptylabel.gameObject.SetActive(false);
		}

		if(data != null)
		{
			// Exactly one grade background is active when the grade is one of these four; with no
			// item the common background is shown.
			bgC.gameObject.SetActive(data.ItemGrade == DS_ServerClient.ItemGrade.COMMON);
			bgR.gameObject.SetActive(data.ItemGrade == DS_ServerClient.ItemGrade.RARE);
			bgL.gameObject.SetActive(data.ItemGrade == DS_ServerClient.ItemGrade.LEGEND);
			bgU.gameObject.SetActive(data.ItemGrade == DS_ServerClient.ItemGrade.UNIQUE);
		}
		else
		{
			bgC.gameObject.SetActive(true);
			bgR.gameObject.SetActive(false);
			bgL.gameObject.SetActive(false);
			bgU.gameObject.SetActive(false);
		}

		Vector3 counterPos = count.transform.localPosition;
		if(data == null)
		{
			count.gameObject.SetActive(false);
		}
        else if(data.ItemCategory == DS_ServerClient.ItemCategory.POTION)
		{
			count.gameObject.SetActive(true);
			if(bDisableMaxCount || (int)data.MaxStack > 99)
			{
				count.text = data.Amount.ToString();
				count.transform.localPosition = new Vector3(38.9f, counterPos.y, counterPos.z);
			}
			else
			{
				count.text = data.Amount + "/" + data.MaxStack;
				count.transform.localPosition = new Vector3(45f, counterPos.y, counterPos.z);
			}
		}
        else if(data.ItemCategory == DS_ServerClient.ItemCategory.MAGICSTONE ||
				data.ItemCategory == DS_ServerClient.ItemCategory.COLLECT ||
                data.ItemCategory == DS_ServerClient.ItemCategory.CHANGE_FACE ||
                data.ItemCategory == DS_ServerClient.ItemCategory.GACHA)
		{
			count.gameObject.SetActive(true);
			// For these categories a zero amount leaves the counter active but blank.
			if((int)data.Amount > 0)
			{
				count.text = data.Amount.ToString();
				count.transform.localPosition = new Vector3(38.9f, counterPos.y, counterPos.z);
			}
			else
				count.text = string.Empty;
		}
        else if(data.ItemCategory == DS_ServerClient.ItemCategory.STAMINA ||
				data.ItemCategory == DS_ServerClient.ItemCategory.STAMINA_POINT)
		{
			count.gameObject.SetActive(true);

			count.text = data.Amount.ToString();

			count.transform.localPosition = new Vector3(38.9f, counterPos.y, counterPos.z);
		}
		else
		{
			count.gameObject.SetActive(false);
		}
		
		// Level text appears when the item can be refined past level 1 and for every ACC item.
		if(data != null && ((int)data.MaxRefineLevel > 1 || data.ItemCategory == DS_ServerClient.ItemCategory.ACC))
		{
			/* 강화 */
			string levelText = "Lv. ";
			// The tag color follows the sign of RefineLevel minus the previous item's RefineLevel;
			// with no previous item the diff is 0. The number printed is data.level, and [-]
			// closes the tag.
			int diff = dataPrev != null ? (int)data.RefineLevel - (int)dataPrev.RefineLevel : 0;
			if(diff > 0)
				levelText += "[00ff00]";
			else if(diff < 0)
				levelText += "[ff0000]";
			else
				levelText += "[ffffff]";
			levelText += data.level.ToString();
			levelText += "[-]";
			refineLevel.text = levelText;

			if(m_refinemax != null)
				m_refinemax.SetActive((int)data.MaxRefineLevel == (int)data.RefineLevel && (int)data.MaxRefineLevel > 1);
		}
		else
		{
			refineLevel.text = string.Empty;
			if(m_refinemax != null)
				m_refinemax.SetActive(false);
		}
		
		UpdateFavoriteIcon();
		UpdateNewIcon();
	}
	
	public void UpdateFavoriteIcon()
	{
		// The favorite marker mirrors the lock state PlayerData reports for this item.
		if(data != null)
			m_favorite.SetActive(PlayerData.Instance.CheckLock(data));
		else
			m_favorite.SetActive(false);
	}
	
	void UpdateNewIcon()
	{
		// Also runs from OnEnable, so the marker is correct when the icon becomes visible again.
		newIcon.SetActive( data != null ? data.IsNew : false );
	}
}
