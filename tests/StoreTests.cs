// The store, its products and the rules they rest on (price order, product.load).
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : TestWorld
{
	/// <summary>
	/// The store instantiates each product, so a product is found by its prefab name plus
	/// "(Clone)".
	/// </summary>
	static product Product(string name) { return GameObject.Find(name + "(Clone)").GetComponent<product>(); }

	[Fact]
	public void StoreShowsDetailsBuysTogglesScrollsAndKeepsThePurchaseAfterARestart()
	{
		superBouncy.on = false;
		// The button at 300,520 opens the store, and 250,175 selects Bouncy Boxes, whose details
		// are drawn on the right at x 596.
		var look = Play("system", "wait 3\nclick 300 520\nwait 2\nclick 250 175\nwait 2");
		Assert.Contains("label \"Bouncy Boxes\" (596,139", look);
		Assert.Contains("label \"The boxes become more bouncy.\" (596,176", look);
		// With no points there is no buy button. C adds 1000 points, and then Buy appears.
		Assert.DoesNotContain("texture buy ", look);
		look = Play(null, "key C\nwait 1");
		Assert.Contains("label \"Buy\" ", look);
		look = Play(null, "click 800 326\nwait 1");
		Assert.Contains("label \"Deactivate\" ", look);
		// Buying costs 300 of the 1000 points.
		Assert.Equal(700, system.points);
		Assert.True(superBouncy.on && Product("superBouncy").bought);
		// After the purchase, the same button switches between Activate and Deactivate, setting
		// superBouncy.on to match.
		Assert.Contains("label \"Activate\" ", Play(null, "click 800 326\nwait 1"));
		Assert.False(superBouncy.on);
		Assert.Contains("label \"Deactivate\" ", Play(null, "click 800 326\nwait 1"));
		// The button at 275,575 scrolls the list down a row.
		Assert.Contains("label \"Bouncy Boxes\" (137,56", Play(null, "click 275 575\nwait 1"));
		// A drag of 200 pixels up scrolls two rows (80 pixels a row at scale 1, here 1.25).
		Assert.Contains("label \"Heat Visualizer\" (137,156", Play(null, "drag 200 400 200 200 1\nwait 1"));
		// Scrolling to the end hides the down button, and Fireworks is then selected.
		look = Play(null, "scroll -10\nwait 4\nclick 250 475\nwait 2");
		Assert.Contains("label \"Fireworks\" (596,139", look);
		Assert.DoesNotContain("texture buy ", look);
		Assert.DoesNotContain("texture downButton", look);
		Assert.Contains("label \"Green Gas Bottle\" (137,56", Play(null, "click 350 575\nwait 1"));
		// The button at 550,538 leaves the store for the start screen.
		Assert.Contains("texture titleEn ", Play(null, "click 550 538\nwait 1"));

		Engine.Reset();
		ReadPrefsAgain();
		// The flag is cleared before the restart, so true at the end can only come from the saved
		// purchase.
		superBouncy.on = false;
		look = Play("system", "wait 3\nclick 300 520\nwait 2");
		// After the restart, the bought item uses the productItemBought texture and the 700 points
		// are restored.
		Assert.Contains("texture productItemBought (79,126", look);
		Assert.Contains("number 700 (0,512", look);
		Assert.True(superBouncy.on);
	}

	[Fact]
	public void ProductsAreSortedByPriceWithTiesInListOrder()
	{
		// Starting without running a frame lets the products array be reversed before the store
		// builds its list.
		Host.Start("system");
		System.Array.Reverse(GameObject.Find("store").GetComponent<store>().products);
		Play(null, "wait 0.1");
		var names = GameObject.Find("store").GetComponent<store>().productObject.Cast<GameObject>().Select(o => o.name.Replace("(Clone)", ""));
		// The list comes out in this fixed order even from reversed input.
		Assert.Equal("getIcy superBouncy getGiftSkin heatVisualizer getHeatRing getPositioner getDropWhite getOxygenBox gasBlue gasGreen gasRed dynamiteBlue dynamiteGreen dynamiteRed fireWork", string.Join(" ", names));
	}
}
