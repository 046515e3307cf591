/*
 * Runs a reward chest widget through timed animation phases. MoveTo slides the chest, PutReward
 * shrinks the reward icon into the chest and closes it, OpenReward opens it and grows the icon
 * back out, and Delete fades the panel. Each of these sets m_phase and m_phasetime and zeroes
 * m_elapsedtime. Update then turns elapsed time into a fraction t from 0 to 1 and returns to
 * Phase.None when the time is up. SetReward must run before ShowReward or OpenReward, because the
 * m_item flag it sets decides whether the item bar or the pet bar is shown.
 */
using UnityEngine;
using System.IO;
using DS_ServerClient;

public class UIChest : MonoBehaviour
{
    public UISprite m_closed;
    public UISprite m_opened;
    public UISprite m_hand;
    public float m_rate;
    public GameObject m_rateroot;
    public UILabel m_ratelabel;
    public int index = 0;
    public UIItemBar m_itembar;
    public UIPetBar m_petbar;
    public UIPanel m_panel;
    enum Phase
    {
        None,
        Move,
        Put,
        Open,
        Delete,
    }
    /// <summary>
    /// Length of the current phase in seconds; Update divides by it to get t.
    /// </summary>
    float m_phasetime = 1f;
    float m_elapsedtime = 0f;
    Phase m_phase = Phase.None;
    /// <summary>
    /// True for an item reward and false for a pet reward; ShowReward uses it to pick which bar to
    /// activate.
    /// </summary>
    bool m_item = false;
    DropItem m_dropitem;
    Vector3 m_prevpos;
    Vector3 m_movepos;

    void OnEnable()
    {
        // Without stage table data the widget keeps whatever sprite and icon state it had before.
        if (null == DungeonManager.Instance || DungeonManager.Instance.m_stagetabledata == null)
        {
            return;
        }
        // With a = 1 the icons get the same pose Put reaches at t = 1: scale 0 at (-220, -60),
        // with the info roots parked far off-screen. A freshly enabled chest therefore starts
        // closed, with the reward hidden inside.
        float a = 1f;
        m_petbar.petIconRoot.transform.localScale = new Vector3(1f -a, 1f-a, 1f-a);
        m_petbar.petIconRoot.transform.localPosition = new Vector3(-250f+30f*a, -60f*a, 0f);
        m_petbar.inforoot.transform.localPosition = new Vector3(10000f,0f, 0f);
        
        m_itembar.itemIconRoot.transform.localScale = new Vector3(1f-a,1f-a,1f-a);
        m_itembar.itemIconRoot.transform.localPosition = new Vector3(-250f + 30f * a, -60f * a, 0f);
        m_itembar.inforoot.transform.localPosition = new Vector3(10000f,0f, 0f);
        m_closed.gameObject.SetActive(true);
        m_opened.gameObject.SetActive(false);
        m_hand.gameObject.SetActive(true);
        m_rate = 0f;
    }
    public void SetOpen(bool open)
    {
        m_closed.gameObject.SetActive(!open);
        m_opened.gameObject.SetActive(open);
        m_hand.gameObject.SetActive(false);
    }

    public void ActiveIcon()
    {
        m_hand.gameObject.SetActive(true);
    }
    public void UnActiveIcon()
    {
        m_hand.gameObject.SetActive(false);
    }
    /// <summary>
    /// True when no phase is running; unlike IsReady it does not consider whether the object is
    /// active.
    /// </summary>
    public bool PhaseDone{
        get { return m_phase == Phase.None; }
    }

    void Update()
    {
        // Elapsed time is clamped to the phase length so t never goes past 1, and the frame that
        // reaches it applies the final pose and sets done.
        m_elapsedtime += Time.deltaTime;
        bool done = false;
        if (m_elapsedtime >= m_phasetime)
        {
            m_elapsedtime = m_phasetime;
            done = true;
        }
        
        float t = 1f;
        // A zero-length phase keeps t at 1, so MoveTo with time 0 jumps straight to the target.
        if (m_phasetime > 0f)
        {
            t = m_elapsedtime / m_phasetime;
        }

        switch (m_phase)
        {
            case Phase.Move:
                {
                    // Linear interpolation from the start position; for example, t = 0.25 puts the
                    // chest a quarter of the way there.
                    this.transform.localPosition = m_prevpos + (m_movepos - m_prevpos) * t;
                }
                break;
            case Phase.Put:
                {
                    // Put shrinks the icons from scale 1 to 0 while moving x from -250 to -220 and
                    // y from 0 to -60, and slides the info roots right to 640. At t = 0.5 the
                    // scale is 0.5 and the position is (-235, -30).
                    m_petbar.petIconRoot.transform.localScale = new Vector3(1f - t, 1f - t, 1f - t);
                    m_petbar.petIconRoot.transform.localPosition = new Vector3(-250f + 30f * t, -60f * t, 0f);
                    m_petbar.inforoot.transform.localPosition = new Vector3(640f * t, 0f, 0f);

                    m_itembar.itemIconRoot.transform.localScale = new Vector3(1f - t, 1f - t, 1f - t);
                    m_itembar.itemIconRoot.transform.localPosition = new Vector3(-250f + 30f * t, -60f * t, 0f);
                    m_itembar.inforoot.transform.localPosition = new Vector3(640f * t, 0f, 0f);
                    if (done)
                    {
                        // Only the final frame closes the chest sprite and hides the hand.
                        SetOpen(false);
                    }
                }
                break;
            case Phase.Open:
                {
                    // Open is the reverse of Put: scale grows from 0 to 1 and y rises from -60 to
                    // 0 at a fixed x of -220, while the info roots stay parked off-screen.
                    m_petbar.petIconRoot.transform.localScale = new Vector3(t, t, t);
                    m_petbar.petIconRoot.transform.localPosition = new Vector3(-220, -60f * (1f - t), 0f);
                    m_petbar.inforoot.transform.localPosition = new Vector3(10000f, 0f, 0f);
                    m_itembar.itemIconRoot.transform.localScale = new Vector3(t, t, t);
                    m_itembar.itemIconRoot.transform.localPosition = new Vector3(-220, -60f * (1f - t), 0f);
                    m_itembar.inforoot.transform.localPosition = new Vector3(10000f, 0f, 0f);
                }
                break;
            case Phase.Delete:
                {
                    // Fades the panel from 1 to 0; the object itself stays active.
                    m_panel.alpha = (1f - t);
                }
                break;
        }
        if (done)
        {
            // Returning to None makes both PhaseDone and IsReady true.
            m_phase = Phase.None;
        }

    }

