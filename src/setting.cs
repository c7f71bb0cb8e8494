/*
 * Draws and drives a scrollable settings page. displaySetting shows it and calls setUp, which
 * fills options with one callback and label pair per row in the current language. OnGUI draws the
 * rows visible at scroll offset y plus arrow buttons, and Update turns wheel, arrow and drag input
 * into a target preY that y eases toward. The toggle and volume callbacks write straight into
 * system fields, and toggles schedule save.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class setting : MonoBehaviour {
	public Texture paperTexEn;
	public Texture paperTexJp;
	
	public Array options = new Array();
	public Boo.Lang.ICallable optionToShow;
	
	public bool showSetting;
	
	public Texture productTex;
	
	public float y;
	public float preY;
	
	public Texture detailPaper;
	public float dx;
	public bool moving;
	
	public Texture upButtonTex;
	public Texture downButtonTex;
	public Rect buttonsRect;
	public bool buttonsFocused;
	
	public Texture onButton;
	public Texture offButton;
	
	public Vector2 mp;
	
	public bool deleteAllConfirm;
	public float lastY;
	
	public void setUp () {
		options.Clear();
		
		if(system.language == "English") {
			// productButton reads index 0 as the draw callback and index 1 as the label.
			options.Add(new Array(new object[]{new System.Action<Rect>(onFireFly), "Heating Effect"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(onFlare), "Flare Effect"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(onShaky), "Shaky Camera Effect"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(setVolume), "Sound Volume"}));
			// The lambda drops the row rect because deleteAll lays itself out.
			options.Add(new Array(new object[]{new System.Action<Rect>(rec => deleteAll()), "Delete All Data"}));
		}
		else if(system.language == "Japanese") {
			options.Add(new Array(new object[]{new System.Action<Rect>(onFireFly), "加熱のエフェクト"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(onFlare), "レンズフレアのエフェクト"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(onShaky), "カメラが揺れるエフェクト"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(setVolume), "音量調整"}));
			options.Add(new Array(new object[]{new System.Action<Rect>(rec => deleteAll()), "全データを消去"}));
		}
	}
	
	public void onFireFly (Rect rec) {
		// Group coordinates are relative to the row group opened by productButton, so the control
		// sits to the right of the label in each row.
		GUI.BeginGroup(system.scaleRect(100,0,150,80));
		
		system.fireFlyOn = toggleButton(system.scaleRect(70,20,40,40),system.fireFlyOn);
		
		GUI.EndGroup();
	}
	
	public void onFlare (Rect rec) {
		GUI.BeginGroup(system.scaleRect(100,0,150,80));
		
		system.flareOn = toggleButton(system.scaleRect(70,20,40,40),system.flareOn);
		
		GUI.EndGroup();
	}
	
	public void onShaky (Rect rec) {
		GUI.BeginGroup(system.scaleRect(100,0,150,80));
		
		system.shakyOn = toggleButton(system.scaleRect(70,20,40,40),system.shakyOn);
		
		GUI.EndGroup();
	}
	
	public void setVolume (Rect rec) {
		GUI.BeginGroup(system.scaleRect(100,0,150,80));
		
		// One slider sets both volumes; the label shows the rounded percent, so 0.456 reads 46%.
		system.BGMVolume = GUI.HorizontalSlider(system.scaleRect(40,20,100,30),system.BGMVolume,0,1);
		system.text(system.scaleRect(50,35,100,30),(Mathf.Round(system.BGMVolume*100)+"%"));
		system.SEVolume = system.BGMVolume;
		
		GUI.EndGroup();
	}
	
	public void deleteAll () {
		GUI.BeginGroup(system.scaleRect(100,0,150,80));
		
		// Two clicks are needed: the first only sets deleteAllConfirm, and the second calls
		// system.resetGame.
		if(!deleteAllConfirm) {
			if(system.language == "English") {
				if(system.textButton(system.scaleRect(30,30,80,30),"DELETE ALL")) {
					deleteAllConfirm = true;
				}
			}
			else if(system.language == "Japanese") {
				if(system.textButton(system.scaleRect(30,30,80,30),"全消去")) {
					deleteAllConfirm = true;
				}
			}
		}
		else {
			if(system.language == "English") {
				system.text(system.scaleRect(40,30,80,30),"Really?");
				if(system.textButton(system.scaleRect(100,30,40,30),"YES")) {
					system.resetGame();
				}
			}
			else if(system.language == "Japanese") {
				system.text(system.scaleRect(40,30,80,30),"本当に？");
				if(system.textButton(system.scaleRect(100,30,40,30),"はい")) {
					system.resetGame();
				}
			}
		}
		
		GUI.EndGroup();
	}
	
	public void save () {
		GameObject.Find("system").SendMessage("saveSystem");
	}
	
	public void OnGUI () {
		if(!showSetting)
			return;
		
		GUI.BeginGroup(system.scaleRect(20,20,350,490));
		
		if(system.language == "English")
			GUI.DrawTexture(system.scaleRect(0,0,350,490),paperTexEn);
		else if(system.language == "Japanese")
			GUI.DrawTexture(system.scaleRect(0,0,350,490),paperTexJp);
		
		GUI.BeginGroup(system.scaleRect(40,80,270,320));
		
		// buttonsRect is kept in screen coordinates so that Update can test the mouse against it
		// outside OnGUI.
		var sp = GUIUtility.GUIToScreenPoint(new Vector2(0,0));
		var ep = GUIUtility.GUIToScreenPoint(new Vector2(270*system.scale,320*system.scale));
		
		buttonsRect = new Rect(sp.x,sp.y,ep.x-sp.x,ep.y-sp.y);
		
		// Only rows near the offset are drawn: with y at 1.3 and five options, the loop runs over
		// rows 1 to 4, and row 1 is placed at 80-104, which is -24 before scaling, partly above
		// the clipped group.
		for(int opt = Mathf.Clamp(Mathf.CeilToInt(y)-1,0,options.length-1);opt<Mathf.CeilToInt(y)+5&&opt<options.length;opt++) {
			productButton((Array)options[opt],system.scaleRect(0,(int)(opt*80-80*y),270,80));
		}
		
		GUI.EndGroup();
		
		GUI.EndGroup();
		
		// Drawn after both groups close, so its rect is not offset by them.
		system.showNumber(system.scaleRect(0,(int)(system.or.y-70),100,40),(int)Mathf.Round(system.steppedPoints));
		
		// The scroll limit is options.length-4, so with five options preY can only reach 1.
		if(preY < options.length-4) {
			if(system.iconButton(system.scaleRect(200,440,40,40),downButtonTex)) {
				preY += 1;
				if(preY > options.length-4)
					preY = options.length-4;
			}
		}
		
		if(preY > 0) {
			if(system.iconButton(system.scaleRect(260,440,40,40),upButtonTex)) {
				preY -= 1;
				if(preY < 0)
					preY = 0;
			}
		}
	}
	
	/// <summary>
	/// Every change of a toggle saves the settings a frame later, once the caller has stored it.
	/// </summary>
	public bool toggleButton (object rec,bool on) {
		var result = on;
		// rec arrives as object and is cast to Rect; without a click the value comes back
		// unchanged.
		if(on) {
			if(system.iconButton((Rect)rec,onButton)) {
				result = false;
				Invoke("save",0);
			}
		}
		else if(!on) {
			if(system.iconButton((Rect)rec,offButton)) {
				result = true;
				Invoke("save",0);
			}
		}
		
		return result;
	}
	
	public void Update () {
		// The mouse is tracked even while the page is hidden, flipped to GUI y so it matches Rect
		// tests.
		mp = Input.mousePosition;
		mp.y = Screen.height-mp.y;
		
		if(!showSetting)
			return;
		
		if(Input.GetAxis("Mouse ScrollWheel") != 0) {
			// The wheel moves the target by two rows per axis unit, negated so a positive axis
			// value scrolls toward row 0.
			preY += Input.GetAxis("Mouse ScrollWheel")*-2;
		}
		
		if(Input.GetButton("Fire1")) {
			if(system.scaleRect(20,20,350,490).Contains(mp)) {
				if(!moving) {
					lastY = mp.y;
					moving = true;
				}
				else {
					// Drag distance converts to rows at 80 scaled pixels each, so dragging up 40
					// pixels at scale 1 adds 0.5.
					y += (lastY-mp.y)/(80*system.scale);
					lastY = mp.y;
				}
				
				// Setting preY to y stops the easing below from pulling a drag back.
				preY = y;
			}
		}
		else {
			moving = false;
		}
		
		float max = options.length-4;
		// With fewer than four options the limit would be negative, so it becomes 0.
		if(!(max >= 0))
			max = 0;
		
		if(preY != y)
			y = Mathf.MoveTowards(y,preY,Time.deltaTime*4);
		
		y = Mathf.Clamp(y,0,max);
		preY = Mathf.Clamp(preY,0,max);
		
		
		if(buttonsRect.Contains(mp)) {
			buttonsFocused = true;
		}
	}
	
	public void displaySetting () {
		showSetting = true;
		// The delete-all question is asked anew each time the page opens.
		deleteAllConfirm = false;
		// Rebuilding here lets a language change show the next time the page opens.
		setUp();
		dx = 0;
		y = 0;
	}
	
	public IEnumerator showDetail () {
		// Slides dx up at 500 per second, taking about one second and ending at or a little past
		// 500.
		while(dx < 500) {
			dx += Time.deltaTime*500;
			yield return null;
		}
	}
	
	public void productButton (Array option,Rect rec) {
		GUI.BeginGroup(rec);
		
		string label;
		label = (string)option[1];
		
		System.Action<Rect> draw;
		draw = (System.Action<Rect>)option[0];
		
		GUI.DrawTexture(system.scaleRect(0,0,270,80),productTex);
		
		system.text(system.scaleRect(30,30,100,30),label);
		
		// The callback draws after the background and label, so its control sits on top.
		draw(rec);
		
		GUI.EndGroup();
	}
}
