/*
 * Reports this object's m_name to the tutorial and stage chat handlers of UISystemPage: every
 * frame as enabled, and again on each click.
 */
using UnityEngine;

public class TutorialFocusObj : MonoBehaviour
{
    public string m_name = "";

    void Update()
    {
        UISystemPage.Instance.m_tutorial.CheckWaitObjEnable(m_name);
        UISystemPage.Instance.m_stagechat.CheckWaitObjEnable(m_name);
    }

    void OnClick()
    {
        UISystemPage.Instance.m_tutorial.CheckWait(m_name);
        UISystemPage.Instance.m_stagechat.CheckWait(m_name);
    }
}
