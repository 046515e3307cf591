/*
 * Keeps one UIRoot, created from a Resources prefab on first access; any other DSUIRoot copy moves
 * the UIPage children that SceneManager accepts under the singleton's MainPanel, destroys the
 * rest, and destroys itself in Start.
 */
using UnityEngine;

public class DSUIRoot : MonoBehaviour
{
	private Transform mainPanel = null;
	private static DSUIRoot instance = null;

	public Transform MainPanel
	{
		get
		{
			if (mainPanel == null)
			{
				mainPanel = transform.Find("Camera/Anchor/MainPanel");
			}
			return mainPanel;
		}
	}

	public static DSUIRoot Instance
	{
		get
		{
			if ( instance == null )
			{
				GameObject res = Resources.Load ("UI/Prefab/UIRoot") as GameObject;
				GameObject UIRoot = (GameObject)Instantiate (res);
				UIRoot.name = "UIRoot";
				instance = UIRoot.GetComponent<DSUIRoot> ();
			}
			return instance;
		}
	}

	void OnSceneContentLoaded(string sceneName)
	{
		if (instance == this)
			return;

		// The true argument includes inactive pages.
		UIPage[] pages = this.GetComponentsInChildren<UIPage>(true);
		foreach (UIPage page in pages)
		{
			if (SceneManager.Instance.AddToScene(sceneName, page.gameObject))
			{
				// Reading Instance here creates the singleton if none exists yet.
				Instance.AddPage(page);
			}
			else
			{
				Destroy(page.gameObject);
			}
		}
	}

	void Start()
	{
		if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void AddPage(UIPage page)
	{
		page.gameObject.SetActive(false);
		// Assigning parent keeps the world transform, so the local values are reset afterwards to
		// seat the page at the panel's origin.
		page.transform.parent = MainPanel;
		page.transform.localPosition = Vector3.zero;
		page.transform.localRotation = Quaternion.identity;
		page.transform.localScale = Vector3.one;
	}

	void OnNextPageEvent(GameObject source)
	{
		SceneManager.Instance.old.OnNextPageEvent(source);
	}
}
