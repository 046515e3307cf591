using System.IO;
using UnityEngine;
using Xunit;

public class NguiTests
{
	[Fact]
	public void LongLabelScrollsAndStartsOverWhenItsTweenFinishes()
	{
		string dir = Directory.CreateTempSubdirectory("ngui-scroll").FullName;
		EngineHost.Init(dir, Path.Combine(dir, "persistent"));
		GameObject go = new GameObject("Notice");
		UILabel label = go.AddComponent<UILabel>();
		// 800 wide on a 640 screen: it runs to x -1120 at 64 a second, 17.5 s after a 1 s delay.
		label.width = 800;
		label.text = "notice";
		go.AddComponent<UILabelScroll>();

		EngineHost.RunFor(1f + 17.5f / 2f);
		Assert.InRange(go.transform.localPosition.x, -580f, -540f);

		// At the end the tween calls ScrollStart back, which puts the label at its origin and runs again.
		EngineHost.RunFor(9.25f);
		Assert.Equal(0f, go.transform.localPosition.x);
		Assert.True(go.GetComponent<TweenPosition>().enabled);

		EngineHost.RunFor(9.25f);
		Assert.InRange(go.transform.localPosition.x, -580f, -540f);
	}
}
