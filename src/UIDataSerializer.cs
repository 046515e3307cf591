/*
 * Copies raw game data (mail, player character, item, pet, icon slot, friend) into UIData trees at
 * a given path, one named child per field. Each Save method resolves the path with UIData.Get and
 * sets its children. The dontNotify object is passed to each setter, except in SaveFriendData,
 * which passes null. Mail, PC, icon-slot and friend saves do nothing on null input. Item and pet
 * saves write empty defaults instead, so a slot is cleared.
 */
using UnityEngine;
using StringTableDB;
using DS_ServerClient;

// UIData <--> Raw-Data (PC, Item, Pet, Mail)
public class UIDataSerializer
{
	public static void SaveMail(MailInfo mail, string path, GameObject dontNotify = null)
	{
		if(mail == null)
			return;
		UIData data = UIData.Get(path);
		data.Child("UserID").SetValue(mail.SenderUID, dontNotify);
		// A sender name containing "@str:" is a string-table reference: the marker is removed and
		// the rest split on commas. The first part is parsed as the table id and the others fill
		// its format placeholders; for example, "@str:12,Bob" looks up id 12 and puts "Bob" into
		// {0}.
		if (mail.SenderName.Contains("@str:"))
		{
			string senderName = mail.SenderName.Replace("@str:", string.Empty);
			string[] strParam = senderName.Split(',');
			string msg = DSUtil.OutputString(int.Parse(strParam[0]), StringTableType.NORMAL);

			// With no parameters the looked-up text is used as is, unformatted.
			if (strParam.Length > 1)
			{
				string[] param = new string[strParam.Length - 1];
				for (int i = 1; i < strParam.Length; ++i)
				{
					param[i - 1] = strParam[i];
				}
				msg = string.Format(msg, param);
			}
			data.Child("Name").SetValue(msg, dontNotify);
		}
		else
		{
			data.Child("Name").SetValue(mail.SenderName, dontNotify);
		}

		// Mail content uses the same "@str:" id-and-parameters scheme as the sender name.
		if (mail.Content.Contains("@str:"))
		{
			string content = mail.Content.Replace("@str:", string.Empty);
			string[] strParam = content.Split(',');
			string msg = DSUtil.OutputString(int.Parse(strParam[0]), StringTableType.NORMAL);

			if (strParam.Length > 1)
			{
				string[] param = new string[strParam.Length - 1];
				for (int i = 1; i < strParam.Length; ++i)
				{
					param[i - 1] = strParam[i];
				}
				msg = string.Format(msg, param);
			}
			data.Child("MailText").SetValue(msg, dontNotify);
		}
		else
		{
			data.Child("MailText").SetValue(mail.Content, dontNotify);
		}
		
		data.Child("MailDate").SetValue(mail.SendTime.ToString(), dontNotify);
		data.Child("MailNew").SetValue(mail.NewMail, dontNotify);
		data.Child("MailID").SetValue(mail.MailUID, dontNotify);
		data.Child("IsPresent").SetValue(mail.IsPresent, dontNotify);
		data.Child("PresentItemID").SetValue(mail.ItemId, dontNotify);
		// PresentItemID and SystemItemID both receive the same ItemId.
		data.Child("SystemItemID").SetValue(mail.ItemId, dontNotify);
	}//SaveMail()

	public static void SavePC(UIPC pc, string path, GameObject dontNotify)
	{
		if(pc == null)
			return;
		UIData data=UIData.Get(path);
		data.Child("UserID").SetValue((float)pc.userID, dontNotify);
		data.Child("Name").SetValue(pc.name, dontNotify);
		data.Child("Level").SetValue(pc.level, dontNotify);
		// Remaining experience is derived here; for example, expMax 100 and exp 40 give 60.
		data.Child("ExpRemain").SetValue(pc.expMax - pc.exp, dontNotify);
		data.Child("LastLoginTime").SetObject(pc.lastLoginTime, dontNotify);
		data.Child("Attack").SetValue(pc.attack, dontNotify);
		data.Child("Defence").SetValue(pc.defence, dontNotify);
		data.Child("Accuracy").SetValue(pc.accuracy, dontNotify);
		data.Child("Evade").SetValue(pc.evade, dontNotify);
		data.Child("HPMax").SetValue(pc.hp, dontNotify);
		data.Child("Memo").SetValue(pc.memo,dontNotify);
		data.Child("Relation").SetEnum(pc.relation,dontNotify);
	}//SavePC()

