/*
 * Keeps the player's settings in a lazily created singleton, stores them as one comma-separated
 * text file, and pushes them into the sound, screen, scene-cache and language systems. The first
 * access to Instance runs Load, which parses the file field by field. It then runs
 * CheckVersionInit, which sets defaults for fields that older file versions lacked and stamps the
 * current version. Save writes the singleton back in the same order. Apply is never called by this
 * code and has to be invoked on its own.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class OptionData
{
    /// <summary>
    /// This is the current file format version. Load reads ReviewCheckDay only from version 2 up
    /// and SelectLangGuage only from version 3 up.
    /// </summary>
    static int Lastversion = 3;
    private const string PATH = "Option";
    public int version = Lastversion;
    public bool effectSound = true;
    public bool bgm = true;
    public bool offScreenSaver = true;
    public bool push = true;
    /// <summary>
    /// This always reads false and discards writes, so Save stores False, Load's assignment has no
    /// effect, and Apply always picks the maximum scene cache capacity.
    /// </summary>
    public bool lowMode
    {
        get { return false; }
        set { }
    }

    public bool jobRelativityIconView = true;
    public bool vibration;
    public bool Chatting = true;
    public bool LockPayment;
    public bool EndPayment = true;
    public int ReviewCheckDay = 0;
    public LanguageType SelectLangGuage = LanguageType.JP;

    public List<DailyBannerOption> DailyBannerList = new List<DailyBannerOption>();
    /// <summary>
    /// This field is excluded from Unity serialization and is not written by Save, so it is false
    /// after every load.
    /// </summary>
    [System.NonSerialized]
    public bool ShowReview = false;

    static OptionData instance = null;

    /// <summary>
    /// The object is created on the first access only. Later calls return the same object, so every
    /// caller reads and changes the shared state that Save persists.
    /// </summary>
    public static OptionData Instance {
        get {
            if(instance == null) {
                instance = OptionData.Load();
                instance.CheckVersionInit();
            }

            return instance;
        }
    }

    /// <summary>
    /// Writes every field comma-terminated, ending with the banner count and the banners. Field
    /// order must match Load. Any exception leaves the old file as it is.
    /// </summary>
    public static void Save()
    {
        if(instance == null)
        {
            return;
        }

        try
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0},", instance.version);
            sb.AppendFormat("{0},", instance.effectSound);
            sb.AppendFormat("{0},", instance.bgm);
            sb.AppendFormat("{0},", instance.offScreenSaver);
            sb.AppendFormat("{0},", instance.push);
            sb.AppendFormat("{0},", instance.lowMode);
            sb.AppendFormat("{0},", instance.jobRelativityIconView);
            sb.AppendFormat("{0},", instance.vibration);
            sb.AppendFormat("{0},", instance.Chatting);
            sb.AppendFormat("{0},", instance.LockPayment);
            sb.AppendFormat("{0},", instance.ReviewCheckDay);
            sb.AppendFormat("{0},", instance.SelectLangGuage.ToString());

            // The count comes before the banners so that Load knows how many four-field records
            // follow.
            int lCount = instance.DailyBannerList.Count;
            sb.AppendFormat("{0},", lCount);
            foreach(DailyBannerOption lBannerOption in instance.DailyBannerList) {
                lBannerOption.Save(ref sb);
            }

            FileUtility.writeStringToFile(sb.ToString(), PATH, true);
        }
        catch (Exception)
        {
            // nothing
        }
    }

    public static OptionData Load()
    {
        string path = FileUtility.pathForDocumentsFile(PATH);

        // With no file present, the field initializers supply every default.
        if (!File.Exists(path))
        {
            return new OptionData();
        }
        OptionData obj = new OptionData();

        try
        {

            string dataString = FileUtility.readStringFromFile(PATH, true);
            // Every field ends with a comma, so the split gives one extra empty entry after the
            // last banner.
            string[] split = dataString.Split(',');

            int index = 0;
            obj.version = int.Parse(split[index++]);
            obj.effectSound = bool.Parse(split[index++]);
            obj.bgm = bool.Parse(split[index++]);
            obj.offScreenSaver = bool.Parse(split[index++]);
            obj.push = bool.Parse(split[index++]);
            obj.lowMode = bool.Parse(split[index++]);
            obj.jobRelativityIconView = bool.Parse(split[index++]);
            obj.vibration = bool.Parse(split[index++]);
            obj.Chatting = bool.Parse(split[index++]);
            obj.LockPayment = bool.Parse(split[index++]);

            ///리뷰 추가
            if(obj.version >= 2)
            {
                // Version 1 files have no review field. The index advances only when the stored
                // version says the field exists; otherwise the next token read is the banner
                // count.
                obj.ReviewCheckDay = int.Parse(split[index++]);
            }

            if(obj.version >= 3)
            {
                obj.SelectLangGuage = DSUtil.ParseEnum<LanguageType>(split[index++]);
            }

            int lCount = int.Parse(split[index++]);
            if(obj.DailyBannerList == null) {
                obj.DailyBannerList = new List<DailyBannerOption>();
            }
            for(int i = 0; i < lCount; i++) {
                DailyBannerOption lBannerOption = new DailyBannerOption();
                lBannerOption.Load(ref split, ref index);

                obj.DailyBannerList.Add(lBannerOption);
            }
        }
        catch (Exception)
        {
            // On a parse failure, the fields and banners read so far are kept and the rest keep
            // their initializer defaults. For example, a bad banner count still returns the sound
            // and screen flags already loaded.
            if (obj == null)
            {
                obj = new OptionData();
            }

            return obj;
        }

        return obj;
    }

    private void CheckVersionInit()
    {
        // Example: a version 2 file keeps its loaded ReviewCheckDay, has SelectLangGuage reset to
        // JP, and becomes version 3 in memory. The new version reaches disk only on the next Save.
        if(version < Lastversion)
        {
            if (version < 2)
            {
                ReviewCheckDay = 0;
            }

            if(version < 3)
            {
                SelectLangGuage = LanguageType.JP;
            }

            version = Lastversion;
        }
    }

    public void Apply()
    {
        NGUITools.soundVolume = effectSound ? 1 : 0;
        SoundMgr.Instance.SetEffectSoundVolume(effectSound ? 0.75f : 0f);
        SoundMgr.Instance.SetBGMVolume(bgm ? 0.75f : 0f);
        Screen.sleepTimeout = offScreenSaver ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
        SceneManager.Instance.SetCacheCapacity(lowMode ? SceneCache.DEFAULT_CAPACITY : SceneCache.MAX_CAPACITY);

        GameOption.Instance.SelectLanguage = SelectLangGuage;
    }
}
