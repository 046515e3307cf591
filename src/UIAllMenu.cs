/*
 * Maps each numbered button of the all-menu to a page change. ClearAndPushPage resets the page
 * stack to one top page, and a following PushPage opens a sub-page on top of it. Some handlers
 * first set static fields on the target page classes, such as mode, dirty or reset-position flags,
 * so that the opened page picks them up. The quest button goes through inventory checks first, and
 * the news button opens a web view instead of a page.
 */
using UnityEngine;

using GALRALIX;

public class UIAllMenu : MonoBehaviour
{
	void OnClick11()	// ホーム
	{
		GALRALIX.UI.ClearAndPushPage( "Inn" );
	}
	void OnClick12()	// クエスト
	{
		// If either the item inventory check or the pet inventory check returns false, no page
		// change happens.
		if ( !PlayerData.Instance.ItemInventoryExpansionCommon() )
			return;

		if ( !PlayerData.Instance.PetInventoryExpansionCommon() )
			return;

		GALRALIX.UI.ClearAndPushPage( "DungeonGate" );
	}
	void OnClick13()  // パーティ
	{
		GALRALIX.UI.ClearAndPushPage( "MyInfo" );
		GALRALIX.UI.PushPage( "MyInfo_Info" );
	}
	void OnClick14() // アリーナ
	{
		GALRALIX.UI.ClearAndPushPage( "Arena" );
	}	
	void OnClick15() // フレンド
	{
		GALRALIX.UI.ClearAndPushPage( "Friend" );
	}	
	void OnClick16() // レコード
	{
		GALRALIX.UI.ClearAndPushPage( "Record" );
	}	
	void OnClick17() // その他メニュー
	{
		GALRALIX.UI.ClearAndPushPage( "Etc" );
	}

	void OnClick21()	// ガチャ
	{
		// Gacha entry is handed to DungeonManager rather than pushed as a page here.
		DungeonManager.Instance.TryEnterGacha();
	}	
	void OnClick22()	// ジェムショップトップ
	{
		GALRALIX.UI.ClearAndPushPage( "ItemShop_CashMenu" );
	}	
	void OnClick23()	// アイテムショップ
	{
		GALRALIX.UI.ClearAndPushPage( "Item" );
		GALRALIX.UI.PushPage( "ItemShop" );
	}	
 
	void OnClick31()	// チームカラー
	{
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		// The deck state is set after the stack is cleared but before Pet_Equip is pushed, so that
		// page starts from the player's current pet group.
		UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
		UIPetEquip.SetCurrentDeck();
		GALRALIX.UI.PushPage( "Pet_Equip" );
	}

	void OnClick32()	// 凸
	{
		// Tells the pet inventory panel to reset its scroll position when the page opens.
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		GALRALIX.UI.PushPage( "PetCompose" );
	}	
	void OnClick33()	// スキルアップ
	{
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		GALRALIX.UI.PushPage( "PetTraining" );
	}	
 
	void OnClick34()	// 進化
	{
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		GALRALIX.UI.PushPage( "PetBuildUp" );
	}
	void OnClick35()	// 売却
	{
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		// The selection page is switched to sell mode, marked dirty and emptied of earlier
		// selections before it is pushed.
		UIPetSelect.m_mode = PetSelectMode.SELL;
		UIPetSelect.m_dirty = true;
		UIPetSelect.m_selectedpetlist.Clear();
		GALRALIX.UI.PushPage( "Pet_Select" );
	}
	void OnClick36()	// ガイド
	{
		GALRALIX.UI.ClearAndPushPage( "Etc" );
		GALRALIX.UI.PushPage( "Etc_PetGuide" );
	}	
	void OnClick37() // ボード分解
	{
		GALRALIX.UI.ClearAndPushPage( "Pet" );
		GALRALIX.UI.PushPage( "Pet_Bunhae" );
	}	
	
	void OnClick41()	// 装備一覧
	{
		GALRALIX.UI.ClearAndPushPage( "Item" );
		GALRALIX.UI.PushPage( "Item_Equip" );
	}	
	void OnClick42()	// 強化
	{
		UIItemInventoryPanel.resetPos = true;
		GALRALIX.UI.ClearAndPushPage( "Item" );
		GALRALIX.UI.PushPage( "ItemRefine" );
	}
	
	void OnClick43()	// 売却
	{
		GALRALIX.UI.ClearAndPushPage( "Item" );
		// The item selection page gets the sell filter and a dirty flag before it is pushed.
		UIItemSelect.m_filter = ItemSelectMode.SELL;
		UIItemSelect.m_dirty = true;
		GALRALIX.UI.PushPage( "Item_Select" );
	}
	void OnClick44()	// オファー
	{
		GALRALIX.UI.ClearAndPushPage( "Etc" );
		GALRALIX.UI.PushPage( "Etc_Code" );
	}
	void OnClick51()	// オプション
	{
		GALRALIX.UI.ClearAndPushPage( "Etc" );
		GALRALIX.UI.PushPage( "Option" );
	}
	void OnClick53()	// お知らせ
	{
		// The news URL is read from the "BULLETIN" row of the URL table.
		UIWebViewPage.Show( DSTableDB.Url.rowsByID[ "BULLETIN" ].URL );
	}
	void OnClick54()	// データ引継ぎ
	{
		GALRALIX.UI.ClearAndPushPage( "Etc" );
		GALRALIX.UI.PushPage( "Etc_Migration" );
	}
}
