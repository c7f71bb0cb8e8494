// The "system" scene: the objects that live over every later scene. `system` (with SE and
// message), `BGM`, `store` (one product per store item) and `missions` (one template per goal),
// and the prefabs their fields name. system.Start then loads the start scene.
using UnityEngine;

static class SystemScene
{
	public static void Build()
	{
		// A heat particle: a small trigger that heats the first crate it touches.
		var flyingHeat = Particles("flyingHeat", 5);
		Make.Add<heatParticle>(flyingHeat).temperature = 10;
		var heatCollider = Make.Add<Collider>(flyingHeat);
		heatCollider.isTrigger = true;
		heatCollider.size = new Vector3(0.3f, 0.3f, 0.3f);
		Make.Add<Rigidbody>(flyingHeat);

		// A crate's explosion: coloured fire or firework particles, a super flare and a fading flash.
		var ashExplosion = Make.Prefab("ashExplosion");
		var e = Make.Add<explosion>(ashExplosion);
		e.fires = new[] { Make.Mat("explosionRed"), Make.Mat("explosionGreen"), Make.Mat("explosionBlue"), Make.Mat("explosionBlack"), Make.Mat("explosionYellow"), Make.Mat("explosionWhite"), Make.Mat("explosionPurple"), Make.Mat("explosionCyan") };
		e.fireWorks = new[] { Make.Mat("fireWork"), Make.Mat("fireWorkBlack") };
		e.fireP = Particles("fireP", 30, ashExplosion).particleEmitter;
		e.fireP.emit = false;
		e.fireworkP = Particles("fireworkP", 30, ashExplosion).particleEmitter;
		e.fireworkP.emit = false;
		e.superFlare = Make.Obj("superFlare", ashExplosion);
		Make.Add<Renderer>(e.superFlare).material = Make.Mat("superFlare");
		var flash = Make.Add<Light>(ashExplosion);
		flash.intensity = 2;
		flash.flare = new Flare();
		Make.Add<fadeLight>(ashExplosion).time = 2;

		// The score pop-up: a digit, a word or a box count over the screen.
		var showScore = Make.Prefab("showScore");
		var sp = Make.Add<scorePlus>(showScore);
		sp.tex = Make.Texs("plus", 10, 120, 60);
		sp.chainTex = Make.Tex("chain", 400, 100);
		sp.newRecordTex = Make.Tex("newRecord", 400, 100);
		sp.fasterTex = Make.Tex("faster", 400, 100);
		sp.keepBurningEn = Make.Tex("keepBurningEn", 600, 100);
		sp.keepBurningJp = Make.Tex("keepBurningJp", 600, 100);
		sp.litTex = Make.Tex("lit", 80, 40);
		sp.boxIcon = Make.Tex("boxIcon");
		sp.ex = Make.Tex("ex", 32, 32);
		sp.word = "";

		// A burst of white sparks on the GUI.
		var sparks = Make.Prefab("GUIParticleWhite");
		var gp = Make.Add<GUIParticle>(sparks);
		gp.tex = Make.Tex("GUIParticleWhite", 16, 16);
		gp.pNum = 12;
		gp.deathTime = 1;
		gp.vel = new Vector2(0, 300);
		gp.rvel = new Vector2(600, 600);
		gp.drag = 30;
		gp.forceY = -40;

		var sysGo = Make.Obj("system");
		var s = Make.Add<system>(sysGo);
		s.flyingHeatS = flyingHeat;
		s.ashS = Particles("ash", 2).particleEmitter;
		s.ashExplosionS = ashExplosion;
		s.redFireS = Fire("redFire");
		s.blueFireS = Fire("blueFire");
		s.greenFireS = Fire("greenFire");
		s.whiteFireS = Fire("whiteFire");
		s.blackFireS = Fire("blackFire");
		s.yellowFireS = Fire("yellowFire");
		s.purpleFireS = Fire("purpleFire");
		s.iceFireS = Fire("iceFire");
		s.cyanFireS = Fire("cyanFire");
		s.smokeS = Particles("smoke", 0);
		s.showScoreS = showScore;
		s.skinS = new GUISkin();
		s.hiderTex = Make.Tex("hider", 8, 8);
		s.barBaseTexS = Make.Tex("barBase", 320, 24);
		s.barOverTexS = Make.Tex("barOver", 320, 24);
		s.barTexS = Make.Tex("bar", 320, 24);
		s.lvTexS = Make.Tex("lv", 36, 24);
		// The digit strip: 0 to 9 from top to bottom, each 40 tall.
		s.numbersS = Make.Tex("numbers", 30, 400);
		s.GUIParticleWhiteS = sparks;
		s.bouncyMaterialS = new PhysicMaterial("bouncy");
		s.icyMaterialS = new PhysicMaterial("icy");
		var shadow = Make.Prefab("roundShadow");
		Make.Add<Renderer>(shadow).material = Make.Mat("roundShadow");
		s.roundShadowS = shadow;
		s.loadingBarW = Make.Tex("loadingBarW", 50, 50);
		s.loadingBarG = Make.Tex("loadingBarG", 50, 50);
		s.buttonLightS = Make.Tex("buttonLight");
		// One texture per 100 reputation, drawn 7.5 times as wide as tall.
		s.reputationTexS = Make.Texs("reputation", 10, 300, 40);
		s.reputationTexJpS = Make.Texs("reputationJp", 10, 300, 40);
		s.expSound = Make.Add<AudioSource>(sysGo);
		s.expSound.clip = Make.Clip("exp", 0.5f);

		var se = Make.Add<SE>(sysGo);
		se.namesS = new[] { "select", "lit", "impact", "coin", "yeah", "explosionRev", "flashover", "finish", "faster", "chain" };
		se.audioClipsS = new AudioClip[] { Make.Clip("select", 0.2f), Make.Clip("lit", 1), Make.Clip("impact", 0.8f), Make.Clip("coin", 0.3f), Make.Clip("yeah", 1.5f), Make.Clip("explosionRev", 2), Make.Clip("flashover", 2), Make.Clip("finish", 2), Make.Clip("faster", 1.5f), Make.Clip("chain", 1.5f) };
		var sound = Make.Prefab("soundSource");
		Make.Add<SoundSource>(sound);
		se.sourceS = Make.Add<AudioSource>(sound);

		var m = Make.Add<message>(sysGo);
		m.backTex = Make.Tex("messageBack", 400, 200);
		m.black = Make.Tex("black", 8, 8);
		m.text = "";

		var bgm = Make.Add<BGM>(Make.Obj("BGM"));
		bgm.names = new[] { "rev", "burn" };
		bgm.audioClips = new[] { Make.Clip("rev", 120), Make.Clip("burn", 150) };
		var music = Make.Prefab("music");
		Make.Add<BGMInstance>(music);
		bgm.source = Make.Add<AudioSource>(music);
		// Each track fades in from silence.
		bgm.source.volume = 0;

		var st = Make.Add<store>(Make.Obj("store"));
		st.paperTexEn = Make.Tex("storePaperEn", 350, 490);
		st.paperTexJp = Make.Tex("storePaperJp", 350, 490);
		st.productTex = Make.Tex("productItem", 270, 80);
		st.productTexB = Make.Tex("productItemBought", 270, 80);
		st.coinTex = Make.Tex("coin", 80, 80);
		st.oneCoinTex = Make.Tex("oneCoin", 25, 25);
		st.detailPaper = Make.Tex("detailPaper", 400, 200);
		st.buyTex = Make.Tex("buy", 150, 50);
		st.upButtonTex = Make.Tex("upButton");
		st.downButtonTex = Make.Tex("downButton");
		var gasRed = Product<getGas>("gasRed", 3000);
		gasRed.GetComponent<getGas>().c = "red";
		var gasGreen = Product<getGas>("gasGreen", 3000);
		gasGreen.GetComponent<getGas>().c = "green";
		var gasBlue = Product<getGas>("gasBlue", 3000);
		gasBlue.GetComponent<getGas>().c = "blue";
		var dynamiteRed = Product<getDynamite>("dynamiteRed", 4000);
		dynamiteRed.GetComponent<getDynamite>().c = "red";
		var dynamiteGreen = Product<getDynamite>("dynamiteGreen", 4000);
		dynamiteGreen.GetComponent<getDynamite>().c = "green";
		var dynamiteBlue = Product<getDynamite>("dynamiteBlue", 4000);
		dynamiteBlue.GetComponent<getDynamite>().c = "blue";
		st.products = new[] {
			Product<superBouncy>("superBouncy", 300),
			Product<getIcy>("getIcy", 300),
			Product<getGiftSkin>("getGiftSkin", 500),
			Product<heatVisualizer>("heatVisualizer", 800),
			Product<getHeatRing>("getHeatRing", 1000),
			Product<getPositioner>("getPositioner", 1500),
			Product<getDropWhite>("getDropWhite", 2000),
			Product<getOxygenBox>("getOxygenBox", 2500),
			gasRed, gasGreen, gasBlue,
			dynamiteRed, dynamiteGreen, dynamiteBlue,
			Product<fireWork>("fireWork", 5000),
		};

		var ms = Make.Add<missions>(Make.Obj("missions"));
		var n = Make.Prefab("notifier");
		var nt = Make.Add<notifier>(n);
		nt.paperTex = Make.Tex("notifierPaper", 400, 80);
		nt.description = "";
		ms.notifier = n;
		var burnIcons = new Texture[] { Make.Tex("burnRed"), Make.Tex("burnGreen"), Make.Tex("burnBlue"), Make.Tex("burnCyan"), Make.Tex("burnPurple"), Make.Tex("burnYellow"), Make.Tex("burnBlack") };
		var b1 = Mission<BurnColor>("burnColor1", 0.2f, true, 0, burnIcons[0]);
		b1.GetComponent<BurnColor>().level = 1;
		b1.GetComponent<BurnColor>().icons = burnIcons;
		b1.GetComponent<BurnColor>().color = "";
		var b2 = Mission<BurnColor>("burnColor2", 0.3f, true, 1, burnIcons[3]);
		b2.GetComponent<BurnColor>().level = 2;
		b2.GetComponent<BurnColor>().icons = burnIcons;
		b2.GetComponent<BurnColor>().color = "";
		var b3 = Mission<BurnColor>("burnColor3", 0.4f, true, 2, burnIcons[6]);
		b3.GetComponent<BurnColor>().level = 3;
		b3.GetComponent<BurnColor>().icons = burnIcons;
		b3.GetComponent<BurnColor>().color = "";
		var wo = Mission<withOutDestroying>("withOutDestroying", 0.3f, true, 1, Make.Tex("withOutDestroyingIcon"));
		wo.GetComponent<withOutDestroying>().color = "red";
		// getMission picks the lowest count + countShift (ties to the later one); a mission that is
		// not repeatable is picked only while that sum is below 1.
		ms.missionObjects = new[] {
			b1, b2, b3,
			Mission<numOfBoxes>("numOfBoxes", 0.25f, true, 0, Make.Tex("numOfBoxesIcon")),
			wo,
			Mission<chainInGame>("chainInGame", 0.3f, true, 1, Make.Tex("chainIcon")),
			Mission<extingushBoxes>("extingushBoxes", 0.2f, false, 0.5f, Make.Tex("extinguishIcon")),
			Mission<haveGolds>("haveGolds", 0.3f, false, 0.8f, Make.Tex("goldIcon")),
			Mission<iceBoxes>("iceBoxes", 0.3f, true, 2, Make.Tex("iceIcon")),
			Mission<sameTime>("sameTime", 0.4f, true, 2, Make.Tex("sameTimeIcon")),
			Mission<waitFor>("waitFor", 0.2f, false, 0, Make.Tex("waitIcon")),
		};
	}

