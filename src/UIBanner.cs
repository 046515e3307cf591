/*
 * Shows a banner image fetched from the patcher path and opens a link in a web view when clicked.
 * The image and link URLs come from the Url table by ID in Awake, or the image from SetDirectUML.
 * Each download first refreshes a shared file-name-to-version table, at most once per 60 seconds.
 * The download is skipped when a texture is loaded and its version is unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class UIBanner : MonoBehaviour {
	/// <summary>
	/// Image and version-file paths are this base joined with a slash.
	/// </summary>
	public static string PatcherPathURL = "http://patcher.example:82/Banner";

	public bool UseLink = false;
	public string LinkUrlID = string.Empty; // リンク先で使用するURLデータ用ID
	public string ImageUrlID = string.Empty; // イメージURLデータ用ID
	public UITexture TargetUITexture = null; // バナー用テクスチャがセットされるコンポーネント

	private Texture BannerTexture = null; // バナー用画像(ダウンロード済みのもの)
	private string ImageFileName = string.Empty; // ダウンロード済みのバナーファイル名

	/// <summary>
	/// -1 means no image has loaded yet; this drives the black tint and the failure fallback.
	/// </summary>
	private int Version = -1; // バナー画像のバージョン
	private string LinkUrl = string.Empty; // URLデータから取得したリンクURL
	private string ImageUrl = string.Empty; // URLデータから取得したバナー画像URL

	/// <summary>
	/// Shared by all banners and keyed by upper-case file name.
	/// </summary>
	private static Dictionary<string, int> BannerVersions = new Dictionary<string, int>(); // バナー画像のバージョン(バナーのファイル名がKeyになっている)
	private static float LastUpdateTime = 0f; // 最終更新時間([s]Unityの時間)
	private static float LastUpdateInterval = 60f; // 更新間隔[sec]

	void Awake () {
		ResetData();
	}

	void OnEnable() {
		if (TargetUITexture != null) {
			TargetUITexture.mainTexture = BannerTexture;
			if (Version == -1) {
				TargetUITexture.color = Color.black;
			}
		}

		if (string.IsNullOrEmpty(ImageUrl)) {
			return;
		}
		StartCoroutine(ImageFileDownload());
	}

	void OnClick() {
		// Clicks are ignored while the back button is disabled.
		if (GALRALIX.UI.m_backbuttonenabled == false) {
			return;
		}
		if (string.IsNullOrEmpty(LinkUrl)) {
			return;
		}
		UIWebViewPage.Show(LinkUrl);
	}
	
	/// <summary>
	/// 直接URLをセットする
	/// </summary>
	/// <param name="p_ImageUrl">P_image URL.</param>
	public void SetDirectUML(string p_ImageUrl) {
		// Empty, "0" or the current URL is ignored, so repeated calls do not reset state or
		// download again.
		if (string.IsNullOrEmpty(p_ImageUrl) || p_ImageUrl == "0") {
			return;
		}

		if(ImageUrl == p_ImageUrl) {
			return;
		}

		BannerTexture = null;
		ImageFileName = string.Empty; // ダウンロード済みのバナーファイル名
		Version = -1; // バナー画像のバージョン
		ImageUrl = string.Format("{0}/{1}", UIBanner.PatcherPathURL, p_ImageUrl);
		FindIamgeName(ImageUrl);
		
		StartCoroutine(ImageFileDownload());
	}

	/// <summary>
	/// 設定を再読み込みする
	/// </summary>
	private void ResetData() {
		// When UseLink is set, a missing ID, table row or usable URL disables the whole object.
		if (UseLink) {
			if (string.IsNullOrEmpty(LinkUrlID)) {
				gameObject.SetActive(false);
				return;
			}

			Url_Data d;
			if (!DSTableDB.Url.rowsByID.TryGetValue (LinkUrlID.ToUpper (), out d)) {
				gameObject.SetActive(false);
				return;
			}
			
			LinkUrl = d.URL;
			if (string.IsNullOrEmpty(LinkUrl) || LinkUrl == "0") {
				gameObject.SetActive(false);
				return;
			}
		}

		if (string.IsNullOrEmpty(ImageUrlID)) {
			return;
		}
		string p_ImageUrl = DSTableDB.Url.rowsByID[ImageUrlID.ToUpper()].URL;
		ImageUrl = string.Format("{0}/{1}", UIBanner.PatcherPathURL, p_ImageUrl);
		
		if (string.IsNullOrEmpty(ImageUrl) || ImageUrl == "0") {
			return;
		}

		BannerTexture = null;
		ImageFileName = string.Empty; // ダウンロード済みのバナーファイル名
		Version = -1; // バナー画像のバージョン
		FindIamgeName(ImageUrl);
	}
	
	/// <summary>
	/// 画像データのダウンロードに失敗
	/// </summary>
	private void FailedImageFileDownload() {
		// Only acts when nothing has loaded; a previously shown banner stays on failure.
		if (Version != -1) {
			return;
		}
		if (BannerTexture == null) {
			BannerTexture = Resources.Load("UI/Texture/white"	, typeof(Texture)) as Texture;
		}
		
		if (TargetUITexture != null) {
			TargetUITexture.mainTexture = BannerTexture;
			TargetUITexture.color = Color.black;
			TargetUITexture.SetDirty();
		}
	}
	
	/// <summary>
	/// URLからバナーファイル名を取得する
	/// </summary>
	/// <param name="p_ImageUrl">P_image URL.</param>
	private void FindIamgeName(string p_ImageUrl) {
		if (string.IsNullOrEmpty(p_ImageUrl)) {
			return;
		}
		// Example: "a/b/top_01.png" gives "TOP_01.PNG", upper-cased to match the version table
		// keys.
		int index = p_ImageUrl.LastIndexOf ('/');
		if (index < 0) {
			return;
		}
		ImageFileName = p_ImageUrl.Substring (index + 1, p_ImageUrl.Length - index - 1);
		ImageFileName = ImageFileName.ToUpper();
	}
	
	#region Coroutine
	/// <summary>
	/// 画像ファイルのダウンロード
	/// </summary>
	/// <returns>The file download.</returns>
	IEnumerator ImageFileDownload() {
		// バナー画像のバージョン情報ファイルの読み込みと比較処理
		yield return StartCoroutine(ReadBundleImageVersion());
		
		// バナー画像のバージョンが更新されているかどうか
		int CurrentVersion = 0;
		// A missing key leaves CurrentVersion at 0. Example: loaded at version 3 with the table
		// still at 3 skips; a 4 downloads again.
		BannerVersions.TryGetValue(ImageFileName, out CurrentVersion);
		if (BannerTexture != null && Version == CurrentVersion) {
			yield break; // 更新する必要がないので処理を抜ける
		}

		// パッチサーバよりイメージファイルを読み込み
		WWW ImageFileWWW = new WWW (ImageUrl);
		yield return ImageFileWWW; // 待ち
		if (ImageFileWWW.error != null) {
			FailedImageFileDownload();
			yield break;
		}

		// イメージファイル更新
		BannerTexture = ImageFileWWW.texture;
		if (TargetUITexture != null) {
			TargetUITexture.mainTexture = BannerTexture;
			TargetUITexture.color = Color.white;
			TargetUITexture.SetDirty();
		}

		// バナー画像のバージョン更新
		Version = CurrentVersion;
	}

	/// <summary>
	/// バナー画像のバージョン情報ファイルの読み込みと比較処理
	/// </summary>
	/// <returns>The bundle image version.</returns>
	static IEnumerator ReadBundleImageVersion() {
		// A time of 0 means the table was never read; otherwise it is refreshed only after 60
		// seconds.
		if (LastUpdateTime != 0 && LastUpdateTime + LastUpdateInterval > Time.time) {
			yield break;
		}

		// バナー画像のバージョン情報読み込み
		string VersionFilePath = string.Format("{0}/{1}", UIBanner.PatcherPathURL, DSTableDB.Url.rowsByID["BANNERIMAGEVERSION"].URL);
		WWW VersionFileWWW = new WWW (VersionFilePath);
		yield return VersionFileWWW; // 待ち
		// On error the time is not stamped, so the next call retries.
		if (VersionFileWWW.error != null) {
			yield break;
		}

		// ロードしたデータをKey,Valueに分けて辞書に入れる
		string[] VersionLists = VersionFileWWW.text.Split ('\n');
		foreach (string VersoinData in VersionLists) {
			try {
				string[] VersoinDatas = VersoinData.Split(',');
				VersoinDatas[0] = VersoinDatas[0].ToUpper();
				if (BannerVersions.ContainsKey(VersoinDatas[0])) {
					BannerVersions [VersoinDatas [0]] = int.Parse (VersoinDatas [1]);
				} else {
					BannerVersions.Add (VersoinDatas [0], int.Parse (VersoinDatas [1]));
				}
			}
			catch {
				break;
			}
		}
		LastUpdateTime = Time.time;
	}
	#endregion

	/// <summary>
	/// リンクを設定する
	/// </summary>
	/// <param name="url">URL.</param>
	public void SetLinkUrl(string url)
	{
		// Replaces any link read from the table in Awake.
		LinkUrl = url;
	}
}
