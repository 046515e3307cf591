using UnityEngine;

public class UITestServerUIOff : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{	
		// Hides this object on the test server; the check runs again each time it is enabled.
		gameObject.SetActive( !ServerMgr.Instance.IsTestServer );
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnEnable()
	{
		gameObject.SetActive( !ServerMgr.Instance.IsTestServer );
	}
}
