/*
 * Keeps the client's version numbers and its asset bundle bookkeeping in one persistent singleton
 * component. Version fields are read from a bundled Version text resource at Awake, and a matching
 * Bypass file can switch on alternate server addresses. Bundles are registered into hashtables
 * keyed by type or by name. Entries holding a WWW move between LOADED, UNLOAD, WATTING and ERROR
 * as Update unloads idle ones and the request coroutines fetch them again through the cache. Loads
 * either wait on that state and hand the asset to a callback, or read registered AssetBundles or
 * Resources directly, and ClearAllData empties everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
// For Generic
using Object = UnityEngine.Object;

using UnityEngine;


public class ResourceMgr : MonoBehaviour
{
    /// <summary>
    /// Set by the first Instance read and cleared again in OnApplicationQuit.
    /// </summary>
    private static ResourceMgr mInstance;

    #region Resource Version 관련


    /// <summary>
    /// Returns an existing ResourceMgr in the scene if one is found; otherwise it creates a
    /// persistent object and adds the component. That component's Awake runs during AddComponent,
    /// so the version is already read when the getter returns.
    /// </summary>
    public static ResourceMgr Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ResourceMgr)) as ResourceMgr;

                if (mInstance == null)
                {
                    GameObject obj = new GameObject("_ResourceMgr");
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<ResourceMgr>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Defaults used until ReadVersion finds the Version resource; if the resource is missing, the
    /// version stays 1.0.0 with code 1.
    /// </summary>
    private int m_MajorVersion = 1;
    private int m_MiddleVersion = 0;
    private int m_ResourceVersion = 0;

    //테스트 가기버전
    private int m_VersionCode = 1;
    public bool UpdateSuccess = false;
    /// <summary>
    /// Set only by CheckByPass when the Bypass file's first field matches the version sum; the
    /// ByPass fields below are filled from the same file.
    /// </summary>
    public bool IsBypass = false;
    public string UIMajerMiddleVersion = string.Empty;
    public string ByPassPatchURL = string.Empty;
    public string ByPassServerURL = string.Empty;
    public int ByPassSeverPort = 0;
    public string ByPassRaidURL = string.Empty;
    public int ByPassRaidPort = 0;

    public int MajerVersion
    {
        get
        {
            return m_MajorVersion;
        }

    }
    public int MiddleVersion
    {
        get
        {
            return m_MiddleVersion;
        }

    }

    public int ResourceVersion
    {
        get
        {
            return m_ResourceVersion;
        }
    }

    public int VersionCode
    {
        get
        {
            return m_VersionCode;
        }
    }

    public int MinVersionCode { get; set; }

    public int MaxVersionCode { get; set; }

    void Awake()
    {
        ReadVersion();                      // Resource 내에 Version.txt를 읽어서 Version를 체크해준다.
    }

    /// <summary>
    /// Quotes are stripped and the text is split on commas. For the text "1.2.3",45 the first field
    /// sets major 1, middle 2 and resource 3, and the second sets the version code to 45. When
    /// there is a third field, it loses its last character and becomes the UI version text. A
    /// non-numeric code makes int.Parse throw.
    /// </summary>
    public void ReadVersion()
    {
        TextAsset asset = Resources.Load("Version", typeof(TextAsset)) as TextAsset;
        string VersionString;
        if (asset == null)
        {
            return;
        }

        VersionString = asset.text.Replace("\"", string.Empty);

        var contents = VersionString.Split(',');

        // Passing false applies all three parts of the first field, not just the resource part.
        SetVersionStrings(contents[0], false);

        if (contents.Length == 2)
        {        
            m_VersionCode = int.Parse(contents[1]);
        }
        else if (contents.Length == 3)
        {
            m_VersionCode = int.Parse(contents[1]);
            UIMajerMiddleVersion = contents[2].Remove(contents[2].Length - 1); 
        }
        // Runs after the version fields are set, because the bypass check compares against their
        // sum.
        CheckByPass();       
    }

    /// <summary>
    /// The file's first comma field must equal major + middle + resource + code; for version 1.0.0
    /// with code 1 it must be 2. Fields 1 to 5 then give the patch URL, server URL, server port,
    /// raid URL and raid port. A missing file returns with nothing changed, and any parse or index
    /// failure lands in the catch.
    /// </summary>
    private void CheckByPass()
    {
        try
        {
            var byPassString = FileUtility.readStringFromFile("Bypass.txt", false);
            if (byPassString == null)
            {
                return;
            }

            int VersionCheckCode = MajerVersion + MiddleVersion+ResourceVersion+VersionCode;
            var contents =  byPassString.Split(','); 
            if (int.Parse(contents[0]) != VersionCheckCode)
            {
                return;
            }
            IsBypass = true;
            ByPassPatchURL = contents[1];
            ByPassServerURL = contents[2];
            ByPassSeverPort = int.Parse(contents[3]);
            ByPassRaidURL = contents[4];
            ByPassRaidPort = int.Parse(contents[5]);           
        }
        catch (System.Exception)
        {
            // Clears the bypass flag, so a partly read file does not leave bypass switched on.
            IsBypass = false;
            ByPassPatchURL = string.Empty;
            ByPassServerURL = string.Empty;
            ByPassSeverPort = 0;
        }
    }

    /// <summary>
    /// For example, major 1, middle 2 and resource 3 give "1.2.3".
    /// </summary>
    public string GetVersion()
    {
        return string.Format("{0}.{1}.{2}",
            m_MajorVersion, m_MiddleVersion, m_ResourceVersion);
    }

    /// <summary>
    /// Uses the UI text from the Version file instead of major and middle; UI text "1.2" with
    /// resource 3 gives "Ver 1.2.3".
    /// </summary>
    public string GetVersionString()
    {
        return string.Format("Ver {0}.{1}",
            UIMajerMiddleVersion, m_ResourceVersion);
    }

    /// <summary>
    /// Ignores any string that does not split into exactly three dot-separated parts. When
    /// p_CheckVersion is true, only the resource part is taken, and the major and middle numbers
    /// keep their earlier values.
    /// </summary>
    public void SetVersionStrings(string p_VersionString, bool p_CheckVersion)
    {
        var versions = p_VersionString.Split('.');

        if (versions.Length != 3 )
        {
            return;
        }        
        if (!p_CheckVersion)
        {
            m_MajorVersion = int.Parse(versions[0]);
            m_MiddleVersion = int.Parse(versions[1]);
        }

        m_ResourceVersion = int.Parse(versions[2]);
    }
    #endregion

    /// <summary>
    /// Seconds a LOADED bundle may go without access before Update unloads it; the value is scaled
    /// by Time.timeScale.
    /// </summary>
    private const float UnloadTime = 5.0f;

    #region AssetBundle 관련

    // AssetBundle 정보 읽어오기

    Hashtable hashBundlePath = new Hashtable();                                  // Resource에 loader할 시점에 Server에 Path는 보관
    /// <summary>
    /// Lookups here prepend DUNGEON_ to the dungeon type, so AddDungeonBundlePath must be given the
    /// already prefixed key.
    /// </summary>
    Hashtable hashDungeonBundlePath = new Hashtable();                                  // Resource에 loader할 시점에 Server에 Path는 보관
    /// <summary>
    /// Holds two kinds of value: AssetBundles from AddAssetStringBundle, read by the synchronous
    /// LoadData, and BundlePathNData from AddAssetStringPath, read by the coroutine paths. Each
    /// reader casts with as, so the other kind reads as null.
    /// </summary>
    Hashtable hashStringBundle = new Hashtable();
    /// <summary>
    /// Per-type map from name to asset. CachingBundleData fills it through its callback, and
    /// ClearCaching and ClearCachingAll empty it, destroying the assets.
    /// </summary>
    Dictionary<ResourceType, Dictionary<string, Object>> ResourceCaching = new Dictionary<ResourceType, Dictionary<string, Object>>();

    private Hashtable hashResource = new Hashtable();
    /// <summary>
    /// AssetBundles keyed by ResourceType. The default branch of the synchronous LoadData reads
    /// them, and OnApplicationQuit unloads them together with their objects.
    /// </summary>
    private Hashtable hashBundle = new Hashtable();
    private Hashtable hashDungeonBundle = new Hashtable();         // 던젼별로 BundlePath 가지고 있어서 패치할때 지워줌
    private string[] BundleType = new string[16];

    /// <summary>
    /// Maps file name to version; AddBundleInfo keeps the first version seen for a name.
    /// </summary>
    private Dictionary<string, int> m_BundleInfo = new Dictionary<string, int>();   // BundleInfo 갖고 있음
    public delegate void DataLoadCallBack(Object p_Data);

    /// <summary>
    /// CachingCount counts caching loads started and CachingEndCount counts their callbacks;
    /// IsCached compares the two.
    /// </summary>
    private int CachingCount;
    private int CachingEndCount;

    #region DownLoader와 Bundle관련

    /// <summary>
    /// Unloads bundles left untouched for UnloadTime scaled seconds. At timeScale 1, a bundle last
    /// accessed at 10 s is unloaded once Time.time passes 15 s; at timeScale 2, once it passes 20
    /// s. Unload(false) keeps assets already taken from the bundle alive. The entry moves to
    /// UNLOAD, and the next request fetches it again through the cache.
    /// </summary>
    void Update()
    {
        foreach (DictionaryEntry entry in hashBundlePath)
        {
            BundlePathNData BundlePath = entry.Value as BundlePathNData;
            if (BundlePath.DataState == BundleDataState.LOADED && Time.time > BundlePath.LastAccessTime + UnloadTime * Time.timeScale)
            {
                BundlePath.LastAccessTime = 0;
                BundlePath.WWWBundleData.assetBundle.Unload(false);
                BundlePath.WWWBundleData.Dispose();
                BundlePath.DataState = BundleDataState.UNLOAD;
            }
        }

        foreach (DictionaryEntry entry in hashStringBundle)
        {
            BundlePathNData BundlePath = entry.Value as BundlePathNData;
            // The null check skips plain AssetBundle entries, which the as cast turns into null.
            if (BundlePath != null)
            {
                if (BundlePath.DataState == BundleDataState.LOADED && Time.time > BundlePath.LastAccessTime + UnloadTime * Time.timeScale)
                {
                    BundlePath.LastAccessTime = 0;
                    BundlePath.WWWBundleData.assetBundle.Unload(false);
                    BundlePath.WWWBundleData.Dispose();
                    BundlePath.DataState = BundleDataState.UNLOAD;
                }
            }
        }


        // 던젼 번들
        foreach (DictionaryEntry entry in hashDungeonBundlePath)
        {
            BundlePathNData BundlePath = entry.Value as BundlePathNData;
            if (BundlePath.DataState == BundleDataState.LOADED && Time.time > BundlePath.LastAccessTime + UnloadTime * Time.timeScale)
            {
                BundlePath.LastAccessTime = 0;
                BundlePath.WWWBundleData.assetBundle.Unload(false);
                BundlePath.DataState = BundleDataState.UNLOAD;
            }
        }
    }

    // 파티클, 사운드, 아이콘 Dungeon 번들을 따로 만들어서 Dic을 갖고 있는다. 자기가 어떤 번들이 연결됐고(사운드), 선언된 경로, 그리고 loader했을때 reference 대입해주는
    // 변수.. Unload시점을 UI와 Time 시간차이점을 체크해줌

    public void AddDungeonBundlePath(string p_DungeonType, string p_Path, int p_Version, WWW p_WWWBundleData)
    {
        // Hashtable.Add throws on a key that is already present, so each key can be registered
        // once until ClearAllData replaces the table. The entry starts LOADED with the given WWW
        // and the current time.
        hashDungeonBundlePath.Add(p_DungeonType, new BundlePathNData(p_Path, p_Version, p_WWWBundleData));
    }

    public void AddAssetStringBundle(string p_TypeName, AssetBundle p_BundleData)
    {
        // Stores the bundle itself rather than a BundlePathNData, so only the synchronous LoadData
        // can read it.
        hashStringBundle.Add(p_TypeName, p_BundleData);
    }

    public void AddAssetStringPath(string p_TypeName, string p_Path, int p_Version, WWW p_WWWBundleData)
    {
        hashStringBundle.Add(p_TypeName, new BundlePathNData(p_Path, p_Version, p_WWWBundleData));
    }

    public void AddBundlePath(ResourceType p_Type, string p_Path, int p_Version, WWW p_WWWBundleData)
    {
        hashBundlePath.Add(p_Type, new BundlePathNData(p_Path, p_Version, p_WWWBundleData));

    }

    /// <summary>
    /// A BundlePathNData is created LOADED. Update or UnloadAssetBundle sets it to UNLOAD, it is
    /// WATTING while a request downloads, and it then becomes LOADED or ERROR. The request
    /// coroutines start only from UNLOAD, so an ERROR entry is not requested again.
    /// </summary>
    private enum BundleDataState
    {
        UNLOAD,
        WATTING,
        LOADED,
        ALWAYS,
        ERROR,
    }

    private class BundlePathNData
    {
        public string Bundlepath = null;
        public int Version = 0;
        public WWW WWWBundleData = null;
        public BundleDataState DataState;
        public float LastAccessTime = 0.0f;

        public BundlePathNData(string p_Bundlepath, int p_Version, WWW p_WWWBundleData)
        {
            Bundlepath = p_Bundlepath;
            Version = p_Version;
            WWWBundleData = p_WWWBundleData;
            DataState = BundleDataState.LOADED;
            LastAccessTime = Time.time;
        }
    }

    // 던젼 Load가 Patch할때 서버에서 bundle을 다운로드 하면서 생김
    void StartRequestDungeonBundle(string p_DungeonType)
    {
        // StartCoroutine runs RequestDungeonBundle up to its first yield at once, so an UNLOAD
        // entry is already WATTING when the caller checks its state.
        StartCoroutine(RequestDungeonBundle(p_DungeonType));
    }

    // 실제로 다운로드하는 함수
    public IEnumerator RequestDungeonBundle(string p_DungeonType)
    {
        // Unlike the shared RequestBundle, a WATTING entry is not waited on here; LoadDungeonData
        // does its own waiting.
        BundlePathNData RequestBundleData = hashDungeonBundlePath["DUNGEON_" + p_DungeonType] as BundlePathNData;
        // 현재 상태가 LOADED나 WATTING 이면
        if (RequestBundleData.DataState != BundleDataState.UNLOAD)
        {
            yield break;
        }
        // 현재 상태를 WATTING으로 바꿈
        RequestBundleData.DataState = BundleDataState.WATTING;
        #region Cache Load
        // Download is Use Cache
        WWW BundleData = WWW.LoadFromCacheOrDownload(RequestBundleData.Bundlepath, RequestBundleData.Version);

        // LoadFromCacheOrDownload returns the cached copy when the URL and version match an
        // earlier download; otherwise it fetches the bundle.
        yield return BundleData;                                                // 다운로드되고

        // The entry stays ERROR after this, so waiting loaders pass null to their callbacks.
        if (BundleData.error != null)                                           // Load Cache이고 Load를 실패하면
        {
            RequestBundleData.WWWBundleData = null;
            RequestBundleData.DataState = BundleDataState.ERROR;
            BundleData.Dispose();
            yield break;
        }

        RequestBundleData.WWWBundleData = BundleData;
        RequestBundleData.DataState = BundleDataState.LOADED;
        RequestBundleData.LastAccessTime = Time.time;
        #endregion
    }

    // 던젼 Load
    public IEnumerator LoadDungeonData(string p_DungeonType, string p_DungeonName, DataLoadCallBack p_delDataLoadCallBack)
    {
        // Waits while the request it started is in flight. It then loads the named asset and
        // passes it to the callback, or passes null on error or when the bundle lacks the name.
        // Updating LastAccessTime resets the idle timer that Update checks.
        BundlePathNData LoadData = hashDungeonBundlePath["DUNGEON_" + p_DungeonType] as BundlePathNData;
        StartRequestDungeonBundle(p_DungeonType);
        while (LoadData.DataState == BundleDataState.WATTING)
        {
            yield return null;
        }

        if (LoadData.DataState == BundleDataState.ERROR)
        {
            p_delDataLoadCallBack(null);
            yield break;
        }

        LoadData.LastAccessTime = Time.time;

        if (LoadData.WWWBundleData.assetBundle.Contains(p_DungeonName))
        {
            p_delDataLoadCallBack(LoadData.WWWBundleData.assetBundle.Load(p_DungeonName));
        }
        else
        {
            p_delDataLoadCallBack(null);
        }
    }

    void StartRequestBundle(ResourceType p_Type)
    {
        StartCoroutine(RequestBundle(p_Type));
    }

    void StartRequestBundle(string p_TypeName)
    {
        StartCoroutine(RequestBundle(p_TypeName));
    }

    /// <summary>
    /// A missing key, or a plain AssetBundle entry, leaves the data null, and the shared
    /// RequestBundle then does nothing.
    /// </summary>
    public IEnumerator RequestBundle(string p_TypeName)
    {
        BundlePathNData RequestBundleData = null;

        try
        {
            if (hashStringBundle.ContainsKey(p_TypeName))
            {
                RequestBundleData = hashStringBundle[p_TypeName] as BundlePathNData;
            }
        }
        catch
        {
        }
        // Yielding on the nested coroutine makes this coroutine finish only when the shared
        // request ends.
        yield return StartCoroutine(RequestBundle(RequestBundleData));
    }

    public IEnumerator RequestBundle(ResourceType p_Type)
    {
        BundlePathNData RequestBundleData = null;

        try
        {
            if (hashBundlePath.ContainsKey(p_Type))
            {
                RequestBundleData = hashBundlePath[p_Type] as BundlePathNData;
            }
        }
        catch
        {
        }

        yield return StartCoroutine(RequestBundle(RequestBundleData));
    }

    /// <summary>
    /// Shared by both lookups. A second request for an entry that is already WATTING waits for the
    /// first to finish instead of downloading again; LOADED and ERROR entries return at once.
    /// </summary>
    private IEnumerator RequestBundle(BundlePathNData RequestBundleData)
    {
        if (RequestBundleData == null)
        {
            yield break;
        }

        // 현재 상태가 WATTING 이면 끝날 때까지 기다림
        if (RequestBundleData.DataState == BundleDataState.WATTING)
        {
            while (RequestBundleData.DataState == BundleDataState.WATTING)
            {
                yield return null;
            }
            yield break;
        }

        if (RequestBundleData.DataState != BundleDataState.UNLOAD)
        {
            yield break;
        }

        // 현재 상태를 WATTING으로 바꿈
        RequestBundleData.DataState = BundleDataState.WATTING;

        #region Cache Load

        // Download is Use Cache
        WWW BundleData = WWW.LoadFromCacheOrDownload(RequestBundleData.Bundlepath, RequestBundleData.Version);

        yield return BundleData;                                                // 다운로드되고

        if (BundleData.error != null)                                           // Load Cache이고 Load를 실패하면
        {
            RequestBundleData.WWWBundleData = null;
            RequestBundleData.DataState = BundleDataState.ERROR;
            BundleData.Dispose();
            yield break;
        }

        RequestBundleData.WWWBundleData = BundleData;
        RequestBundleData.DataState = BundleDataState.LOADED;
        RequestBundleData.LastAccessTime = Time.time;
        #endregion
    }

    /// <summary>
    /// Static, so it outlives a recreated singleton; ClearAllData empties it.
    /// </summary>
    private static Dictionary<string, GameObject> m_fxprefabmap = new Dictionary<string, GameObject>();

    /// <summary>
    /// Results are memoized per name until ClearAllData runs, including null results, so a name that
    /// failed once keeps returning null until then.
    /// </summary>
    public static GameObject GetFxPrefab(string name)
    {
        if (m_fxprefabmap.ContainsKey(name))
        {
            return m_fxprefabmap[name];
        }

        // Goes through the synchronous FX branch of LoadData, which reads registered bundles or
        // Resources and returns null on failure.
        GameObject loader = Instance.LoadData(name, ResourceType.FX) as GameObject;

       
        m_fxprefabmap.Add(name, loader); 
        
        return loader;
    }



    /// <summary>
    /// For MONSTER_IMAGE, the key is built from the name up to and including IMAGE: "ABCIMAGE_01"
    /// gives index 3 and key MONSTER_ABCIMAGE. A name without IMAGE, or one starting with it, uses
    /// MONSTER_IMAGE. Other types look up hashBundlePath by type. The request starts before the
    /// state is read, so an unloaded bundle is already WATTING when the loop checks it.
    /// </summary>
    public IEnumerator LoadData(ResourceType p_Type, string p_DataName, DataLoadCallBack p_delDataLoadCallBack)
    {
        BundlePathNData LoadData = null;
        if (p_Type == ResourceType.MONSTER_IMAGE)
        {
            int SeparatIndex = p_DataName.IndexOf("IMAGE");
            string Key = "MONSTER_IMAGE";
            if (SeparatIndex > 0)
            {
                Key = "MONSTER_" + p_DataName.Substring(0, SeparatIndex + 5);
            }  
            LoadData = hashStringBundle[Key] as BundlePathNData;
            StartRequestBundle(Key);
        }
        else
        {
            LoadData = hashBundlePath[p_Type] as BundlePathNData;
            StartRequestBundle(p_Type);
        }

        // Hashtable returns null for a missing key, and a plain AssetBundle entry casts to null;
        // both cases end here.
        if (LoadData == null)
        {
            p_delDataLoadCallBack(null);
            yield break;
        }

        while (LoadData.DataState == BundleDataState.WATTING)
        {
            yield return null;
        }

        if (LoadData.DataState == BundleDataState.ERROR)
        {
            p_delDataLoadCallBack(null);
            yield break;
        }

        LoadData.LastAccessTime = Time.time;

        if (LoadData.WWWBundleData.assetBundle.Contains(p_DataName))
        {
            p_delDataLoadCallBack(LoadData.WWWBundleData.assetBundle.Load(p_DataName));

        }
        else
        {
            p_delDataLoadCallBack(null);
        }
    }

    /// <summary>
    /// Returns the bundle only while it is LOADED and counts the call as an access. An UNLOAD
    /// bundle is not requested here, so callers get null until a load coroutine brings it back.
    /// </summary>
    public AssetBundle GetBundleData(ResourceType p_Type)
    {
        BundlePathNData LoadData = hashBundlePath[p_Type] as BundlePathNData;
        if (LoadData.DataState != BundleDataState.LOADED)
        {
            return null;
        }
        LoadData.LastAccessTime = Time.time;
        return LoadData.WWWBundleData.assetBundle;
    }

    /// <summary>
    /// True when the number of caching callbacks equals the number of caching loads started, failed
    /// loads included. Before any load starts, both counters are 0.
    /// </summary>
    public bool IsCached()
    {
        return CachingCount == CachingEndCount;
    }

    public Object GetCachingBundleData(ResourceType p_Type, string p_DataName)
    {
        if (!ResourceCaching.ContainsKey(p_Type))
        {
            return null;
        }
        if (!ResourceCaching[p_Type].ContainsKey(p_DataName))
        {
            return null;
        }

        return ResourceCaching[p_Type][p_DataName];
    }

    /// <summary>
    /// Names already cached are skipped, but a name that is still loading is not. Two early calls
    /// for the same name therefore start two loads and raise CachingCount by 2.
    /// </summary>
    public void CachingBundleData(ResourceType p_Type, string p_DataName)
    {
        if (!ResourceCaching.ContainsKey(p_Type))
        {
            ResourceCaching[p_Type] = new Dictionary<String, Object>();
        }
        if (ResourceCaching[p_Type].ContainsKey(p_DataName))
        {
            return;
        }
        CachingCount++;
        StartCoroutine(LoadData(p_Type, p_DataName, (p_data) => { AddCachingCallBack(p_Type, p_DataName, p_data); }));
    }

    void AddCachingCallBack(ResourceType p_Type, string p_DataName, Object p_ResourceData)
    {
        // Counted before the null check, so a failed load still lets IsCached become true. A later
        // result replaces an earlier one for the same name.
        CachingEndCount++;
        if (p_ResourceData == null)
        {
            return;
        }

        if (!ResourceCaching.ContainsKey(p_Type))
        {
            ResourceCaching[p_Type] = new Dictionary<String, Object>();
        }

        if (ResourceCaching[p_Type].ContainsKey(p_DataName))
        {
            ResourceCaching[p_Type].Remove(p_DataName);
        }

        ResourceCaching[p_Type].Add(p_DataName, p_ResourceData);
    }

    /// <summary>
    /// Destroys the cached assets of one type with DestroyImmediate, then unloads unreferenced
    /// assets and runs a garbage collection.
    /// </summary>
    public void ClearCaching(ResourceType p_Type)
    {
        if (ResourceCaching.ContainsKey(p_Type))
        {
            foreach (KeyValuePair<string, Object> data in ResourceCaching[p_Type])
            {
                DestroyImmediate(data.Value);
            }
            ResourceCaching[p_Type].Clear();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void ClearCachingAll()
    {
        // Only completed requests are dropped from both counters, so loads still pending keep
        // IsCached false until they call back.
        CachingCount -= CachingEndCount;
        CachingEndCount = 0;
        foreach (KeyValuePair<ResourceType, Dictionary<String, Object>> data in ResourceCaching)
        {
            foreach (KeyValuePair<string, Object> Object in data.Value)
            {
                DestroyImmediate(Object.Value);
            }
            data.Value.Clear();
        }
        ResourceCaching.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    // DownLoader에 AssetBundle 읽어옴
    public Object LoadDungeonData(string p_DungeonType, string p_DungeonName)
    {
        try
        {
            // Reads hashDungeonBundle, filled by AddDungeonAssetBundle, not the downloadable
            // dungeon entries; any exception returns null.
            if (hashDungeonBundle.ContainsKey("DUNGEON_" + p_DungeonType))
            {
                return (hashDungeonBundle["DUNGEON_" + p_DungeonType] as AssetBundle).Load(p_DungeonName);
            }
            else
            {
                return null;
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Resolves the name synchronously by type. A missing key returns null, and any exception, such
    /// as a failed cast, is caught and also returns null.
    /// </summary>
    public Object LoadData(string p_DataName, ResourceType p_Type)
    {
        try
        {
            switch (p_Type)
            {
                case ResourceType.EFFECT:
                    // Sound effects come from Resources under Sound/Effect as AudioClips.
                    string EffectPath = "Sound/Effect/" + p_DataName;
                    Object LoadEffect = Resources.Load(EffectPath, typeof(AudioClip));
                    return LoadEffect;
                case ResourceType.FX:
                    string FxPath = string.Empty;
                    // A name with FX after its first character and no slash reads the name-keyed
                    // bundle: "ABCFX_01" gives index 3 and key FX_ABCFX. Other names load from
                    // Resources under FX/. Both paths pass the result through
                    // DSUtil.RefreshShader.
                    int FxSeparatIndex = p_DataName.IndexOf("FX");
                    Object LoadFx;
                    if (FxSeparatIndex > 0  && !p_DataName.Contains("/"))
                    {
                        string Key = "FX_" + p_DataName.Substring(0, FxSeparatIndex + 2);
                        if (!hashStringBundle.ContainsKey(Key))
                        {
                            return null;
                        }
                        // Only an AssetBundle stored by AddAssetStringBundle loads here; a
                        // BundlePathNData under the key casts to null, and the call throws into
                        // the catch.
                        LoadFx = (hashStringBundle[Key] as AssetBundle).Load(p_DataName);
						DSUtil.RefreshShader(LoadFx as GameObject);
						return LoadFx;
                    }
                    else 
                    {
                        FxPath = "FX/" + p_DataName;
                        LoadFx = Resources.Load(FxPath);
						DSUtil.RefreshShader(LoadFx as GameObject);
						return LoadFx;
                    }

                case ResourceType.FXICON:
                    string FxIconPath = string.Empty;
                    // The key is FXICON_ plus the name through FXICON; "ABCFXICON_2" gives
                    // FXICON_ABCFXICON.
                    int FxIconSeparatIndex = p_DataName.IndexOf("FXICON");
                    if (FxIconSeparatIndex > 0 && !p_DataName.Contains("/"))
                    {
                        string Key = "FXICON_" + p_DataName.Substring(0, FxIconSeparatIndex + 6);
                        if (!hashStringBundle.ContainsKey(Key))
                        {
                            return null;
                        }
                        return (hashStringBundle[Key] as AssetBundle).Load(p_DataName); 
                    }
                    else
                    {
                        return Resources.Load(FxIconPath);
                    }
                case ResourceType.MONSTER_ICON:
                    // Names that start with ICON or lack it return null; otherwise "ABCICON_1"
                    // gives key MONSTER_ABCICON.
                    int MonsterIconSeparatIndex = p_DataName.IndexOf("ICON");
                    string MonsterIconKey = "MONSTER_ICON";
                    if (MonsterIconSeparatIndex > 0)
                    {
                        MonsterIconKey = "MONSTER_" + p_DataName.Substring(0, MonsterIconSeparatIndex + 4);
                        if (!hashStringBundle.ContainsKey(MonsterIconKey))
                        {
                            return null;
                        }
                        return (hashStringBundle[MonsterIconKey] as AssetBundle).Load(p_DataName);                         
                    }
                    else
                    {
                        return null;
                    }
                case ResourceType.MONSTER_IMAGE:
                    // Uses the same key rule as the coroutine LoadData, but reads a plain
                    // AssetBundle entry synchronously.
                    int MonsterImageSeparatIndex = p_DataName.IndexOf("IMAGE");
                    string MonsterImageKey = "MONSTER_IMAGE";
                    if (MonsterImageSeparatIndex > 0)
                    {
                        MonsterImageKey = "MONSTER_" + p_DataName.Substring(0, MonsterImageSeparatIndex + 5);
                        if (!hashStringBundle.ContainsKey(MonsterImageKey))
                        {
                            return null;
                        }
                        return (hashStringBundle[MonsterImageKey] as AssetBundle).Load(p_DataName);
                    }
                    else
                    {
                        return null;
                    }

                case ResourceType.REWARD:
                    // "ABCREWARD_1" gives key REWARD_ABCREWARD; names without REWARD after the
                    // first character return null.
                    int RewardIconSeparatIndex = p_DataName.IndexOf("REWARD");
                    string RewardIconPath = string.Empty;
                    if (RewardIconSeparatIndex > 0)
                    {
                        RewardIconPath = "REWARD_" + p_DataName.Substring(0, RewardIconSeparatIndex + 6);
                        if (!hashStringBundle.ContainsKey(RewardIconPath))
                        {
                            return null;
                        }
                        return (hashStringBundle[RewardIconPath] as AssetBundle).Load(p_DataName);
                    }
                    else
                    {
                        return null;
                    }

                default:
                    // Other types read hashBundle, filled by AddAssetBundle, rather than
                    // hashBundlePath.
                    if (!hashBundle.ContainsKey(p_Type))
                    {
                        return null;
                    }
                    else
                    {
                        return (hashBundle[p_Type] as AssetBundle).Load(p_DataName);                         
                    }
            }
            
        }
        catch
        {
            return null;
        }
    }


    // 서버에서 가져온 bundle을 던젼별로 dict으로 Manage한다. (몬스터 외형, 몬스터 사운드, 몬스터 텍스쳐, 이펙트)
    public void AddDungeonAssetBundle(string p_DungeonName, AssetBundle p_BundleData)
    {
        // Throws on a duplicate key until ClearAllData replaces the table.
        hashDungeonBundle.Add(p_DungeonName, p_BundleData);
    }

    public void AddAssetBundle(ResourceType p_Type, AssetBundle p_BundleData)
    {
        hashBundle.Add(p_Type, p_BundleData);
    }

    public void AddBundleInfo(string p_FileName, int Version)
    {
        if (m_BundleInfo.ContainsKey(p_FileName))
        {
            return;
        }
        m_BundleInfo.Add(p_FileName, Version);
    }

    /// <summary>
    /// Unloads the type-keyed bundles together with every object loaded from them. It then clears
    /// the singleton field, so a later Instance read finds or creates one again.
    /// </summary>
    void OnApplicationQuit()
    {
        foreach (DictionaryEntry entry in hashBundle)
        {
            if (entry.Value != null)
            {
                (entry.Value as AssetBundle).Unload(true);
            }
        }
        hashBundle.Clear();
        mInstance = null;
        System.GC.Collect();
    }

    // 비워주는 기능
    void UnloadAssetBundle(ref Hashtable hashtable)
    {
        // Plain AssetBundles are unloaded with their objects. BundlePathNData entries are
        // unloaded, and their WWW disposed, only while LOADED. Through the ref parameter, a fresh
        // Hashtable replaces the caller's field, so every key can be added again.
        if (hashtable != null)
        {
            // Dictionary로 DictionaryEntry type으로 바꿔줌
            foreach (DictionaryEntry entry in hashtable)
            {
                if (entry.Value is AssetBundle)
                {
                    AssetBundle BundleData = entry.Value as AssetBundle;

                    if (BundleData != null)
                    {
                        BundleData.Unload(true);
                    }
                }
                else if (entry.Value is BundlePathNData)
                {
                    BundlePathNData BundlePath = entry.Value as BundlePathNData;
                    if (BundlePath != null)
                    {
                        if (BundlePath.DataState == BundleDataState.LOADED)
                        {
                            BundlePath.WWWBundleData.assetBundle.Unload(true);
                            BundlePath.WWWBundleData.Dispose();
                            BundlePath.DataState = BundleDataState.UNLOAD;
                        }
                    }
                }
            }
        }
        hashtable = new Hashtable();
    }

    // 모든 언로드를 담당하는 Function ( 맵 이동시 )
    public void ClearAllData()
    {
        // Cached assets are destroyed first. Then every bundle table is unloaded and replaced, the
        // bundle info reset and the FX prefab memo emptied, so later loads start empty.
        ClearCachingAll();

        UnloadAssetBundle(ref hashResource);
        UnloadAssetBundle(ref hashBundle);
        UnloadAssetBundle(ref hashDungeonBundle);       // Dungeon이동시 Unload 시켜줌
        UnloadAssetBundle(ref hashStringBundle);
        UnloadAssetBundle(ref hashBundlePath);                      // Resource에 loader할 시점에 Server에 Path는 보관
        UnloadAssetBundle(ref hashDungeonBundlePath);               // Resource에 loader할 시점에 Server에 Path는 보관
        m_BundleInfo = new Dictionary<string, int>();       // Bundle 정보 넣어줌 Clear
        m_fxprefabmap.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    #endregion
    #region Resource Load 관련

    // Old 버전 ( Resource Path에서 Pasing )
    public Object LoadDataWithPath(string aFilePath, string aDataFileName)
    {
        Object data = null;

        string fullPath = string.Empty;

        try
        {
            // The parts are joined as given, so aFilePath needs its own trailing slash; assets
            // that are not AudioClips come back null.
            fullPath = aFilePath + aDataFileName;
            data = Resources.Load(fullPath, typeof(AudioClip));
        }
        catch
        {
            return null;
        }

        return data;
    }

    public void LoadPetImage(string textureName, UITexture p_Target)
    {
        // Runs the bundle-backed MONSTER_IMAGE load on the singleton and applies the texture to
        // the target when it arrives.
        StartCoroutine(Instance.LoadData(ResourceType.MONSTER_IMAGE, textureName,
(p_data) => { LoadMonsterImageCallBack((p_Target), p_data); }));
    }


    private void LoadMonsterImageCallBack(UITexture image, object p_MonsterImage)
    {
        // A null result still enables the widget and sets its texture to null.
        image.enabled = true;

        image.mainTexture = p_MonsterImage as Texture;
        image.MakePixelPerfect();
        image.MarkAsChanged();
    }

    /// <summary>
    /// Loads from Resources instead of bundles. "ABCIMAGE_01" maps to Patch/ABCIMAGE/ABCIMAGE_01; a
    /// name without IMAGE after its first character maps to Patch/MonsterImage/ plus the name.
    /// </summary>
    public Texture LoadMonsterImage(string textureName)
    {
        string TexturePath = string.Empty;
        int SeparatIndex = 0;
        SeparatIndex = textureName.IndexOf("IMAGE");
        if (SeparatIndex > 0)
        {
            TexturePath = "Patch/" + textureName.Substring(0, SeparatIndex + 5) + "/" + textureName;
        }
        else
        {
            TexturePath = "Patch/MonsterImage/" + textureName;
        }
        return Resources.Load<Texture>(TexturePath);
    }
    #endregion
    #endregion
}
