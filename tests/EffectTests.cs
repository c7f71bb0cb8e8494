// Effects, breakable crates, ice, heat particles and gas flames, the shaking wall,
// and the rules behind them.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts a game from the logo: the guide closed, the start button pressed.</summary>
public abstract class InGame : TestWorld
{
	protected store Store(int thousands)
	{
		Play("logo", "wait 1\nkey Space\nwait 6\n" + string.Concat(Enumerable.Repeat("key C\n", thousands)));
		return GameObject.Find("store").GetComponent<store>();
	}

	protected spawner Game(bool fromLogo = true)
	{
		if (fromLogo) Store(0);
		Play(null, "click 112 512\nwait 3\nclick 629 78\nwait 1\nclick 400 413\nwait 1");
		return GameObject.Find("spawner").GetComponent<spawner>();
	}

	/// <summary>A released crate of the spawner's prefab, as a drop leaves it.</summary>
	protected burnable Put(GameObject prefab, float x, float y)
	{
		var go = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		go.transform.parent = GameObject.Find("burnables").transform;
		go.SendMessage("release");
		return go.GetComponent<burnable>();
	}
}

public class EffectTests : InGame
{
	static Color Tint(GameObject go) { return go.renderer.material.GetColor("_TintColor"); }

	static GameObject Spawn(GameObject prefab, Vector3 at) { return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity); }

	static burnable[] Pile(spawner sp) { return sp.burnables.Cast<Transform>().Select(t => t.GetComponent<burnable>()).ToArray(); }

	[Fact]
	public void EffectsFollowTheSettingsAndEndThemselves()
	{
		var sp = Game();
		var starter = sp.droppable.GetComponent<burnable>();
		var crate = System.Array.Find(Pile(sp), b => !b.frozen);
		Assert.Equal(Color.white, Tint(starter.burningGlow.GetComponent<burning>().model));
		// Heat shows an indicator that fades and goes, only with Flare on.
		Spawn(system.flyingHeat, crate.transform.position);
		Play(null, "wait 0.1");
		Assert.NotNull(GameObject.Find("heatIndicator(Clone)"));
		system.flareOn = false;
		Spawn(system.flyingHeat, crate.transform.position);
		Play(null, "wait 0.6");
		Assert.Null(GameObject.Find("heatIndicator(Clone)"));
		// A phase change: the red lamp flashes and spins, then goes dark. GUI particles end.
		var lamp = GameObject.Find("redLamp").GetComponent<redLamp>().lamp;
		Play(null, "key P C\nwait 0.3");
		Assert.Equal(5, lamp.intensity);
		Assert.InRange(lamp.transform.rotation.eulerAngles.z, 80, 100);
		Assert.NotNull(GameObject.Find("GUIParticleWhite(Clone)"));
		Play(null, "wait 2");
		Assert.True(lamp.intensity <= 0);
		Assert.Null(GameObject.Find("GUIParticleWhite(Clone)"));
		// Three seconds of burn left: the death light fades in with the fire's colour.
		Play(null, "wait 4.5");
		var ray = GameObject.Find("ray0");
		Assert.Equal(starter.transform, GameObject.Find("deathLight(Clone)").transform.parent);
		var c = Tint(ray);
		Play(null, "wait 0.5");
		Assert.True(c.r > 0 && c.r == c.b && Tint(ray).r > c.r);
		// The explosion shakes the camera only with Shaky Camera on; coins, pop-up and blast end.
		var cam = Camera.main.transform;
		system.shakyOn = false;
		Camera.main.SendMessage("shake", 1f);
		Assert.Equal(new Vector3(0, 0, -10), cam.position);
		system.shakyOn = true;
		Play(null, "wait 3.5");
		Assert.False(starter);
		Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
		Assert.True(GameObject.Find("ashExplosion(Clone)").GetComponent<Light>().intensity < 2);
		Assert.NotNull(GameObject.Find("coin(Clone)"));
		Play(null, "wait 3");
		foreach (var n in new[] { "coin(Clone)", "showScore(Clone)", "ashExplosion(Clone)" }) Assert.Null(GameObject.Find(n));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void APieceThatDiesBreaksItsCrateApart()
	{
		Game();
		var br = Put(GameObject.Find("spawner").GetComponent<spawner>().concrete, -6, 3).GetComponent<breakable>();
		Play(null, "wait 0.1");
		br.pieces[0].GetComponent<burnable>().burn();
		Play(null, "wait 7.7");
		Assert.False(br);
		Assert.False(br.pieces[0]);
		for (int i = 1; i < 4; i++)
		{
			var body = br.pieces[i].rigidbody;
			Assert.Null(body.transform.parent);
			Assert.False(body.isKinematic);
			Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, body.constraints);
		}
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void IceHeatParticlesAndGasFlamesPassHeat()
	{
		var sp = Game();
		var crate = System.Array.Find(Pile(sp), b => !b.frozen);
		var frozen = Put(sp.iceWood, 6, -6);
		// A heat particle heats a crate that isn't burning and goes; a burning one lets it by;
		// on its own it expires after one second.
		var hit = Spawn(system.flyingHeat, crate.transform.position);
		var by = Spawn(system.flyingHeat, sp.droppable.transform.position);
		var alone = Spawn(system.flyingHeat, new Vector3(8, -8, 0));
		Play(null, "wait 0.9");
		Assert.True(crate.temperature > 0);
		Assert.False(hit);
		Assert.True(by && alone);
		Play(null, "wait 0.2");
		Assert.False(alone);
		// The ice on a frozen crate warms a degree a second; tint and ash follow.
		var shell = frozen.ice.GetComponent<ice>();
		var t = shell.temperature;
		Play(null, "wait 1");
		Assert.Equal(t + 1, shell.temperature, 1);
		var r = shell.temperature / shell.initialTemperature;
		Assert.Equal(r, Tint(shell.model).a, 3);
		Assert.Equal(r * 20, shell.ash.minEmission, 3);
		// The shell cools a crate that touches it (white heat) but not its own crate.
		var blue = Put(sp.blueWood, 7, -6);
		Play(null, "wait 0.5");
		Assert.True(blue.temperature < 0);
		Assert.Equal(new[] { "white" }, blue.colors.Cast<UnityScript.Lang.Array>().Select(a => (string)a[0]).ToArray());
		Assert.Empty(frozen.colors);
		// A burning gas bottle's flame heats the crate in it at most every half second: in 1.1 s the
		// crate, cooling 0.3 a second, gains one or two hits of 2/3. The bottle is pushed and spun.
		var gas = Put(sp.gasRed, -6, 3);
		blue = Put(sp.blueWood, -6, 4.5f);
		Play(null, "wait 0.5");
		var unlit = blue.temperature;
		Assert.Equal(0, unlit); // the unlit bottle's hidden flame gives no heat
		gas.burn();
		Play(null, "wait 1.1");
		Assert.InRange(blue.temperature - unlit, 0.2f, 1.1f);
		Assert.True(gas.rigidbody.velocity.y < 0);
		Assert.NotEqual(0, gas.transform.Cast<Transform>().First(c => c.GetComponent<gasFire>()).GetComponent<gasFire>().to);
		// Warmed past zero, the ice on the still frozen crate melts away.
		Play(null, "wait 8");
		Assert.True(frozen.frozen);
		Assert.False(shell);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheWallShakesSpawnsFireAndSoundsOnlyWhenOn()
	{
		Store(0);
		var wall = GameObject.Find("miniWall").GetComponent<miniWall>();
		float top = 0;
		bool back = false;
		GameObject fire = null;
		for (int i = 0; i < 60; i++)
		{
			Play(null, "wait 0.1");
			float y = wall.transform.position.y - wall.iniPos.y;
			top = System.Math.Max(top, y);
			back |= top > 0 && y == 0;
			fire = fire ?? GameObject.Find("wallFire(Clone)");
		}
		Assert.True(top > 0 && top <= 0.2f && back && fire is object);
		Assert.DoesNotContain("play: explosionRev", output.ToString());
		// The fire's smoke ball removes itself; with the wall on, the explosion sound plays.
		wall.on = true;
		Play(null, "wait 6");
		Assert.False(fire);
		Assert.Contains("play: explosionRev", output.ToString());
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void RulesOfExplosionsLightsIndicatorsBreakingAndMelting()
	{
		var sp = Game();
		var crate = sp.droppable.GetComponent<burnable>();
		// ice.addHeat: a fifth of the heat; above zero the ice melts into an ash explosion.
		var ic = Spawn(crate.iceObject, new Vector3(5, 5, 0)).GetComponent<ice>();
		Play(null, "wait 0.1");
		float t = ic.temperature;
		ic.addHeat(new UnityScript.Lang.Array(5, "red"));
		Assert.Equal(t + 1, ic.temperature, 3);
		ic.addHeat(new UnityScript.Lang.Array(100, "red"));
		Play(null, "wait 0.1");
		Assert.False(ic);
		var ex = GameObject.Find("ashExplosion(Clone)").GetComponent<explosion>();
		Assert.Equal(new Vector3(5, 5, 0), ex.transform.position);
		// explosion.setColor: the fire material of the colour, or with Fireworks the tinted firework.
		ex.setColor("purple");
		Assert.Equal("explosionPurple", ex.fireP.renderer.material.name);
		Assert.True(ex.fireP.emit && !ex.fireworkP.emit);
		fireWork.on = true;
		ex.setColor("blue");
		Assert.Equal("fireWork", ex.fireworkP.renderer.material.name);
		Assert.Equal(new Color(0.2f, 0.2f, 1.2f, 2), Tint(ex.fireworkP.gameObject));
		ex.setColor("black");
		Assert.Equal("fireWorkBlack", ex.fireworkP.renderer.material.name);
		// deathLight takes the colour of each name and keeps it for an unknown one.
		var dl = Spawn(crate.deathLight, Vector3.zero).GetComponent<deathLight>();
		var cols = new[] { Color.red, Color.green, Color.blue, Color.cyan, Color.magenta, Color.yellow, Color.black, Color.white };
		var names = new[] { "red", "green", "blue", "cyan", "purple", "yellow", "black", "white" };
		for (int i = 0; i < 8; i++) { dl.setColor(names[i]); Assert.Equal(cols[i], dl.col); }
		dl.setColor("ice");
		Assert.Equal(Color.white, dl.col);
		// heatIndicator: a coloured tint, or the black material.
		var hi = Spawn(crate.heatIndicator, Vector3.zero).GetComponent<heatIndicator>();
		hi.setColor("cyan");
		Assert.Equal(Color.cyan, Tint(hi.model));
		hi.setColor("black");
		Assert.True(hi.black);
		Assert.Equal("heatIndicatorBlack", hi.model.renderer.material.name);
		// breakable breaks apart once: a second call leaves a piece put back alone.
		var br = Put(sp.concrete, -6, 3).GetComponent<breakable>();
		br.breakApart();
		br.pieces[1].transform.parent = br.transform;
		br.breakApart();
		Assert.Equal(br.transform, br.pieces[1].transform.parent);
		Assert.Equal(0, Engine.errors);
	}
}
