/*
 * Checks the patch server and then downloads or loads the game's asset bundles through Unity's
 * cache. VersionFile is the entry coroutine. It resolves the patch URL, reads the server list,
 * stops on a maintenance notice or a too-old app version, and parses the file manifest into
 * parallel name and version lists. It then runs BundleFile twice: first to download bundles that
 * are not cached, then to load the ones that already were. The shared BundleData and the index
 * fields let Update draw download progress while a request is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Cryptography;

public class AssetBundleLoad : MonoBehaviour
{
    private const string VersionFileName = "Version";

    private string PatcherPathURL = "http://203.0.113.10:88/JP_Patch";
    private string ServerListFileName = "ServerList.xml";

    private string m_Platform = string.Empty;
    private string m_FinalPatcherURL = string.Empty;

    private List<string> m_FileList = new List<string>();
    private List<string> m_DownLoadFileList = new List<string>();
    private List<int> m_VersionList = new List<int>();

    public string patcherpathurl
    {
        get { return PatcherPathURL; }
    }
    public string serverlistfilename
    {
        get { return ServerListFileName; }
    }
    public string finalpatcherurl
    {
        get { return m_FinalPatcherURL; }
    }
    public float Progress { get; set; }
    public string ProgressByte { get; set; }

    private int DownLoadFileCount = 0;

    private static AssetBundleLoad mInstance = null;
    /// <summary>
    /// Lazy singleton. It reuses any AssetBundleLoad already in the scene, and otherwise creates a
    /// hidden object kept across scene loads.
    /// </summary>
    public static AssetBundleLoad Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(AssetBundleLoad)) as AssetBundleLoad;

                if (mInstance == null)
                {
                    GameObject singleObject = new GameObject("_AssetBundleLoad");
                    DontDestroyOnLoad(singleObject);
                    mInstance = singleObject.AddComponent<AssetBundleLoad>();
                }
            }

            return mInstance;
        }
    }

    private WWW BundleData = null;
    public bool IsUserOk = false;

    bool ShowUpdateMessage = false;
    int BundleIndex = 0;
    int DownLoadIndex = 0;

    private void Awake()
    {
        // Cached bundles unused for 604800 seconds (seven days) become eligible for eviction by
        // Unity's cache.
        UnityEngine.Caching.expirationDelay = 60 * 60 * 24 * 7;
    }

    public IEnumerator VersionFile()
    {
        SettingFinalPath();

        // Read server Ip and port
        WWW ServerListData = new WWW(string.Format("{0}/{1}", PatcherPathURL, ServerListFileName));
        yield return ServerListData;
        if (ServerListData.error != null)
        {
            yield break;
        }
        TableDataMgr.Instance.ReadServerList(ServerListData.text);

        // Check server status
        WWW NoticeFile = new WWW(string.Format("{0}/undercontruction.txt", PatcherPathURL, BillingMgr.Instance.ShopType.ToString()));
        yield return NoticeFile;
        
        // Any reachable notice longer than two characters counts as maintenance. The dialog is
        // shown, and the endless wait below keeps this coroutine from ever reaching the patch
        // steps.
        if (NoticeFile.error == null && NoticeFile.text.Length > 2)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, NoticeFile.text, true, DS_ServerClient.ServerCallBackFuncs.FailConnected_Dialog);
            while (true)
            {
                yield return null;
            }
        }

        if (ResourceMgr.Instance.MinVersionCode > ResourceMgr.Instance.VersionCode)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("NEW_VERSION_DOWNLOAD", StringTableType.UI), true, DS_ServerClient.ServerCallBackFuncs.AppDownloadLink_Dialog);
            while (GALRALIX.UI.IsShowAnyDialog())
            {
                yield return null;
            }
            yield return new WaitForEndOfFrame();
            UnityEngine.Caching.CleanCache();
            Application.Quit();
        }

        WWW VersionData = new WWW(string.Format("{0}/FileVersion.txt", m_FinalPatcherURL));
        yield return VersionData;
        if (VersionData.error != null)
        {
            yield break;
        }

        // The manifest is split on both '/' and newline. The first token holds comma-separated
        // title versions, and the rest alternate file name and version. For example,
        // "1.0,a/DUNGEON_A/3\nFX_B/5" yields files DUNGEON_A and FX_B with versions 3 and 5.
        string[] VersionDataStr = VersionData.text.Split(new char[] { '/', '\n' });
        string[] TitleVersions = VersionDataStr[0].Split(new char[] { ',' });

        VersionData.Dispose();

        ResourceMgr.Instance.SetVersionStrings(TitleVersions[0], true);

        m_FileList = new List<string>();
        m_VersionList = new List<int>();
        m_DownLoadFileList = new List<string>();

        for (int i = 1; i < VersionDataStr.Length; i++)
        {
            if (VersionDataStr[i].Trim().Length == 0) continue;

            // Alternation is tracked by list sizes. When there are more names than versions, the
            // token is the pending name's version. Blank tokens are skipped first so they cannot
            // shift this pairing.
            if (m_FileList.Count > m_VersionList.Count)
            {
                int ResourceVersion = int.Parse(VersionDataStr[i]);
                m_VersionList.Add(ResourceVersion);
            }
            else
            {
                m_FileList.Add(VersionDataStr[i]);
            }
        }

        while (!Caching.ready)
        {
            yield return null;
        }

        BundleIndex = 0;
        DownLoadFileCount = 0;

        foreach (string FileName in m_FileList)
        {
            if (FileName.Length < 1)
            {
                BundleIndex++;
                continue;
            }

            string Url = string.Format("{0}/{1}.bin", m_FinalPatcherURL, FileName);

            // Any name whose listed version is not cached is recorded for download. This also sets
            // ShowUpdateMessage, which enables the progress label in Update.
            if (!UnityEngine.Caching.IsVersionCached(Url, m_VersionList[BundleIndex]))
            {
                m_DownLoadFileList.Add(FileName);
                DownLoadFileCount++;
                ShowUpdateMessage = true;
            }

            BundleIndex++;
        }

        if (ShowUpdateMessage)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("UPDATE_MESSAGE", StringTableType.UI), true, null);            
        }

        // Waiting if dialog show
        while (GALRALIX.UI.IsShowAnyDialog())
        {
            yield return null;
        }
        if (ShowUpdateMessage)
        {
           UILoading.ShowDownLoading();

            yield return StartCoroutine(BundleFile(true));

            ShowUpdateMessage = false;
            // BundleFile sets UpdateSuccess only after every bundle succeeds. A failed download
            // leaves it false, so loading stops here. The flag is then cleared so the load pass
            // reports its own result.
            if (!ResourceMgr.Instance.UpdateSuccess)
                yield break;

            ResourceMgr.Instance.UpdateSuccess = false;
        }

        UILoading.ShowResourceLoading();
        // The load pass skips everything in the download list, because those bundles were already
        // registered with ResourceMgr during the download pass.
        yield return StartCoroutine(BundleFile(false));
    }

    /// <summary>
    /// With p_DownLoadFile true, it fetches only bundles missing from the cache. With false, it
    /// loads only bundles that were already cached. Each bundle is handed to ResourceMgr according
    /// to its name prefix. The first failed request ends the coroutine early, without setting
    /// UpdateSuccess or writing the version file.
    /// </summary>
    private IEnumerator BundleFile(bool p_DownLoadFile)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        BundleIndex = 0;
        DownLoadIndex = 0;
        foreach (string FileName in m_FileList)
        {
            if (FileName.Length < 1)
            {
                BundleIndex++;
                continue;
            }

            if (!p_DownLoadFile && m_DownLoadFileList.Contains(FileName))
            {
                BundleIndex++;
                continue;
            }

            string Url = string.Format("{0}/{1}.bin", m_FinalPatcherURL, FileName);            

            // This comparison skips the bundles that belong to the other pass. For example, in the
            // download pass a cached bundle returns true, which equals p_DownLoadFile, so it is
            // skipped.
            if (UnityEngine.Caching.IsVersionCached(Url, m_VersionList[BundleIndex]) == p_DownLoadFile)
            {
                BundleIndex++;
                continue;
            }

            // Assigning the shared field lets Update read this request's progress on every frame
            // while it downloads.
            BundleData = WWW.LoadFromCacheOrDownload(Url, m_VersionList[BundleIndex]);

            yield return BundleData;

            if (BundleData.error != null)
            {
                yield break;
            }

            // The type prefix is the text before the first underscore, so "DUNGEON_A" gives
            // "DUNGEON". A name with no underscore, or one that starts with '_', gets an empty
            // prefix and falls through to the enum parse.
            int UnderbarIndex = FileName.IndexOf('_');
            string ResourceTypeString = string.Empty;
            if (UnderbarIndex > 0)
            {
                ResourceTypeString = FileName.Substring(0, UnderbarIndex);
            }
            if (ResourceTypeString == "DUNGEON")
            {
                ResourceMgr.Instance.AddDungeonAssetBundle(FileName.Replace(".bin", string.Empty), BundleData.assetBundle);
            }
            else if (ResourceTypeString == "MONSTER")
            {
                if (FileName.Contains("ICON"))
                {
                    ResourceMgr.Instance.AddAssetStringBundle(FileName, BundleData.assetBundle);
                }
                else
                {
                    // Non-icon monster bundles are registered by URL, version and request rather
                    // than by their loaded bundle.
                    ResourceMgr.Instance.AddAssetStringPath(FileName, Url, m_VersionList[BundleIndex], BundleData);                    
                }
            }
            else if (ResourceTypeString == "FX" || ResourceTypeString == "FXICON")
            {
                ResourceMgr.Instance.AddAssetStringBundle(FileName, BundleData.assetBundle);
            }
            else if (ResourceTypeString == "REWARD")
            {
                ResourceMgr.Instance.AddAssetStringBundle(FileName, BundleData.assetBundle);
            }
            else
            {
                // The whole name must match a ResourceType member. Enum.Parse throws for any other
                // name, which stops this coroutine.
                ResourceType BundleResourceType = (ResourceType)Enum.Parse(typeof(ResourceType), FileName.Replace(".bin", string.Empty));

                // BGM and VOICE are registered by URL and version, like non-icon monsters. Every
                // other type hands over the loaded bundle directly.
                if (BundleResourceType == ResourceType.BGM || BundleResourceType == ResourceType.VOICE)
                {
                    ResourceMgr.Instance.AddBundlePath(BundleResourceType, Url, m_VersionList[BundleIndex], BundleData);
                }
                else
                {
                    ResourceMgr.Instance.AddAssetBundle(BundleResourceType, BundleData.assetBundle);
                }
            }

            BundleIndex++;
            DownLoadIndex++;
        }

        // Clearing the field tells Update to reset its progress values once the pass ends.
        BundleData = null;
        ResourceMgr.Instance.UpdateSuccess = true;

        if (!p_DownLoadFile)
        {
            // The version string is saved locally only after the load pass finishes, never after
            // the download pass alone.
            FileUtility.writeStringToFile(ResourceMgr.Instance.GetVersion(), VersionFileName, true);
        }
    }

    private void Update()
    {
        // No request is active, so Progress and ProgressByte are reset to their defaults.
        if (BundleData == null)
        {
            Progress = 0.0f;
            ProgressByte = string.Empty;

            return;
        }

        // ShowUpdateMessage is true only during the download pass, so the load pass shows no file
        // counter.
        if (ShowUpdateMessage)
        {
            // DownLoadIndex counts from zero, so one is added for display. While the second of
            // five files downloads, the label reads "(2/5)".
            string progressMsg = string.Format("{0} ({1}/{2})", DSUtil.OutputString("LOADING_FILE_DOWN", StringTableType.UI), DownLoadIndex + 1, DownLoadFileCount);            
            UILoading.ShowLabel(progressMsg, BundleData.progress);
        }
    }

    private void SettingFinalPath()
    {
        TextAsset serverURLPath = Resources.Load("UrlInitPath", typeof(TextAsset)) as TextAsset;
        if (serverURLPath != null)
        {
            // Carriage returns are removed before splitting, so files with either line ending give
            // the same lines. Line one becomes the patcher base URL and line two the banner URL.
            string[] urlSplitStr = serverURLPath.text.Replace("\r", string.Empty).Split(new char[] { '\n' });

            PatcherPathURL = urlSplitStr[0];

            UIBanner.PatcherPathURL = urlSplitStr[1];
        }

        // Bypass mode replaces the base URL, whether it came from the default or from the resource
        // file.
        if (ResourceMgr.Instance.IsBypass)
        {
            PatcherPathURL = ResourceMgr.Instance.ByPassPatchURL;
        }

        // Input Platform
        UILoading.ShowLabel(DSUtil.OutputString("LOADING_VERSION_CHECK", StringTableType.UI), 0.0f);
        // Windows editor and player builds use the Android bundle folder, and the macOS editor
        // uses the iOS one.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            m_Platform = "Android";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            m_Platform = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            m_Platform = "IOS";
        }
        else
        {
            m_Platform = "Windows";
        }

        // The app version code is appended to the platform folder. For example, Android with
        // version code 12 gives "<base>/Android12".
        m_Platform += ResourceMgr.Instance.VersionCode;
        m_FinalPatcherURL = string.Format("{0}/{1}", PatcherPathURL, m_Platform);
    }
}
