// The "logo" scene: the title and maker logo over a pulsing background; any key fades to black
// and loads the system scene.
using UnityEngine;

static class LogoScene
{
	public static void Build()
	{
		var back = Make.Obj("back");
		back.transform.localScale = new Vector3(20, 15, 1);

		var l = Make.Add<logo>(Make.Obj("logo"));
		l.back = back;
		// a is the visibility of the screen: 1 clear, 0 black (the fade after a key).
		l.a = 1;
		l.bf = 1;
		l.title = Make.Tex("title", 640, 240);
		l.backTex = Make.Tex("logoBack", 800, 600);
		l.byBelvarel = Make.Tex("makerLogo", 200, 50);
		l.blackTex = Make.Tex("black", 8, 8);
		l.loadingBarG = Make.Tex("loadingBarG", 50, 50);
		l.loadingBarW = Make.Tex("loadingBarW", 50, 50);
		l.startLogo = Make.Tex("startLogo", 200, 60);
		l.loadingTex = Make.Tex("loadingTex", 100, 30);
	}
}
