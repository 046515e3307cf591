/*
 * Shows the resource manager's version string on this object's UILabel when enabled, and skips
 * this if the manager doesn't exist yet.
 */
using UnityEngine;

public class VersionInfo : MonoBehaviour{
	void OnEnable()
	{
		if(ResourceMgr.Instance == null)
			return;
		
		UILabel label = this.GetComponent<UILabel>();
		label.text = ResourceMgr.Instance.GetVersionString();
	}
}
