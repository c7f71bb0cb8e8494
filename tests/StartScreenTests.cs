// The language switch, settings, credits and the video link on the start screen, the two-step delete and the message queue.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

/// <summary>
/// Each test starts the host at the system scene and clicks the start screen by pixel position,
/// reading the drawn textures, labels and positions from the returned look.
/// </summary>
public class StartScreenTests : TestWorld
{
	/// <summary>
	/// Three seconds from the system scene is enough to reach the start screen.
	/// </summary>
	const string Start = "wait 3";

	[Fact]
	public void LanguageButtonsSwitchTexturesAndProductTitlesAndTheChoiceIsKept()
	{
		// The button at 750,37 switches to Japanese, and every start-screen texture changes to its
		// Jp variant.
		var look = Play("system", Start + "\nclick 750 37\nwait 0.5");
		foreach (var t in new[] { "titleJp", "startTexJp", "storeTexJp", "optionTexJp", "creditTexJp", "videoTexJp", "bestTexJp" })
			Assert.Contains("texture " + t + " ", look);
		// Opening the store at 300,520 shows the getIcy product under its Japanese title.
		Assert.Contains("label \"滑る箱\" (137,256", Play(null, "click 300 520\nwait 2"));
		// A reset plus a reread of the file acts as a restart, so titleJp afterwards proves the
		// language choice was saved.
		Engine.Reset();
		ReadPrefsAgain();
		Assert.Contains("texture titleJp ", Play("system", Start));
		// The button at 650,37 switches back to English, which also changes the product titles.
		look = Play(null, "click 650 37\nwait 0.5");
		Assert.Contains("texture titleEn ", look);
		Assert.Equal("Slippery Boxes", GameObject.Find("getIcy(Clone)").GetComponent<product>().title);
		ReadPrefsAgain();
		Assert.Equal("English", system.read("language"));
	}

	[Fact]
	public void SettingsTogglesFlipAndSaveAndTheSliderSetsMusicAndSoundVolume()
	{
		// The button at 450,525 opens settings.
		var look = Play("system", Start + "\nclick 450 525\nwait 1");
		foreach (var t in new[] { "Heating Effect", "Flare Effect", "Shaky Camera Effect", "Sound Volume", "Delete All Data" })
			Assert.Contains("label \"" + t + "\"", look);
		// One click turns off the toggle at 313,175. Two clicks on the toggle at 313,375 turn it
		// off and back on. The click at 281,469 sets the slider to 25%.
		look = Play(null, "click 313 175\nwait 0.5\nclick 313 375\nwait 0.5\nclick 313 375\nwait 0.5\nclick 281 469\nwait 2");
		Assert.Contains("texture offButton (292,154", look);
		Assert.Contains("label \"25%\"", look);
		Assert.False(system.fireFlyOn);
		Assert.True(system.shakyOn && system.flareOn);
		ReadPrefsAgain();
		Assert.Equal(false, system.read("fireFlyOn"));
		Assert.Equal(true, system.read("shakyOn"));
		// One slider sets both music and sound volume, and the playing music instance takes the
		// new volume at once.
		Assert.Equal(0.25f, system.BGMVolume, 2);
		Assert.Equal(0.25f, system.SEVolume, 2);
		Assert.Equal(0.25f, GameObject.Find("BGM Instance").audio.volume, 2);
	}

	[Fact]
	public void DeleteAllAsksFirstThenYesWipesSavesUnbuysAndStartsAgainAtLevelOne()
	{
		Play("system", Start);
		system.level = 3;
		system.addPoints(900);
		// The level, points and an active purchase give the wipe something to undo.
		GameObject.Find("getIcy(Clone)").SendMessage("activate");
		// The scroll brings Delete All Data into view. The first click only asks "Really?" and
		// changes nothing, as the next assertion shows.
		var look = Play(null, "click 450 525\nwait 1\nscroll -1\nwait 1\nclick 290 482\nwait 0.5");
		Assert.Contains("label \"Really?\"", look);
		Assert.Contains("label \"YES\"", look);
		Assert.True(getIcy.on && PlayerPrefs.HasKey("pointsint"));
		// YES at 350,482 wipes everything and loads the start screen again, where the level
		// counter reads 1.
		look = Play(null, "click 350 482\nwait 8");
		Assert.Equal("start", Engine.scene);
		Assert.Contains("texture titleEn ", look);
		Assert.Contains("number 1 (12,0", look);
		Assert.False(getIcy.on || GameObject.Find("getIcy(Clone)").GetComponent<product>().bought);
		Assert.Equal(0, system.points);
		ReadPrefsAgain();
		// The per-product key is the object name plus "bought" and the type suffix, and it is
		// removed from the file too.
		Assert.False(PlayerPrefs.HasKey("pointsint") || PlayerPrefs.HasKey("getIcy(Clone)boughtboolean"));
	}

