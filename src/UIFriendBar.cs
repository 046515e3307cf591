/*
 * Drives one row of a social list (friend, mail, arena, arena ranking, raid log, raid support or
 * raid ranking) and the row's pop-up command menu. Each Set...Data method fills the labels and
 * icon and stores userID and friendNameStr. The pop-up commands then send that identity to the
 * server, to FriendManager or to MailManager. Opening the pop-up first fetches the player's
 * relation to that user, then closes the pop-ups of sibling bars and bundles, then shows this one.
 * DateTimeToStr and ExpireTimeToStr are static helpers that turn times into elapsed or remaining
 * text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using GALRALIX;
using DS_ServerClient;

public class UIFriendBar : MonoBehaviour
{
    /// <summary>
    /// Picks which mode panel SetMode shows. Awake reloads stored data only for MAIL, ARENA_RANKING
    /// and FRIEND; the raid modes store nothing to reload.
    /// </summary>
    public enum Mode
    {
        FRIEND,
        MAIL,
        ARENA,
        ARENA_RANKING,
        RAIDLOG,
        RAIDSUPPORT,
        RAIDRANKING,
    }

    //パネル
    public GameObject basePanel;        //ベースパネル
    /// <summary>
    /// Shown in place of basePanel. FriendBarShowPopup and PopupClose always set the two to
    /// opposite states.
    /// </summary>
    public GameObject popup;            //ポップ
    public GameObject modeFriend;       //フレンド、フレンド申請
    public GameObject modeMail;         //メールボックス
    public GameObject modeArena;
    public GameObject modeArenaRanking;
    public GameObject modeRaidLog;
    public GameObject modeRaidSupport;
    public GameObject modeRaidRanking;
    public GameObject bg;
    public GameObject bgSelect;
    /// <summary>
    /// SetRelation sets its dirty flag after toggling the menu buttons, because the set of visible
    /// buttons changes with the relation.
    /// </summary>
    public UIGridEx popupGrid;

    //モード切り替え
    public GameObject popupMenuReqFriend;   //フレンド申請
    public GameObject popupMenuWaiting;     //フレンド申請中
    public GameObject popupMenuAccept;      //承認
    public GameObject popupMenuRefuse;      //拒否
    public GameObject popupMenuRemove;      //削除

    public GameObject popupMenuGift;        //プレゼント贈る
    /// <summary>
    /// SetRelation shows popupMenuViewFree for every relation it handles and hides popupMenuViewPay
    /// in every case.
    /// </summary>
    public GameObject popupMenuViewFree;
    public GameObject popupMenuViewPay;

    public GameObject popupMenuBattle;		//バトル

    public GameObject popupMenuMail;		//メール贈る
    public GameObject mailtitleroot;
    public UILabel mailTitle;
    public UILabel mailDate;    
    public UILabel mailText;

    //フレンド
    public UILabel friendName;      //フレンド名前
    public UILabel friendLevel;     //レベル
    public UILabel friendLastLoginTime; //最終ログイン

    //アリーナランキング
    public UILabel arenaRankingRanking;
    public UILabel arenaRankingPoint;
    public UILabel arenaRankingTier;
    public UILabel arenaRankingLevel;
    public UILabel arenaRankingName;
    public GameObject arenaOutOfRank;

    //マニュアル更新
    public UILabel apBattle;
    public UILabel presentPoint;

    /// <summary>
    /// Identity of the user this row shows. Every Set...Data method sets it. Relation, detail,
    /// battle, mail and gift requests are all sent with friendNameStr.
    /// </summary>
    public String friendNameStr;
    public int friendLevelVal;
    /// <summary>
    /// A value of 0 marks an entry with no user, and the pop-up button is hidden for it.
    /// </summary>
    public long userID;

    //切り替え
    public GameObject popupOpenButton;
    /// <summary>
    /// Holds FRIEND, the enum's zero value, until SetMode runs. Awake reapplies whatever value it
    /// holds.
    /// </summary>
    private Mode m_mode;

    //PCアイコン
    public GameObject PCIconRoot;                       //PCIconの親
    /// <summary>
    /// Not serialized, so it starts null and InitIcons creates it from the prefab under PCIconRoot.
    /// </summary>
    [NonSerialized] public UIPCIcon PCIcon;             //PCアイコン

    /// <summary>
    /// Serialized, so an icon assigned in the inspector is kept and InitIcons does not create
    /// another.
    /// </summary>
    public UIItemIcon m_itemicon;
    public UIPetIcon m_peticon;

    //レイドログ、レイド支援メンバー、レイドランキング
    public UILabel raidresult;
    public UILabel raiddamage;
    public UILabel raidlevelname;
    public UILabel raidpowerrank;
    public UILabel raidtime;
    public UILabel raidsupportlevelname;
    public UILabel raidsupporttime;
    public UILabel raidranking;
    public UILabel raidrankinglevelname;
    public UILabel raidrankingpoint;

    //フレンドリスト、申請リストで駆使
    DS_ServerClient.FriendData m_FriendData;

    //メールで使用
    public DS_ServerClient.MailInfo m_maildata;
    //アリーナ
    DS_ServerClient.RankUser m_RankUser;


    /// <summary>
    /// Creates each missing icon from its Resources prefab as a child of PCIconRoot. All three
    /// share the same local origin, so they overlap, and the item and pet icons start hidden.
    /// Calling it again creates nothing when all three already exist. Each Set...Data method that
    /// shows icons calls it first.
    /// </summary>
    void InitIcons()
    {
        if(PCIcon == null)
        {
            GameObject icon = Resources.Load("UI/Prefab/PCIcon") as GameObject;
            GameObject icon2 = Instantiate(icon) as GameObject;
            // The parent is set before the local position, rotation and scale are reset. The icon
            // therefore ends up at the root's origin with the root's scale.
            icon2.transform.parent = PCIconRoot.transform;
            icon2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            icon2.transform.localRotation = Quaternion.identity;
            icon2.transform.localScale = Vector3.one;
            PCIcon = icon2.GetComponent<UIPCIcon>();
        }
        if(m_itemicon==null)
        {
            GameObject icon = Resources.Load("UI/Prefab/ItemIcon") as GameObject;
            GameObject icon2 = Instantiate(icon) as GameObject;
            icon2.transform.parent = PCIconRoot.transform;
            icon2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            icon2.transform.localRotation = Quaternion.identity;
            icon2.transform.localScale = Vector3.one;
            m_itemicon = icon2.GetComponent<UIItemIcon>();
            m_itemicon.gameObject.SetActive(false);
        }
        if(m_peticon==null)
        {
            GameObject icon = Resources.Load("UI/Prefab/PetIcon") as GameObject;
            GameObject icon2 = Instantiate(icon) as GameObject;
            icon2.transform.parent = PCIconRoot.transform;
            icon2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            icon2.transform.localRotation = Quaternion.identity;
            icon2.transform.localScale = Vector3.one;
            m_peticon = icon2.GetComponent<UIPetIcon>();
            m_peticon.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Makes sure the icons exist, then reapplies the stored mode and the stored mail, rank or
    /// friend data. A null stored value returns early inside the matching Set...Data method.
    /// </summary>
    void Awake()
    {
        InitIcons();

        SetMode(m_mode);

        switch (m_mode)
        {
            case Mode.MAIL:
                SetMailData(m_maildata);
                break;

            case Mode.ARENA_RANKING:
                SetUserRankData(m_RankUser);
                break;

            case Mode.FRIEND:
                SetFriendData(m_FriendData);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Each time the bar is enabled, its pop-up is closed. The highlighted background is used only
    /// when the stored arena entry's UserId is the logged-in user's id.
    /// </summary>
    void OnEnable()
    {
        FriendBarShowPopup(false);

        if (null != m_RankUser)
        {
            SetFriendBarSelect(m_RankUser.UserId == ServerMgr.Instance.UserUniqueId);
        }
        else
        {
            SetFriendBarSelect(false);
        }
    }

    /// <summary>
    /// Writes the current and maximum duel points and present points into the pop-up labels.
    /// </summary>
    public void UpdatePresentPoint()
    {
        UILabelFormat.Format(apBattle, PlayerData.Instance.duelPoint, PlayerData.Instance.duelPointMax);
        UILabelFormat.Format(presentPoint, PlayerData.Instance.presentPoint, PlayerData.Instance.presentPointMax);
    }

    void SetFriendBarSelect(bool selected)
    {
        bg.SetActive(!selected);
        bgSelect.SetActive(selected);
    }

    /// <summary>
    /// When opening, the point labels are refreshed as well, so the pop-up shows the current
    /// values.
    /// </summary>
    public void FriendBarShowPopup(bool showPopup)
    {
        basePanel.SetActive(!showPopup);
        popup.SetActive(showPopup);

        if (showPopup)
        {
            UILabelFormat.Format(apBattle, PlayerData.Instance.duelPoint, PlayerData.Instance.duelPointMax);
            UILabelFormat.Format(presentPoint, PlayerData.Instance.presentPoint, PlayerData.Instance.presentPointMax);
        }
    }

    /// <summary>
    /// For any Mode member, exactly one mode panel is active afterwards. mailtitleroot follows the
    /// MAIL panel.
    /// </summary>
    public void SetMode(Mode mode)
    {
        m_mode = mode;
        modeFriend.SetActive(mode == Mode.FRIEND);
        modeMail.SetActive(mode == Mode.MAIL);
        mailtitleroot.SetActive(mode == Mode.MAIL);

        modeArena.SetActive(mode == Mode.ARENA);
        modeArenaRanking.SetActive(mode == Mode.ARENA_RANKING);

        modeRaidLog.SetActive(mode == Mode.RAIDLOG);
        modeRaidSupport.SetActive(mode == Mode.RAIDSUPPORT);
        modeRaidRanking.SetActive(mode == Mode.RAIDRANKING);
    }

    /// <summary>
    /// The portrait comes from the character id and the class derived from the primary item.
    /// Because the class badge depends on userID, every caller sets userID before calling this. The
    /// pop-up button is only hidden here and never re-enabled.
    /// </summary>
    void SetPcIcon(int charid, int primaryitemid)
    {

        if (PCIcon != null)
        {
            PCIcon.SetImage(UserData.TextureIndexToPath(charid, DSUtil.ItemID2Class(primaryitemid)));

            if (userID == 0)
            {
                PCIcon.ClassIcon.gameObject.SetActive(false);
            }
            else
            {
                PCIcon.SetClass(DSUtil.ItemID2Class(primaryitemid));
            }
        }

        // No pop-up is offered for an entry without a user or for the player's own row.
        if (0 == userID || ServerMgr.Instance.UserUniqueId == userID)
        {
            popupOpenButton.SetActive(false);
        }
    }


    public void SetFriendData(DS_ServerClient.FriendData data)
    {
        // Null returns before any icon or field is touched.
        if (data == null)
        {
            return;
        }

        //アイコンモード
        InitIcons();
        // Shows the portrait and hides the item and pet icons, which occupy the same spot.
        PCIcon.gameObject.SetActive(true);
        m_itemicon.gameObject.SetActive(false);
        m_peticon.gameObject.SetActive(false);

        //データ保管
        m_FriendData = data;

        if (PCIcon == null)
        {
            return;
        }

        userID = data.UserId;
        PCIcon.NewIcon.SetActive(data.IsNew);
        // friendNameStr gets the GetServerString conversion, while the name label is formatted
        // from the raw Name.
        friendNameStr = DSUtil.GetServerString(data.Name);
        friendLevelVal = data.Level;
        UILabelFormat.Format(friendName, data.Name);
        UILabelFormat.Format(friendLevel, data.Level);

        // The login time is adjusted to client time first; DateTimeToStr then turns it into
        // elapsed text after the last-login prefix.
        friendLastLoginTime.text = DSUtil.OutputString("STR_LASTLOGIN", StringTableType.UI) + DateTimeToStr(DungeonManager.AdjustToClientTime(data.LoginTime));

        SetPcIcon(data.CharId, data.PrimaryItemId);
        // Returns the refilled row to its base panel in case a pop-up was left open.
        PopupClose();
    }

    //レイドログ
    public void SetRaidLogData(RaidTimeLineData timelinedata,int ranking)
    {
        // A positive ranking replaces the result text with the ranking string and leaves the
        // banner sprite and damage label untouched. Otherwise the Result picks the text and
        // banner. FIND and ESCAPE also disable the damage label. Boss level and name come from the
        // current raid info, not from timelinedata.
        if(ranking>0)
        {
            raidresult.text = string.Format(DSUtil.OutputString("STR_UI_RAIDLOG_RANKING", StringTableType.UI),ranking);
        }
        else
        {
            switch(timelinedata.Result)
            {
                case RaidBossResult.FIND:
                    raidresult.text=string.Format(DSUtil.OutputString("STR_UI_RAIDLOG_FIND", StringTableType.UI),DungeonManager.m_raidinfo.m_curbossdata.BossLevel,DungeonManager.m_raidinfo.m_bossname);
                    bg.GetComponent<UISprite>().spriteName="banner_blue_001";
                    raiddamage.enabled=false;
                    break;
                case RaidBossResult.DEADLY:     //はないはず
                case RaidBossResult.FAIL:
                    raidresult.text=DSUtil.OutputString("STR_UI_RAIDLOG_FAIL", StringTableType.UI);
                    bg.GetComponent<UISprite>().spriteName="banner_red_001";
                    break;
                case RaidBossResult.SUPPRESSION:
                    raidresult.text=DSUtil.OutputString("STR_UI_RAIDLOG_SUPPRESSION", StringTableType.UI);
                    bg.GetComponent<UISprite>().spriteName="banner_event_001";
                    break;
                case RaidBossResult.ESCAPE:
                    raidresult.text=string.Format(DSUtil.OutputString("STR_UI_RAIDLOG_ESCAPE", StringTableType.UI),DungeonManager.m_raidinfo.m_curbossdata.BossLevel,DungeonManager.m_raidinfo.m_bossname);
                    bg.GetComponent<UISprite>().spriteName="banner_disable_001";
                    raiddamage.enabled=false;
                    break;
            }
        }

        // The format gives a two-digit year, a month without a leading zero, and a two-digit day.
        UILabelFormat.Format(raidtime, timelinedata.Time.ToString("yy/M/dd HH:mm:ss"));
        // Damage is formatted even when the label was disabled above.
        UILabelFormat.Format(raiddamage, timelinedata.Damage);
        userID = timelinedata.UserId;
        friendNameStr = DSUtil.GetServerString(timelinedata.UserName);

        friendLevelVal = timelinedata.UserLv;

        // Entries without a user, and ESCAPE entries, show the boss icon instead of a player. The
        // level/name and power-rank labels are disabled, and the class badge and pop-up button are
        // hidden.
        if(userID == 0 || timelinedata.Result==RaidBossResult.ESCAPE)
        {
            raidlevelname.enabled=false;
            raidpowerrank.enabled=false;
            PCIcon.SetImage(DungeonManager.m_raidinfo.m_bossiconname);
            PCIcon.ClassIcon.gameObject.SetActive(false);
            popupOpenButton.SetActive(false);
        }
        else
        {
            UILabelFormat.Format(raidlevelname, timelinedata.UserLv, timelinedata.UserName);
            UILabelFormat.Format(raidpowerrank, timelinedata.PowerRank);
            SetPcIcon(timelinedata.CharId, timelinedata.PrimaryItemId);
        }
    }

    //レイド支援を貸してくれた人
    public void SetRaidSupportData(DS_ServerClient.RaidSupportMemberData supportdata)
    {
        // Fills the support row and the identity fields. Unlike the raid log and raid ranking
        // setters, it ends by closing any open pop-up.
        UILabelFormat.Format(raidsupportlevelname, supportdata.UserLevel, supportdata.UserName);
        UILabelFormat.Format(raidsupporttime, supportdata.SupportTime.ToString("yy/M/dd HH:mm:ss"));
        userID = supportdata.UserId;
        friendNameStr = DSUtil.GetServerString(supportdata.UserName);

        friendLevelVal = supportdata.UserLevel;
        SetPcIcon(supportdata.CharId, supportdata.PrimaryItemId);

        PopupClose();
    }

    /// <summary>
    /// Identity and icon are set up as in the support row, but an open pop-up is left as it is.
    /// </summary>
    public void SetRaidRankingData(DS_ServerClient.UserRankData rankdata)
    {
        UILabelFormat.Format(raidranking, rankdata.Ranking);
        UILabelFormat.Format(raidrankingpoint, rankdata.RaidPoint);
        UILabelFormat.Format(raidrankinglevelname, rankdata.UserLevel, rankdata.UserName);
        userID = rankdata.UserId;
        friendNameStr = DSUtil.GetServerString(rankdata.UserName);

        friendLevelVal = rankdata.UserLevel;
        SetPcIcon(rankdata.CharId, rankdata.PrimaryItemId);
    }

    //=============メインUIの部分==================
    //ポップアップを開く
    void OnPopupOpenButtonClicked(GameObject source)
    {
        // Clears the PvP start flag on DungeonManager before the relation request runs and the
        // pop-up opens.
        DungeonManager.Instance.m_startingpvp = false;
        StartCoroutine(UpdateRelationAndOpenPopup());
    }

    //どんなポップアップでもCloseさせる
    public void PopupClose()
    {
        // Used after commands and data updates to return the row to its base panel.
        basePanel.SetActive(true);
        popup.SetActive(false);
    }

    //=============ポップアップUIの部分=================

    IEnumerator UpdateRelation()
    {
        // With no name there is nothing to query, so the menu buttons keep their previous state.
        if (string.IsNullOrEmpty(friendNameStr))
        {
            yield break;
        }

        //通信
        DS_ServerClient.SCPacket.GetMyRelationRetPacket ans = null;
        {
            DS_ServerClient.CSPacket.GetMyRelationPacket req = new DS_ServerClient.CSPacket.GetMyRelationPacket();
            req.UserName = friendNameStr;
            JObject ansPacket = null;
            // Waits for the reply. If ansPacket is still null afterwards, the coroutine ends
            // without changing any buttons.
            yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));

            if (ansPacket == null)
            {
                yield break;
            }
            ans = ansPacket.ToObject<DS_ServerClient.SCPacket.GetMyRelationRetPacket>();
        }
        if (ans == null)
        {
            yield break;
        }

        // The relation between the logged-in player and this user decides which menu buttons
        // appear.
        SetRelation(ans.Relation);
    }

    IEnumerator UpdateRelationAndOpenPopup()
    {
        // The relation is fetched before the pop-up opens, so the buttons are already set when it
        // appears. The pop-up still opens if UpdateRelation ended early.
        yield return StartCoroutine(UpdateRelation());

        //自身が開いているポップアップは閉じる
        var parent = transform.parent.gameObject;
        // parent2 is null when the bar's parent is a root object. In that case only bars under the
        // parent are closed.
        var parent2 = (transform.parent.parent != null) ? transform.parent.parent.gameObject : null;

        // The result includes this bar, so it is closed along with its active siblings before
        // being reopened at the end.
        UIFriendBar[] allFriendBars = parent.GetComponentsInChildren<UIFriendBar>();

        foreach (var cur in allFriendBars)
        {
            cur.FriendBarShowPopup(false);
        }

        //3系バンドル
        if (parent2 != null)
        {
            // Bars held by bundle objects anywhere under the grandparent are reached through each
            // bundle's FriendBar.
            UIFrindListBundle[] allFriendBundles = parent2.GetComponentsInChildren<UIFrindListBundle>();

            foreach (var cur in allFriendBundles)
            {
                cur.FriendBar.FriendBarShowPopup(false);
            }

            UIFriendAcceptBundle[] allAcceptBundles = parent2.GetComponentsInChildren<UIFriendAcceptBundle>();

            foreach (var cur in allAcceptBundles)
            {
                cur.FriendBar.FriendBarShowPopup(false);
            }

            UIMailBoxBundle[] allMailBundles = parent2.GetComponentsInChildren<UIMailBoxBundle>();

            foreach (var cur in allMailBundles)
            {
                cur.FriendBar.FriendBarShowPopup(false);
            }

            UIRaidSupportBundle[] allRaidSupportBundles = parent2.GetComponentsInChildren<UIRaidSupportBundle>();

            foreach (var cur in allRaidSupportBundles)
            {
                cur.FriendBar.FriendBarShowPopup(false);
            }
        }

        //ポップアップを開く
        FriendBarShowPopup(true);
    }

    /// <summary>
    /// Requests the user's details by name. On success it loads a UIPC, stores it in UIFriendInfo's
    /// static data, sets UIFriendInfo.dirty and pushes the Friend_Info page. A missing packet ends
    /// silently. A failed conversion or a non-success error code shows an OK dialog instead.
    /// </summary>
    IEnumerator ViewFriendInfo()
    {
        //情報取得
        DS_ServerClient.CSPacket.DetailFriendInfoReqPacket req = new DS_ServerClient.CSPacket.DetailFriendInfoReqPacket();

        req.Name = friendNameStr;

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));
        
        if (ansPacket == null)
        {
            yield break;
        }
        
        DS_ServerClient.SCPacket.DetailFriendInfoAnsPacket ans = ansPacket.ToObject<DS_ServerClient.SCPacket.DetailFriendInfoAnsPacket>();
        
        if (ans == null)
        {
            UI.ShowDialog(UIDialog.Type.OK, "Null answer packet: DetailFriendInfoAnsPacket", true);
            yield break;
        }

        // エラー
        if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            UI.ShowDialog(UIDialog.Type.OK, msg, true);
            yield break;
        }

        // データ
        UIPC pc = new UIPC();
        pc.LoadFromDetailFriendInfoAnsPacket(ans);
        
        UIFriendInfo.data = pc;
        UIFriendInfo.dirty = true;
        
        UI.PushPage("Friend_Info");
    }

    void OnPopupCommandView(GameObject source)
    {
        StartCoroutine(ViewFriendInfo());
    }

    void OnPopupCommandBattle(GameObject source)
    {
        // Battle, mail and gift pass only the stored name to their managers. None of them closes
        // the pop-up here.
        FriendManager.Instance.RequestBattle(friendNameStr);
    }

    void OnPopupCommandMail(GameObject source)
    {
        MailManager.Instance.OnSendMail(friendNameStr);
    }

    void OnPopupCommandGift(GameObject source)
    {        
        MailManager.Instance.OnSendGift(friendNameStr);
    }

    void OnPopupCommandReqFriend(GameObject source)
    {
        // Unlike accept, refuse and remove, this leaves the pop-up open. UpdateRelation refreshes
        // its buttons once the add request finishes.
        StartCoroutine(FriendAddAndUpdateRelation());
    }

    void OnPopupCommandAccept(GameObject source)
    {
        PopupClose();
        StartCoroutine(FriendAcceptAndUpdateRelation());
    }

    void OnPopupCommandRefuse(GameObject source)
    {
        PopupClose();
        StartCoroutine(FriendRefuseAndUpdateRelation());
    }

    void OnPopupCommandRemove(GameObject source)
    {
        PopupClose();
        StartCoroutine(FriendRemoveAndUpdateRelation());
    }

    /// <summary>
    /// The relation refresh waits for the add request to finish, so the buttons reflect the state
    /// after it.
    /// </summary>
    IEnumerator FriendAddAndUpdateRelation()
    {
        yield return StartCoroutine(FriendManager.Instance.FriendAddCoroutine(userID, friendNameStr));
        yield return StartCoroutine(UpdateRelation());
    }

    IEnumerator FriendAcceptAndUpdateRelation()
    {
        bool result = false;

        // Only a successful accept refreshes the relation and the lists. The friend-list renewal
        // time is reset before the friend list and the accept list are updated, in that order.
        yield return StartCoroutine(FriendManager.Instance.FriendAcceptCoroutine(userID, x => result = x));

        if (result)
        {
            yield return StartCoroutine(UpdateRelation());
            FriendManager.Instance.ResetFriendListRenewalTime();
            yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));
            yield return StartCoroutine(FriendManager.Instance.UpdateFriendAcceptListCoroutine());
        }
    }

    /// <summary>
    /// The relation is refreshed whatever the refuse outcome. UpdateFriendAcceptList is called
    /// directly rather than yielded on as a coroutine.
    /// </summary>
    IEnumerator FriendRefuseAndUpdateRelation()
    {
        yield return StartCoroutine(FriendManager.Instance.FriendRefuseCoroutine(userID, friendNameStr));
        yield return StartCoroutine(UpdateRelation());
        FriendManager.Instance.ResetFriendListRenewalTime();
        FriendManager.Instance.UpdateFriendAcceptList();
    }

    /// <summary>
    /// The relation is refreshed and the friend-list update is awaited. The renewal time is not
    /// reset on this path.
    /// </summary>
    IEnumerator FriendRemoveAndUpdateRelation()
    {
        yield return StartCoroutine(FriendManager.Instance.FriendRemoveCoroutine(userID, friendNameStr));
        yield return StartCoroutine(UpdateRelation());
        yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));
    }

    /// <summary>
    /// Each handled case sets all seven relation buttons. For example, OPPONENT_ACCEPT_WAITING
    /// shows only Accept and Refuse, FREIND shows Gift and Remove, and ME shows none of them. Any
    /// other value leaves those seven as they were. The battle and mail buttons are never touched
    /// here.
    /// </summary>
    public void SetRelation(UserRelation relation)
    {
        switch (relation)
        {
            case UserRelation.NONE:
                popupMenuViewPay.SetActive(false);
                popupMenuGift.SetActive(false);

                popupMenuReqFriend.SetActive(true);
                popupMenuWaiting.SetActive(false);
                popupMenuAccept.SetActive(false);
                popupMenuRefuse.SetActive(false);
                popupMenuRemove.SetActive(false);

                break;
            case UserRelation.ME:
                popupMenuViewPay.SetActive(false);
                popupMenuGift.SetActive(false);

                popupMenuReqFriend.SetActive(false);
                popupMenuWaiting.SetActive(false);
                popupMenuAccept.SetActive(false);
                popupMenuRefuse.SetActive(false);
                popupMenuRemove.SetActive(false);
                break;
            case UserRelation.FREIND:
                popupMenuViewPay.SetActive(false);
                popupMenuGift.SetActive(true);

                popupMenuReqFriend.SetActive(false);
                popupMenuWaiting.SetActive(false);
                popupMenuAccept.SetActive(false);
                popupMenuRefuse.SetActive(false);
                popupMenuRemove.SetActive(true);
                break;
            case UserRelation.IM_ACCEPT_WAITING:
                popupMenuViewPay.SetActive(false);
                popupMenuGift.SetActive(false);

                popupMenuReqFriend.SetActive(false);
                popupMenuWaiting.SetActive(true);
                popupMenuAccept.SetActive(false);
                popupMenuRefuse.SetActive(false);
                popupMenuRemove.SetActive(false);
                break;
            case UserRelation.OPPONENT_ACCEPT_WAITING:
                popupMenuViewPay.SetActive(false);
                popupMenuGift.SetActive(false);

                popupMenuReqFriend.SetActive(false);
                popupMenuWaiting.SetActive(false);
                popupMenuAccept.SetActive(true);
                popupMenuRefuse.SetActive(true);
                popupMenuRemove.SetActive(false);
                break;
        }

        popupMenuViewFree.SetActive(true);

        popupGrid.dirty = true;
    }


    /// <summary>
    /// Returns the largest non-zero unit of elapsed time. Seven or more days gives a fixed string;
    /// otherwise days, then hours, then minutes; otherwise the under-one-minute string. For
    /// example, 2 days 5 hours ago gives "2" plus the day suffix. A future time has no positive
    /// component and also gets the under-one-minute string.
    /// </summary>
    public static string DateTimeToStr(DateTime loginTime)
    {
        //ローカルタイムへの変換
        loginTime = loginTime.ToLocalTime();

        DateTime nowTime = DateTime.Now;

        //差し引くことで差を求める
        TimeSpan dt = nowTime.Subtract(loginTime);
        //何分何時間何日前
        int dataCount = dt.Days;
        int hourCount = dt.Hours;
        int minCount = dt.Minutes;

        //結果文字列
        string resultStr = string.Empty;

        if (dataCount >= 7)
        {
            resultStr = DSUtil.OutputString("STR_SCRIPT_TIME_MORE7DAY", StringTableType.UI);
        }
        else
        {
            if (dataCount > 0)
            {
                // The count is prefixed to the suffix string rather than formatted into it.
                resultStr = dataCount + DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_DAY", StringTableType.UI);
            }
            else if (hourCount > 0)
            {
                resultStr = hourCount + DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_HOUR", StringTableType.UI);
            }
            else if (minCount > 0)
            {
                resultStr = minCount + DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_MIN", StringTableType.UI);
            }
            else
            {
                resultStr = DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_LESS1MIN", StringTableType.UI);
            }
        }

        return resultStr;
    }

    //メール
    public static string ExpireTimeToStr(DateTime expiretime, bool mail)
    {
        // An expiry year of 2099 or later returns an empty string, so nothing is appended to a
        // mail title.
        if (expiretime.Year >= 2099)
        {
            return string.Empty;
        }

        // Past expiry returns the mail or event-spot expired text, without the parentheses used
        // below. The comparison uses the value as passed, against local now.
        if (DateTime.Now > expiretime)
        {
            if (mail)
            {
                return DSUtil.OutputString("STR_UI_MAIL_EXPIRED", StringTableType.UI);
            }
            else
            {
                return DSUtil.OutputString("STR_UI_EVENTSPOT_EXPIRED", StringTableType.UI);
            }
        }
        
        DateTime nowTime = DateTime.Now;
        
        //差し引くことで差を求める
        TimeSpan dt = expiretime.Subtract(nowTime);
        //何分何時間何日前
        int dataCount = dt.Days;
        int hourCount = dt.Hours;
        int minCount = dt.Minutes;
        
        //結果文字列
        string resultStr = string.Empty;
        
        // The largest non-zero unit is passed as the format argument. For example, 1 day 23 hours
        // left uses the day string with 1, and 45 minutes left uses the minute string with 45.
        // Under one minute passes minCount, which is 0 there.
        if (dataCount > 0)
        {
            resultStr = string.Format(DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_DAY_LEFT", StringTableType.UI),dataCount);
        }
        else if (hourCount > 0)
        {
            resultStr = string.Format(DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_HOUR_LEFT", StringTableType.UI),hourCount);
        }
        else if (minCount > 0)
        {
            resultStr = string.Format(DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_MIN_LEFT", StringTableType.UI),minCount);
        }
        else
        {
            resultStr = string.Format(DSUtil.OutputString("STR_SCRIPT_TIME_COMMON_LESS1MIN_LEFT", StringTableType.UI), minCount);
        }

        if (mail)
        {//メールはexpireの後ろに制限時間を入れるために括弧でくくる
            return " (" + resultStr + ")";
        }
        else
        {
            return resultStr;
        }
    }

    public void SetMailData(DS_ServerClient.MailInfo data)
    {
        // Null returns before any icon, button or field is touched.
        if (data == null)
        {
            return;
        }

        //アイコンモード
        InitIcons();
        m_itemicon.gameObject.SetActive(false);
        m_peticon.gameObject.SetActive(false);

        // Mail with no sender user gets no pop-up, while any other sender's mail turns the button
        // back on.
        if (data.SenderUID == 0)
        {
            popupOpenButton.SetActive(false);
        }
        else
        {
            popupOpenButton.SetActive(true);
        }

        // データ保管
        m_maildata = data;

        if (PCIcon == null)
        {
            return;
        }

        mailText.text = DSUtil.GetServerString(data.Content);    //実際なるのはここだった
        // The send time is shown as stored, unlike the expiry, which is adjusted to client time
        // before formatting.
        mailDate.text = data.SendTime.ToString("yyyy/M/dd HH:mm");

        

        string senderText;
        string senderName = DSUtil.GetServerString(data.SenderName);

        if (data.IsPresent)
        {//受領書や、アイテム配布の場合
            senderText = string.Format(DSUtil.OutputString("STR_UI_MAILBOX_GIFT_SENDER", StringTableType.UI), senderName);

            // A present with ItemId 0 has the receipt title text appended to the sender line.
            if (data.ItemId == 0)
            {
                senderText += DSUtil.OutputString("STR_SCRIPT_FRIEND_UIFRIENDBAR_MAILTITLE_RECEIPT", StringTableType.UI);
            }
        }
        else
        {
            senderText = string.Format(DSUtil.OutputString("STR_UI_MAILBOX_MAIL_SENDER", StringTableType.UI), senderName);
        }

        // The title is the sender text followed by the parenthesised remaining time, or by nothing
        // when the expiry year is 2099 or later.
        mailTitle.text = senderText + ExpireTimeToStr(DungeonManager.AdjustToClientTime(data.ExpireTime), true);
        userID = data.SenderUID;
        friendNameStr = senderName;

        //アイコン設定
        DS_ServerClient.FriendData frienddata = FriendManager.Instance.GetFriendData(data.SenderUID);
        DS_ServerClient.PetClass petclass = DS_ServerClient.PetClass.WAR;

        PCIcon.gameObject.SetActive(true);
        PCIcon.ClassIcon.gameObject.SetActive(false);

        if (frienddata != null)
        {//フレンド情報から持ってくる
            petclass = DSUtil.ItemID2Class(frienddata.PrimaryItemId);
        }
        else if (data.CharId >= 1000)
        {//Pet情報の時はランダム
            petclass = (DS_ServerClient.PetClass)UnityEngine.Random.Range(0, 3);
        }
        // rowsByID must contain CharId. ICON is indexed by the class's numeric value.
        PCIcon.SetImage(DSTableDB.Character.rowsByID[data.CharId].ICON[(int)petclass]);

        UpdatePresentPoint();

        // Only mail with no sender and a non-zero CharId swaps the portrait for an item or pet
        // icon. If creation returns null, the portrait stays.
        if (data.SenderUID == 0 && data.CharId != 0)
        {//Receipt以外で表示する
            if (data.ItemType == DropItemType.ITEM)
            {//item
                ItemData item = ItemData.CreateItem(data.ItemId, 0, 1, 0, data.ItemAmount);
                if (item != null)
                {
                    PCIcon.gameObject.SetActive(false);
                    m_itemicon.gameObject.SetActive(true);
                    m_itemicon.SetItemData(item, true);
                }
            }
            else if (data.ItemType == DropItemType.PET)
            {//Pet
                PetData pet = PetData.Create(data.ItemId);
                if (pet != null)
                {
                    PCIcon.gameObject.SetActive(false);
                    m_peticon.gameObject.SetActive(true);
                    m_peticon.SetPetData(pet);
                }
            }
        }

        // The new marker is set on all three icons, whichever one is visible.
        PCIcon.NewIcon.SetActive(MailManager.Instance.CheckNewMailID(data));
        m_peticon.newIcon.SetActive(MailManager.Instance.CheckNewMailID(data));
        m_itemicon.newIcon.SetActive(MailManager.Instance.CheckNewMailID(data));

        PopupClose();
    }

    void OnModeMailClicked(GameObject source)
    {
        // The selected mail id is recorded on MailManager before it receives or deletes. A present
        // with a non-zero ItemId is received only after its capacity checks pass. Anything else,
        // including plain mail and receipts with ItemId 0, is deleted.
        MailManager.Instance.m_curmailid = m_maildata.MailUID;

        if (m_maildata.IsPresent && 0 != m_maildata.ItemId)
        {//上限チェック
            if (m_maildata.ItemType == DropItemType.DROPGROUP)
            {
                // A drop group needs both checks to pass. A false result from either one stops the
                // receive without a dialog here.
                if (!PlayerData.Instance.ItemInventoryExpansionCommon())
                {//受け取れない場合
                    return;
                }
                if (!PlayerData.Instance.PetInventoryExpansionCommon())
                {//受け取れない場合
                    return;
                }
            }
            else if (m_maildata.ItemType == DropItemType.ITEM)
            {//ポイントは容量に依存せず受け取りが可能なので、確認しない
                // A single unit is created only to read its category.
                ItemData item = ItemData.CreateItem(m_maildata.ItemId, 0, 1, 0, 1);
                // RUBIT, A_POINT, R_POINT and MAGICSTONE skip the item-inventory check. Every
                // other category needs that check to pass.
                if (item.ItemCategory != ItemCategory.RUBIT && item.ItemCategory != ItemCategory.A_POINT && item.ItemCategory != ItemCategory.R_POINT && item.ItemCategory != ItemCategory.MAGICSTONE && !PlayerData.Instance.ItemInventoryExpansionCommon())
                {
                    return;
                }

                // A stamina item is refused with a dialog when m_Stamina is already 999 or more.
                if (item.ItemCategory == ItemCategory.STAMINA && PlayerData.Instance.m_Stamina >= 999)
                {
                    UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_NOMORESTAMINA", StringTableType.UI), true);
                    return;
                }
            }
            else if (m_maildata.ItemType == DropItemType.PET)
            {
                // Pets need the pet-inventory check to pass. Other item types go straight to
                // OnReceiveGift.
                if (!PlayerData.Instance.PetInventoryExpansionCommon())
                {
                    return;
                }
            }

            MailManager.Instance.OnReceiveGift();
        }
        else
        {//受け取れないので、削除
            MailManager.Instance.OnDeleteMail();
        }
    }


    public void SetUserRankData(DS_ServerClient.RankUser aRankUser)
    {
        // 入力値チェック
        if (null == aRankUser)
        {
            return;
        }

        // アイコンモード
        InitIcons();
        PCIcon.gameObject.SetActive(true);
        m_itemicon.gameObject.SetActive(false);
        m_peticon.gameObject.SetActive(false);

        // データ保管
        m_RankUser = aRankUser;

        if (null == PCIcon)
        {
            return;
        }

        userID = aRankUser.UserId;
        // friendNameStr gets the raw Name here, while the name label uses GetServerString.
        friendNameStr = aRankUser.Name;
        PCIcon.NewIcon.SetActive(false);

        // The pop-up button is hidden for an entry without a user or for the player's own entry,
        // and never re-enabled here.
        if (0 == userID || ServerMgr.Instance.UserUniqueId == userID)
        {
            popupOpenButton.SetActive(false);
        }

        UILabelFormat.Format(arenaRankingLevel, aRankUser.Level.ToString());
        arenaRankingName.text = DSUtil.GetServerString(aRankUser.Name);
        PCIcon.ClassIcon.gameObject.SetActive(false);

        // Tier and rank are raised to at least 1 for display. For example, Tier 0 reads the tier-1
        // row, so rowsByTIER must contain the clamped tier.
        short aDispTier = aRankUser.Tier;

        if (0 >= aDispTier)
        {
            aDispTier = 1;
        }

        short aDispRank = aRankUser.Rank;

        if (0 >= aDispRank)
        {
            aDispRank = 1;
        }

        String aDispTierString = DSUtil.OutputString(DSTableDB.Arena.rowsByTIER[aDispTier].STRING, StringTableType.NORMAL);
        int aDispRanking = aRankUser.Ranking;
        int aDispPoint = aRankUser.Point;

        // A zero ranking or a zero point total counts as out of rank: both labels are hidden and
        // the out-of-rank marker is shown. The values are still formatted below.
        if (0 == aRankUser.Ranking || 0 == aRankUser.Point)
        {
            arenaRankingPoint.gameObject.SetActive(false);
            arenaRankingRanking.gameObject.SetActive(false);
            arenaOutOfRank.gameObject.SetActive(true);
        }
        else
        {
            arenaRankingPoint.gameObject.SetActive(true);
            arenaRankingRanking.gameObject.SetActive(true);
            arenaOutOfRank.gameObject.SetActive(false);
        }

        UILabelFormat.Format(arenaRankingTier, aDispTierString, aDispRank, aRankUser.WinCount);
        // avoid zero division
        if (0 < aRankUser.BattleCount && aRankUser.WinCount <= aRankUser.BattleCount)
        {
            arenaRankingTier.text += string.Format(" ({0:F1}%)", aRankUser.WinCount * 100f / aRankUser.BattleCount);
        }

        UILabelFormat.Format(arenaRankingRanking, aDispRanking);
        UILabelFormat.Format(arenaRankingPoint, aDispPoint);

        PCIcon.SetImage(UserData.TextureIndexToPath(aRankUser.CharId, DSUtil.ItemID2Class(aRankUser.PrimaryItemId)));
        // The own-row highlight is applied immediately, matching what OnEnable applies later from
        // the stored m_RankUser.
        SetFriendBarSelect(aRankUser.UserId == ServerMgr.Instance.UserUniqueId);
    }
}
