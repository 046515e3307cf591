/*
 * Loading screen. Static methods set the message and progress through the last enabled or awakened
 * instance and switch between the download and resource-loading views. A random tip, taken from UI
 * string table names starting with "LOADING_STR_", is shown every 3 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILoading : MonoBehaviour
{
	private const float tipsRepeatTime = 3f;

	public GameObject DownLoadingRoot;

	public GameObject ResourceLoadingRoot;

	public UISlider progress;

	public UILabel msg;

	public UILabel tips;

	public static float progressValue = 0f;

	public static bool popOnComplete = false;

	public static UILoading instance = null;

	private static List<string> tipsList = new List<string>();

	private void Awake()
	{
		UILoading.instance = this;
		this.TipsInit();
	}

	private void Start()
	{
	}

	/// <summary>
	/// A tap shows a new tip at once and restarts the 3-second cycle, so the new tip is not
	/// replaced right away.
	/// </summary>
	private void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			this.TipsUpdate();
			base.CancelInvoke("TipsUpdate");
			base.InvokeRepeating("TipsUpdate", 0f, 3f);
		}
	}

	private void OnEnable()
	{
		UILoading.instance = this;
		this.DownLoadingRoot.SetActive(false);
		this.ResourceLoadingRoot.SetActive(true);
	}

	private void OnDisable()
	{
		base.CancelInvoke("TipsUpdate");
	}

	public static void ShowResourceLoading()
	{
		UILoading.instance.DownLoadingRoot.SetActive(false);
		UILoading.instance.ResourceLoadingRoot.SetActive(true);
	}

	public static void ShowDownLoading()
	{
		UILoading.instance.DownLoadingRoot.SetActive(true);
		UILoading.instance.ResourceLoadingRoot.SetActive(false);
	}

	/// <summary>
	/// Ignored when no instance exists yet.
	/// </summary>
	public static void ShowLabel(string _text, float _progress)
	{
		if (UILoading.instance == null)
		{
			return;
		}
		UILoading.instance.msg.text = _text;
		UILoading.instance.progress.value = _progress;
	}

	private void TipsInit()
	{
		foreach (KeyValuePair<string, DSStringData> current in TableDataMgr.Instance.UIStringTable)
		{
			if (current.Value.NAME.StartsWith("LOADING_STR_"))
			{
				UILoading.tipsList.Add(current.Value.NAME);
			}
		}
		base.InvokeRepeating("TipsUpdate", 0f, 3f);
	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so the index stays inside a list
	/// that has entries.
	/// </summary>
	private void TipsUpdate()
	{
		if (null == this.tips)
		{
			return;
		}
		int index = UnityEngine.Random.Range(0, UILoading.tipsList.Count);
		this.tips.text = DSUtil.OutputString(UILoading.tipsList[index], StringTableType.UI);
	}
}