	/// <summary>A particle prefab (or a child of one): emitter and renderer with its own material.</summary>
	static GameObject Particles(string name, float emission, GameObject parent = null)
	{
		var go = parent == null ? Make.Prefab(name) : Make.Obj(name, parent);
		var p = Make.Add<ParticleEmitter>(go);
		p.emit = true;
		p.minEmission = p.maxEmission = emission;
		p.minSize = 0.3f;
		p.maxSize = 0.5f;
		Make.Add<ParticleRenderer>(go).material = Make.Mat(name);
		return go;
	}

	/// <summary>A crate's flame: burnable sets its emission and size while it burns.</summary>
	static GameObject Fire(string name)
	{
		var go = Particles(name, 3);
		Make.Add<fire>(go);
		return go;
	}

	/// <summary>A store item: product (price, icon) and the feature component it switches.</summary>
	static GameObject Product<T>(string name, int price) where T : Component
	{
		var go = Make.Prefab(name);
		var p = Make.Add<product>(go);
		p.price = price;
		p.icon = Make.Tex(name + "Icon", 80, 80);
		p.title = "";
		p.description = "";
		Make.Add<T>(go);
		return go;
	}

	/// <summary>A mission template: mission (id, exp, repeatable, order) and its goal component.</summary>
	static GameObject Mission<T>(string id, float exp, bool repeatable, float countShift, Texture icon) where T : Component
	{
		var go = Make.Prefab(id);
		var m = Make.Add<mission>(go);
		m.id = id;
		m.exp = exp;
		m.repeatable = repeatable;
		m.countShift = countShift;
		m.icon = icon;
		m.description = "";
		Make.Add<T>(go);
		return go;
	}
}
