/*
 * Shows another player's profile, which callers place in the static data field: stats, equipment,
 * pets, class letter and a row of action buttons picked from that player's relation to us. Callers
 * set data and raise the static dirty flag. Update then redraws everything once and clears the
 * flag, so nothing repaints until dirty is set again. Button handlers pass the player's name or
 * userID to FriendManager or MailManager. The friend-relation coroutines finish by asking the
 * server for the current relation, which sets dirty again so the buttons follow the new state.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;

public class UIFriendInfo : MonoBehaviour {
	public UIGrid botButtonGrid;

	public GameObject buttonBattle;
	public GameObject buttonGift;
	public GameObject buttonMail;
	public GameObject buttonRemove;
	public GameObject buttonReq;
	public GameObject buttonAccept;
	public GameObject buttonRefuse;

	public UILabel apArena;
	public UILabel presentPoint;
	public UILabel levelAndName;
	public UILabel hp;
	public UILabel attack;
	public UILabel defence;
	public UILabel accuracy;
	public UILabel evade;
	public UILabel m_powerRank;

	public UIItemEquipSlot itemPrimary;
	public UIItemEquipSlot itemSecondary;
	public UIItemEquipSlot itemUpper;
	public UIItemEquipSlot itemLower;
	public UIItemEquipSlot itemAcc1;
	public UIItemEquipSlot itemAcc2;

	public UILabel memo;

	public UIIconSlot petSlot0;
	public UIIconSlot petSlot1;
	public UIIconSlot petSlot2;
	public UIIconSlot petSlot3;
	public UIIconSlot petSlot4;
	public UIIconSlot petSlot5;


	//// サンプルPC画像
	public UISprite classSprite;
	public GameObject PCIconRoot;
	/// <summary>
	/// Created from the PCIcon prefab the first time data has a texture name, then reused for every
	/// later redraw. It stays null if no shown player ever had a texture name, which is why the
	/// SetClass call is guarded.
	/// </summary>
	private UIPCIcon PCIcon = null;

	//
	// どのボタンを表示するか.
	// 
	static public bool partyselect = false;		// 編成の場合は、何も表示しない.


	//
	// UIRank からから表示するPC情報.
	//
	static public UIPC data = null;
	/// <summary>
	/// Static, so it is shared by every instance. It starts true, UpdateRelation sets it, and the
	/// end of Update clears it. Update reads data without checking it, so data must be assigned
	/// before this component updates with dirty set.
	/// </summary>
	static public bool dirty = true;
	/// <summary>
	/// Stops a second Pet_Info push after the first pet click. OnEnable clears it when this page is
	/// shown again.
	/// </summary>
	private bool m_changingpage= false;
	
	//
	// 装備アイテム情報
	//
	public GameObject m_itemwindow;
	public UIItemBar itemUI;
	
	/// <summary>
	/// Binds each equip slot to its fixed ItemSlotIndex once, before any Update puts item data into
	/// the slots.
	/// </summary>
	void Awake()
	{
		itemPrimary.SetItemSlotIndex(  ItemSlotIndex.PRIMARY,   false );
		itemSecondary.SetItemSlotIndex( ItemSlotIndex.SECONDARY, false );
		itemUpper.SetItemSlotIndex(    ItemSlotIndex.UPPER,     false );
		itemLower.SetItemSlotIndex(    ItemSlotIndex.LOWER,     false );
		itemAcc1.SetItemSlotIndex(     ItemSlotIndex.ACC1,      false );
		itemAcc2.SetItemSlotIndex(     ItemSlotIndex.ACC2,      false );
	}

    /// <summary>
    /// Each time the page is shown, the item window is closed, the pet-click lock is released and
    /// DungeonManager's m_startingpvp flag is cleared.
    /// </summary>
    void OnEnable()
    {
		// アイテムウインドウ表示するのやめた.
		OnClickCloseItemWindow();
		m_changingpage = false;
        DungeonManager.Instance.m_startingpvp = false;
    }
    void Update()
    {
        if (dirty)
        {
            // Points are written as current/max; for example 3 and 5 give "3/5".
            apArena.text = PlayerData.Instance.duelPoint + "/" + PlayerData.Instance.duelPointMax;
            presentPoint.text = PlayerData.Instance.presentPoint + "/" + PlayerData.Instance.presentPointMax;

            UILabelFormat.Format(levelAndName, data.level, data.name);
            UILabelFormat.Format(attack, data.attack);
            UILabelFormat.Format(defence, data.defence);
            UILabelFormat.Format(accuracy, data.accuracy);
            UILabelFormat.Format(evade, data.evade);
            UILabelFormat.Format(hp, data.hp);
            if (m_powerRank!=null)
            {
                m_powerRank.text = string.Format(DSUtil.OutputString("STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK", StringTableType.UI), data.rank);
            }
            string memoStr = DSUtil.GetServerString(data.memo);
			UILabelFormat.Format(memo, memoStr);

			// The icon is only created or changed when a texture name is present. Otherwise an
			// icon made for an earlier player keeps its last image.
			if (!string.IsNullOrEmpty(data.textureName))
			{
				if (PCIcon == null)
				{
					GameObject pfPCIcon = Resources.Load( "UI/Prefab/PCIcon" ) as GameObject;
					GameObject goPCIcon = GameObject.Instantiate( pfPCIcon ) as GameObject;
					goPCIcon.transform.parent = PCIconRoot.transform;
					goPCIcon.transform.localPosition = new Vector3( 0, 0, 0 );
					goPCIcon.transform.localRotation = Quaternion.identity;
					goPCIcon.transform.localScale = Vector3.one;
					PCIcon = goPCIcon.GetComponent<UIPCIcon>();
				}
				PCIcon.SetImage( data.textureName );
			}
			// The class comes from the primary item at index 0. An empty primary slot falls back
			// to WAR.
			DS_ServerClient.PetClass pClass = DS_ServerClient.PetClass.WAR;
			if ( data.items[0]!=null )
			{
				pClass = data.items[0].m_class;
			}
			if (PCIcon != null)
			{
				PCIcon.SetClass(pClass);
			}

            UpdateBotButtons();


            // 装備
            itemPrimary.SetItemData(   data.items[ 0 ], false );
            itemSecondary.SetItemData( data.items[ 1 ], false );
            
            ItemData primaryItem   = data.items[0];
            ItemData secondaryItem = data.items[1];
            // A two-handed primary also fills the secondary slot, which then shows the primary
            // item greyed out, whatever data.items[1] holds. The else branch clears the disabled
            // state, because the same slot object is reused for the next player shown.
            if ( primaryItem!=null && primaryItem.ItemCategory == ItemCategory.TWOHAND )
            {
                if ( secondaryItem != null )
                {
                    // 両手武器を装備したら、はずれ扱い.
                }
                itemSecondary.SetItemData( primaryItem, false );
                itemSecondary.GetIconSlot().SetDisable( true );
            }
            else
            {
                itemSecondary.GetIconSlot().SetDisable( false );
            }

            // Indices 2 to 5 go to upper, lower and the two accessories, matching the binding in
            // Awake. data.items and data.pets must each hold at least six entries, or these index
            // reads throw.
            itemUpper.SetItemData(     data.items[ 2 ], false );
            itemLower.SetItemData(     data.items[ 3 ], false );
            itemAcc1.SetItemData(      data.items[ 4 ], false );
            itemAcc2.SetItemData(      data.items[ 5 ], false );
            petSlot0.SetPetData(data.pets[0]);
            petSlot1.SetPetData(data.pets[1]);
            petSlot2.SetPetData(data.pets[2]);
            petSlot3.SetPetData(data.pets[3]);
            petSlot4.SetPetData(data.pets[4]);
            petSlot5.SetPetData(data.pets[5]);
            // ペットスロット
            int petslotnum = 6;
            petSlot0.SetPetSlot(0, petslotnum);
            petSlot1.SetPetSlot(1, petslotnum);
            petSlot2.SetPetSlot(2, petslotnum);
            petSlot3.SetPetSlot(3, petslotnum);
            petSlot4.SetPetSlot(4, petslotnum);
            petSlot5.SetPetSlot(5, petslotnum);

			UpdateClassPoints();

            // Cleared last, so each time dirty is set one full redraw happens.
            dirty = false;
        }
    }

    /// <summary>
    /// クラスポイントを再計算.
    /// </summary>
    private void UpdateClassPoints()
	{
		// Same WAR fallback as in Update. The Count check here means an empty items list does not
		// throw.
		DS_ServerClient.PetClass pClass = DS_ServerClient.PetClass.WAR;
		if (data.items.Count > 0 && data.items[ 0 ] != null ) {
			pClass = data.items[ 0 ].m_class;
		}

		//
		// クラス頭文字のスプライトを表示.
		//
		classSprite.spriteName = DSUtil.ClassSprName( pClass );
		// MakePixelPerfect resizes the sprite to the new sprite's native size, and MarkAsChanged
		// makes NGUI rebuild it.
		classSprite.MakePixelPerfect();
		classSprite.MarkAsChanged();
	}

    /// <summary>
    /// Sets the six relation buttons from data.relation; for example, OPPONENT_ACCEPT_WAITING shows
    /// mail, accept and refuse. A relation not listed leaves the buttons as they were last set.
    /// partyselect then overrides everything and hides all buttons, including battle. Reposition
    /// runs last so the grid lays out only the active buttons.
    /// </summary>
    private void UpdateBotButtons()
    {
        switch (data.relation)
        {
            case UserRelation.NONE:
                buttonGift.SetActive(false);
                buttonMail.SetActive(true);
                buttonRemove.SetActive(false);
                buttonReq.SetActive(true);
                buttonAccept.SetActive(false);
                buttonRefuse.SetActive(false);
                break;

            case UserRelation.ME:
                buttonGift.SetActive(false);
                buttonMail.SetActive(false);
                buttonRemove.SetActive(false);
                buttonReq.SetActive(false);
                buttonAccept.SetActive(false);
                buttonRefuse.SetActive(false);
                break;

            case UserRelation.FREIND:
                buttonGift.SetActive(true);
                buttonMail.SetActive(true);
                buttonRemove.SetActive(true);
                buttonReq.SetActive(false);
                buttonAccept.SetActive(false);
                buttonRefuse.SetActive(false);
                break;

            case UserRelation.IM_ACCEPT_WAITING:
                buttonGift.SetActive(false);
                buttonMail.SetActive(true);
                buttonRemove.SetActive(false);
                buttonReq.SetActive(false);
                buttonAccept.SetActive(false);
                buttonRefuse.SetActive(false);
                break;

            case UserRelation.OPPONENT_ACCEPT_WAITING:
                buttonGift.SetActive(false);
                buttonMail.SetActive(true);
                buttonRemove.SetActive(false);
                buttonReq.SetActive(false);
                buttonAccept.SetActive(true);
                buttonRefuse.SetActive(true);
                break;
        }

        if (partyselect == true)
        {   // 編成の場合は
            buttonBattle.SetActive(false);

            buttonGift.SetActive(false);
            buttonMail.SetActive(false);
            buttonRemove.SetActive(false);
            buttonReq.SetActive(false);
            buttonAccept.SetActive(false);
            buttonRefuse.SetActive(false);
        }
        else
        {
            buttonBattle.SetActive(true);
        }

        botButtonGrid.Reposition();
    }

    /// <summary>
    /// Battle, gift and mail act on the player's name, while the relation coroutines below also
    /// pass userID.
    /// </summary>
    void OnBattleButtonClicked(GameObject source)
    {
        FriendManager.Instance.RequestBattle(data.name);
    }

    void OnGiftButtonClicked(GameObject source)
    {
        MailManager.Instance.OnSendGift(data.name);
    }

    void OnMailButtonClicked(GameObject source)
    {
        MailManager.Instance.OnSendMail(data.name);
    }

    void OnRemoveButtonClicked(GameObject source)
    {

        StartCoroutine(FriendRemoveAndUpdateRelation());
    }

    void OnReqButtonClicked(GameObject source)
    {
        StartCoroutine(FriendAddAndUpdateRelation());
    }

    void OnAcceptButtonClicked(GameObject source)
    {
        StartCoroutine(FriendAcceptAndUpdateRelation());
    }

    void OnRefuseButtonClicked(GameObject source)
    {
        StartCoroutine(FriendRefuseAndUpdateRelation());
    }

    /// <summary>
    /// Runs in order: the refuse request, then the relation query, then a reset of the friend list
    /// renewal time, then a reload of the accept list.
    /// </summary>
    private IEnumerator FriendRefuseAndUpdateRelation()
    {
        // フレンド承認拒否. userIDで実行するよう変更したので、こわれやすくなっている
        yield return StartCoroutine(FriendManager.Instance.FriendRefuseCoroutine(data.userID, data.name));


        yield return StartCoroutine(UpdateRelation());

        FriendManager.Instance.ResetFriendListRenewalTime();

        FriendManager.Instance.UpdateFriendAcceptList();
    }

    /// <summary>
    /// result is filled by the callback. If the accept fails, the relation and both lists are left
    /// untouched.
    /// </summary>
    private IEnumerator FriendAcceptAndUpdateRelation()
    {
        // フレンド承認. userIDで実行するよう変更したので、こわれやすくなっている.
        bool result = false;
        yield return StartCoroutine(FriendManager.Instance.FriendAcceptCoroutine(data.userID, (x => result = x)));

        if (result == true)
        {
            yield return StartCoroutine(UpdateRelation());

            FriendManager.Instance.UpdateFriendAcceptList();

            FriendManager.Instance.UpdateFriendList(false);
        }
    }

    /// <summary>
    /// The friend list is reloaded only after the new relation has come back.
    /// </summary>
    private IEnumerator FriendRemoveAndUpdateRelation()
    {
        // フレンド削除. userIDで実行するよう変更したので、こわれやすくなっている.
        yield return StartCoroutine(FriendManager.Instance.FriendRemoveCoroutine(data.userID, data.name));

        yield return StartCoroutine(UpdateRelation());

        FriendManager.Instance.UpdateFriendList(false);
    }

    /// <summary>
    /// Only the relation is refreshed here; no list is reloaded after a request is sent.
    /// </summary>
    private IEnumerator FriendAddAndUpdateRelation()
    {
        // フレンド申請. userIDで実行するよう変更したので、こわれやすくなっている.
        yield return StartCoroutine(FriendManager.Instance.FriendAddCoroutine(data.userID, data.name));

        yield return StartCoroutine(UpdateRelation());
    }

    /// <summary>
    /// フレンド状態を更新.
    /// </summary>
    private IEnumerator UpdateRelation()
    {
        // Nothing is sent without a name, because the relation query is keyed by UserName.
        if (data == null)
        {
            yield break;
        }
        if (string.IsNullOrEmpty(data.name))
        {
            yield break;
        }

        var req = new DS_ServerClient.CSPacket.GetMyRelationPacket { 
            UserName = data.name
        };
        Newtonsoft.Json.Linq.JObject ansPacket = null;
        // SendAndWait fills ansPacket through the callback. A null reply, or one that fails to
        // convert, ends the coroutine and leaves both relation and dirty unchanged.
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x => ansPacket = x)));
        if (ansPacket == null)
        {
            yield break;
        }
        var ans = ansPacket.ToObject<DS_ServerClient.SCPacket.GetMyRelationRetPacket>();
        if (ans == null)
        {
            yield break;
        }

        // The new relation is written into the shared data object, so the redraw triggered below
        // picks the matching buttons.
        data.relation = ans.Relation;


        // 強制再描画
        dirty = true;
    }

    /// <summary>
    /// Only sources carrying a UIItemEquipSlot open the window. An empty slot's null item is then
    /// dropped in ShowItemWindow.
    /// </summary>
    void OnEquipSlotClicked( GameObject source )
    {
        UIItemEquipSlot slot = source.GetComponent<UIItemEquipSlot>();
        if ( slot == null )
        {
            return;
        }
        ShowItemWindow( slot.GetItemData() );
    }

    /// <summary>
    /// The click sound plays before the slot checks, so taps on empty pet slots also make a sound.
    /// Only a slot holding a pet sets the lock and pushes the page.
    /// </summary>
    void OnPetSlotClick(GameObject source)	// 編成ペット詳細.
    {
        if (m_changingpage == true)
        {
            return;
        }

        SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12-1_FocusItem");

		UIIconSlot slot = source.GetComponentInChildren<UIIconSlot>();
		if ( null == slot )
		{
			return;
		}

		if( null == slot.GetPetData() )
		{
			return;
		}

		// The pet page is initialised in FRIEND mode with the clicked pet before it is pushed.
		UIPetInfomation.Init(UIPetInfomation.Mode.FRIEND, slot.GetPetData(), null, this.gameObject);

        m_changingpage = true;

        GALRALIX.UI.PushPage("Pet_Info");
    }

    //
    // アイテム詳細ウインドウを開く.
    //
    void ShowItemWindow( ItemData itemdata )
    {
        if ( itemdata == null )
        {
            return;
        }
        m_itemwindow.SetActive(true);
        // The previous-item value is cleared before the new item is set, so nothing from an
        // earlier display is kept.
        itemUI.SetItemDataPrev(null);
        itemUI.SetItemData(itemdata, false);
    }

    void OnClickCloseItemWindow()
    {
        m_itemwindow.SetActive(false);
    }
}
