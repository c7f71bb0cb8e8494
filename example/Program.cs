// The host: does the engine's part for the game's scripts. It registers the scene builders, loads
// the first scene, runs frames and reads one command a line (see README.md), printing the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public static TextWriter Out = Console.Out;

	/// <summary>Registers the scenes and loads the first one, as Unity plays the scene that is open.</summary>
	public static void Start(string scene)
	{
		Engine.output = s => Out.WriteLine(s);
		Engine.RegisterScene("logo", LogoScene.Build);
		Engine.RegisterScene("system", SystemScene.Build);
		Engine.RegisterScene("start", StartScene.Build);
		Engine.RegisterScene("main", MainScene.Build);
		Engine.LoadScene(scene);
	}

	public static void Frame()
	{
		Engine.Step();
		Input.ClearFrame();
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Frame();
	}

	static void MoveMouse(float x, float y)
	{
		Input.axes["Mouse X"] = (x - Input.mouse.x) * 0.1f;
		Input.mouse = new Vector3(x, Screen.height - y, 0);
	}

	/// <summary>Runs one command; false for quit.</summary>
	public static bool Run(string line)
	{
		var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait": Wait(F(1)); break;
			case "mouse": MoveMouse(F(1), F(2)); Frame(); break;
			case "click":
				MoveMouse(F(1), F(2));
				Input.fire1Down = Input.fire1Up = true;
				Frame();
				break;
			case "drag":
				MoveMouse(F(1), F(2));
				Input.fire1Down = Input.fire1Held = true;
				Frame();
				int steps = Math.Max(1, (int)Math.Round(F(5) / Engine.FrameTime));
				for (int i = 1; i <= steps; i++)
				{
					MoveMouse(F(1) + (F(3) - F(1)) * i / steps, F(2) + (F(4) - F(2)) * i / steps);
					Frame();
				}
				Input.fire1Held = false;
				Input.fire1Up = true;
				Frame();
				break;
			case "key":
				foreach (var k in w.Skip(1))
				{
					if (!Enum.TryParse<KeyCode>(k, true, out var code)) { Out.WriteLine("unknown key: " + k); return true; }
					Input.keysDown.Add(code);
					Input.keysHeld.Add(code);
				}
				Frame();
				break;
			case "axis":
				for (int i = (int)Math.Round(F(3) / Engine.FrameTime); i > 0; i--)
				{
					Input.axes[w[1]] = F(2);
					Frame();
				}
				break;
			case "scroll": Input.axes["Mouse ScrollWheel"] = F(1); Frame(); break;
			case "look": Out.Write(Look()); break;
			case "quit": return false;
			default: Out.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	static string At(Rect r)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", r.x, r.y, r.width, r.height);
	}

	/// <summary>What the last frame drew, in order: texts and textures with their rects, repeats left out.</summary>
	public static string Look()
	{
		var items = Engine.drawn.Where(d => d.alpha > 0.05f).ToList();
		var sb = new StringBuilder("--- screen: " + Engine.scene + " ---\n");
		for (int i = 0; i < items.Count; i++)
		{
			var d = items[i];
			if (d.kind == "texture" && d.text == "numbers")
			{
				// A digit strip seen through its group: the offset tells the digit.
				var digits = new List<Drawn>();
				while (i < items.Count && items[i].kind == "texture" && items[i].text == "numbers" && items[i].origin == d.origin) digits.Add(items[i++]);
				i--;
				var n = string.Concat(digits.OrderBy(x => x.rect.x).Select(x => Mathf.RoundToInt((x.origin.y - x.rect.y) / (x.rect.height / 10))));
				sb.Append("number " + n + " " + At(new Rect(d.origin.x, d.origin.y, 0, d.rect.height / 10)) + "\n");
				continue;
			}
			bool repeated = false;
			for (int j = i + 1; j < items.Count && !repeated; j++)
			{
				var e = items[j];
				repeated = e.kind == d.kind && e.text == d.text && Math.Abs(e.rect.x - d.rect.x) <= 3 && Math.Abs(e.rect.y - d.rect.y) <= 4;
			}
			if (repeated) continue;
			sb.Append(d.kind + " " + (d.kind == "texture" ? d.text : "\"" + d.text + "\"") + " " + At(d.rect) + "\n");
		}
		return sb.ToString();
	}
}

static class Program
{
	static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "logo");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Run(line)) break;
		return 0;
	}
}
