// A pack of two linked grid parts on the main scene's registration.
using UnityEngine;
using Xunit;

public class GridTests : TestWorld
{
	// A part as its prefab holds it: a collider, `parts` linked to the others, and a destination beside
	// it under the pack (under the part it would move with the part and leave its entry stale).
	static parts Part(GameObject pack, float x, float y)
	{
		var go = new GameObject("part");
		go.transform.parent = pack.transform;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent(typeof(Collider));
		var p = (parts)go.AddComponent(typeof(parts));
		p.connected = true;
		p.destination = new GameObject("destination").transform;
		p.destination.parent = pack.transform;
		p.destination.position = go.transform.position;
		return p;
	}

	static string At(parts a, parts b) { return a.transform.position.x + "," + a.transform.position.y + " " + b.transform.position.x + "," + b.transform.position.y; }

	// From the logo through the start button into the main scene, as a player gets there.
	registration Main()
	{
		Play("logo", "key Space\nwait 6\nclick 112 512\nwait 2");
		return (registration)GameObject.Find("registration").GetComponent("registration");
	}

	[Fact]
	public void APackMovesItsLinkedPartsACellAtATimeUntilBlockedAndReleasedPartsFall()
	{
		var reg = Main();
		var pk = new GameObject("pack");
		var box = (pack)pk.AddComponent(typeof(pack));
		parts a = Part(pk, 0, 0), b = Part(pk, 1, -1);
		a.otherParts = new[] { b.gameObject };
		b.otherParts = new[] { a.gameObject };
		Play(null, "wait 0.1");

		box.moveAll(new Vector3(3, 0, 0));
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("1,0 2,-1", At(a, b)); // one cell, and the second call within 0.1 s is dropped
		Assert.False(reg.checkPlace(new Vector3(1, 0, 0)));
		var wall = new GameObject("wall");
		wall.transform.position = new Vector3(3, -1, 0);
		reg.register(wall);
		Play(null, "wait 0.2");
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("1,0 2,-1", At(a, b)); // b's cell is taken: neither moves
		wall.transform.position = new Vector3(2, 0, 0);
		reg.register(wall);
		Play(null, "wait 0.2");
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("1,0 2,-1", At(a, b)); // a's cell is taken: neither moves
		Object.Destroy(wall);
		Play(null, "wait 0.2");
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("2,0 3,-1", At(a, b)); // free again: b's check of a isn't kept for a's next move
		Play(null, "wait 0.2");
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("3,0 4,-1", At(a, b));
		Play(null, "wait 0.2");
		box.moveAll(new Vector3(1, 0, 0));
		Assert.Equal("3,0 4,-1", At(a, b)); // past the edge
		var n = reg.registerds.length;
		Assert.True(reg.checkPlace(new Vector3(1, 0, 0))); // a's first destination has moved on:
		Assert.Equal(n - 1, reg.registerds.length); // its entry is dropped when the cell is checked

		box.releaseAll();
		Assert.Equal("3,-1 4,-2", At(a, b));
		Play(null, "wait 0.6");
		Assert.Equal("3,-2 4,-3", At(a, b));
		Play(null, "wait 0.3");
		Assert.Equal("3,-2 4,-3", At(a, b));
		Play(null, "wait 3");
		Assert.Equal("3,-5 4,-6", At(a, b));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void APartWhoseLinkedPartsAreGoneMovesAloneAndItsCellIsRegisteredOnce()
	{
		var reg = Main();
		var pk = new GameObject("pack");
		var box = (pack)pk.AddComponent(typeof(pack));
		parts a = Part(pk, 0, 0), b = Part(pk, 2, 2);
		a.otherParts = new[] { b.gameObject };
		Object.Destroy(b.gameObject);
		Play(null, "wait 0.1");
		box.moveAll(Vector3.up);
		Assert.Equal(new Vector3(0, 1, 0), a.transform.position);
		Assert.False(a.connected);
		reg.register(a.destination.gameObject);
		Assert.Equal(1, reg.registerds.length);
	}
}