	[Fact]
	public void CreditsShowTheLinesInTheLanguageScrollAndALinkOpensItsUrl()
	{
		// The button at 600,525 opens the credits, drawn as five line textures, the first at y
		// 150.
		var look = Play("system", Start + "\nclick 600 525\nwait 1");
		Assert.Equal(5, Regex.Matches(look, "texture line ").Count);
		Assert.Contains("(63,150 338x50)", look);
		// Clicking a credit line opens its link, which the host prints to output.
		Play(null, "click 150 225\nwait 0.5");
		Assert.Matches("open URL: http://\\S+", output.ToString());
		// The button at 275,575 scrolls down, so the first line moves from y 150 to y 38.
		Assert.Contains("(63,38 338x50)", Play(null, "click 275 575\nwait 1"));
		look = Play(null, "scroll -5\nwait 2");
		// Scrolling to the end puts the first line at y -98 and hides the down button.
		Assert.Contains("(63,-98 338x50)", look);
		Assert.DoesNotContain("downButton", look);
		// The language is read on each draw, so after it is set directly the credits show their
		// Japanese text.
		system.language = "Japanese";
		look = Play(null, "scroll 5\nwait 2");
		Assert.Contains("使わせていただきました", look);
		Assert.Contains("(63,150 338x50)", look);
	}

	[Fact]
	public void VideoLinkBlocksTheButtonsUntilOkAndPrintsItsUrl()
	{
		// The store click after the video message does nothing while noButton is set.
		var look = Play("system", Start + "\nclick 750 525\nwait 1\nclick 300 520\nwait 1");
		Assert.Contains("texture messageBack ", look);
		Assert.Contains("label \"http://video.example/english\"", look);
		Assert.True(system.noButton);
		Assert.DoesNotContain("storePaperEn", look);
		// Clicking the link at 400,294 opens its URL. The click at 593,382 is OK.
		Play(null, "click 400 294\nwait 0.5");
		Assert.Contains("open URL: http://video.example/english", output.ToString());
		look = Play(null, "click 593 382\nwait 0.5\nclick 300 520\nwait 1");
		Assert.False(system.noButton);
		Assert.DoesNotContain("messageBack", look);
		Assert.Contains("texture storePaperEn ", look);
	}

	[Fact]
	public void TheQueueShowsItsHeadAndOkFreesTheButtonsOnlyWhenEmpty()
	{
		// message.messages is a static queue. Its entries can be plain text, an Array of text and
		// a picture, a bare texture, or a startGUI component.
		Play("system", Start);
		var m = GameObject.Find("system").GetComponent<message>();
		var pic = new Texture2D(200, 100) { name = "hint" };
		var plain = new Texture();
		message.addMessage("first");
		message.addMessage(new Array(new object[] { "second", pic }));
		message.messages.Add(plain);
		message.addMessage(GameObject.Find("GUI").GetComponent<startGUI>());
		// The head of the queue becomes the shown text at once.
		Assert.Equal("first", m.text);
		Assert.Contains("label \"first\"", Play(null, "wait 0.1"));
		Play(null, "click 593 382\nwait 0.1");
		// OK moves to the next entry, and noButton stays set while entries remain.
		Assert.True(m.text == "second" && m.pic == pic && system.noButton);
		// The 200x100 picture is drawn at 300x150.
		Assert.Contains("texture hint (250,194 300x150)", Play(null, "wait 0.1"));
		Play(null, "click 593 382\nwait 0.1");
		// A bare texture entry sets only the picture, leaving the text empty and func null.
		Assert.True(m.pic == plain && m.text == "" && m.func == null);
		system.language = "Japanese";
		// The startGUI entry sets func and shows the video link for the language current at that
		// moment, Japanese here.
		var look = Play(null, "click 593 382\nwait 0.1");
		Assert.NotNull(m.func);
		Assert.Contains("label \"http://video.example/japanese\"", look);
		Assert.True(system.noButton);
		Play(null, "click 593 382\nwait 0.1");
		// Only the OK that empties the queue clears noButton.
		Assert.False(system.noButton);
		Assert.Equal(0, message.messages.length);
	}
}
