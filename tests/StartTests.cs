// The logo, any key, the system scene and the start screen.
using UnityEngine;
using Xunit;

/// <summary>
/// These tests cover the path from the logo through any key to the start screen.
/// </summary>
public class StartTests : TestWorld
{
	[Fact]
	public void LogoThenAnyKeyLeadsToTheStartScreenWithMusic()
	{
		// After one second the logo scene has drawn its title texture. Then Space leads to the
		// start screen after the load.
		var logo = Play("logo", "wait 1");
		Assert.Contains("texture title ", logo);
		var screen = Play(null, "key Space\nwait 6");
		Assert.Equal("start", Engine.scene);
		foreach (var t in new[] { "titleEn", "startTex", "storeTex", "optionTex", "creditTexEn", "videoTex", "JpTex", "EnTex", "bestTex" })
			Assert.Contains("texture " + t + " ", screen);
		// The level counter starts at 1.
		Assert.Contains("number 1 (12,0", screen);
		// The host prints "play:" for each clip, so rev shows the start music began.
		Assert.Contains("play: rev", output.ToString());
	}

	[Fact]
	public void AStartSceneWithoutSystemLoadsItFirst()
	{
		// Starting at the start scene directly still brings in the system object.
		Play("start", "wait 4");
		Assert.NotNull(GameObject.Find("system"));
	}
}
