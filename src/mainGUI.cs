/*
 * Draws the in-game HUD with the immediate-mode GUI: score, burned count, oxygen gauge, coin
 * total, level and experience, the start, pause, guide, extinguish and white-drop buttons, and a
 * paged help overlay. Start builds the guide pages and, on the first run only, opens the guide
 * before the start button appears. Update animates the score flash and the bottom shade, and OnGUI
 * reads those values with the flags beforeStart, finished, pausing and afterMission to pick what
 * to draw. Pausing and resuming both go through the pause coroutine, which toggles Time.timeScale
 * and spawns or dismisses mission panels, with pausingProcess blocking a second run.
 */
using UnityEngine;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class mainGUI : MonoBehaviour {

	public Texture numbers;
	/// <summary>
	/// Start overwrites any Inspector value with 0.75.
	/// </summary>
	public float numberAspect;
	public Texture stroke;
	
	/// <summary>
	/// Seconds left on the score flash: set to 2 on any score change and counted down in Update.
	/// </summary>
	public float scoreChange;
	public int lastScore;
	
	public Texture fireIcon;
	
	public Texture oxygen;
	public Texture oxygenOut;
	public Texture oxygenAlarm;
	
	public bool beforeStart;
	
	public Texture homeTex;
	public Texture storeTex;
	public Texture replayTex;
	
	public Texture homeTexJp;
	public Texture storeTexJp;
	public Texture replayTexJp;
	
	public bool finished;
	public bool afterMission;
	
	public Texture oneCoinTex;
	public Texture coinTex;
	
	public Texture guideIcon;
	public Texture guideIconJp;
	
	public bool pausing;
	public Texture pauseTex;
	public Texture pauseTexJp;
	public Texture playTex;
	public Texture playTexJp;
	
	public GameObject showMission;
	
	/// <summary>
	/// Each entry is a one-element Array wrapping a mission panel GameObject; pause fills it and
	/// allGo reads it.
	/// </summary>
	public Array displayedMissions = new Array();
	
	/// <summary>
	/// True while pause is building panels or resuming; blocks re-entry into pause and the
	/// pause/play buttons.
	/// </summary>
	public bool pausingProcess;
	
	public Texture fireExtTex;
	public Texture fireExtTexJp;
	
	/// <summary>
	/// Set once extinguish is sent; it also hides the white-drop action, and nothing in this class
	/// clears it.
	/// </summary>
	public bool extinguishLock;
	
	public Vector2 lvPos;
	
	/// <summary>
	/// Pages for the help overlay, each a two-element Array of Texture then string, in display
	/// order.
	/// </summary>
	public Array guides = new Array();
	
	public Texture[] guideTex;
	public bool showGuide;
	public Texture upTex;
	public Texture downTex;
	
	public Texture boxWheelTex;
	
	public Texture bestBurnedTex;
	public Texture bestChainTex;
	
	public Texture dropWhiteTex;
	
	public Texture bottomShadeTex;
	/// <summary>
	/// Slide amount 0..1 of the bottom shade; OnGUI shows 100 * bottomShadeY units of it.
	/// </summary>
	public float bottomShadeY;
	public bool bottomShadeOn;
	
	public Texture startTex;
	/// <summary>
	/// Hides the start button, both while the first-run guide is open and after start is pressed.
	/// </summary>
	public bool startLock;
	
	public Texture closeTex;
	
	/// <summary>
	/// Index of the page shown, kept within 0..guides.length-1 by changeGuideNum.
	/// </summary>
	public int guideNum;
	public Texture guideBackTex;
	public Texture guideTexToShow;
	public string guideStringToShow;
	
	public void Start () {
		numberAspect= 0.75f;
		
		Debug.Log( system.language );
		
		bottomShadeOn = true;
		
		// Pages must exist before the guide can open, since guide() draws guideTexToShow and
		// guideStringToShow.
		setGuide();
		
		// The showGuide flag marks the guide as seen, so it opens automatically only once.
		if( flag.checkFlag("showGuide")==0 ){
			flag.addFlag("showGuide");
			StartCoroutine(firstGuide());
		}
	}
	
	/// <summary>
	/// Hides the start button, waits one second, opens the guide, then polls each frame until the
	/// player closes it before showing start again.
	/// </summary>
	public IEnumerator firstGuide(){
		startLock = true;
		yield return new WaitForSeconds(1);
		showGuide = true;
		while( showGuide ) yield return null;
		startLock = false;
	}
	
	public void setGuide(){
		if( system.language == "English" ){
			// guideTex[8] is added first so the welcome page opens the guide; the rest follow as
			// indices 0 to 7.
			guides.Add(new Array(new object[]{guideTex[8],"Welcome to Crate Incineration! All you do is burn as many crates as possible."}));
			guides.Add(new Array(new object[]{guideTex[0],"Burning crates pass heat to other crates and more heat is passed if the crates are close to each other."}));
			guides.Add(new Array(new object[]{guideTex[1],"More heat is passed if the color of the fire and the color of the crate are the same."}));
			guides.Add(new Array(new object[]{guideTex[2],"The most heat is passed to the same color, little less to the similar colors and almost none to the different colors."}));
			guides.Add(new Array(new object[]{guideTex[3],"White fire passes maximum heat to all colors of crates, however unlike other kind of crates, White crates can catch fire of a different color."}));
			guides.Add(new Array(new object[]{guideTex[4],"Black crates are difficult ones. Only Black or White fire passes maximum heat to Black crates."}));
			guides.Add(new Array(new object[]{guideTex[5],"Watch out for Frozen Crates. Frozen Crates can freeze other crates and make them more difficult to burn."}));
			guides.Add(new Array(new object[]{guideTex[6],"When there are many crates, Oxygen Level decreases and it becomes more difficult for crates to catch fire."}));
			guides.Add(new Array(new object[]{guideTex[7],"For every 10 drops, speed of burning increases. This makes the crates catch fire easier and explode earlier."}));
		}else if( system.language == "Japanese" ){
			guides.Add(new Array(new object[]{guideTex[8],"箱焼却炉へようこそ！ これは可能な限り箱を燃やし続けるゲームです。"}));
			guides.Add(new Array(new object[]{guideTex[0],"燃えている箱は熱を放ちます。他の箱が近ければ近いほど伝わる熱も大きくなります."}));
			guides.Add(new Array(new object[]{guideTex[1],"炎の色と箱の色が同じ場合、伝わる熱は最大になります。"}));
			guides.Add(new Array(new object[]{guideTex[2],"炎と同じ色の箱に対しては最大、似ている色の箱に対しては少し、全く違う色の箱に対してはほどんど熱は伝わりません。"}));
			guides.Add(new Array(new object[]{guideTex[3],"白い炎はどの色に対しても熱を最大限に伝えますが、他の色の箱と違い、白い箱は必ずしも白い炎を灯すのではなく引火した炎の色を引き継ぎます。"}));
			guides.Add(new Array(new object[]{guideTex[4],"黒い箱に対しては黒い炎か、白い炎のみが最大の熱を伝えることが出来、他の色ではほとんど熱が伝わりません。"}));
			guides.Add(new Array(new object[]{guideTex[5],"凍った箱には気をつけましょう。凍った箱は近くの箱を凍らせ、燃えにくくします。"}));
			guides.Add(new Array(new object[]{guideTex[6],"箱がたくさんあると酸素レベルが下がり、箱が燃えにくくなります。"}));
			guides.Add(new Array(new object[]{guideTex[7],"箱を20個落とす度に熱が伝わる速度が上昇します。これにより箱は発火しやすくなりますが、同時に爆発も早くなります"}));
		}
		
		// Preloads page 0 so the overlay has content without a call to changeGuideNum.
		Array page = guides[0] as Array;
		
		guideTexToShow = page[0] as Texture;
		guideStringToShow = page[1] as string;
	}
	
	public void Update () {
		
		// Any change, up or down, restarts the flash; the stroke stays fully opaque for the first
		// second and fades over the last.
		if( system.score != lastScore ) scoreChange = 2;
		lastScore = system.score;
		if( scoreChange > 0 ) scoreChange -= Time.deltaTime;
		
		// The shade moves toward 1 while bottomShadeOn and toward 0 otherwise, clamped so the
		// drawn height stays within 0..100.
		if( bottomShadeOn ){
			if( bottomShadeY < 1 ){
				bottomShadeY += system.deltaTime;
				bottomShadeY = Mathf.Clamp01(bottomShadeY);
			}
		}else{
			if( bottomShadeY > 0 ){
				bottomShadeY -= system.deltaTime;
				bottomShadeY = Mathf.Clamp01(bottomShadeY);
			}
		}
	}
	
	public void startGame(){
		beforeStart = false;
		showGuide = false;
		
		bottomShadeOn = false;
	}
	
	public void finishGame(){
		beforeStart = false;
		finished = true;
		
		bottomShadeOn = true;
	}
	
	public void OnGUI(){
		
		float w;
		float h;
		
		w = 450;
		h = 150;
		
		// Exact comparison: the slow-motion overlay appears only when timeScale is exactly 0.2.
		if( Time.timeScale == 0.2f ){
			GUI.skin = system.skin;
			GUI.Box( new Rect(0,0,Screen.width,Screen.height),"",GUI.skin.FindStyle("slow") );
		}
		
		// The shade's top edge sits at or.y - 100 * bottomShadeY + 1; at 0.5 the bottom 50 units
		// show.
		if( bottomShadeY > 0 ) GUI.DrawTexture(system.scaleRect(0,(int)(system.or.y - (100 * bottomShadeY) + 1),(int)system.or.x,100),bottomShadeTex,ScaleMode.StretchToFill );
		
		if( !startLock ){
			// A 450x150 group centred horizontally (or.x * 0.5 - 225) and 225 units above the
			// bottom.
			GUI.BeginGroup( system.scaleRect((int)(system.or.x*0.5f-225),(int)(system.or.y-225),(int)w,(int)h) );
			if( system.iconButton( system.scaleRect(0,0,(int)w,(int)h), startTex , !showGuide ) ){
				GameObject.Find("spawner").SendMessage("startGame");
				// Setting startLock removes the button, so startGame is sent only once.
				startLock = true;
			}
			GUI.EndGroup();
		}
		
		float scale;
		// Coin total at 0.7 scale in the bottom-left whenever play is not running: an 80-unit icon
		// becomes 56.
		if( beforeStart || finished || Time.timeScale == 0 ){
			scale = 0.7f;
			GUI.DrawTexture( system.scaleRect((int)(10 * scale),(int)(system.or.y-80 * scale),(int)(80 * scale),(int)(80 * scale)),coinTex );
			system.showNumberL( system.scaleRect((int)(0 * scale),(int)(system.or.y-70 * scale),(int)(100 * scale),(int)(40 * scale)), (int)Mathf.Round(system.steppedPoints) );
		}
		
		if( !beforeStart ){
		
			GUI.BeginGroup(system.scaleRect(20,60,300,600));
		
			if( scoreChange > 0 ){
				Color scaleThis=GUI.color;
				// Alpha follows the remaining flash time: 1.6 gives 1, 0.4 gives 0.4.
				scaleThis.a = Mathf.Clamp01(scoreChange);
				GUI.color = scaleThis;
				GUI.DrawTexture( system.scaleRect(3,5,100,50),stroke,ScaleMode.ScaleToFit );
			}
			
			// Alpha goes back to 1 so the icons and numbers below are not faded with the stroke.
			Color newC=GUI.color;
			newC.a = 1;
			GUI.color = newC;
			GUI.DrawTexture( system.scaleRect(5,0,60,60),oneCoinTex );
			system.showNumber( system.scaleRect(0,15,100,40), system.score );
			
			GUI.DrawTexture( system.scaleRect(-20,60,100,100),fireIcon );
			system.showNumber( system.scaleRect(0,90,100,40), system.burnedNum );
			
			GUI.DrawTexture( system.scaleRect(10,150,80,80),oxygenOut );
			if( system.steppedOxygen < 50 ){
			
				// PingPong runs 0 to 1 and back each second, so the alarm overlay blinks while
				// oxygen is below 50.
				float alarmFactor=Mathf.PingPong(Time.time*2, 1); //0~1
				Color newC2=GUI.color;
				newC2.a = alarmFactor;
				GUI.color = newC2;
				GUI.DrawTexture( system.scaleRect(10,150,80,80),oxygenAlarm );
				
				Color oldC=GUI.color;
				oldC.a = 1;
				GUI.color = oldC;
			}
			// Clips the full gauge to a group of width steppedOxygen * 0.8: 50 shows 40 of the 80
			// units.
			GUI.BeginGroup( system.scaleRect(10,150,(int)((system.steppedOxygen)*80*0.01f),80) );
			GUI.DrawTexture( system.scaleRect(0,0,80,80),oxygen );
			GUI.EndGroup();
			
			GUI.EndGroup();
		}
		
		// Bottom-right strip of three 80-unit slots: store at 0, replay at 80, home at 160.
		GUI.BeginGroup(system.scaleRect((int)(system.or.x - 245) ,(int)(system.or.y-90),240,80));
		if( beforeStart || afterMission || pausing )if( system.iconButton( system.scaleRect(160,0,80,80),system.lang( homeTex,homeTexJp ) ) ) system.loadLevel("start");
		if( afterMission || pausing )if( system.iconButton( system.scaleRect(80,0,80,80),system.lang( replayTex,replayTexJp ) ) ) system.loadLevel("main");
		if( afterMission && system.iconButton( system.scaleRect(0,0,80,80),system.lang( storeTex,storeTexJp ) ) ) {
			system.loadLevel("start");
			// Loads the start scene and sets jumpToStore in the same frame.
			system.jumpToStore = true;
		}
		
		
		GUI.EndGroup();
		
		if( finished || beforeStart || pausing ){
			system.showExp( system.scaleRect( (int)(system.or.x*0.5f-160),(int)(system.or.y*0.5f-10),400,30)  );
			system.showLevel( system.scaleRect( (int)(system.or.x*0.5f-160),(int)(system.or.y*0.5f-50),200,60 ) );
			// Converts a group-relative point, scaled by system.scale, into screen coordinates and
			// stores it in lvPos.
			lvPos = GUIUtility.GUIToScreenPoint(new Vector2((system.or.x*0.5f+50+100)*system.scale,(system.or.y*0.5f-50+100)*system.scale));
		}
		
		int iconSize;
			iconSize=90;
		// Before play, the guide button sits in the second slot of the right column and toggles
		// the overlay.
		if( beforeStart && system.iconButton( system.scaleRect((int)(system.or.x - iconSize),iconSize,iconSize,iconSize),system.lang( guideIcon,guideIconJp ) ) ) showGuide = !showGuide;
		
		// During play the right column holds pause/play at y 0, guide at 90, white drop at 180 and
		// extinguish at 270.
		if( !finished && !beforeStart ){
			if( Time.timeScale != 0 ){
				// Pause and play both start the same coroutine, which decides from pausing which
				// way to go; clicks while pausingProcess is set do nothing.
				if( system.iconButton( system.scaleRect((int)(system.or.x - iconSize),0,iconSize,iconSize),system.lang( pauseTex, pauseTexJp ) ) && !pausingProcess ) StartCoroutine(pause());
			}else{
				if( system.iconButton( system.scaleRect((int)(system.or.x - iconSize),0,iconSize,iconSize),system.lang( playTex, playTexJp ) ) && !pausingProcess ) StartCoroutine(pause());
			}
			
			// While running and not mid-transition, the guide button pauses and opens the guide;
			// when already paused or mid-transition it toggles the overlay.
			if( system.iconButton( system.scaleRect((int)(system.or.x - iconSize),iconSize,iconSize,iconSize) ,system.lang( guideIcon,guideIconJp ) ) )
				if( !pausingProcess && Time.timeScale != 0 ){
					StartCoroutine(pause());
					showGuide = true;
				}else{
					showGuide = !showGuide;
				}
			
			// Extinguish and white drop are offered only while time runs, not when paused.
			if( Time.timeScale != 0 ){
				if( system.iconButton( system.scaleRect((int)(system.or.x - iconSize),iconSize*3,iconSize,iconSize),system.lang( fireExtTex, fireExtTexJp ) ) && !extinguishLock ){
					GameObject.Find("spawner").SendMessage("extinguish");
					extinguishLock = true;
				}
				
				// Each use sends changeToWhite and spends one of dropWhiteNum; the button hides at
				// zero.
				if( system.dropWhiteNum > 0 ) if( system.iconButton( system.scaleRect((int)(system.or.x - iconSize),iconSize*2,iconSize,iconSize),dropWhiteTex ) && !extinguishLock ){
					GameObject.Find("spawner").SendMessage("changeToWhite");
					system.dropWhiteNum -= 1;
				}
			}
			
		}
		
		if( showGuide ){
			guide();
			
			// Scrolling up moves to the next page, down to the previous one.
			if( Input.GetAxis("Mouse ScrollWheel") != 0 ){
				if( Input.GetAxis("Mouse ScrollWheel") > 0 ) changeGuideNum(1);
				else if( Input.GetAxis("Mouse ScrollWheel") < 0 ) changeGuideNum(-1);
			}
		}
	}
	
	/// <summary>
	/// Draws the overlay at 0.9 scale (a 405x270 panel) above the rest of the HUD via GUI.depth -1;
	/// the next and previous arrows appear only where a further page exists.
	/// </summary>
	public void guide(){
		float guideScale;
		guideScale = 0.9f;
		
		GUI.depth= -1;
		GUI.BeginGroup(system.scaleRect((int)(system.or.x*0.5f-225*guideScale),(int)(50*guideScale),(int)(450*guideScale),(int)(300*guideScale)));
		GUI.DrawTexture( system.scaleRect(0,0,(int)(450*guideScale),(int)(300*guideScale)),guideBackTex );
		GUI.DrawTexture( system.scaleRect((int)(25*guideScale),(int)(25*guideScale),(int)(400*guideScale),(int)(200*guideScale)),guideTexToShow );
		system.text( system.scaleRect((int)(35*guideScale),(int)(215*guideScale),(int)(380*guideScale),(int)(60*guideScale)),guideStringToShow );
		
		if( guideNum < guides.length-1 ) if( system.iconButton( system.scaleRect((int)(410*guideScale),(int)(260*guideScale),(int)(40*guideScale),(int)(40*guideScale)),downTex ) ) changeGuideNum(1);
		if( guideNum > 0 ) if( system.iconButton( system.scaleRect((int)(0*guideScale),(int)(260*guideScale),(int)(40*guideScale),(int)(40*guideScale)),upTex ) ) changeGuideNum(-1);
		if( system.iconButton( system.scaleRect((int)(410*guideScale),(int)(0*guideScale),(int)(40*guideScale),(int)(40*guideScale)),closeTex ) ) showGuide = false;
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// guideNum is clamped to the pages, so scrolling past either end stays on the end page.
	/// </summary>
	public void changeGuideNum(int step){
		// With nine pages, guideNum 8 plus 1 clamps to 8, and 0 minus 1 stays at 0.
		guideNum = Mathf.Clamp(guideNum+step,0,guides.length-1);
		Array page = guides[guideNum] as Array;
		
		guideTexToShow = page[0] as Texture;
		guideStringToShow = page[1] as string;
		Debug.Log("guide is set");
	}
	
	/// <summary>
	/// A first call pauses and builds mission panels; a call while pausing resumes. Waits count
	/// down with system.deltaTime, as Time.deltaTime is zero while timeScale is 0.
	/// </summary>
	public IEnumerator pause(){
		if( pausingProcess ) yield break;
		pausingProcess = true;
		if( !pausing ){
			bottomShadeOn = true;
			pausing = true;
			Time.timeScale = 0;
			displayedMissions.Clear();
			// Reads exactly the first three entries of missions.currentMissions, spawning one
			// panel every 0.1 s.
			for(int i=0;i<3;i++){
				mission m = missions.currentMissions[i].GetComponent(typeof(mission)) as mission;
				GameObject panel = Instantiate( showMission ) as GameObject;
				panel.SendMessage("setUp",m.getInfo());
				panel.SendMessage("setY",i);
				// Wrapped in a one-element Array, the form allGo unwraps.
				displayedMissions.Add(new Array(new object[]{panel}));
				
				if( (missions.currentMissions[i].GetComponent(typeof(mission)) as mission).completed ) panel.SendMessage("complete");
				
				float t=0.1f;
				while( t >0 ){
					yield return null;
					t-=system.deltaTime;
				}
			}
			// Cleared only after all three panels exist, so resume cannot start mid-build.
			pausingProcess = false;
			
		}else{
			// Resume sends exit to the panels, then after 0.5 s restores timeScale to 1 and closes
			// the guide.
			bottomShadeOn = false;
			StartCoroutine(allGo());
			float tt=0.5f;
			while( tt >0 ){
				yield return null;
				tt-=system.deltaTime;
			}
			Time.timeScale = 1;
			pausing = false;
			pausingProcess = false;
			showGuide = false;
		}
	}
	
	/// <summary>
	/// Sends exit to each stored panel 0.1 s apart; the list itself is cleared by the next pause.
	/// </summary>
	public IEnumerator allGo(){
		for(int i=0;i<displayedMissions.length;i++){
			Array entry = displayedMissions[i] as Array;
			GameObject panel = entry[0] as GameObject;
			panel.SendMessage("exit");
			float tt=0.1f;
			while( tt >0 ){
				yield return null;
				tt-=system.deltaTime;
			}
		}
	}
}
