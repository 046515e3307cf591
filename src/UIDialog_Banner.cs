/*
 * Shows an event banner image with a close button for a daily banner or a review button for the
 * review banner, and records do-not-show choices in OptionData. ShowDialog sets the type and list
 * index, picks the button, sets the texture and activates the object; activating an inactive
 * object runs OnEnable, which marks the daily entry as shown. The do-not-show handler stores
 * today's day of month for the daily entry or the review setting, saves, and hides the banner.
 */
using DS_ServerClient;
using UnityEngine;

public class UIDialog_Banner : MonoBehaviour
{
    public enum Type
    {
        DAILY_EVENT,
        REVIEW_EVNET,
    }

    public UITexture BennerImage;
    public GameObject ButtonClose;
    public GameObject ButtonReview;
    private Type mType;
    /// <summary>
    /// Index into OptionData.Instance.DailyBannerList; -1 means no entry, and both users of it
    /// ignore any value out of range.
    /// </summary>
    public int DailyIndex = -1;

    void OnEnable()
    {
        if (DailyIndex >= 0 && DailyIndex < OptionData.Instance.DailyBannerList.Count)
        {
            OptionData.Instance.DailyBannerList[DailyIndex].ShownBanner = true;
        }
    }

    private void SaleBannerApplyAndSave() // 일일 배너 도장찍기->다시는 보지 않기 처리 / 저장
    {
        if (DailyIndex < 0 || DailyIndex >= OptionData.Instance.DailyBannerList.Count)
        {
            return;
        }
        
        // Only the day of the month is stored, 1 to 31, not a full date.
        int toggleDay = System.DateTime.Now.Day;

        OptionData.Instance.DailyBannerList[DailyIndex].ToggleCheckDay = toggleDay;
        OptionData.Save();
    }

    private void ReviewBannerApplyAndSave() // 리뷰 배너 도장 찍기 저장
    {
        int toggleDay = System.DateTime.Now.Day;

        OptionData.Instance.ReviewCheckDay = toggleDay;
        OptionData.Save();
    }

    public void ShowDialog(Texture p_EventTexture, Type p_Type, int p_Index = 0)
    {
        mType = p_Type;

        // The index is cleared first and only daily banners store p_Index, so review banners mark
        // no list entry in OnEnable.
        DailyIndex = -1;
        switch (p_Type)
        {
            case Type.DAILY_EVENT:
                ButtonClose.SetActive(true);
                ButtonReview.SetActive(false);
                DailyIndex = p_Index;
                break;
            case Type.REVIEW_EVNET:
                ButtonClose.SetActive(false);
                ButtonReview.SetActive(true);
                break;
        }

        // A null texture falls back to the plain white texture from Resources.
        if (p_EventTexture == null)
        {
            BennerImage.mainTexture = Resources.Load("UI/Texture/white", typeof(Texture)) as Texture;
        }
        else
        {
            BennerImage.mainTexture = p_EventTexture;
        }

        gameObject.SetActive(true);
    }

    private void OnBannerClicked(GameObject source)
    {
    }

    private void OnCloseClicked(GameObject source)
    {
        gameObject.SetActive(false);
    }

    private void OnDoNotShowClicked(GameObject source)
    {
        if (mType == Type.DAILY_EVENT)
        {
            SaleBannerApplyAndSave();
        }
        else if (mType == Type.REVIEW_EVNET)
        {
            ReviewBannerApplyAndSave();
        }

        gameObject.SetActive(false);
        // 도장찍기 처리 / 다시 보지 않기 저장  / 창 끄기
    }

    void OnReviewClicked(GameObject source)
    {
        // Sends a review reward request; this handler does not hide the banner.
        DS_ServerClient.CSPacket.WriteReviewRewardReqPacket packet = new DS_ServerClient.CSPacket.WriteReviewRewardReqPacket();
        GALRALIX.Server.Send(packet);
    }
}
