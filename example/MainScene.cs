// The "main" scene: the game. The spawner (with finish), the GUI (mainGUI), the red lamp, the grid
// registration, the camera, the crates' parent, the checkers with cross and positioner, and the
// prefabs their fields name: crates of each kind, fires, rings, glows, explosion, coins, panels.
using UnityEngine;

/// <summary>
/// Builds the game scene. Effects fills the static prefab fields, and Crates and Crate then read
/// those fields, so the order of calls inside Build is fixed.
/// </summary>
static class MainScene
{
	/// <summary>
	/// The order sets the index of each colour in fires and rings. Crate reads those arrays by
	/// fixed position, from red at 0 to white at 7, so reordering this list would give crates the
	/// wrong flames and rings.
	/// </summary>
	static readonly string[] colors = { "red", "green", "blue", "cyan", "purple", "yellow", "black", "white" };
	// Shared by every crate; made anew at each build.
	static GameObject coinPrefab, deathLightPrefab, fireFlyPrefab, indicator, litFlare, glow, ring, iceShell, smokePuff, blast;
	/// <summary>
	/// One fire prefab per entry of colors, at the same index.
	/// </summary>
	static GameObject[] fires;
	/// <summary>
	/// One ring material per entry of colors, named after the colour, so "red" gives "redRing".
	/// </summary>
	static Material[] rings;
	static Material giftSkin, iceRing;
	static Texture heatTex, heatRing;

