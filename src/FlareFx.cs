/*
 * OnFinished deactivates the object, and each disable rewinds its TweenScale to the beginning.
 */
using UnityEngine;

public class FlareFx : MonoBehaviour {
	void OnEnable(){
		gameObject.SetActive(true);
	}
	void OnDisable(){
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
    }
	public void OnFinished(){
		gameObject.SetActive(false);
	}
}
