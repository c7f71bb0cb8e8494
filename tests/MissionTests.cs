// Missions, their goals and the notifier.
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

/// <summary>
/// Plays the mission scenes and checks how missions are chosen, described and completed. Mission
/// finds a template among the "missions" children by id, Current reads the ids in
/// missions.currentMissions slot by slot, and Goal and After set a count and feed events through
/// SendMessage. The first test plays a game and restarts the engine to see missions and counts come
/// back; the second drives each goal's events directly; the third calls swtichMission with counts
/// set by hand.
/// </summary>
public class MissionTests : TestWorld
{
	static GameObject Mission(string id)
	{
		foreach (Transform t in GameObject.Find("missions").transform)
			if (t.GetComponent<mission>().id == id) return t.gameObject;
		return null;
	}

	static string[] Current() { return missions.currentMissions.Select(m => m.GetComponent<mission>().id).ToArray(); }

	[Fact]
	public void ThreeMissionsShowAGoalCompletesWithTheNotifierAndTheyComeBackAfterARestart()
	{
		// Play returns the recorded output of the run, which the asserts search for labels and
		// textures.
		var game = Play("logo", "wait 1\nkey Space\nwait 6\nclick 112 512\nwait 3");
		Assert.Equal(new[] { "waitFor", "numOfBoxes", "burnColor1" }, Current());
		Assert.Contains("label \"Pause dropping boxes for 7 seconds.\"", game);
		Assert.Contains("label \"Destroy 10 boxes in one game.\"", game);
		Assert.Contains("texture waitIcon ", game);
		// No drop for 7 seconds completes waitFor: the notifier slides in with its text and icon.
		var notice = Play(null, "click 629 78\nwait 1\nclick 400 413\nwait 9");
		Assert.Contains("texture notifierPaper ", notice);
		// The "(402," and "(361," parts pin the notifier's label and icon to where they are drawn.
		Assert.Contains("label \"Pause dropping boxes for 7 seconds.\" (402,", notice);
		Assert.Contains("texture waitIcon (361,", notice);
		Play(null, "wait 40");
		var ids = Current();
		var counts = missions.currentMissions.Select(m => m.GetComponent<mission>().count).ToArray();
		Assert.Equal("extingushBoxes", ids[0]);
		// Engine.Reset and ReadPrefsAgain begin a new run from the stored prefs, so equal ids and
		// counts after it show the missions were saved.
		Engine.Reset();
		ReadPrefsAgain();
		var again = Play("logo", "wait 1\nkey Space\nwait 6\nclick 112 512\nwait 3");
		Assert.Equal(ids, Current());
		Assert.Equal(counts, missions.currentMissions.Select(m => m.GetComponent<mission>().count).ToArray());
		Assert.Contains("label \"Extinguish 2 burning boxes.\"", again);
		Assert.Equal(0, Engine.errors);
	}

	/// <summary>Sends the goal's event (times over) and tells whether the mission is completed.</summary>
	static bool After(GameObject go, string e, object arg, int times = 1)
	{
		// SendMessage reaches every component on the object that has a method of that name;
		// completed is read once, after all sends.
		for (int i = 0; i < times; i++) go.SendMessage(e, arg);
		return go.GetComponent<mission>().completed;
	}

	static GameObject Goal(string id, float c, string description)
	{
		var go = Mission(id);
		go.SendMessage("setCount", c);
		Assert.Equal(description, go.GetComponent<mission>().description);
		return go;
	}

