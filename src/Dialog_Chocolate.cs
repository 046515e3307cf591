using UnityEngine;

public class Dialog_Chocolate : MonoBehaviour
{
    public UILabel MessageLabel;

	// Use this for initialization
	void Start()
    {
	    
	}

	// Update is called once per frame
	void Update()
    {
	    
	}

	/// <summary>
	/// Closing only hides the dialog, so it can be reused.
	/// </summary>
	void OnOkButtonClicked(GameObject source)
    {
        gameObject.SetActive(false);
    }
}
