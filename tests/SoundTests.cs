// Music per scene, and a player of its own for each sound effect.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : TestWorld
{
	static AudioSource Music => GameObject.Find("BGM").transform.Cast<Transform>().Single().audio;
	static AudioSource Newest => (AudioSource)SE.SEs[SE.SEs.length - 1];

	[Fact]
	public void MusicFadesInPerSceneIsLoweredAtTheFinishAndEachSoundEndsWithItsClip()
	{
		Play("start", "wait 2.5");
		var rev = Music;
		Assert.Equal("rev", rev.clip.name);
		// Stopped for the load, it fades out and removes itself before the load's wipe.
		Play(null, "click 112 512\nwait 0.6");
		Assert.False(rev);
		Play(null, "wait 1.6\nclick 629 78\nwait 0.5\nclick 400 413");
		var burn = Music; // the start screen's music is gone
		Assert.Equal("burn", burn.clip.name);
		Assert.InRange(burn.volume, 0.01f, 0.1f); // fading in
		Play(null, "wait 0.6");
		Assert.True(burn.isPlaying && burn.volume > 0.5f);
		// The starter lit: its sound has a player of its own, gone after the clip's second.
		var lit = SE.SEs.Cast<AudioSource>().Last(a => a && a.clip.name == "lit");
		Assert.True(lit.isPlaying);
		Play(null, "wait 1");
		Assert.False(lit);
		// Put out, the game finishes and the music is lowered to 0.2 (of its 0.6 share).
		Play(null, "click 744 394\nwait 5");
		Assert.Contains("play: finish", output.ToString());
		Assert.Equal(0.2f * 0.6f, burn.GetComponent<BGMInstance>().originalVolume, 4);
		Assert.True(burn.volume < 0.2f);
	}

	[Fact]
	public void MusicStoppedWhileItFadesInFadesOutOnceTheFadeInEnds()
	{
		// Pause and home at once after the start: the fade-out waits for the fade-in, then runs.
		Play("start", "wait 2.5\nclick 112 512\nwait 2.2\nclick 629 78\nwait 0.5\nclick 400 413\nclick 744 56\nwait 0.1");
		var burn = Music;
		Play(null, "click 744 537\nwait 0.8");
		Assert.False(burn);
	}

	[Fact]
	public void AHardHitSoundsAtRandomPitchPitchFollowsTheTimeScaleUnlessHeldAndThirtyPlayersAreKept()
	{
		Play("start", "wait 2.5\nclick 112 512\nwait 2.2");
		var crates = GameObject.Find("burnables").transform.Cast<Transform>().ToArray();
		// Over the threshold of 3: each side of the hit sounds, volume (10 - 3) / 20, drifting back to full.
		crates[1].position = crates[0].position + new Vector3(1, 0, 0) * 0.5f;
		crates[1].rigidbody.velocity = new Vector3(-1, 0, 0) * 10;
		Play(null, "wait 0.03");
		Assert.Equal(2, output.ToString().Split('\n').Count(l => l == "play: impact"));
		Assert.InRange(Newest.pitch, 0.8f, 1.2f);
		Assert.InRange(Newest.volume, 0.35f, 0.35f + 2 / 30f);
		crates[3].position = crates[2].position + new Vector3(1, 0, 0) * 0.5f;
		crates[3].rigidbody.velocity = new Vector3(-1, 0, 0) * 2; // under it: silent
		Play(null, "wait 0.03");
		Assert.Equal(2, output.ToString().Split('\n').Count(l => l == "play: impact"));

		SE.play("chain");
		var free = Newest;
		SE.play("chain", "dont");
		var held = Newest;
		Time.timeScale = 0.5f;
		Play(null, "wait 0.3");
		Assert.Equal(0.75f, free.pitch, 4); // half follows the time scale
		Assert.Equal(1, held.pitch);
		Time.timeScale = 1;

		SE.SEs.Clear();
		var made = new List<AudioSource>();
		for (int i = 0; i < 31; i++)
		{
			SE.play("explosionRev");
			made.Add(Newest);
		}
		Assert.Equal(21, SE.SEs.length); // past 30 the ten oldest go
		Play(null, "wait 0.03");
		Assert.All(made.Take(10), a => Assert.False(a));
		Assert.All(made.Skip(10), a => Assert.True(a.isPlaying));
	}
}