	/// <summary>
	/// Effects must run before the GUI and spawner are built, because sp.coin, the wallet's coinTex
	/// and every crate read the prefabs it sets.
	/// </summary>
	public static void Build()
	{
		Make.Add<loadSystem>(Make.Obj("loadSystem"));
		var cam = Make.Obj("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		Make.Add<Camera>(cam);
		Make.Add<mainCamera>(cam);
		Make.Add<registration>(Make.Obj("registration"));
		var lamp = Make.Obj("redLamp");
		lamp.transform.position = new Vector3(0, 7, -1);
		// The Light is added to the lamp object itself and handed to redLamp.
		Make.Add<redLamp>(lamp).lamp = Make.Add<Light>(lamp);

		Effects();
		// This one panel prefab is given to showMission, mainGUI, spawner and finish alike.
		var panel = Make.Prefab("showMission");
		var sm = Make.Add<showMission>(panel);
		sm.missionTex = Make.Tex("missionTex", 320, 48);
		sm.completedTex = Make.Tex("completedTex", 48, 48);

		var gui = Make.Add<mainGUI>(Make.Obj("GUI"));
		gui.stroke = Make.Tex("stroke", 100, 50); gui.fireIcon = Make.Tex("fireIcon");
		gui.oxygen = Make.Tex("oxygen"); gui.oxygenOut = Make.Tex("oxygenOut"); gui.oxygenAlarm = Make.Tex("oxygenAlarm");
		gui.homeTex = Make.Tex("homeTex"); gui.homeTexJp = Make.Tex("homeTexJp");
		gui.storeTex = Make.Tex("storeTex"); gui.storeTexJp = Make.Tex("storeTexJp");
		gui.replayTex = Make.Tex("replayTex"); gui.replayTexJp = Make.Tex("replayTexJp");
		gui.oneCoinTex = Make.Tex("oneCoin"); gui.coinTex = Make.Tex("coinTex");
		gui.guideIcon = Make.Tex("guideIcon"); gui.guideIconJp = Make.Tex("guideIconJp");
		gui.pauseTex = Make.Tex("pauseTex"); gui.pauseTexJp = Make.Tex("pauseTexJp");
		gui.playTex = Make.Tex("playTex"); gui.playTexJp = Make.Tex("playTexJp");
		gui.fireExtTex = Make.Tex("fireExtTex"); gui.fireExtTexJp = Make.Tex("fireExtTexJp");
		// Nine textures, guide0 to guide8, each 400 by 200.
		gui.guideTex = Make.Texs("guide", 9, 400, 200);
		gui.upTex = Make.Tex("upTex"); gui.downTex = Make.Tex("downTex"); gui.closeTex = Make.Tex("closeTex");
		gui.dropWhiteTex = Make.Tex("dropWhiteTex"); gui.bottomShadeTex = Make.Tex("bottomShade", 640, 100);
		gui.startTex = Make.Tex("startTex", 450, 150); gui.guideBackTex = Make.Tex("guideBack", 450, 300);
		gui.showMission = panel;

		// The spawner: crates appear at its height and are held at the checkers' place.
		var spawnerGo = Make.Obj("spawner");
		spawnerGo.transform.position = new Vector3(0, 5.5f, 0);
		var sp = Make.Add<spawner>(spawnerGo);
		// An empty scene object; only its transform is handed over.
		sp.burnables = Make.Obj("burnables").transform;
		sp.fireLight = Make.Add<Light>(Make.Obj("fireLight"));
		// The fire light starts dark.
		sp.fireLight.intensity = 0;
		sp.extSmoke = Particles(Make.Obj("extSmoke"));
		// The checker object is the parent of both checkers, the cross and the positioner. It is
		// moved to the spawner's height, (0, 5.5, 0), only after its children are made under it.
		var aim = Make.Obj("checker");
		sp.checkerBox = Checker("checkerBox", aim);
		sp.checkerTri = Checker("checkerTri", aim);
		// Both checkers exist from the start, and the box one is the active one at first.
		sp.checker = sp.checkerBox;
		sp.checkerCross = Look(Make.Obj("cross", aim));
		sp.positioner = Look(Make.Obj("positioner", aim));
		aim.transform.position = spawnerGo.transform.position;
		sp.checkerTrans = aim.transform;
		sp.nextScore = 10;
		sp.showMission = panel;
		sp.coin = coinPrefab;
		sp.chainTex = Make.Tex("chainTex", 150, 50); sp.exTex = Make.Tex("exTex", 50, 50);
		sp.fasterTex = Make.Tex("fasterTex", 200, 50); sp.burnedBoxIcon = Make.Tex("burnedBoxIcon", 50, 50);
		sp.coinPlusTex = Make.Tex("coinPlusTex", 100, 50); sp.flashOverTex = Make.Tex("flashOverTex", 200, 50);
		Crates(sp);

		// The finish component shares the spawner's object.
		var fin = Make.Add<finish>(spawnerGo);
		fin.finishTex = Make.Tex("finishTex", 300, 100); fin.NR = Make.Tex("newRecord", 300, 50);
		fin.coinTex = Make.Tex("coinTex", 70, 70);
		fin.goShopEn = Make.Tex("goShopEn", 400, 200); fin.goShopJp = Make.Tex("goShopJp", 400, 200);
		fin.showMission = panel;
		var wallet = Make.Prefab("tenCoin");
		var wc = Make.Add<coin>(wallet);
		// This borrows the 64 by 960 strip from the coin prefab, which only exists once Effects
		// has run.
		wc.coinTex = coinPrefab.GetComponent<coin>().coinTex;
		wc.toWallet = true;
		wc.amount = 50; // the level reward pays one coin per 50 points
		fin.tenCoin = wallet;
		var shown = Make.Prefab("showCoin");
		var sc = Make.Add<showCoin>(shown);
		sc.coinTex = Make.Tex("coinTex", 100, 100); sc.plusTex = Make.Tex("plusTex", 60, 60);
		fin.displayCoin = shown;
	}

	/// <summary>The prefabs every crate shares: fires, rings, glows, lights, coin, ice shell, blast.</summary>
	static void Effects()
	{
		coinPrefab = Make.Prefab("coin");
		Make.Add<coin>(coinPrefab).coinTex = Make.Tex("coinStrip", 64, 960); // 15 frames, one above another
		// Both arrays are sized from colors, 8 each.
		fires = new GameObject[colors.Length];
		rings = new Material[colors.Length];
		for (int i = 0; i < colors.Length; i++)
		{
			// For i = 0, this is a prefab "redFire" with a renderer of material "redFire" and an
			// emitter, which emits from the start.
			var f = Particles(Make.Prefab(colors[i] + "Fire"));
			f.emit = true;
			Make.Add<fire>(f.gameObject);
			fires[i] = f.gameObject;
			rings[i] = Make.Mat(colors[i] + "Ring");
		}
		// The ring prefab gets a renderer of material "ring".
		ring = Look(Make.Prefab("ring"));
		iceRing = Make.Mat("iceRing");
		giftSkin = Make.Mat("giftSkin");
		heatTex = Make.Tex("heatTex", 30, 30);
		heatRing = Make.Tex("heatRing", 30, 30);
		deathLightPrefab = Make.Prefab("deathLight");
		Make.Add<deathLight>(deathLightPrefab);
		// Makes ray0, ray1 and ray2 under the death light. They are assets like their parent, and
		// each has a material of its own name.
		for (int i = 0; i < 3; i++) Look(Make.Obj("ray" + i, deathLightPrefab));
		var ff = Particles(Make.Prefab("fireFly"));
		var fly = Make.Add<fireFly>(ff.gameObject);
		// m1 is the "fireFly" material that Particles gave the renderer, and m2 is a separate
		// black one.
		fly.m1 = ff.renderer.material; fly.m2 = Make.Mat("fireFlyBlack");
		fireFlyPrefab = ff.gameObject;
		// Indicator is used twice with the same layout: "heatIndicator" gets a child
		// "heatIndicatorModel" and a matB "heatIndicatorBlack", and "litFlare" is built the same
		// way.
		indicator = Indicator("heatIndicator");
		litFlare = Indicator("litFlare");
		glow = Make.Prefab("burningGlow");
		var bg = Make.Add<burning>(glow);
		bg.model = Look(Make.Obj("glowModel", glow));
		bg.matB = Make.Mat("glowBlack");
		iceShell = Make.Prefab("iceShell");
		Make.Add<Collider>(iceShell); // the size of the crate it sits on; it cools the crates it touches
		var ic = Make.Add<ice>(iceShell);
		ic.model = Look(Make.Obj("iceModel", iceShell));
		ic.temperature = -10; // warms 1 a second; the tint fades with temperature / start
		smokePuff = Make.Prefab("smokeBall");
		var sb = Make.Add<smokeBall>(smokePuff);
		// The emitter and renderer (material "smokeBall") sit on the prefab itself, and c is its
		// child "puff".
		sb.p = Particles(smokePuff);
		sb.c = Look(Make.Obj("puff", smokePuff));

		// The dynamite's own explosion: flare, fire and firework particles, a fading flash.
		blast = Make.Prefab("blast");
		var ex = Make.Add<explosion>(blast);
		ex.fires = new Material[8];
		// This order matches the one SystemScene gives the crate explosion's fires, not the order
		// of colors, so both explosion prefabs index their fires alike.
		string[] order = { "red", "green", "blue", "black", "yellow", "white", "purple", "cyan" };
		for (int i = 0; i < 8; i++) ex.fires[i] = Make.Mat(order[i] + "Blast");
		ex.fireWorks = new[] { Make.Mat("firework"), Make.Mat("fireworkBlack") };
		ex.fireP = Particles(Make.Obj("blastFire", blast));
		ex.fireworkP = Particles(Make.Obj("blastFirework", blast));
		ex.superFlare = Look(Make.Obj("superFlare", blast));
		var flash = Make.Obj("flash", blast);
		var light = Make.Add<Light>(flash);
		// Twice as bright as the crate explosion's flash in SystemScene, and it fades in 1 rather
		// than 2.
		light.intensity = 4;
		light.flare = new Flare();
		Make.Add<fadeLight>(flash).time = 1;
	}

	/// <summary>Every crate prefab the spawner picks from.</summary>
	static void Crates(spawner sp)
	{
		// Score defaults to 2. White wood and the single pieces score 1, black crates 3, and gold
		// 10.
		sp.whiteWood = Crate("whiteWood", "white", 1).gameObject;
		sp.redWood = Crate("redWood", "red").gameObject;
		sp.greenWood = Crate("greenWood", "green").gameObject;
		sp.blueWood = Crate("blueWood", "blue").gameObject;
		sp.cyanWood = Crate("cyanWood", "cyan").gameObject;
		sp.purpleWood = Crate("purpleWood", "purple").gameObject;
		sp.yellowWood = Crate("yellowWood", "yellow").gameObject;
		sp.blackWood = Crate("blackWood", "black", 3).gameObject;
		// The "triangle" shape gives the model child the name "triModel", though its material
		// still takes the crate's name, such as "redTri".
		sp.redTri = Crate("redTri", "red", 2, "triangle").gameObject;
		sp.greenTri = Crate("greenTri", "green", 2, "triangle").gameObject;
		sp.blueTri = Crate("blueTri", "blue", 2, "triangle").gameObject;
		sp.cyanTri = Crate("cyanTri", "cyan", 2, "triangle").gameObject;
		sp.purpleTri = Crate("purpleTri", "purple", 2, "triangle").gameObject;
		sp.yellowTri = Crate("yellowTri", "yellow", 2, "triangle").gameObject;
		sp.blackTri = Crate("blackTri", "black", 3, "triangle").gameObject;
		sp.iceWood = Ice("iceWood", "white");
		sp.iceRed = Ice("iceRed", "red");
		sp.iceGreen = Ice("iceGreen", "green");
		sp.iceBlue = Ice("iceBlue", "blue");
		sp.gasRed = Gas("gasRed", "red", 0);
		sp.gasGreen = Gas("gasGreen", "green", 1);
		sp.gasBlue = Gas("gasBlue", "blue", 2);
		sp.dynamiteRed = Dynamite("dynamiteRed", "red");
		sp.dynamiteGreen = Dynamite("dynamiteGreen", "green");
		sp.dynamiteBlue = Dynamite("dynamiteBlue", "blue");
		var gold = Crate("goldBox", "yellow", 10);
		gold.gold = true;
		sp.goldBox = gold.gameObject;
		sp.oxygenBox = Crate("oxygenBox", "white", 1).gameObject;
		// The oxygenBox component goes on top of a plain white crate that scores 1.
		Make.Add<oxygenBox>(sp.oxygenBox);
		var starter = Crate("starter", "white", 1);
		starter.burner = true; // lights itself at Start
		starter.deathTime = 8;
		sp.starter = starter.gameObject;

		// Concrete never lights itself; its four pieces do, and a piece's death breaks it apart.
		var concrete = Crate("concrete", "black", 0);
		// This overrides the 10 that Crate sets, and the concrete itself scores 0.
		concrete.lightingTemperature = 1000;
		var br = Make.Add<breakable>(concrete.gameObject);
		br.pieces = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each piece is a child of the concrete, not a prefab of its own, and it is an asset
			// because the concrete is.
			var piece = Crate("piece" + i, "black", 1, "box", concrete.gameObject);
			piece.released = true; // the spawner releases the parent only
			piece.collider.size = Vector3.one * 0.5f;
			piece.rigidbody.isKinematic = true; // breakApart lets it go
			// Integer i / 2 picks the row. i=0 gives (-0.25,-0.25), i=1 (0.25,-0.25), i=2
			// (-0.25,0.25) and i=3 (0.25,0.25), so with the concrete at the origin the four 0.5
			// pieces tile its unit box.
			piece.transform.position = new Vector3(i % 2 - 0.5f, i / 2 - 0.5f, 0) * 0.5f;
			br.pieces[i] = piece.gameObject;
		}
		sp.concrete = concrete.gameObject;
	}

