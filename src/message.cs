/*
 * Keeps a static queue of modal messages: addMessage appends a string, callable or Array and sends
 * "change" to the object named "system", and OnGUI draws the front entry over a dimmed screen
 * until its OK button removes it. change loads the front entry into text, pic or func by its
 * runtime type. system.noButton is set while entries wait and cleared when the queue empties.
 */
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class message : MonoBehaviour {
	
	/// <summary>
	/// Static, so all instances share one queue; entries may be a string, a Texture, an Array of
	/// string and Texture, or a callable.
	/// </summary>
	[System.NonSerialized]
	public static Array messages = new Array();
	
	public Texture backTex;
	public Texture black;
	
	public string text;
	public Texture pic;
	
	public Boo.Lang.ICallable func;
	
	public void Start () {
	
	}
	
	public static void addMessage(string s){
		messages.Add(s);
		system.noButton = true;
		Debug.Log("addStringMessage:"+s);
		GameObject.Find("system").SendMessage("change");
	}
	
	public static void addMessage(Boo.Lang.ICallable f){
		messages.Add(f);
		system.noButton = true;
		Debug.Log("addFunctionMessage: " + "Function");
		GameObject.Find("system").SendMessage("change");
	}
	
	public static void addMessage(Array a){
		messages.Add(a);
		system.noButton = true;
		Debug.Log("addArrayMessage:"+a);
		GameObject.Find("system").SendMessage("change");
	}
	
	public void OnGUI () {
		
		// Depth -3 draws the box above GUI drawn at higher depths, behind a 30% black dim over the
		// whole screen.
		if( messages.length > 0 ){
			GUI.depth = -3;
			
			Color dim = GUI.color;
			dim.a = 0.3f;
			GUI.color = dim;
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height),black);
			
			Color full = GUI.color;
			full.a = 1;
			GUI.color = full;
			
			GUI.BeginGroup(system.scaleRect((int)(system.or.x*0.5f-200),(int)(system.or.y*0.5f-100),400,200));
			GUI.DrawTexture( system.scaleRect(0,0,400,200),backTex );
			if( pic == null && text.Length > 0 ){
				system.text( system.scaleRect(15,15,370,50),text );
			}else if( pic != null && text.Length > 0 ){
				Rect rect = new Rect();
				rect.height = 120;
				rect.width = 120 * ((float)pic.width / pic.height);
				rect.x = 200 - (rect.width * 0.5f);
				rect.y = 15;
				rect = system.scaleRect((int)rect.x,(int)rect.y,(int)rect.width,(int)rect.height);
				GUI.DrawTexture( rect,pic,ScaleMode.StretchToFill );
				system.text( system.scaleRect(20,120,325,50),text );
			}
			
			// The callable draws its own GUI every frame inside a 370x170 group, so it lays out in
			// box coordinates.
			if( func != null ){
				GUI.BeginGroup(system.scaleRect(15,15,370,170));
				func.Call(new object[0]);
				GUI.EndGroup();
				
			}
			
			GUI.skin = system.skin;
			if( GUI.Button( system.scaleRect(330,150,50,30),"",GUI.skin.FindStyle("OK") ) ){
				// OK drops the front entry; if more remain, change loads the next, otherwise
				// noButton is released.
				messages.RemoveAt(0);
				if( messages.length <= 0) system.noButton=false;
				else  change();
			}
		
			GUI.EndGroup();
		}
	}
	
	public void change(){
		// All three fields are reset first so nothing from the previous entry carries over.
		text = "";
		pic = null;
		func = null;
		Debug.Log(messages[0].GetType());
		
		if( messages[0].GetType() == typeof(string) ){
			text = messages[0] as string;
			Debug.Log( "change to string"+text );
		}
		
		else if( messages[0].GetType() == typeof(Texture) ){
			pic = messages[0] as Texture;
			Debug.Log("change to texture");
		}
		
		else if( messages[0].GetType() == typeof(Array) ){
			Array a = new Array();
			a = messages[0] as Array;
			text = a[0] as string;
			pic = a[1] as Texture;
			Debug.Log("change to array");
		}
		
		else {
			// Any entry that is not string, Texture or Array is treated as a callable.
			func = messages[0] as Boo.Lang.ICallable;
			Debug.Log("change to func");
		}
	}
}
