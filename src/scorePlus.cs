/*
 * Shows a fading popup at the screen position of a world point: a digit texture, a word texture or
 * a box count. setScore or setBoxes picks the content, OnGUI sizes and centres it each frame, and
 * go waits one second, fades alpha a to zero with system.deltaTime and then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scorePlus : MonoBehaviour {
	public Texture[] tex;
	public int score;
	
	public float a = 1;
	
	public Vector2 sp;
	
	public string word;
	public Texture chainTex;
	public Texture newRecordTex;
	public bool showNum;
	
	public Texture textureToShow;
	
	public Texture fasterTex;
	public Texture keepBurningEn;
	public Texture keepBurningJp;
	
	public int x;
	public int y;
	
	public Rect fRect;
	
	public Texture litTex;
	
	public bool showTex;
	
	public bool showBoxes;
	public int boxNum;
	public Texture boxIcon;
	public Texture ex;
	
	public void Start () {
		// Screen y grows upward but GUI y grows downward, so y is flipped; this is done once, so
		// the popup stays put even if its object moves.
		sp = Camera.main.WorldToScreenPoint(transform.position);
		sp.y = Screen.height-sp.y;
		
		StartCoroutine(go());
	}
	
	public void OnGUI () {
		System.Action<Rect> draw = null;
		
		if(showNum) {
			// Width scales with system.scale and height keeps the texture's aspect ratio, so a
			// 100x50 texture at scale 1 gives 60 by 30.
			textureToShow = tex[Mathf.Clamp(score,0,9)];
			x = (int)(60*system.scale);
			y = (int)(x*(textureToShow.height*1.0f/(textureToShow.width*1.0f)));
			draw = displayTex;
		}
		else if(showTex) {
			if(word == "chain") {
				textureToShow = chainTex;
				x = (int)(200*system.scale);
				y = (int)(x*(textureToShow.height*1.0f/(textureToShow.width*1.0f)));
				
				GUI.depth = -1;
				
				draw = displayTex;
			}
			if(word == "lit") {
				textureToShow = litTex;
				x = (int)(40*system.scale);
				y = (int)(x*(textureToShow.height*1.0f/(textureToShow.width*1.0f)));
				
				GUI.depth = -1;
				
				draw = displayTex;
			}
			if(word == "faster") {
				textureToShow = fasterTex;
				x = (int)(200*system.scale);
				y = (int)(x*(textureToShow.height*1.0f/(textureToShow.width*1.0f)));
				
				GUI.depth = -1;
				
				draw = displayTex;
			}
			if(word == "keepBurning") {
				if(system.language == "Japanese")
					textureToShow = keepBurningJp;
				else if(system.language == "English")
					textureToShow = keepBurningEn;
					
				x = (int)(300*system.scale);
				y = (int)(x*(textureToShow.height*1.0f/(textureToShow.width*1.0f)));
				
				GUI.depth = -2;
				
				draw = displayTex;
			}
		}
		else if(showBoxes) {
			x = (int)(300.0f*system.scale);
			y = (int)(90.0f*system.scale);
			
			GUI.depth = -2;
			
			draw = displayBoxes;
		}
		
		// Nothing is drawn until a texture is chosen or boxes are enabled; the rect is centred on
		// sp.
		if(textureToShow || showBoxes) {
			fRect = new Rect(sp.x-x*0.5f,sp.y-y*0.5f,x,y);
			draw(fRect);
		}
	}
	
	public void displayTex (Rect rec) {
		Color c = GUI.color;
		c.a = a;
		GUI.color = c;
		GUI.DrawTexture(rec,textureToShow);
	}
	
	public void displayBoxes (Rect rec) {
		GUI.BeginGroup(rec);
		
		int z;
		
		Color c = GUI.color;
		c.a = a;
		GUI.color = c;
		// Layout follows the rect height z: with height 90 the icon is 90 square, the mark is 54
		// square at (108,18), and the number starts at x 180.
		z = (int)rec.height;
		GUI.DrawTexture(new Rect(0,0,z,z),boxIcon);
		
		GUI.DrawTexture(new Rect(z+z*0.2f,z*0.2f,z*0.6f,z*0.6f),ex);
		
		system.showNumberL(new Rect(z*2,z*0.1f,rec.width-z*2,z*0.8f),boxNum);
		Debug.Log(new Rect(z*2,z*0.1f,rec.width-z*2,z*0.8f));
		
		GUI.EndGroup();
	}
	
	public IEnumerator go () {
		yield return new WaitForSeconds(1);
		
		while(a > 0) {
			a -= system.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
	
	public void setScore (object s) {
		// An int becomes a digit clamped to 0..9; a string picks a word texture and turns the
		// digit off, since OnGUI checks showNum first.
		if(s.GetType() == typeof(int)) {
			score = Mathf.Clamp((int)s,0,9);
			showNum = true;
		}
		else if(s.GetType() == typeof(string)) {
			word = (string)s;
			showNum = false;
			showTex = true;
		}
	}
	
	public void setBoxes (int i) {
		showBoxes = true;
		boxNum = i;
	}
}