	public static void SaveItem(ItemData item, string path, GameObject dontNotify = null)
	{
		UIData data=UIData.Get(path);
		// A null item writes empty name and image, zero refine level and count, CountMax 1 and
		// category NONE, so an empty slot clears old values.
		if(item != null)
		{
			data.Child("Name").SetValue(item.StringName, dontNotify);
			// Icon names are prefixed with the "Item/" folder to form the image path.
			data.Child("Image").SetValue("Item/" + item.IconName, dontNotify);
			data.Child("RefineLevel").SetValue((int)item.RefineLevel, dontNotify);
			data.Child("Count").SetValue((int)item.Amount, dontNotify);
			data.Child("CountMax").SetValue((int)item.MaxStack, dontNotify);
			data.Child("Category").SetEnum(item.ItemCategory, dontNotify);
		}//if
		else
		{
			data.Child("Name").SetValue(string.Empty, dontNotify);
			data.Child("Image").SetValue(string.Empty, dontNotify);
			data.Child("RefineLevel").SetValue(0, dontNotify);
			data.Child("Count").SetValue(0, dontNotify);
			data.Child("CountMax").SetValue(1, dontNotify);
			data.Child("Category").SetEnum(ItemCategory.NONE, dontNotify);
		}//else
	}//SaveItem()

	public static void SavePet(PetData pet, string path, GameObject dontNotify = null) 
	{
		UIData data=UIData.Get(path);
		// The pet itself, even when null, is stored as the node's object before the display fields
		// are written.
		data.SetObject(pet, dontNotify);
		if(pet != null)
		{
			data.Child("Name").SetValue(DSUtil.OutputString(pet.Name, StringTableType.NORMAL), dontNotify); // 이름은 동적 테이블에서 
			data.Child("Image").SetValue("Monster/MonsterIcon/" + pet.ICon, dontNotify);
			data.Child("Level").SetValue((int)pet.m_level, dontNotify);
			data.Child("Grade").SetValue((int)pet.m_grade, dontNotify);
			data.Child("Awake").SetValue((int)pet.m_Awakening, dontNotify);
		}//if
		else
		{
			data.Child("Name").SetValue(string.Empty, dontNotify);
			data.Child("Image").SetValue(string.Empty, dontNotify);
			data.Child("Level").SetValue(0, dontNotify);
			data.Child("Grade").SetValue(0, dontNotify);
			data.Child("Awake").SetValue(0, dontNotify);
		}//else
	}//SavePet()

	// Petslot, Itemslot(maybe later), 일단 펫 슬롯만 
	public static void SaveIconSlot(UIIconSlotState slot, string path, GameObject dontNotify)
	{
		if(slot == null)
			return;
		UIData data=UIData.Get(path);
		data.Child("Lock").SetValue(slot.isLock, dontNotify);
		// LockLevel sits nested under the Lock node.
		data.Child("Lock/LockLevel").SetValue(slot.lockLevel, dontNotify);
		data.Child("Glow").SetValue(slot.glow, dontNotify);
		data.Child("Disable").SetValue(slot.disable, dontNotify);
	}//SaveIconSlot()

	public static void SaveFriendData(FriendData friend, string path, GameObject dontNotify)
	{
		if(friend == null)
			return;
		UIData data=UIData.Get(path);
		// Every setter here gets null rather than dontNotify, so the dontNotify argument has no
		// effect in this method.
		data.Child("UserID").SetValue((float)friend.UserId, null);
		data.Child("Name").SetValue(friend.Name, null);
		data.Child("Level").SetValue(friend.Level, null);
		data.Child("LastLoginTime").SetObject(friend.LoginTime, null);
	}//SaveFriendData()
}