	[Fact]
	public void EachGoalSetsItsTargetFromTheCountAndCompletesOnItsOwnEvents()
	{
		Play("logo", "wait 1\nkey Space\nwait 6");
		foreach (Transform t in GameObject.Find("missions").transform) t.gameObject.active = true;
		Play(null, "wait 0.1");

		var b1 = Mission("burnColor1");
		b1.SendMessage("setCount", 2f);
		var color = b1.GetComponent<BurnColor>().color;
		Assert.Contains(color, new[] { "red", "green", "blue" });
		// For red the icon is burnRed: "burn" plus the colour with its first letter raised.
		Assert.Equal("burn" + char.ToUpper(color[0]) + color.Substring(1), b1.GetComponent<mission>().icon.name);
		Assert.Equal("Destroy 4 " + color + " boxes in one game.", b1.GetComponent<mission>().description);
		// Five black deaths and three of the chosen colour leave the target of 4 one short; the
		// next death of that colour completes it.
		Assert.False(After(b1, "death", "black", 5) || After(b1, "death", color, 3));
		Assert.EndsWith(" 1 left.", b1.GetComponent<mission>().description);
		Assert.True(After(b1, "death", color));
		Goal("burnColor3", 2, "Destroy 8 black boxes in one game.");
		var b2 = Mission("burnColor2");
		b2.SendMessage("setCount", 2f);
		Assert.Contains(b2.GetComponent<mission>().description, new[] { "cyan", "purple", "yellow" }.Select(c => "Destroy 6 " + c + " boxes in one game."));

		var all = Goal("numOfBoxes", 2.1f, "Destroy 20 boxes in one game.");
		Assert.False(After(all, "death", "red", 19));
		Assert.True(After(all, "death", "black"));
		var without = Goal("withOutDestroying", 2.1f, "Destroy 10 boxes without destroying red boxes.");
		// A red death among the blue ones keeps the mission open even past ten blue; only reset
		// clears that.
		Assert.False(After(without, "death", "blue", 3) || After(without, "death", "red") || After(without, "death", "blue", 10));
		without.SendMessage("reset");
		Assert.True(After(without, "death", "blue", 10));
		var chain = Goal("chainInGame", 2, "Perform 4 CHAINs in one game.");
		Assert.False(After(chain, "chain", 2, 3));
		Assert.True(After(chain, "chain", 1));
		var ext = Goal("extingushBoxes", 2, "Extinguish 3 burning boxes.");
		// The argument here is a running total checked against the target: 2 of 3 falls short, 3
		// meets it.
		Assert.False(After(ext, "extinguish", 2));
		Assert.True(After(ext, "extinguish", 3));
		var gold = Goal("haveGolds", 2, "Keep 3 Silver Crates in the incinerator.");
		Assert.False(After(gold, "golds", 2));
		Assert.True(After(gold, "golds", 3));
		var ice = Goal("iceBoxes", 2, "Freeze 6 boxes at the same time.");
		Assert.False(After(ice, "checkIce", 5));
		Assert.True(After(ice, "checkIce", 6));
		Assert.True(waitFor.waitForOn && !iceBoxes.iceBoxesOn);
		var same = Goal("sameTime", 4.5f, "Burn green & yellow & red boxes at the same time.");
		// Red and green alone lack yellow; a set holding all three colours completes it even with
		// blue beside them.
		Assert.False(After(same, "match", new Array("red", "green")));
		Assert.True(After(same, "match", new Array("blue", "red", "yellow", "green")));
		var wait = Goal("waitFor", 2.1f, "Pause dropping boxes for 9 seconds.");
		Assert.False(After(wait, "wait", 8.9f));
		Assert.True(After(wait, "wait", 9f));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void GetMissionTakesTheLowestCountThatIsRepeatableOrBelowOneAndNotCurrent()
	{
		Play("start", "wait 4");
		// All counts 0: ties go to the later template, and a current one is passed over.
		Assert.Equal(new[] { "waitFor", "numOfBoxes", "burnColor1" }, Current());
		foreach (Transform t in GameObject.Find("missions").transform) t.GetComponent<mission>().count = 5;
		Mission("extingushBoxes").GetComponent<mission>().count = 0.6f; // + 0.5 = 1.1: not repeatable, not below 1
		Mission("chainInGame").GetComponent<mission>().count = 0.2f; // + 1 = 1.2, repeatable
		Mission("haveGolds").GetComponent<mission>().count = 0.1f; // + 0.8 = 0.9, below 1
		// Slot 0 held waitFor and the pick replaces it; haveGolds' count of 0.1 is raised to
		// between 1.1 and 1.3 when it is chosen.
		var picked = missions.swtichMission(0);
		Assert.Equal("haveGolds", picked.GetComponent<mission>().id);
		Assert.InRange(picked.GetComponent<mission>().count, 1.1f, 1.3f);
		Assert.True(picked.active);
		Assert.False(Mission("waitFor").active);
		Mission("haveGolds").GetComponent<mission>().count = 0;
		// haveGolds now sits in slot 0, so its count of 0 is passed over and chainInGame at 0.2 is
		// the lowest free one that qualifies.
		Assert.Equal("chainInGame", missions.swtichMission(1).GetComponent<mission>().id);
		// A current mission with a lower count, listed first, doesn't lower the bar for the free ones.
		foreach (Transform t in GameObject.Find("missions").transform) t.GetComponent<mission>().count = 5;
		Mission("burnColor1").GetComponent<mission>().count = 0; // in slot 2
		Mission("numOfBoxes").GetComponent<mission>().count = 1;
		// Slots 0 and 1 were replaced above, so numOfBoxes is free again while burnColor1 stays
		// current in slot 2.
		Assert.Equal("numOfBoxes", missions.swtichMission(0).GetComponent<mission>().id);
	}
}
