/*
 * Each click flips showCommandLine and shows or hides the system page's command input to match,
 * while Update switches this GameObject off on any frame it runs.
 */
using System;
using UnityEngine;

public class CheatLevelUp : MonoBehaviour
{
    public Boolean showCommandLine;

    void OnClick()
    {
        showCommandLine = !showCommandLine;

        if (showCommandLine == true)
        {
            UISystemPage.Instance.commandInput.ShowCommandLine();
        }
        else
        {
            UISystemPage.Instance.commandInput.HideCommandLine();
        }
    }

    void Update()
    {
		this.gameObject.SetActive( false );
    }
}
