/*
 * Fills one party-selection row with a friend or a mercenary: level and name, adventure point
 * bonus, power rank, portrait and leader pet icons. The banner is coloured by member type. Awake
 * builds both icons from prefabs, so SetUser has to come after Awake. Tapping the row's command
 * view requests the friend's details from the server. The answer opens Friend_Info unless a
 * dungeon, scene transition, dialog or party start is in progress.
 */
using UnityEngine;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIPartyFriendBar : MonoBehaviour
{
    public PartyMemberType m_memberType;
    public UILabel m_levelname;
    public UILabel m_advpoint;
    public UILabel m_powerRank;

    public UISprite m_background;
    public UIGrid m_grid;

    public GameObject m_pcIconRoot;
    public GameObject m_petIconRoot;
    public GameObject m_userInfo;
    /// <summary>
    /// This is static, so turning the adventure points off affects every row at once.
    /// </summary>
    public static bool m_showadvpoint = true;

    private UIPCIcon m_pcIcon;
    private UIPetIcon m_petIcon;
    private UIPartyPopup m_popup;
    private PetData m_petData;
    private string m_displayName;
    private GameObject m_basePanel;
    public FriendData m_info { get; set; }

    private void Awake()
    {
        m_basePanel = gameObject.FindChild("Base");
        if (null == m_pcIcon)
        {
            Object prefab = Resources.Load("UI/Prefab/PCIcon") as GameObject;
            GameObject go = Instantiate(prefab) as GameObject;

            go.transform.parent = m_pcIconRoot.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            m_pcIcon = go.GetComponent<UIPCIcon>();
            // The portrait's collider is disabled, so touches are not handled by the portrait
            // icon.
            m_pcIcon.collider.enabled = false;
        }

        if (null == m_petIcon)
        {
            Object prefab = Resources.Load("UI/Prefab/PetIcon") as GameObject;
            GameObject go = Instantiate(prefab) as GameObject;

            go.transform.parent = m_petIconRoot.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            m_petIcon = go.GetComponent<UIPetIcon>();
        }
    }

    /// <summary>
    /// Runs before each SetUser so that a row does not keep pet data or the user info panel from an
    /// earlier setup.
    /// </summary>
    private void Init()
    {
        m_basePanel.SetActive(true);
        m_userInfo.SetActive(false);
        m_petData = null;
    }

    private void OnPopupCommandView(GameObject source) 
    {
        // Taps are ignored while the party popup is starting, which matches the same check on the
        // answer side.
        if (UIPartyPopup.m_starting) 
        {
            return;
        }

        DetailFriendInfoReqPacket packet = new DetailFriendInfoReqPacket();
        packet.Name = m_info.Name;
        GALRALIX.Server.Send(packet, gameObject);
    }

    private void OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket ans)
    {
        // Each guard drops the answer without any action, so a reply that arrives in the dungeon,
        // mid-transition, under a dialog or during party start opens nothing.
        if (GALRALIX.UI.GetCurrentPage() == "Dungeon")
        {
            return;
        }

        if (DSSceneManager.Instance.IsTransition)
        {
            return;
        }

        if(GALRALIX.UI.IsShowAnyDialog())
        {
            return;
        }

        if (UIPartyPopup.m_starting) 
        {
            return;
        }

        if (ans.ID == (int)PacketIdEnum.SC_DetailFriendInfoAnsId)
        {
            DetailFriendInfoAnsPacket packet = ans.PacketObject.ToObject<DetailFriendInfoAnsPacket>();
            
            UIDungeonGate.m_update       = WorldmapUpdate.NoUpdate;
            UIDungeonGateEvent.m_update  = WorldmapUpdate.NoUpdate;
            UIRaidSpotList.m_update      = WorldmapUpdate.NoUpdate;

            UIPC userpc = new UIPC();
            userpc.LoadFromDetailFriendInfoAnsPacket(packet);

            // The detail packet is converted to a UIPC and passed on through UIFriendInfo's static
            // data and dirty fields before the page is pushed.
            UIFriendInfo.data  = userpc;
            UIFriendInfo.dirty = true;

            GALRALIX.UI.PushPage("Friend_Info");
        }
    }

    public void SetUser(UIPartyPopup aPopup, FriendData info, PartyMemberType membertype)
    {
        Init();
        m_popup = aPopup; 
        m_info = info ;
        m_displayName = info.Name;
        m_levelname.text = "Lv." + info.Level.ToString() + " " + info.Name;
        // No points are shown while the friend's cooldown is running or the static switch is off.
        // Otherwise party members give 20 and others 10; for example, a stranger shows the bonus
        // text formatted with 10.
        if (System.DateTime.Now < info.EndCoolTime || !m_showadvpoint)
        {
            m_advpoint.text = string.Empty;
        }
        else
        {
            int gp = membertype == PartyMemberType.PARTYMEMBER ? 20 : 10;
            m_advpoint.text = string.Format(DSUtil.OutputString("STR_UI_PARTY_ADVPOINT", StringTableType.UI), gp);
        }

        // The table text is wrapped in yellow colour tags and then used as a format string, with
        // the rank as its only argument.
        string role = "[ffff00]" + DSStr.Get(DSStrID.STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK) + "[-]";
        m_powerRank.text = string.Format(role, info.PowerRank.ToString());
        m_memberType = membertype;

        // The portrait and badge follow the class of the friend's primary item.
        PetClass petclass = DSUtil.ItemID2Class(info.PrimaryItemId);
        string texture = UserData.TextureIndexToPath(info.CharId, petclass);
        m_pcIcon.SetImage(texture, petclass);
        if (info.LeaderPet != null)
        {
            m_petData = new PetData();
            PetData.CreatePet(ref m_petData, info.LeaderPet);
            m_petIcon.EnableAllInfo();
            m_petIcon.SetPetData(m_petData);
        }
        else
        {
            m_petIcon.DisableAllInfo();
            m_petIcon.SetEmptyText("STR_UI_EMPTY_SLOT");
        }

        m_userInfo.SetActive(true);
        OnStatusChanged(false);
    }

    public void SetUser(UIPartyPopup aPopup, Mercenary_Data info, PartyMemberType membertype)
    {
        Init();
        m_popup = aPopup;
        Preset_Data presetData = DSTableDB.Preset.rowsByNAME[info.PRESET];
        m_displayName = DSUtil.OutputString(info.STRING_NAME, StringTableType.NORMAL);
        m_levelname.text = "Lv." + presetData.PC_LEVEL.ToString() + " " + DSUtil.OutputString(info.STRING_NAME, StringTableType.NORMAL);
        // Mercenary rows never show adventure points. A PCEnemy is built only to compute the power
        // rank.
        m_advpoint.text = string.Empty;

        string role = "[ffff00]" + DSStr.Get(DSStrID.STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK) + "[-]";
        PCEnemy pc = new PCEnemy();
        pc.SetMecernaryEnemyData(info, presetData, 0);
        m_powerRank.text = string.Format(role, pc.GetPowerRank());
        m_memberType = membertype;

        m_pcIcon.SetData(info);
        // A pet is shown only when the preset has a first pet entry other than "0". It is created
        // at PET1_LEVEL.
        if (presetData.PET != null && presetData.PET[0] != "0")
        {
            m_petData = PetData.Create(presetData.PET[0], (int)presetData.PET1_LEVEL);
            m_petIcon.EnableAllInfo();
            m_petIcon.SetPetData(m_petData);
        }
        else
        {
            m_petIcon.DisableAllInfo();
            m_petIcon.SetEmptyText("STR_UI_EMPTY_SLOT");
        }

        // Unlike a friend row, a mercenary row keeps the user info panel hidden.
        m_userInfo.SetActive(false);
        OnStatusChanged(false);
    }

    private void OnSelectFriend()
    {
        // Rows of type NONE cannot be selected.
        if (m_memberType == PartyMemberType.NONE)
            return;

        m_popup.OnSelectFriend(this);
    }

    public void OnStatusChanged(bool status)
    {
        // False shows each type's own colour and true shows green. NONE is the exception and
        // always shows the disabled banner, whatever the status.
        switch (m_memberType)
        {
            case PartyMemberType.PARTYMEMBER:
                if (status) m_background.spriteName = "banner_green_001";
                else m_background.spriteName = "banner_blue_001";
                break;
            case PartyMemberType.MERCENARY:
                if (status) m_background.spriteName = "banner_green_001";
                else m_background.spriteName = "banner_red_001";
                break;
            case PartyMemberType.STRANGER:
                if (status) m_background.spriteName = "banner_green_001";
                else m_background.spriteName = "banner_puple_001";
                break;
            case PartyMemberType.NONE:
                m_background.spriteName = "banner_disable_001";
                break;
        }
    }

    private void OnPetIconClick()
    {
        // Uses the name shown on this row, set by both setups.
        m_popup.OpenLeaderSkillPopup(m_displayName, m_petData);
    }
}
