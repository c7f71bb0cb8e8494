// The "start" scene: the start screen's GUI (startGUI, setting, credit), a shaking wall, the camera.
using UnityEngine;

/// <summary>
/// Builds the start screen. One GUI object carries startGUI, setting and credit, and a mini wall
/// holds a wall-fire prefab.
/// </summary>
static class StartScene
{
	public static void Build()
	{
		Make.Add<loadSystem>(Make.Obj("loadSystem"));
		// The camera stands 10 back, as in the main scene.
		Make.Add<Camera>(Make.Obj("Main Camera")).transform.position = new Vector3(0, 0, -10);

		// startGUI, setting and credit all share this object.
		var gui = Make.Obj("GUI");
		var s = Make.Add<startGUI>(gui);
		s.posterEn = Make.Tex("posterEn"); s.posterJp = Make.Tex("posterJp");
		s.startTex = Make.Tex("startTex"); s.startTexJp = Make.Tex("startTexJp");
		s.optionTex = Make.Tex("optionTex"); s.optionTexJp = Make.Tex("optionTexJp");
		s.storeTex = Make.Tex("storeTex"); s.storeTexJp = Make.Tex("storeTexJp");
		s.creditTexEn = Make.Tex("creditTexEn"); s.creditTexJp = Make.Tex("creditTexJp");
		s.JpTex = Make.Tex("JpTex", 80, 60); s.EnTex = Make.Tex("EnTex", 80, 60);
		s.titleEn = Make.Tex("titleEn", 400, 150); s.titleJp = Make.Tex("titleJp", 400, 150);
		s.boxPic = Make.Tex("boxPic"); s.menuTex = Make.Tex("menuTex");
		s.homeTex = Make.Tex("homeTex"); s.homeTexJp = Make.Tex("homeTexJp");
		s.bestTex = Make.Tex("bestTex", 94, 25); s.bestTexJp = Make.Tex("bestTexJp", 94, 25);
		s.videoTex = Make.Tex("videoTex"); s.videoTexJp = Make.Tex("videoTexJp");

		var st = Make.Add<setting>(gui);
		// Both papers are 350 by 490, the same size as the credit papers below.
		st.paperTexEn = Make.Tex("settingPaperEn", 350, 490); st.paperTexJp = Make.Tex("settingPaperJp", 350, 490);
		st.productTex = Make.Tex("settingItem"); st.detailPaper = Make.Tex("settingDetailPaper");
		st.upButtonTex = Make.Tex("upButton"); st.downButtonTex = Make.Tex("downButton");
		st.onButton = Make.Tex("onButton"); st.offButton = Make.Tex("offButton");

		var c = Make.Add<credit>(gui);
		c.paperTexEn = Make.Tex("creditPaperEn", 350, 490); c.paperTexJp = Make.Tex("creditPaperJp", 350, 490);
		c.lineTex = Make.Tex("line", 270, 9);
		c.upButtonTex = Make.Tex("upButton"); c.downButtonTex = Make.Tex("downButton");
		// 15 rows of 40 in a 400-high view, 90 a scroll unit: (600 - 400) / 90.
		c.max = 2.2f;

		// The wall fire is a smokeBall prefab whose emitter is on the prefab itself; its child
		// "flame" carries a Light.
		var fire = Make.Prefab("wallFire");
		var smoke = Make.Add<smokeBall>(fire);
		smoke.p = Make.Add<ParticleEmitter>(fire);
		smoke.c = Make.Obj("flame", fire);
		Make.Add<Light>(smoke.c);
		var wall = Make.Obj("miniWall");
		wall.transform.position = new Vector3(0, -5, 0);
		// The wall sits 5 below the origin and keeps the prefab in its fire field.
		Make.Add<miniWall>(wall).fire = fire;
	}
}
