/*
 * Each time the object is enabled it restarts a wait of duration seconds and then changes to the
 * scene Pet_Awake_Movie_1; the skip button cancels the wait and changes at once.
 */
using UnityEngine;
using System.Collections;

public class UIPetAwakeMovie : MonoBehaviour{
    public float duration = 2f;

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(MovieStart());
    }

    IEnumerator MovieStart()
    {
        yield return new WaitForSeconds(duration);
        UIManager.Instance.ChangeScene("Pet_Awake_Movie_1");
    }

    void OnSkipButtonClicked(GameObject source)
    {
        StopAllCoroutines();
        UIManager.Instance.ChangeScene("Pet_Awake_Movie_1");
    }
}