	/// <summary>A crate: box collider of 1, rigidbody, impact sound, burnable with a model child.</summary>
	static burnable Crate(string name, string color, int score = 2, string shape = "box", GameObject parent = null)
	{
		// With a parent the crate is a child object; without one it is a prefab of its own.
		var go = parent ? Make.Obj(name, parent) : Make.Prefab(name);
		Make.Add<Collider>(go);
		Make.Add<Rigidbody>(go);
		var hit = Make.Add<impactEffect>(go);
		hit.soundEffect = "impact";
		hit.impact = 3;
		var b = Make.Add<burnable>(go);
		b.color = color;
		b.score = score;
		b.shapeType = shape;
		b.lightingTemperature = 10;
		// A box gets a child "model" and any other shape gets "triModel". Either way the material
		// is named after the crate, not the child.
		b.model = Look(Make.Obj(shape == "box" ? "model" : "triModel", go), name);
		b.giftSkin = giftSkin;
		b.heatTex = heatTex;
		b.heatRing = heatRing;
		b.coin = coinPrefab;
		b.deathLight = deathLightPrefab;
		b.fireFly = fireFlyPrefab;
		b.heatIndicator = indicator;
		b.litObject = litFlare;
		b.burningGlowObject = glow;
		b.iceObject = iceShell;
		b.smokeBall = smokePuff;
		b.ring = ring;
		b.iceRing = iceRing;
		// These indexes follow the order of colors, and 7 is white.
		b.redFire = fires[0]; b.greenFire = fires[1]; b.blueFire = fires[2]; b.cyanFire = fires[3];
		b.purpleFire = fires[4]; b.yellowFire = fires[5]; b.blackFire = fires[6]; b.whiteFire = fires[7];
		b.redRing = rings[0]; b.greenRing = rings[1]; b.blueRing = rings[2]; b.cyanRing = rings[3];
		b.purpleRing = rings[4]; b.yellowRing = rings[5]; b.blackRing = rings[6]; b.whiteRing = rings[7];
		return b;
	}