    public void SetChest(RewardBoxGrade grade)
    {
        // The grade value is zero-based and the sprite number one-based; for example, grade value
        // 2 gives "img_treasurechest03_001".
        m_closed.spriteName = "img_treasurechest0"+(((int)grade)+1).ToString()+"_001";
        m_opened.spriteName = "img_treasurechest0"+(((int)grade)+1).ToString()+"_open_001";
    }

    public void SetReward(DropItem dropitem)
    {
        // Hides both bars under the previous m_item value before the new reward replaces it.
        ShowReward(false);
        m_dropitem = dropitem;

        // Types other than PET and ITEM leave m_item, and so the chosen bar, as the previous
        // reward left them.
        if (m_dropitem.Type == DropItemType.PET)
        {
            // 마이펫 정보 보여주기..
            m_petbar.SetPetData(PetData.Create(m_dropitem.Id));
            m_petbar.m_nameroot.SetActive(true);
            m_item = false;
        }
        else if (m_dropitem.Type == DropItemType.ITEM)
        {
            var item = ItemData.CreateItem(m_dropitem.Id, 0, 1, 0, m_dropitem.Amount);
            // Consumable rewards are shown with refine level 0.
            if(item.IsConsumeItem)item.RefineLevel = 0;
            m_itembar.SetItemData(item, true);
            m_item = true;
        }
        m_rateroot.SetActive(false);
        // Restores full opacity in case an earlier Delete faded the panel.
        m_panel.alpha = 1f;
    }

    /// <summary>
    /// Stops any phase and puts the icons at full size at (-250, 0), with the info roots at the
    /// origin.
    /// </summary>
    public void ResetTransform()
    {
        m_phase = Phase.None;
        m_petbar.petIconRoot.transform.localScale = Vector3.one;
        m_petbar.petIconRoot.transform.localPosition = new Vector3(-250f,0f,0f);
        m_petbar.inforoot.transform.localPosition = Vector3.zero;
        m_itembar.itemIconRoot.transform.localScale = Vector3.one;
        m_itembar.itemIconRoot.transform.localPosition = new Vector3(-250f,0f,0f);
        m_itembar.inforoot.transform.localPosition = Vector3.zero;
    }

    public void ShowReward(bool show)
    {
        SetOpen(show);
        m_itembar.gameObject.SetActive(m_item && show);
        m_petbar.gameObject.SetActive(!m_item && show);
        if (show)
        {
            // Shown bars sit at (200, 60); hidden bars are moved far off-screen as well as
            // deactivated.
            m_itembar.transform.localPosition = new Vector3(200f, 60f, 0f);
            m_petbar.transform.localPosition = new Vector3(200f, 60f, 0f);
        }
        else
        {
            m_itembar.transform.localPosition = new Vector3(5200f, 5060f, 0f);
            m_petbar.transform.localPosition = new Vector3(5200f, 5060f, 0f);
        }

        // The rate label appears only when m_rate is positive. OnEnable and PutReward zero it, so
        // it must be set after them and before ShowReward.
        if (m_rate > 0f)
        {
            m_rateroot.SetActive(true);
            // Produces the localized prefix immediately followed by the rate and a percent sign.
            m_ratelabel.text = string.Format("{0}{1}%", DSUtil.OutputString("STAGE_REWARD_TREASURE_RATE", StringTableType.UI), m_rate);
        }
        else
        {
            m_rateroot.SetActive(false);
        }
    }

    public void PutReward()
    {
        m_phase = Phase.Put;
        m_elapsedtime = 0f;
        m_phasetime = 0.2f;
        // Clears the rate so a later ShowReward does not bring the label back.
        m_rate = 0f;
        m_rateroot.SetActive(false);
    }


    public void OpenReward()
    {
        m_phase = Phase.Open;
        m_elapsedtime = 0f;
        m_phasetime = 0.5f;
        // The chest opens and the bar activates right away; the Open phase then grows the icon
        // from scale 0.
        ShowReward(true);

    }

    public void Delete()
    {
        m_phase = Phase.Delete;
        m_elapsedtime = 0f;
        m_phasetime = 0.5f;
    }

    public void MoveTo(Vector3 pos, float time)
    {
        m_phase = Phase.Move;
        // The move starts from wherever the chest currently is, including partway through an
        // earlier move.
        m_prevpos = this.transform.localPosition;
        m_movepos = pos;
        m_phasetime = time;
        m_elapsedtime = 0f;
    }

    public bool IsReady
    {
        // An inactive chest counts as ready, since its Update does not run and its phase would
        // never finish.
        get{return !this.gameObject.activeSelf || m_phase == Phase.None;}
    }

    public void Skip()
    {
        // The next Update sees elapsed time reach the phase length, applies the t = 1 pose and
        // ends the phase. With Phase.None this has no visible effect.
        m_elapsedtime = m_phasetime;
    }
}
