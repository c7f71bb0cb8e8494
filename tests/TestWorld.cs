// Shared set-up: one engine world at a time, a fresh PlayerPrefs file per test, quiet logs.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestWorld : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	protected readonly StringWriter output = new StringWriter();

	protected TestWorld()
	{
		Debug.quiet = true;
		UnityEngine.Random.seed = 1;
		PlayerPrefs.path = prefsFile;
		Engine.Reset();
		Engine.errors = 0;
		Host.Out = output;
		// The scripts' statics outlive a scene, as they outlive a restart of the host only in memory.
		message.messages.Clear();
		SE.SEs.Clear();
		flag.flags.Clear();
		system.noButton = false;
		system.points = 0;
		Time.timeScale = 1;
		superBouncy.on = getIcy.on = getGiftSkin.on = heatVisualizer.on = getHeatRing.on = getPositioner.on = getDropWhite.on = getOxygenBox.on = fireWork.on = getGas.red = getGas.green = getGas.blue = getDynamite.red = getDynamite.green = getDynamite.blue = false;
	}

	/// <summary>Starts the host at a scene and runs the commands, one a line; returns the last look.</summary>
	protected string Play(string scene, string commands)
	{
		if (scene != null) Host.Start(scene);
		foreach (var line in commands.Split('\n')) Host.Run(line.Trim());
		return Host.Look();
	}

	/// <summary>Forgets the in-memory prefs so the next read comes from the file, as after a restart.</summary>
	protected void ReadPrefsAgain() { PlayerPrefs.path = prefsFile; }

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