	static GameObject Ice(string name, string color)
	{
		var b = Crate(name, color, 3);
		b.freezer = true; // freezes at Start and cools its neighbours
		return b.gameObject;
	}

	/// <summary>A gas bottle: a flame trigger above it heats what it touches and pushes the bottle.</summary>
	static GameObject Gas(string name, string color, int index)
	{
		var b = Crate(name, color);
		var flame = Make.Obj("gasFire", b.gameObject);
		var trigger = Make.Add<Collider>(flame);
		trigger.isTrigger = true;
		// The trigger is 1 by 2 by 1, and its centre sits 1.5 above the bottle. With the bottle at
		// the origin it spans heights 0.5 to 2.5, starting at the top of a unit crate.
		trigger.size = new Vector3(1, 2, 1);
		var g = Make.Add<gasFire>(flame);
		g.par = b.gameObject;
		g.model = Look(Make.Obj("flame", flame));
		// Every gas bottle gets all three flame materials, whatever its own colour.
		g.fireMat = new[] { Make.Mat("gasFireRed"), Make.Mat("gasFireGreen"), Make.Mat("gasFireBlue") };
		flame.transform.position = new Vector3(0, 1.5f, 0);
		return b.gameObject;
	}

	static GameObject Dynamite(string name, string color)
	{
		var b = Crate(name, color, 3);
		// All three dynamite crates share the single blast prefab from Effects.
		b.customExplosion = blast;
		b.explosionForce = 80;
		b.explosionHeat = 3;
		b.explosionRange = 6;
		return b.gameObject;
	}

