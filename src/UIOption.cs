/*
 * Runs the options screen. Each private handler flips one flag on the shared OptionData singleton,
 * applies that setting's side effect, saves the whole option file, and redraws the toggles.
 * UpdateUI also runs on every enable, so the toggles match the singleton whenever the screen
 * opens.
 */
using UnityEngine;

public class UIOption : MonoBehaviour
{
    private void OnEnable()
    {
        UpdateUI();
    }

    /// <summary>
    /// A toggle object is active exactly when its setting is on; for example, bgm false hides
    /// toggleBGM.
    /// </summary>
    private void UpdateUI()
    {
        toggleEffectSound.SetActive(OptionData.Instance.effectSound);
        toggleBGM.SetActive(OptionData.Instance.bgm);
        toggleOffScreenSaver.SetActive(OptionData.Instance.offScreenSaver);
        togglePush.SetActive(OptionData.Instance.push);
        toggleJobRelativityIcon.SetActive(OptionData.Instance.jobRelativityIconView);
        toggleVibration.SetActive(OptionData.Instance.vibration);
        ToggleChating.SetActive(OptionData.Instance.Chatting);
        ToggleLockPayment.SetActive(OptionData.Instance.LockPayment);
    }

    private void EffectSoundApplyAndSave()
    {
        // The flag is flipped first so that the volume calls below and the saved file both see the
        // new value.
        OptionData.Instance.effectSound = !OptionData.Instance.effectSound;

        // This uses the same mapping as OptionData.Apply: NGUI gets 1 or 0 and the sound manager
        // gets 0.75 or 0.
        NGUITools.soundVolume = OptionData.Instance.effectSound ? 1 : 0;
        SoundMgr.Instance.SetEffectSoundVolume(OptionData.Instance.effectSound ? 0.75f : 0f);

        OptionData.Save();

        UpdateUI();
    }

    private void BGMApplyAndSave()
    {
        OptionData.Instance.bgm = !OptionData.Instance.bgm;

        SoundMgr.Instance.SetBGMVolume(OptionData.Instance.bgm ? 0.75f : 0f);

        OptionData.Save();

        UpdateUI();
    }

    private void TurnOffScreenApplyAndSave()
    {
        OptionData.Instance.offScreenSaver = !OptionData.Instance.offScreenSaver;

        // The screen never sleeps while the option is on; when it is off, the device's own sleep
        // setting applies again.
        Screen.sleepTimeout = OptionData.Instance.offScreenSaver ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;

        OptionData.Save();

        UpdateUI();
    }

    private void PushApplyAndSave()
    {
        OptionData.Instance.push = !OptionData.Instance.push;

        // Sends the new push state to the server with the Android registration id and IsIos set to
        // false. RemovePacket and HideConnecting follow Send immediately. The local flag and the
        // file change whatever the server answers.
        DS_ServerClient.CSPacket.UpdatePushStateReqPacket packet = new DS_ServerClient.CSPacket.UpdatePushStateReqPacket();
        packet.DeviceId = Bridge_Android.Instance.GetGCMRegId();
        packet.IsIos = false;
        packet.IsPushOn = OptionData.Instance.push;
        ServerMgr.Instance.Send(packet, null, ServerMgr.Instance.CallBackFunc_ConnectBase, null);
        ServerMgr.Instance.RemovePacket(packet.PacketId);
        ServerMgr.Instance.HideConnecting();


        OptionData.Save();

        UpdateUI();
    }

    private void LowModeApplyAndSave()
    {
        // lowMode discards the assignment, so the flag stays false and the cache stays at maximum
        // capacity.
        OptionData.Instance.lowMode = !OptionData.Instance.lowMode;
        SceneManager.Instance.SetCacheCapacity(OptionData.Instance.lowMode ? SceneCache.DEFAULT_CAPACITY : SceneCache.MAX_CAPACITY);

        OptionData.Save();

        UpdateUI();
    }

    private void JobRelativityIconViewApplyAndSave()
    {
        // No side effect is applied here; only the flag, the file and the toggle change.
        OptionData.Instance.jobRelativityIconView = !OptionData.Instance.jobRelativityIconView;

        OptionData.Save();

        UpdateUI();
    }

    private void VibrationApplyAndSave()
    {
        OptionData.Instance.vibration = !OptionData.Instance.vibration;

        OptionData.Save();

        UpdateUI();
    }

    private void ChattingApplyAndSave()
    {
        OptionData.Instance.Chatting = !OptionData.Instance.Chatting;

        OptionData.Save();

        UpdateUI();
    }

    private void LockPaymentApplyAndSave()
    {
        OptionData.Instance.LockPayment = !OptionData.Instance.LockPayment;

        OptionData.Save();

        UpdateUI();
    }

    public GameObject toggleEffectSound;
    public GameObject toggleBGM;
    public GameObject toggleOffScreenSaver;
    public GameObject togglePush;
    public GameObject toggleLow;
    public GameObject toggleJobRelativityIcon;
    public GameObject toggleVibration;
    public GameObject ToggleChating;
    public GameObject ToggleLockPayment;
}
