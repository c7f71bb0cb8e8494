// Playing a game, the in-game controls and the rules the play rests on, in the host's main scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : TestWorld
{
	spawner sp;

	/// <summary>From the start screen into the main scene (the first-game guide opens there).</summary>
	string ToMain(string more = "wait 0.1")
	{
		var look = Play("start", "wait 2.5\nclick 112 512\nwait 2.2\n" + more);
		sp = GameObject.Find("spawner").GetComponent<spawner>();
		return look;
	}

	/// <summary>Closes the guide and presses start; the burning starter crate is then held.</summary>
	const string Begin = "click 629 78\nwait 0.5\nclick 400 413\nwait 0.6";

	burnable Held => sp.droppable ? sp.droppable.GetComponent<burnable>() : null;
	burnable[] Crates => sp.burnables.Cast<Transform>().Select(t => t.GetComponent<burnable>()).ToArray();
	static int Count(string text, string part) => text.Split('\n').Count(l => l.StartsWith(part));
	/// <summary>The newest notification's items.</summary>
	static object[] Note => ((UnityScript.Lang.Array)((UnityScript.Lang.Array)GameObject.Find("system").GetComponent<system>().notification[0])[0]).Cast<object>().ToArray();

	[Fact]
	public void AGameDropsCratesThatLightBurnExplodeAndPayUntilNothingBurns()
	{
		var look = ToMain();
		var crates = Crates;
		Assert.Equal(5, crates.Length);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(-4 + i * 1.6f, crates[i].transform.position.y, 3);
			Assert.InRange(crates[i].transform.position.x, -3 + i * 1.6f, -2 + i * 1.6f);
		}
		Assert.Equal(3, Count(look, "texture missionTex "));

		look = Play(null, Begin + "\nwait 0.5");
		Assert.Contains("texture keepBurningEn ", look);
		Assert.True(Held.burning);
		Assert.Equal("starter(Clone)", Held.name);
		// Space drops it; the next crate, held over it, is refused with the cross shown.
		Play(null, "key Space\nwait 0.4\nkey Return");
		Assert.Equal(1, sp.dropped);
		Assert.True(sp.checkerCross.renderer.enabled);
		// The arrow key moves it clear and the pressed drop goes; the mouse moves the next and a click drops it.
		Play(null, "axis Horizontal 1 0.1\nwait 0.6\nmouse 360 300\nclick 360 300\nwait 0.2");
		Assert.Equal(3, sp.dropped);
		var row = Crates.Where(c => c.released && c.transform.position.y == 5.5f).ToArray();
		Assert.Equal(new[] { -1f, 0f, 1f }, row.Select(c => Mathf.Round(c.transform.position.x)).OrderBy(x => x));
		var paid = row.Sum(c => c.score);

		// Heat passes, they light, burn down and explode: pop-ups, coins flying to the score, a shake; then nothing burns.
		bool popUp = false, coins = false, shake = false;
		for (int i = 0; i < 50 && !sp.mainGUI.finished; i++)
		{
			look = Play(null, "wait 0.5");
			popUp |= look.Contains("texture plus");
			coins |= look.Contains("texture coinStrip ");
			shake |= Camera.main.transform.position != new Vector3(0, 0, -10);
		}
		Assert.True(popUp && coins && shake);
		Assert.Equal(3, Count(output.ToString(), "play: lit"));
		Assert.Contains("play: finish", output.ToString());
		look = Play(null, "wait 2");
		Assert.Equal(3, system.burnedNum);
		Assert.Contains("number 3 (25,187 ", look);
		Assert.True(system.score >= paid); // and any chain's bonus
		Assert.Contains("number " + system.score + " (25,94 ", look);
	}

	[Fact]
	public void GuidePauseWhiteDropAndExtinguishInAGame()
	{
		getDropWhite.on = true; // Drop White bought and on
		try
		{
			// The first game opens the guide: next, the wheel, previous, close.
			var look = ToMain("wait 0.5");
			Assert.Contains("texture guide8 ", look);
			Assert.Contains("texture guide0 ", Play(null, "click 629 370\nwait 0.1"));
			Assert.Contains("texture guide1 ", Play(null, "scroll 1\nwait 0.1"));
			Assert.Contains("texture guide0 ", Play(null, "click 168 370\nwait 0.1"));
			look = Play(null, Begin + "\nkey Space\nwait 0.4");
			Assert.DoesNotContain("texture guideBack ", look);
			Assert.Contains("texture dropWhiteTex ", look);
			// The white drop swaps the held crate for a burning starter, once a game.
			look = Play(null, "click 744 281\nwait 0.1");
			Assert.Equal("starter(Clone)", Held.name);
			Assert.True(Held.burning);
			Assert.DoesNotContain("texture dropWhiteTex ", look);
			Play(null, "key Space\nwait 0.1");
			var burning = Crates.Where(c => c.burning).ToArray();
			Assert.Equal(2, burning.Length);

			// Pause stops time and shows the three missions; play resumes.
			look = Play(null, "click 744 56\nwait 0.5");
			var left = burning[0].deathTime;
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(3, Count(look, "texture missionTex "));
			Assert.Contains("texture playTex ", look);
			Play(null, "wait 1");
			Assert.Equal(left, burning[0].deathTime);
			look = Play(null, "click 744 56\nwait 0.6");
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("texture pauseTex ", look);

			// Extinguish stops the drops and puts the burning crates out one by one.
			Play(null, "click 744 394\nwait 1.55");
			Assert.False(sp.droppable);
			Assert.Equal(1, burning.Count(c => c.burning));
			Play(null, "wait 0.2");
			Assert.Equal(0, burning.Count(c => c.burning));
		}
		finally { getDropWhite.on = false; }
	}

	[Fact]
	public void HeatPassesByTheColourTableWithAFloorOfOneScaledByOxygenAndShowsFireFlies()
	{
		ToMain();
		var b = Crates.First(c => !c.freezer);
		// getCond(crate colour, heat colour): same, neighbouring, other, white, black, ice.
		Assert.Equal(1.5f, b.getCond("red", "red"));
		Assert.Equal(0.6f, b.getCond("red", "purple"));
		Assert.Equal(0.6f, b.getCond("cyan", "green"));
		Assert.Equal(0.02f, b.getCond("red", "blue"));
		Assert.Equal(1.5f, b.getCond("blue", "white"));
		Assert.Equal(1.5f, b.getCond("white", "green"));
		Assert.Equal(0.02f, b.getCond("black", "red"));
		Assert.Equal(1.5f, b.getCond("black", "black"));
		Assert.Equal(0.5f, b.getCond("green", "ice"));
		Assert.Equal(1.5f, b.getCond("white", "ice"));

		// heat x colour factor x conductivity 0.2, raised to 1 when below, over the speed coefficient 1.5.
		b.color = "red";
		b.temperature = 0;
		b.addHeat(10, "blue"); // 0.04 -> 1
		Assert.Equal(1 / 1.5f, b.temperature, 4);
		var fly = GameObject.Find("fireFly(Clone)");
		Assert.Equal(3 * (1 / 20f) + 1, fly.particleEmitter.minEmission, 4);
		var tint = fly.renderer.material.GetColor("_TintColor"); // the heat's colour, blue, lifted by 0.2
		Assert.Equal(0.2f, tint.r, 4);
		Assert.Equal(1.2f, tint.b, 4);
		system.steppedOxygen = 50; // positive heat takes the square of the oxygen fraction
		b.addHeat(10, "red");      // 3
		Assert.Equal(1 / 1.5f + 3 / 1.5f * 0.25f, b.temperature, 4);
		b.addHeat(-10, "ice");     // -1, whatever the oxygen
		Assert.Equal(1 / 1.5f + 3 / 1.5f * 0.25f - 1 / 1.5f, b.temperature, 4);

		// With the Heating Effect off no fire fly shows.
		Object.Destroy(fly);
		system.fireFlyOn = false;
		Play(null, "wait 0.3");
		Crates.Last(c => !c.freezer).addHeat(10, "red");
		Assert.Null(GameObject.Find("fireFly(Clone)"));
	}

	[Fact]
	public void ACrateFreezesAtHalfItsLightingTemperatureBelowZeroAndThawsAboveZero()
	{
		ToMain();
		var b = Crates.First(c => !c.freezer);
		b.color = "red";
		b.temperature = -4.9f; // lighting temperature 10
		Play(null, "wait 0.1");
		Assert.False(b.frozen);
		b.addHeat(-1000, "ice"); // held at -5
		Assert.Equal(-5, b.temperature);
		Play(null, "wait 0.1");
		Assert.True(b.frozen);
		Assert.True(b.ice);
		Assert.Equal("ice", b.fireColor);
		b.addHeat(-1000, "ice"); // a frozen crate takes no more cold
		b.addHeat(30, "red");    // +6
		Assert.Equal(1, b.temperature, 4);
		Play(null, "wait 0.1");
		Assert.False(b.frozen);
	}

	[Fact]
	public void DeathsWithinThreeTenthsOfASecondMakeAChainAndFiveLightsAFlashover()
	{
		ToMain();
		sp.SendMessage("death");
		Play(null, "wait 0.2");
		sp.SendMessage("death");
		Play(null, "wait 0.1");
		Assert.Equal(0.2f, Time.timeScale); // slow motion while the window runs
		Play(null, "wait 0.2");  // 0.04 s of slowed time
		sp.SendMessage("death"); // restarts the window
		Play(null, "wait 1.4");
		Assert.DoesNotContain("play: chain", output.ToString());
		Play(null, "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("play: chain", output.ToString());
		Assert.Equal(new object[] { sp.chainTex, sp.exTex, 2, sp.coinPlusTex, 7 }, Note);
		Assert.Equal(3, system.burnedNum);
		Play(null, "wait 0.2");
		sp.SendMessage("death"); // alone: no chain
		Play(null, "wait 0.5");
		Assert.Equal(1, Count(output.ToString(), "play: chain"));

		for (int i = 0; i < 4; i++) sp.lit();
		Assert.DoesNotContain("play: flashover", output.ToString());
		sp.lit();
		Assert.Contains("play: flashover", output.ToString());
		Assert.Equal(new object[] { sp.flashOverTex, sp.coinPlusTex, 10 }, Note);
		Assert.Equal(0, sp.litPerSecond);
	}

	[Fact]
	public void GetBurnableGivesTheStarterFirstThenEachChoiceOnceARound()
	{
		ToMain();
		Assert.Same(sp.starter, sp.getBurnable());
		sp.dropped = 1;
		sp.phaseChange(); // phase 0's ten choices, none used
		var choices = sp.choices.Cast<UnityScript.Lang.Array>().ToList();
		var picked = new System.Collections.Generic.List<GameObject>();
		while (picked.Count < choices.Count)
		{
			var g = sp.getBurnable();
			if (g != sp.whiteWood) picked.Add(g); // the special slot gives white crates before phase 2
		}
		Assert.Equal(choices.Select(c => ((GameObject)c[0]).name).OrderBy(n => n), picked.Select(g => g.name).OrderBy(n => n));
		Assert.All(choices, c => Assert.Equal(1f, (float)c[1]));
	}

	[Fact]
	public void OxygenFallsAsCratesPileUpBetweenTwoAndAHundred()
	{
		ToMain();
		sp.checkOxygen();
		Assert.Equal(100, system.oxygen); // 5 crates: 150
		for (int i = 0; i < 25; i++)
		{
			((GameObject)Object.Instantiate(sp.redWood, new Vector3(0, -20, 0), Quaternion.identity)).transform.parent = sp.burnables;
			if (i == 9)
			{
				system.fireNum = 2;
				sp.checkOxygen();
				Assert.Equal((1 - (15 - 2 * 0.6f) / 20) * 200, system.oxygen, 3);
			}
		}
		sp.checkOxygen();
		Assert.Equal(2, system.oxygen);
	}

	[Fact]
	public void EveryTenDropsAFasterPhaseLowersTheSpeedCoefficient()
	{
		ToMain(Begin);
		Assert.Equal(1.5f, system.speedCoefficient);
		sp.dropped = 10;
		Play(null, "wait 0.1");
		Assert.Equal(1, sp.phase);
		Assert.Equal(1.5f * 10 / 11, system.speedCoefficient, 5);
		Assert.Contains("play: faster", output.ToString());
		Assert.Equal(new object[] { sp.fasterTex }, Note);
		Assert.Equal(5, GameObject.Find("redLamp").GetComponent<redLamp>().lamp.intensity);
		sp.phase = 10;
		sp.phaseChange();
		Assert.Equal(0.75f, system.speedCoefficient, 5);
	}
}
