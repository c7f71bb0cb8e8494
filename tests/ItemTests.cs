// The store items, bought in the store, change the game; deactivated, they leave it alone.
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : InGame
{
	[Fact]
	public void BoughtItemsChangeTheGameAndDeactivatedOnesDoNot()
	{
		var st = Store(35);
		foreach (GameObject p in st.productObject) { st.productToShow = p.GetComponent<product>(); st.buy(); }
		Check(Game(false), true, "icy");
		// All but Bouncy Boxes deactivated; the next run of the program.
		foreach (GameObject p in st.productObject) if (!p.GetComponent<superBouncy>()) p.SendMessage("deactivate");
		Engine.Reset();
		ReadPrefsAgain();
		Check(Game(), false, "bouncy");
	}

	void Check(spawner sp, bool on, string material)
	{
		var ice = Put(sp.iceWood, 6, -6);
		var look = Play(null, "wait 0.1");
		Assert.Equal(on, look.Contains("texture heatRing ") && look.Contains("texture heatTex "));
		Assert.Equal(on, look.Contains("texture dropWhiteTex "));
		Assert.Equal(on ? 1 : 0, system.dropWhiteNum);
		Assert.Equal(on, sp.positioner.renderer.enabled);
		var held = sp.droppable.GetComponent<burnable>();
		Assert.Equal(material, held.collider.material.name);
		Assert.Equal(on, held.model.renderer.material.name == "giftSkin");
		Assert.Equal(on ? "whiteRing" : null, held.ringObject?.renderer.material.name);
		Assert.Equal(on ? "iceRing" : null, ice.ringObject?.renderer.material.name);
		Object.Destroy(ice.gameObject); // else its shell melts into a blast of its own before the starter's
		// Special drops, from phase 2 on (or a best score above 100).
		Play(null, "key Space\nwait 0.5");
		sp.phase = 2;
		var drops = Enumerable.Range(0, 1000).Select(i => sp.getBurnable().name).ToList();
		foreach (var n in new[] { "oxygenBox", "gasRed", "gasGreen", "gasBlue", "dynamiteRed", "dynamiteGreen", "dynamiteBlue" })
			Assert.Equal(on, drops.Contains(n));
		// Ten oxygen boxes widen the oxygen sum.
		for (int i = 0; i < 10; i++) ((GameObject)Object.Instantiate(sp.oxygenBox)).transform.parent = sp.burnables;
		sp.checkOxygen();
		Assert.Equal(on, system.oxygen == 100);
		// The starter's explosion: coloured fireworks or fire.
		Play(null, "wait 12");
		var ex = GameObject.Find("ashExplosion(Clone)").GetComponent<explosion>();
		Assert.Equal(on, ex.fireworkP.emit);
		Assert.Equal(!on, ex.fireP.emit);
	}
}
