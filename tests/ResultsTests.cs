// The results when a game ends (finish, showMission, showCoin, coin, flag, message).
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class ResultsTests : TestWorld
{
	/// <summary>Runs the host for the seconds given, half a second a step, and returns every look.</summary>
	string Watch(float seconds)
	{
		var all = new StringBuilder();
		for (float t = 0; t < seconds; t += 0.5f) all.Append(Play(null, "wait 0.5"));
		return all.ToString();
	}

	[Fact]
	public void AnEndedGameShowsTheResultsPaysTheMissionsLevelsUpAndOffersTheStore()
	{
		// Start, close the guide, start the game; ten E's fill the exp bar, C adds 1000 points.
		Play("logo", "wait 1\nkey Space\nwait 6\nclick 112 512\nwait 3\nclick 629 78\nwait 1\nclick 400 413\nwait 1\n" + string.Concat(Enumerable.Repeat("key E\n", 10)) + "key C");
		var seen = Watch(40);
		var banner = seen.Split('\n').Where(l => l.StartsWith("texture finishTex ")).Distinct().Count();
		Assert.True(banner > 3, "the banner drops and bounces");
		Assert.Contains("texture reputation0 ", seen);
		Assert.Contains("texture newRecord ", seen);
		Assert.Equal(system.score, system.bestScore);
		Assert.Contains("texture completedTex ", seen);
		// The waitFor mission paid 0.2 exp and gave its slot to the next pick; the full bar made level 2.
		Assert.Equal("extingushBoxes", missions.currentMissions[0].GetComponent<mission>().id);
		Assert.Contains("label \"Extinguish 2 burning boxes.\"", seen);
		Assert.Equal(2, system.level);
		Assert.Contains("number 900 ", seen);
		Assert.Equal(1000 + system.score + 900, system.points);
		Assert.Contains("label \"Use the money you earned in the store!\"", seen);
		Assert.Equal(1, flag.checkFlag("goShop"));
		var end = Play(null, "click 593 382\nwait 1");
		foreach (var t in new[] { "homeTex", "replayTex", "storeTex" }) Assert.Contains("texture " + t + " ", end);
		ReadPrefsAgain();
		Assert.Equal("extingushBoxes", system.read("onGoing0"));
		Assert.Equal(2, system.read("level"));
		Assert.Equal(system.points, system.read("points"));
		Assert.Contains("texture storePaperEn ", Play(null, "click 544 538\nwait 4"));
		Assert.Equal("start", Engine.scene);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void ATieIsNoRecordAndALevelUpPaysTheRoundedRootOfTheLevelTimesThreePlusFiveHundreds()
	{
		Play("start", "wait 4\nclick 112 512\nwait 3");
		var fin = GameObject.Find("spawner").GetComponent<finish>();
		system.score = system.bestScore = 40;
		system.level = 3;
		system.exp = 1;
		missions.currentMissions[0].GetComponent<mission>().completed = true;
		fin.StartCoroutine(fin.go());
		// Frame by frame, the wallet's coins spin through frames 0 to 14 of their strip, never one past.
		var seen = new StringBuilder();
		var frames = new System.Collections.Generic.HashSet<int>();
		for (int f = 0; f < 750; f++)
		{
			seen.Append(Play(null, "wait 0.03"));
			frames.UnionWith(Engine.drawn.Where(d => d.text == "coinStrip").Select(d => Mathf.RoundToInt((d.origin.y - d.rect.y) / d.rect.width)));
		}
		Assert.Equal(Enumerable.Range(0, 15), frames.OrderBy(f => f));
		Assert.False(fin.showNewRecord);
		Assert.Equal(40, system.bestScore);
		// Level 4 pays round(2 * 3 + 5) * 100 = 1100, in 22 coins of 50.
		Assert.Equal(4, system.level);
		Assert.Contains("number 1100 ", seen.ToString());
		Assert.Equal(40 + 1100, system.points);
	}
}
