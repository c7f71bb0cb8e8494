/*
 * Runs the title screen. The go coroutine tracks streaming of the system and start levels, shows a
 * blinking start prompt once both can load, waits for any key, then fades to black and loads
 * system. OnGUI draws the title, a loading indicator while streaming, the prompt and a black
 * overlay whose opacity is 1 - a. Update makes the back object pulse in scale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class logo : MonoBehaviour {

	public float a;
	
	public Texture title;
	public Texture backTex;
	public Texture byBelvarel;
	
	public GameObject back;
	
	public float bf;
	/// <summary>
	/// Frames left before a new pulse target is picked.
	/// </summary>
	public int bw;
	
	public Vector3 bIni;
	
	public Texture blackTex;
	public Texture loadingBarG;
	public Texture loadingBarW;
	public float loadingProgress;
	
	public Texture startLogo;
	public bool showStart;
	
	public Texture loadingTex;


	public virtual void Start () {
		bIni = back.transform.localScale;
		StartCoroutine(go());
	}
	
	public virtual void OnGUI () {
		GUI.DrawTexture(new Rect(Screen.width*0.5f-320,Screen.height*0.5f-120,640,240),title);
		GUI.DrawTexture(new Rect(Screen.width-250,Screen.height-50,200,50),byBelvarel);
		
		if(!(Application.CanStreamedLevelBeLoaded("system") && Application.CanStreamedLevelBeLoaded("start"))){
			float l;
			l = loadingProgress;
			GUI.DrawTexture(new Rect(5,Screen.height-60,50,50),loadingBarG);
		
			// Blinks: hidden about 0.13 s of every 0.67 s cycle.
			if(Mathf.Repeat(Time.time * 1.5f,1)>0.2f){		
				GUI.DrawTexture(new Rect(65,Screen.height-40,100,30),loadingTex);
			}
			
			// The group clips the white bar to its bottom fraction l: with l 0.4 the group starts
			// 30 pixels down and is 20 high, and the texture is shifted up 30 to stay aligned with
			// the grey one.
			GUI.BeginGroup(new Rect(5,Screen.height-60+50*(1-l),50,50*l));
			
				GUI.DrawTexture(new Rect(0,50*(1-l)*-1,50,50),loadingBarW);
			
			GUI.EndGroup();
		}
		
		if(showStart){
			if(Mathf.Repeat(Time.time,1)>0.2f){
				GUI.DrawTexture(new Rect(Screen.width*0.5f-100,Screen.height-100,200,60),startLogo);
			}
		}
		
		Color c = GUI.color;
		c.a = 1-a;
		GUI.color = c;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackTex);		
	}
	
	public virtual void Update () {
		// Scale eases toward bf times the initial scale at 5 units per second.
		back.transform.localScale = Vector3.MoveTowards(back.transform.localScale,bf*bIni,Time.deltaTime * 5);
		
		if(bw<=0){
			// A new target between 0.9 and 1.0 of the initial scale, held for about 5 to 35
			// frames.
			bf = 0.9f + 0.1f * Random.value;
			bw = (int)(Random.value * 30 + 5);
		}
		
		bw--;
	}
	
	public virtual IEnumerator go(){
		
		while(!Application.CanStreamedLevelBeLoaded("system") || !Application.CanStreamedLevelBeLoaded("start")){
			// The mean of both levels' stream progress, read each frame by OnGUI.
			loadingProgress = (Application.GetStreamProgressForLevel("system")+Application.GetStreamProgressForLevel("start"))/2;
			
			yield return null;
		}
		
		loadingProgress = 1;
		showStart = true;
		
		while(!Input.anyKey){
			yield return null;
		}
		
		// a falls by frame time, so its starting value is the fade length in seconds.
		while(a>0){
			a-=Time.deltaTime;
			yield return null;
			
		}
		
		
		Application.LoadLevel("system");


	}

}
