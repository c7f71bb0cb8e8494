// Saved progress over a restart of the host, and the developer keys.
using UnityEngine;
using Xunit;

public class SavingTests : TestWorld
{
	const string ToStart = "wait 1\nkey Space\nwait 6";

	[Fact]
	public void ProgressSavedByAPointChangeSurvivesARestart()
	{
		Play("logo", ToStart);
		system.exp = 0.45f;
		system.level = 3;
		system.language = "Japanese";
		system.fireFlyOn = system.flareOn = false;
		system.bestScore = 321;
		flag.addFlag("goShop");
		Play(null, "key C"); // adds 1000 points, which saves everything
		// A new process: the statics start over and come from the file.
		Engine.Reset();
		ReadPrefsAgain();
		system.points = 0;
		flag.flags.Clear();
		var screen = Play("logo", ToStart);
		Assert.Equal(0.45f, system.exp);
		Assert.Equal(3, system.level);
		Assert.Equal(1000, system.points);
		Assert.False(system.fireFlyOn || system.flareOn);
		Assert.True(system.shakyOn);
		Assert.Equal(321, system.bestScore);
		Assert.Equal(1, flag.checkFlag("goShop"));
		Assert.Contains("texture titleJp ", screen);
		Assert.Contains("number 321 ", screen);
	}

	[Fact]
	public void ShiftDWipesTheSavesAndCEPAddPointsExpAndDrops()
	{
		Play("logo", ToStart);
		Play(null, "key C");
		Assert.Equal(1000, system.points);
		ReadPrefsAgain();
		Assert.Equal(1000, system.read("points"));
		Play(null, "key D\nkey LeftShift");
		Assert.True(system.check("points"));
		Play(null, "key LeftShift D");
		ReadPrefsAgain();
		Assert.False(system.check("points"));
		// E and P work in a game.
		Play(null, "click 112 512\nwait 3\nclick 629 78\nwait 1\nclick 400 413\nwait 1");
		var exp = system.exp;
		var sp = GameObject.Find("spawner").GetComponent<spawner>();
		var dropped = sp.dropped;
		Play(null, "key E\nkey P\nwait 0.3");
		Assert.Equal(exp + 0.1f, system.exp);
		Assert.Equal(dropped + 15, sp.dropped);
	}
}
