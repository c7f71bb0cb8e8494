/*
 * Keeps game-wide state in static fields on one object that survives scene changes, and gives
 * other scripts static helpers for drawing, saving and changing levels. Awake copies the
 * inspector-assigned fields ending in S into static fields of the same name, so the static helpers
 * can reach those assets. Start begins loading the "start" level and restores progress from
 * PlayerPrefs. Each frame, Update eases the displayed experience and points toward their targets,
 * tracks touch or PC input, and ages notifications and the pop-up warning; OnGUI then draws the
 * fade cover, the notification stack and that warning. loadLevel, addPoints and addNotification
 * find the object named "system" by name, so the object must keep that name.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class system : MonoBehaviour{
	
	/// <summary>
	/// The static fields are NonSerialized, so only their S counterparts are set in the inspector;
	/// Awake fills the statics from them.
	/// </summary>
	[System.NonSerialized]
	public static GameObject flyingHeat;
	public GameObject flyingHeatS;
	[System.NonSerialized]
	public static ParticleEmitter ash;
	public ParticleEmitter ashS;
	[System.NonSerialized]
	public static GameObject ashExplosion;
	public GameObject ashExplosionS;
	
	[System.NonSerialized]
	public static GameObject redFire;
	[System.NonSerialized]
	public static GameObject blueFire;
	[System.NonSerialized]
	public static GameObject greenFire;	
	[System.NonSerialized]
	public static GameObject whiteFire;
	[System.NonSerialized]
	public static GameObject blackFire;
	[System.NonSerialized]
	public static GameObject yellowFire;
	[System.NonSerialized]
	public static GameObject purpleFire;
	[System.NonSerialized]
	public static GameObject iceFire;
	[System.NonSerialized]
	public static GameObject cyanFire;
	[System.NonSerialized]
	public static GameObject smoke;
	
	public GameObject redFireS;
	public GameObject blueFireS;
	public GameObject greenFireS;
	public GameObject whiteFireS;
	public GameObject blackFireS;
	public GameObject yellowFireS;
	public GameObject purpleFireS;
	public GameObject iceFireS;
	public GameObject cyanFireS;
	public GameObject smokeS;
	
	[System.NonSerialized]
	public static float oxygen; //oxygen remain: target value
	[System.NonSerialized]
	public static float steppedOxygen; //oxygen remain: stepped value
	[System.NonSerialized]
	public static int score; //score: targeted value
	
	public GameObject showScoreS; //score: stepped value
	[System.NonSerialized]
	public static GameObject showScore;
	
	[System.NonSerialized]
	public static int fireNum;
	[System.NonSerialized]
	public static int burning;
	
	public GUISkin skinS;
	[System.NonSerialized]
	public static GUISkin skin;
	[System.NonSerialized]
	public static bool loading = false;
	/// <summary>
	/// Alpha of the full-screen cover drawn by OnGUI. load raises it from 0 to 1 before switching
	/// scene and lowers it back to 0 afterwards.
	/// </summary>
	[System.NonSerialized]
	public static float hider = 0;
	public Texture hiderTex;
	
	/// <summary>
	/// showExp multiplies the bar width by steppedExp, so the bar treats this value as a fill
	/// fraction where 1 is full.
	/// </summary>
	[System.NonSerialized]
	public static float exp;
	[System.NonSerialized]
	public static int level;
	[System.NonSerialized]
	public static Texture barBaseTex;
	public Texture barBaseTexS;
	[System.NonSerialized]
	public static Texture barOverTex;
	public Texture barOverTexS;
	[System.NonSerialized]
	public static Texture barTex;
	public Texture barTexS;
	
	[System.NonSerialized]
	public static float steppedExp;
	
	[System.NonSerialized]
	public static int points;
	[System.NonSerialized]
	public static float steppedPoints;
	[System.NonSerialized]
	public static float BGMVolume = 1;
	/// <summary>
	/// Real frame time, measured in Update from Time.realtimeSinceStartup, so it keeps advancing
	/// while Time.timeScale is 0; load uses it to fade the cover.
	/// </summary>
	[System.NonSerialized]
	public static float deltaTime;
	[System.NonSerialized]
	public static float lastTime;
	[System.NonSerialized]
	public static bool confirm;
	
	[System.NonSerialized]
	public static Texture lvTex;
	public Texture lvTexS;
	[System.NonSerialized]
	public static Texture numbers;
	public Texture numbersS;
	[System.NonSerialized]
	public static GameObject GUIParticleWhite;
	public GameObject GUIParticleWhiteS;
	
	[System.NonSerialized]
	public static string language;
	/// <summary>
	/// Pixels per layout unit, set in Start as screen height over 480; for example 720 pixels gives
	/// 1.5.
	/// </summary>
	[System.NonSerialized]
	public static float scale;
	/// <summary>
	/// Layout size in units: the height is fixed at 480 and the width follows the aspect ratio.
	/// Layout code positions things in these units and scaleRect turns them into pixels.
	/// </summary>
	[System.NonSerialized]
	public static Vector2 or = new Vector2();
	[System.NonSerialized]
	public static float speedCoefficient;
	[System.NonSerialized]
	public static float SEVolume;
	/// <summary>
	/// Set by the first text or icon button that reports a click, so no other button can also
	/// report that release. See LateUpdate for how long it lasts.
	/// </summary>
	[System.NonSerialized]
	public static bool buttonLock;
	/// <summary>
	/// Id of the button where Fire1 went down. A click counts only if Fire1 is released over that
	/// same id. Update clears it whenever Fire1 is up.
	/// </summary>
	[System.NonSerialized]
	public static string pusshedButton;
	
	[System.NonSerialized]
	public static bool fireFlyOn;
	[System.NonSerialized]
	public static bool flareOn;
	[System.NonSerialized]
	public static bool shakyOn;
	[System.NonSerialized]
	public static bool incinerating;
	[System.NonSerialized]
	public static int burnedNum;
	[System.NonSerialized]
	public static int bestScore;
	/// <summary>
	/// Id of the last button under the pointer, written as the screen x and y of its centre joined
	/// by "-". Update compares it with lastHoveredButton to play the hover sound.
	/// </summary>
	[System.NonSerialized]
	public static string hoveredButton;
	[System.NonSerialized]
	public static string lastHoveredButton;
	[System.NonSerialized]
	public static float buttonHoverTime;
	/// <summary>
	/// Number of frames Fire1 has been held, capped at 60 and reset to 0 on release.
	/// </summary>
	[System.NonSerialized]
	public static int hold;
	/// <summary>
	/// Each entry is an Array of [content Array, float position], with the newest at index 0. The
	/// position eases toward the entry's index and sets its vertical slot on screen.
	/// </summary>
	public Array notification = new Array();
	public AudioSource expSound;
	
	[System.NonSerialized]
	public static int dropWhiteNum;
	
	[System.NonSerialized]
	public static PhysicMaterial bouncyMaterial;
	public PhysicMaterial bouncyMaterialS;
	[System.NonSerialized]
	public static PhysicMaterial icyMaterial;
	public PhysicMaterial icyMaterialS;
	[System.NonSerialized]
	public static GameObject roundShadow;
	public GameObject roundShadowS;
	
	public Texture loadingBarW;
	public Texture loadingBarG;
	public float loadingProgress;
	
	[System.NonSerialized]
	public static Texture buttonLight;
	public Texture buttonLightS;
	
	[System.NonSerialized]
	public static Texture[] reputationTex;
	public Texture[] reputationTexS;
	[System.NonSerialized]
	public static Texture[] reputationTexJp;
	public Texture[] reputationTexJpS;
	
	[System.NonSerialized]
	public static string controlMode;
	
	[System.NonSerialized]
	public static bool noButton;
	
	/// <summary>
	/// Seconds left to show the pop-up warning. openURL sets it, and any key press ends it early.
	/// </summary>
	[System.NonSerialized]
	public static float popUpBlocker;
	
	/// <summary>
	/// Sets defaults, then publishes the inspector assets through the static fields, so Awake must
	/// run before any static helper that uses them.
	/// </summary>
	public void Awake (){
		BGMVolume = 1;
		SEVolume = 1;
		controlMode = "PC";
		
		fireFlyOn = true;
		flareOn = true;
		shakyOn = true;
	
		flyingHeat = flyingHeatS;
		ash = ashS;
		ashExplosion = ashExplosionS;
		
		redFire = redFireS;
		blueFire = blueFireS;
		greenFire = greenFireS;
		whiteFire = whiteFireS;
		blackFire = blackFireS;
		yellowFire = yellowFireS;
		purpleFire = purpleFireS;
		iceFire = iceFireS;
		smoke = smokeS;
		
		showScore = showScoreS;
		cyanFire = cyanFireS;
		skin = skinS;
		
		barBaseTex = barBaseTexS;
		barOverTex = barOverTexS;
		barTex = barTexS;
		
		lvTex = lvTexS;
		numbers = numbersS;
		GUIParticleWhite = GUIParticleWhiteS;
		bouncyMaterial = bouncyMaterialS;
		icyMaterial = icyMaterialS;
		roundShadow = roundShadowS;
		
		buttonLight = buttonLightS;
		
		reputationTex = reputationTexS;
		reputationTexJp = reputationTexJpS;
		
		loading = false;
		// Stays -1 until loadSystem replaces it with a saved value.
		bestScore = -1;
		// Keeps this object alive across scene loads. resetGame destroys it and reloads the
		// "system" scene to get a fresh one.
		Application.DontDestroyOnLoad(gameObject);
		language = "English";
		or.y = 480;
		// Example: a 1280x720 screen gives or.x = 480 * 1.777, about 853.3.
		or.x = 480 * ((float)Screen.width / (float)Screen.height);
		Debug.Log(or);
	}

	/// <summary>
	/// load yields before it switches scene, so the level, exp, scale and saved values below are
	/// all set before the "start" scene replaces the current one.
	/// </summary>
	public void  Start (){
		loadLevel("start");

		level = 1;
		exp = steppedExp = 0;
		scale = Screen.height / 480f;
		loadSystem();
	}
	
	/// <summary>
	/// Stores each value under its name plus a type suffix (see save), then asks flag to save its
	/// own data.
	/// </summary>
	public void saveSystem(){
		save(exp, "exp");
		save(level, "level");
		save(language, "language");
		save(points, "points");
		
		save(fireFlyOn, "fireFlyOn");
		save(flareOn, "flareOn");
		save(shakyOn, "shakyOn");
		save(bestScore, "bestScore");
		
		flag.save();
	}
	
	/// <summary>
	/// A stored "exp" key is taken to mean a full save exists. Each cast expects the key to hold
	/// the type saveSystem wrote, because read returns the first suffix it finds, checking int
	/// first.
	/// </summary>
	public void loadSystem(){
		if(check("exp")){
			exp = steppedExp = (float)read("exp");
			level = (int)read("level");
			language = (string)read("language");
			points = (int)read("points");
			
			fireFlyOn = (bool)read("fireFlyOn");
			flareOn = (bool)read("flareOn");
			shakyOn = (bool)read("shakyOn");
			bestScore = (int)read("bestScore");
			
			flag.load();
		}
	}

	public void  Update (){
		// Left Shift + D deletes every PlayerPrefs key. The values held in memory stay until the
		// next save writes them back.
		if(Input.GetKeyDown(KeyCode.D) && Input.GetKey(KeyCode.LeftShift)){
			PlayerPrefs.DeleteAll();
			Debug.Log("DELETE ALL");
		}
		
		// Any touch switches to touch mode, and any key or button press switches back to PC mode.
		if(Input.touchCount > 0) controlMode = "touch";
		else if(Input.anyKeyDown) controlMode = "PC";
		
		if(exp != steppedExp){
			// Moves 0.3 per second. For example, going from 0 to 0.6 takes 2 seconds, and the
			// sound loops for that whole time.
			steppedExp = Mathf.MoveTowards(steppedExp, exp, Time.deltaTime * 0.3f);
			if(!expSound.isPlaying) expSound.Play();
			
			expSound.volume = SEVolume;
			// Pitch rises from 0.8 toward 1.3 as steppedExp nears exp; halfway there it is 1.05.
			expSound.pitch = 0.8f + steppedExp / exp * 0.5f;
		}else if(expSound.isPlaying) expSound.Stop();
		
		if(points != steppedPoints){
			int dif;
			// The gap is truncated to a whole number and used as a positive distance.
			if(points > steppedPoints) dif = (int)(points - steppedPoints);
			else dif = (int)(steppedPoints - points);
			// Speed is (5 + gap) * 3 per second, so large changes settle quickly while small ones
			// tick up visibly. A gap of 1000 moves 3015 per second; a gap of 10 moves 45 per
			// second.
			steppedPoints = Mathf.MoveTowards(steppedPoints, points, Time.deltaTime * (5 + dif) * 3);
		}
		
		// Cleared at the start of each frame, before this frame's OnGUI runs.
		confirm=false;
		// Pressing C adds 1000 points and emits a GUI particle near the lower left.
		if(Input.GetKeyDown(KeyCode.C)){
			addPoints(1000);
			emitGUIParticle(new Vector2(70,Screen.height - 100 + 50));
		}
		
		if(!Input.GetButton("Fire1")){
			pusshedButton = string.Empty;
			hold = 0;
		}
		// The 60-frame cap keeps the counter from growing without limit while the button is held.
		if(Input.GetButton("Fire1") && hold < 60)hold++;
		
		// Must run before the hover check below, which adds deltaTime to buttonHoverTime.
		deltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		// Plays the select sound when the hovered id changes, but only if Fire1 has been held for
		// fewer than 3 frames, so dragging with the button held stays silent.
		if(lastHoveredButton != hoveredButton && hold < 3){
			SE.play("select");
			buttonHoverTime = 0;
		}else buttonHoverTime += deltaTime;
		lastHoveredButton = hoveredButton;
		
		if(notification.length > 0){
			for(var i = 0; i < notification.length; i++){
				var entry = notification[i] as Array;
				var position = System.Convert.ToSingle(entry[1]);
				// An entry below its index moves up at (index - position + 1) units per second. A
				// new entry at -1 with index 0 starts at 2 per second; any entry at or past its
				// index snaps to it.
				if(position < i)
					entry[1] = position + Time.deltaTime * (i - position + 1);
				else entry[1] = i;
			}
			notificationWait -= Time.deltaTime;
			// All notifications are cleared together once the shared timer, reset to 3 seconds by
			// addN, runs out.
			if(notificationWait <= 0) notification.Clear();
		}
		
		if(popUpBlocker > 0){
			popUpBlocker -= Time.deltaTime;
			if(Input.anyKeyDown) popUpBlocker = 0;
		}
	}
	
	public static void	resetGame(){
		exp = 0;
		level = 1;
		language = "English";
		points = 0;
		bestScore = 0;
	
		fireFlyOn = true;
		flareOn = true;
		shakyOn = true;
	
		flag.flags.Clear();
		
		Destroy(GameObject.Find("missions"));
		GameObject.Find("store").SendMessage("deactivateAll");
		Destroy(GameObject.Find("store"));
		PlayerPrefs.DeleteAll();
		Destroy(GameObject.Find("system"));
		Application.LoadLevel("system");
	}
	
	/// <summary>
	/// OnGUI runs after LateUpdate, and may run several times in one frame (once per GUI event),
	/// while Input.GetButtonUp stays true for that whole frame. Clearing the lock here lets a
	/// button set it during OnGUI and keep it for the rest of that frame, so one release is
	/// reported as at most one click.
	/// </summary>
	public void LateUpdate(){
		buttonLock = false;
	}
	
	public void OnGUI(){
		if(hider > 0){
			GUI.depth = -4;
			var c = GUI.color; c.a = hider; GUI.color = c;
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), hiderTex);
			
			// Only in the web player. The bar fills from the bottom: with progress 0.3, y is 35,
			// the group is 15 units tall, and the texture is drawn 35 units higher so it lines up
			// with the empty bar behind it.
			if(Application.isWebPlayer){
				float progress = loadingProgress;
				GUI.DrawTexture(scaleRect(5, (int)(or.y - 60), 50, 50), loadingBarG);
				var y = Mathf.FloorToInt(50 * (1 - progress));
				GUI.BeginGroup(scaleRect(5, (int)(or.y - 60 + y), 50, (int)(50 * progress)));
				GUI.DrawTexture(scaleRect(0, y * -1, 50, 50), loadingBarW);
				GUI.EndGroup();
			}
		}
		// Notifications are hidden while the game is paused with timeScale 0.
		if(notification.length > 0 && Time.timeScale != 0){
			GUI.depth = -4;
			var h = 50;
			for(var i = 0; i < notification.length; i++){
				
				var entry = notification[i] as Array;
				var position = System.Convert.ToSingle(entry[1]);
				// Each slot is 50 units tall, and slot 0 sits just above the bottom edge. A
				// position of -1 places the entry just below the screen, so a new entry slides up
				// into view.
				var y = or.y - (position + 1) * h;
				
				GUI.BeginGroup(scaleRect(30, (int)y, 500, h));
				var content = entry[0] as Array;
				Color c;
				// Each entry starts from full alpha, so no fade carries over from the hider or
				// the entry before.
				c = GUI.color; c.a = 1; GUI.color = c;
				// Entries past notificationLimit fade out by how far they are past it: with a
				// limit of 3, index 3 is fully visible and index 4 or later is invisible.
				if(i > notificationLimit){
					c = GUI.color; c.a = 1 - Mathf.Clamp01(i - notificationLimit); GUI.color = c;
				}
				// The whole stack fades during the last second of notificationWait.
				c = GUI.color; c.a = GUI.color.a * Mathf.Clamp01(notificationWait); GUI.color = c;
				var lastx = 0;
				
				// A Texture2D is drawn 50 units tall at its own aspect ratio; an int is drawn as a
				// number 75 units wide. Items of any other type are skipped and take no space.
				foreach(var k in content){
					var thisx = 0;
					if(k.GetType() == typeof(Texture2D)){
						Texture2D t = (Texture2D)k;
						thisx = (int)(h * ((float)t.width / t.height));
						GUI.DrawTexture(scaleRect(lastx, 0, thisx, h), t);
						lastx += thisx;
					}else if(k.GetType() == typeof(int)){
						int b = (int)k;
						thisx = (int)(h * 1.5f);
						showNumberL(scaleRect(lastx, 0, thisx, h), b);
						lastx += thisx;
					}
				}
				
				GUI.EndGroup();
			}
		}
		if(popUpBlocker > 0){
			GUI.depth = -6;
			GUI.Box(scaleRect((int)(or.x * 0.5f - 200), (int)(or.y * 0.5f - 20), 400, 60), "");
			text(scaleRect((int)(or.x * 0.5f - 200 + 10), (int)(or.y * 0.5f - 20 + 5), 390, 60), lang("Make sure the window is not blocked by a pop-up blocker.", "開いたウィンドウがブラウザによってブロックされていないことをご確認下さい。"));
		}
	}
	
	/// <summary>
	/// Alpha ping-pongs between 0.1 and 1.0, with each rise or fall taking 0.45 seconds, and is
	/// reset to 1 afterwards.
	/// </summary>
	public static void cursor(Rect rec){
		GUI.skin = system.skin;
		
		var c = GUI.color; c.a = Mathf.PingPong(Time.time * 2, 0.9f) + 0.1f; GUI.color = c;
		
		GUI.Box(rec,"", GUI.skin.FindStyle("shade"));
		
		c = GUI.color; c.a = 1; GUI.color = c;
	}
	
	/// <summary>
	/// The simplest button: it fires on any Fire1 release over it. It does not check the pressed id
	/// or buttonLock, and does not set hoveredButton.
	/// </summary>
	public static bool button(Rect rec, Texture t){
		int ww = (int)rec.width;
		int hh = (int)rec.height;
		bool result = false;
		GUI.BeginGroup(rec);
		Vector2 mousePos = Event.current.mousePosition;
		GUI.DrawTexture(new Rect(0,0,ww,hh),t);
		if(new Rect(0,0,ww,hh).Contains(mousePos) && !noButton){
			cursor(new Rect(0,0,ww,hh));
			if(Input.GetButtonUp("Fire1")) result = true;
		}
		GUI.EndGroup();
		return result;
	}
	
	/// <summary>
	/// Uses the rect's screen centre as the button's id. A click needs both press and release on
	/// the same id while no other button holds the lock. The label is drawn even when the button is
	/// not hovered.
	/// </summary>
	public static bool textButton(Rect rec, string t){
		int ww = (int)rec.width;
		int hh = (int)rec.height;
		bool result = false;
		GUI.BeginGroup(rec);
		Vector2 mousePos = Event.current.mousePosition;
		if(new Rect(0,0,ww,hh).Contains(mousePos) && !noButton){
			var p = GUIUtility.GUIToScreenPoint(rec.center);
			var n = p.x + "-" + p.y;
			hoveredButton = n;
			
			cursor(new Rect(0,0,ww,hh));
			
			if(Input.GetButtonDown("Fire1")) pusshedButton = n;
			
			if(Input.GetButtonUp("Fire1") && !buttonLock && pusshedButton == n){
				result = true;
				buttonLock = true;
			}
		}
		text(new Rect(5,0,ww - 5,hh),t, new Color(0.8f, 0.8f, 1, 1));
		GUI.EndGroup();
		return result;
	}
	
	/// <summary>
	/// Same as textButton, except it still responds while noButton is set.
	/// </summary>
	public static bool textButtonS(Rect rec, string t){
		int ww = (int)rec.width;
		int hh = (int)rec.height;
		bool result = false;
		GUI.BeginGroup(rec);
		Vector2 mousePos = Event.current.mousePosition;
		if(new Rect(0,0,ww,hh).Contains(mousePos)){
			var p = GUIUtility.GUIToScreenPoint(rec.center);
			var n = p.x + "-" + p.y;
			hoveredButton = n;
			
			cursor(new Rect(0,0,ww,hh));
			
			if(Input.GetButtonDown("Fire1")) pusshedButton = n;
			
			if(Input.GetButtonUp("Fire1") && !buttonLock && pusshedButton == n){
				result = true;
				buttonLock = true;
			}
		}
		text(new Rect(5,0,ww - 5,hh),t, new Color(0.8f, 0.8f, 1, 1));
		GUI.EndGroup();
		return result;
	}
	
	/// <summary>
	/// Draws buttonLight behind the icon when hovered. In touch mode, hover only counts while a
	/// finger is down. When not hovered, the icon shrinks by 8 units in width and proportionally in
	/// height; for example, 64x32 is drawn at (4,2) with size 56x28.
	/// </summary>
	public static bool iconButton(Rect rec, Texture t){
		int ww = (int)rec.width;
		int hh = (int)rec.height;
		bool result = false;
		GUI.BeginGroup(rec);
		Vector2 mousePos = Event.current.mousePosition;
		
		bool c = false;
		if(new Rect(0,0,ww,hh).Contains(mousePos) && !noButton) c = true;
		if(controlMode == "touch" && Input.touchCount == 0) c = false;
		if(c){
			var p = GUIUtility.GUIToScreenPoint(rec.center);
			var n = p.x + "-" + p.y;
			hoveredButton = n;
			
			confirm = false;
			GUI.DrawTexture(new Rect(0,0,ww,hh),buttonLight);
			GUI.DrawTexture(new Rect(0,0,ww,hh),t);
			GUI.color = Color.white;
			
			if(Input.GetButtonDown("Fire1")) pusshedButton = n;
			
			if(Input.GetButtonUp("Fire1") && !buttonLock && pusshedButton == n){
				result = true;
				buttonLock = true;
			}
		}else{
			var inWidth = 8;
			var inHeight = (int)(inWidth * ((float)hh / ww));
			GUI.DrawTexture(new Rect(inWidth * 0.5f,inHeight * 0.5f,ww - inWidth,hh - inHeight),t);
		}
		GUI.EndGroup();
		return result;
	}
	
	/// <summary>
	/// When b is false, the icon is always drawn in its idle state and never reports a click.
	/// </summary>
	public static bool iconButton(Rect rec, Texture t, bool b){
		int ww = (int)rec.width;
		int hh = (int)rec.height;
		bool result = false;
		GUI.BeginGroup(rec);
		Vector2 mousePos = Event.current.mousePosition;
		
		bool c = false;
		if(new Rect(0,0,ww,hh).Contains(mousePos) && !noButton) c = true;
		if(controlMode == "touch" && Input.touchCount == 0) c = false;
		if(c && b != false){
			var p = GUIUtility.GUIToScreenPoint(rec.center);
			var n = p.x + "-" + p.y;
			hoveredButton = n;
			
			confirm = false;
			GUI.DrawTexture(new Rect(0,0,ww,hh),buttonLight);
			GUI.DrawTexture(new Rect(0,0,ww,hh),t);
			GUI.color = Color.white;
			
			if(Input.GetButtonDown("Fire1")) pusshedButton = n;
			
			if(Input.GetButtonUp("Fire1") && !buttonLock && pusshedButton == n){
				result = true;
				buttonLock = true;
			}
		}else{
			var inWidth = 8;
			var inHeight = (int)(inWidth * ((float)hh / ww));
			GUI.DrawTexture(new Rect(inWidth * 0.5f,inHeight * 0.5f,ww - inWidth,hh - inHeight),t);
		}
		GUI.EndGroup();
		return result;
	}
	
	public static void loadLevel(string levelToLoad){
		// Requests made while a load is running are ignored, and only an accepted request stops
		// the background music.
		if(loading) return; else BGM.stop();
		
		GameObject.Find("system").SendMessage("load", levelToLoad);
	}
	
	public float notificationWait;
	/// <summary>
	/// Index after which notifications fade; see OnGUI.
	/// </summary>
	public int notificationLimit = 3;
	[System.NonSerialized]
	public static bool jumpToStore;
	
	/// <summary>
	/// Fades the cover in over about one second of real time, waits for the level to finish
	/// streaming while updating loadingProgress, deletes the BGM, loads the level, then fades the
	/// cover out. It uses deltaTime so it still runs when timeScale is 0.
	/// </summary>
	public IEnumerator load(string levelToLoad){
		Debug.Log("loading");
		loading = true;
		hider = 0;
		while(hider < 1){
			hider += deltaTime;
			yield return null;
		}
		while(!Application.CanStreamedLevelBeLoaded(levelToLoad)){
			loadingProgress = Application.GetStreamProgressForLevel(levelToLoad);
			yield return null;
		}
		BGM.delete();
		Application.LoadLevel(levelToLoad);
		while(hider > 0){
			hider -= deltaTime;
			yield return null;
		}
		loading = false;
		// Unpauses the game after any load.
		Time.timeScale = 1;
		
		if(jumpToStore){
			jumpToStore = false;
			if(levelToLoad == "start"){
				GameObject.Find("GUI").GetComponent<startGUI>().showStart = false;
				GameObject.Find("GUI").GetComponent<startGUI>().storeObject.displayStore();
			}
		}
	}
	
	public static void paperBox(Rect rec){
		GUI.skin = system.skin;
		GUI.Box(rec,"", GUI.skin.FindStyle("paperShadow"));
		// The paper box is inset 5 units on each side, so the shadow box shows around it.
		GUI.Box(new Rect(rec.x + 5, rec.y + 5, rec.width - 10, rec.height - 10), "", GUI.skin.FindStyle("paper"));
	}
	
	/// <summary>
	/// Draws 16 copies of the text in the shade style at alpha 0.2, offset by up to 3 pixels and
	/// moved down 1, to make a soft outline, then draws the text itself. Any language other than
	/// English or Japanese leaves both styles null.
	/// </summary>
	public static void text(Rect rec, string t){
		GUI.skin = system.skin;
		
		GUIStyle style = null;
		GUIStyle shade = null;
		if(language == "English"){
			style = GUI.skin.FindStyle("white");
			shade = GUI.skin.FindStyle("black");
		}else if(language == "Japanese"){
			style = GUI.skin.FindStyle("whiteJp");
			shade = GUI.skin.FindStyle("blackJp");
		}
		
		GUI.color = Color.white;
		var c = GUI.color; c.a = .2f; GUI.color = c;
		GUI.Label(new Rect(rec.x - 1, rec.y - 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 1, rec.y - 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 1, rec.y + 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 1, rec.y + 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y + 3 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y - 3 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 3, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 3, rec.y + 1, rec.width, rec.height), t, shade);
		
		c = GUI.color; c.a = 1; GUI.color = c;
		GUI.Label(rec, t, style);
		GUI.color = Color.white;
	}
	
	/// <summary>
	/// Same as the other overload, but the outline and text are tinted with c instead of white.
	/// </summary>
	public static void text(Rect rec, string t, Color c){
		GUI.skin = system.skin;
		
		GUIStyle style = null;
		GUIStyle shade = null;
		if(language == "English"){
			style = GUI.skin.FindStyle("white");
			shade = GUI.skin.FindStyle("black");
		}else if(language == "Japanese"){
			style = GUI.skin.FindStyle("whiteJp");
			shade = GUI.skin.FindStyle("blackJp");
		}
		
		GUI.color = c;
		c = GUI.color; c.a = .2f; GUI.color = c;
		GUI.Label(new Rect(rec.x - 1, rec.y - 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 1, rec.y - 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 1, rec.y + 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 1, rec.y + 1 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y - 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 2, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 2, rec.y + 2 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y + 3 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x, rec.y - 3 + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x + 3, rec.y + 1, rec.width, rec.height), t, shade);
		GUI.Label(new Rect(rec.x - 3, rec.y + 1, rec.width, rec.height), t, shade);
		
		c = GUI.color; c.a = 1; GUI.color = c;
		GUI.Label(rec, t, style);
		GUI.color = Color.white;
	}
	
	/// <summary>
	/// Ignores the passed size and always uses 320x24 units. The group clips the bar to width *
	/// steppedExp; at scale 1.5 and 0.5, the 480-pixel bar shows 240 pixels.
	/// </summary>
	public static void showExp(Rect rec){
		rec.width = 320f * scale;
		rec.height = 24f * scale;
		GUI.skin = system.skin;
		GUI.DrawTexture(rec, barBaseTex);
		GUI.BeginGroup(new Rect(rec.x, rec.y, (3 + (rec.width * steppedExp - 3)), rec.height));
		GUI.DrawTexture(new Rect(0,0,rec.width,rec.height), barTex);
		GUI.EndGroup();
	}
	
	public static void showLevel(Rect rec){
		var h = rec.height;
		GUI.BeginGroup(new Rect(rec.x,rec.y,rec.width + 2,rec.height + 2));
		
		GUI.DrawTexture(new Rect(0, h*0.2857f, h*0.857f, h*0.571f), lvTex);
		// The number is right-aligned in a box 1.57 times its height, to the right of lvTex.
		showNumber(new Rect(0,0, h * 1.57f,h), level);
		
		GUI.EndGroup();
	}
	
	public static void addExp(float amount){
		// exp is not clamped and not saved here; saveSystem stores it.
		exp += amount;
	}
	
	/// <summary>
	/// Truncates the result to an int, clamps it to 0..999999, and saves everything on each call.
	/// </summary>
	public static void addPoints(float amount){
		points = (int)(points + amount);
		points = Mathf.Clamp(points, 0 ,999999);
		GameObject.Find("system").GetComponent<system>().saveSystem();
	}
	
	public static void emitGUIParticle(Vector2 pos){
		var p = (GameObject)Instantiate(GUIParticleWhite);
		p.SendMessage("setPos", pos);
	}
	
	/// <summary>
	/// numbers is a vertical strip of the digits 0 to 9, each h tall. Drawing it at y = -digit * h
	/// inside the group leaves only that digit visible. Digits are placed from the right, and each
	/// one moves right by i * 0.2w to close the gaps. For n = 42 and h = 40, w is 30: the 2 is
	/// drawn at width - 30, the 4 at width - 54. Negative values show as 0.
	/// </summary>
	public static void showNumber(Rect rec, int n){
		int h = (int)rec.height;
		var w = Mathf.FloorToInt(h * 0.75f);
		if(n < 0) n = 0;
		var str = n + "";
		GUI.BeginGroup(rec);
		for(var i = 0; i < str.Length; i++){
			var xx = (int)(rec.width - w*(i + 1));
			var yy = int.Parse((str[str.Length - i - 1]) + "") * h * -1;
			GUI.DrawTexture(new Rect(xx + i * w * 0.2f,yy, w,h*10), numbers);
		}
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Left-aligned version of showNumber, with digits spaced 0.7w apart.
	/// </summary>
	public static void showNumberL(Rect rec, int n){
		int h = (int)rec.height;
		var w = Mathf.FloorToInt(h * 0.75f);
		if(n < 0) n = 0;
		var str = n + "";
		GUI.BeginGroup(rec);
		for(var i = 0; i < str.Length; i++){
			var xx = Mathf.FloorToInt(i * w * 0.7f);
			var yy = int.Parse((str[i]) + "") * h * -1;
			GUI.DrawTexture(new Rect(xx,yy, w,h*10), numbers);
		}
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Covers seven colour words; any other input, including "white" and "ice", returns null.
	/// </summary>
	public static string translate(string eng){
		string ret = null;
		if(eng == "red") ret = "赤い";
		else if(eng == "green") ret = "緑の";
		else if(eng == "blue") ret = "青い";
		else if(eng == "yellow") ret = "黄色の";
		else if(eng == "purple") ret = "紫の";
		else if(eng == "cyan") ret = "空色の";
		else if(eng == "black") ret = "黒い";
		return ret;
	}
	
	public static Rect scaleRect(int x, int y, int w, int h){
		var t = new Rect(x,y,w,h);
		// Each field is scaled and rounded separately; at scale 1.5, (30, 400, 500, 50) becomes
		// (45, 600, 750, 75).
		return new Rect(Mathf.RoundToInt(t.x * scale), Mathf.RoundToInt(t.y * scale), Mathf.RoundToInt(t.width * scale), Mathf.RoundToInt(t.height * scale));
	}
	
	/// <summary>
	/// The key is the name plus a suffix for the value's runtime type ("int", "float", "String",
	/// "boolean"). A bool is stored as 1 or 0. Values of any other type are not stored.
	/// </summary>
	public static void save(System.Object v, string name){
		if(v.GetType() == typeof(int)){
			name += "int";
			PlayerPrefs.SetInt(name, (int)v);
		}else if(v.GetType() == typeof(float)){
			name += "float";
			PlayerPrefs.SetFloat(name, (float)v);
		}else if(v.GetType() == typeof(string)){
			name += "String";
			PlayerPrefs.SetString(name, (string)v);
		}else if(v.GetType() == typeof(bool)){
			name += "boolean";
			if((bool)v) PlayerPrefs.SetInt(name, 1);
			else PlayerPrefs.SetInt(name, 0);
		}
	}
	
	/// <summary>
	/// Returns null when no suffix matches. Suffixes are checked in the order int, float, String,
	/// boolean.
	/// </summary>
	public static System.Object read(string name){
		System.Object result = null;
		if(PlayerPrefs.HasKey(name + "int")) result = PlayerPrefs.GetInt(name + "int");
		else if(PlayerPrefs.HasKey(name + "float")) result = PlayerPrefs.GetFloat(name + "float");
		else if(PlayerPrefs.HasKey(name + "String")) result = PlayerPrefs.GetString(name + "String");
		else if(PlayerPrefs.HasKey(name + "boolean")){
			if(PlayerPrefs.GetInt(name + "boolean",0) == 1) result = true;
			else result = false;
		}
		return result;
	}
	
	public static bool check(string name){
		return PlayerPrefs.HasKey(name + "int") ||
					PlayerPrefs.HasKey(name + "boolean") || 
					PlayerPrefs.HasKey(name + "float") || 
					PlayerPrefs.HasKey(name + "String");
	}

	/// <summary>
	/// Forwards the content to addN on the object named "system", since the notification list
	/// belongs to that instance.
	/// </summary>
	public static void addNotification(Array content){
		GameObject.Find("system").SendMessage("addN", content);
	}
	
	/// <summary>
	/// Snaps each existing entry to its current index, then inserts the new one at the front with
	/// position -1. Older entries then sit one below their new index and ease up a slot, while the
	/// new one rises into slot 0. The shared timer restarts at 3 seconds.
	/// </summary>
	public void addN(Array content){
		for(var i = 0; i < notification.length; i++){
			var entry = notification[i] as Array;
			entry[1] = i;
		}
		notification.Unshift(new Array(new object[]{content, -1}));
		notificationWait = 3;
		Debug.Log("not"+content);
	}
	
	/// <summary>
	/// An unknown name, including "ice", returns new Color(), which is black with zero alpha.
	/// </summary>
	public static Color stringToColor(string s){
		Color result = new Color();
		if(s == "red") result = Color.red;
		else if(s == "green") result = Color.green;
		else if(s == "blue") result = Color.blue;
		else if(s == "cyan") result = Color.cyan;
		else if(s == "purple") result = Color.magenta;
		else if(s == "yellow") result = Color.yellow;
		else if(s == "black") result = Color.black;
		else if(s == "white") result = Color.white;
		return result;
	}

	/// <summary>
	/// Returns null for any language other than English or Japanese.
	/// </summary>
	public static string lang(string en, string jp){
		string result = null;
		if(language == "English") result = en;
		else if(language == "Japanese") result = jp;
		return result;
	}
	
	public static Texture lang(Texture en, Texture jp){
		Texture result = null;
		if(language == "English") result = en;
		else if(language == "Japanese") result = jp;
		return result;
	}
	
	/// <summary>
	/// The index is n / 100 rounded down, so n = 250 picks texture 2. The final clamp uses the
	/// Japanese array's length, and negative n gives 0. The texture is drawn 7.5 times as wide as
	/// the rect's height.
	/// </summary>
	public static Texture showReputation(Rect rec, int n){
		Texture tex = null;
		var i = Mathf.FloorToInt(n * 0.01f);
		if(i > reputationTex.Length) i = reputationTex.Length - 1;
		if(i > reputationTexJp.Length) i = reputationTexJp.Length - 1;
		i = Mathf.Clamp(i, 0, reputationTexJp.Length - 1);
		if(language == "English") tex = reputationTex[i];
		else if(language == "Japanese") tex = reputationTexJp[i];
		GUI.DrawTexture(new Rect(rec.x, rec.y, rec.height * 7.5f, rec.height), tex);
		return tex;
	}
	
	/// <summary>
	/// In the web player, it escapes backslashes and single quotes so the URL fits in a JavaScript
	/// string, opens it with window.open (using the URL as the window name too), and shows the
	/// pop-up warning for 3 seconds. Elsewhere it calls Application.OpenURL.
	/// </summary>
	public static void openURL(string url){
		if(Application.isWebPlayer){
			string safeUrl = url == null ? null : url.Replace("\\", "\\\\").Replace("'", "\\'");
			Application.ExternalEval("window.open('"+safeUrl+"','"+safeUrl+"')");
			popUpBlocker = 3;
		}
		else Application.OpenURL(url);
	}
	
	public static bool certifyColor(string c){
		bool result;
		// Accepts the eight names that stringToColor knows, plus "ice".
		if(c == "red" || c == "green" || c == "blue" || c == "cyan" || c == "purple" || c == "yellow" || c == "black" || c == "white" || c == "ice") result = true;
		else result = false;
		return result;
	}
}