	/// <summary>
	/// A checker is a trigger under the given parent; the caller picks which one the spawner uses.
	/// </summary>
	static checker Checker(string name, GameObject parent)
	{
		var go = Make.Obj(name, parent);
		var c = Make.Add<Collider>(go);
		c.isTrigger = true;
		c.size = Vector3.one * 0.9f; // a crate beside the spot does not block it
		return Make.Add<checker>(go);
	}

	static GameObject Indicator(string name)
	{
		var go = Make.Prefab(name);
		var h = Make.Add<heatIndicator>(go);
		h.model = Look(Make.Obj(name + "Model", go));
		h.matB = Make.Mat(name + "Black");
		return go;
	}

	/// <summary>Gives the object a renderer with a material of its own name (or the one given).</summary>
	static GameObject Look(GameObject go, string material = null)
	{
		// With no material name given, the object's own name is used, so "ring" gets material
		// "ring".
		Make.Add<Renderer>(go).material = Make.Mat(material ?? go.name);
		return go;
	}

	/// <summary>
	/// The renderer takes the object's name as its material, and emission is left as the emitter
	/// comes; Effects sets emit on the fires itself.
	/// </summary>
	static ParticleEmitter Particles(GameObject go)
	{
		Make.Add<ParticleRenderer>(go).material = Make.Mat(go.name);
		return Make.Add<ParticleEmitter>(go);
	}
}
