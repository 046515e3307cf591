/*
 * Toggles a command input field with the Enter key or a vertical screen drag, and tweens it on or
 * off screen. isCommandLineMode records whether it is shown. On submit, a few commands are handled
 * locally and any other text goes to the controller as OnCommand.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/*
 * 명령어를 입력하고 서버로 보내는 기능.
 */
public class UICommandInput : MonoBehaviour
{
	public GameObject inputRoot;
	public UIInput input;

	public bool enableCommandLine = true;
	private bool isCommandLineMode = false;

	private void Update()
	{
		if (!enableCommandLine)
		{
			return;
		}

		if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
		{
			OnDSEnterKey();
		}
	}

	private void OnDSEnterKey()
	{
		if (!isCommandLineMode)
		{
			ShowCommandLine();
		}
		else
		{
			HideCommandLine();
		}
	}

	private void OnScreenDrag(GameObject source)
	{
		var arg = source.GetComponent<UIEventHandler>().dragDelta;
		// The threshold is 10 units. A drag of 15 upward shows the field, a drag of -15 hides it,
		// and a drag of 5 does nothing.
		if (arg.y > 10f)
		{
			ShowCommandLine();
		}
		if (arg.y < -10f)
		{
			HideCommandLine();
		}
	}

	public IEnumerator ShowCommandLineInternal()
	{
		TweenPosition.Begin(inputRoot, 0.2f, new Vector3(0f, 0f, -200f));
		yield return new WaitForSeconds(0.2f);
	}

	public void ShowCommandLine()
	{
		if (!enableCommandLine)
		{
			return;
		}

		// The field never opens while chat is active.
		if (UISystemPage.Instance.IsChatting())
		{
			return;
		}

		input.isSelected = true;
		isCommandLineMode = true;
		StartCoroutine(ShowCommandLineInternal());
	}

	public void HideCommandLine()
	{
		input.RemoveFocus();
		// A y of -1000 moves the field off screen. It keeps the same z of -200 as the shown
		// position.
		TweenPosition.Begin(inputRoot, 0.2f, new Vector3(0f, -1000f, -200f));
		isCommandLineMode = false;
	}

	public void OnCommandSubmit()
	{
		string cmd = input.value;

		// Empty text, or a submit while the field is hidden, sends nothing, but the field is still
		// hidden afterwards.
		if (isCommandLineMode && !string.IsNullOrEmpty(cmd))
		{
			if (!ProcessClientCommand(cmd))
			{
				GALRALIX.Controller.SendMessage("OnCommand", cmd);
			}
		}

		HideCommandLine();
	}

	private bool ProcessClientCommand(string cmd)
	{
		// Upper-casing makes the match case-insensitive, so "gc" runs GC. Returning false tells
		// OnCommandSubmit to forward the text.
		string cmdUpper = cmd.ToUpper();
		switch (cmdUpper)
		{
			case "GC":
				System.GC.Collect();
				GALRALIX.UI.ShowSimpleDialog("System.GC.Collect() called.");
				return true;

			case "UNLOAD":
				Resources.UnloadUnusedAssets();
				GALRALIX.UI.ShowSimpleDialog("Resources.UnloadUnusedAssets() called.");
				return true;

			default:
				break;
		}

		return false;
	}
}
