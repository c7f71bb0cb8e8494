// system.save / read / check and the flags, through the PlayerPrefs file.
using UnityScript.Lang;
using Xunit;

/// <summary>
/// Each test gets its own empty prefs file from the TestWorld base, so keys saved by other tests
/// never show up here.
/// </summary>
public class SaveTests : TestWorld
{
	[Fact]
	public void EachTypeKeepsItsSuffixAndComesBackFromTheFile()
	{
		// As the HasKey checks below show, save appends a suffix for the value's type to the key:
		// "n" is stored as "nint", "f" as "ffloat", "s" as "sString" and "b" as "bboolean".
		system.save(7, "n");
		system.save(0.25f, "f");
		system.save("Japanese", "s");
		system.save(true, "b");
		// This drops the in-memory prefs, so every assertion below reads what reached the file.
		ReadPrefsAgain();
		Assert.True(UnityEngine.PlayerPrefs.HasKey("nint") && UnityEngine.PlayerPrefs.HasKey("ffloat"));
		Assert.True(UnityEngine.PlayerPrefs.HasKey("sString") && UnityEngine.PlayerPrefs.HasKey("bboolean"));
		Assert.Equal(7, system.read("n"));
		Assert.Equal(0.25f, system.read("f"));
		Assert.Equal("Japanese", system.read("s"));
		Assert.Equal(true, system.read("b"));
		Assert.True(system.check("b"));
		Assert.False(system.check("missing"));
		// A key that was never saved reads as null rather than failing.
		Assert.Null(system.read("missing"));
	}

	[Fact]
	public void FlagsCountUpAndSurviveSaveAndLoad()
	{
		// flags is static and outlives a scene, so it is emptied to make the counts start at zero.
		flag.flags.Clear();
		flag.addFlag("goShop");
		// A second add of the same name raises its count to 2 rather than making a new entry.
		flag.addFlag("goShop");
		flag.addFlag("other");
		Assert.Equal(2, flag.checkFlag("goShop"));
		Assert.Equal(0, flag.checkFlag("never"));
		flag.save();
		flag.flags.Clear();
		ReadPrefsAgain();
		flag.load();
		Assert.Equal(2, flag.checkFlag("goShop"));
		Assert.Equal(1, flag.checkFlag("other"));
		// Two entries after three adds shows that flags holds one entry per distinct name, and
		// save and load kept each count.
		Assert.Equal(2, flag.flags.length);
	}
}
