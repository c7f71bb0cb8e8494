/*
 * Draws the title screen with immediate-mode GUI: a start button that loads the main level,
 * buttons that hide this menu and open the store, settings or credits panels, a video-link button,
 * and language switches. While showStart is false, only a home button remains, which closes those
 * panels and restores the menu. Language changes rebroadcast setDescription to the store's
 * products and ask the system object to save. Level, best score and reputation are drawn every
 * frame whichever panel is open.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class startGUI : MonoBehaviour, ICallable {
	public float rat;
	public  Texture posterJp;
	public  Texture posterEn;
	public  Texture startTex;
	public  Texture optionTex;
	public  Texture storeTex;
	public  Texture creditTexEn;
	public  Texture startTexJp;
	public  Texture optionTexJp;
	public  Texture storeTexJp;
	public  Texture creditTexJp;

	public  Texture JpTex;
	public  Texture EnTex;
	public  Texture titleJp;
	public  Texture titleEn;
	public  Texture boxPic;
	public store storeObject;
	
	public  Texture menuTex;
	public bool showStart;
	public  Texture homeTex;
	public  Texture homeTexJp;
	public bool showCredit;
	public  Texture bestTex;
	public  Texture bestTexJp;
	public  Texture videoTex;
	public  Texture videoTexJp;
	
	public virtual  void  Start (){
  		BGM.play("rev");	
  		showStart = true;
  		// The store is located by object name, so a GameObject called store carrying a store
  		// component must exist in the scene.
  		storeObject = (store)GameObject.Find("store").GetComponent(typeof(store));
  		// Broadcast reaches every component under the store, so each product's feature component
  		// refreshes its title and description for the current language.
  		GameObject.Find("store").BroadcastMessage("setDescription");
  	}
	
	public virtual  void  OnGUI (){
		if(showStart){
			GUI.DrawTexture(system.scaleRect((int)(((system.or.x*0.5f)-200)),100,400,150),system.lang(titleEn,titleJp));
			if(system.iconButton(system.scaleRect(20,(int)(system.or.y-140),140,140), system.lang(startTex,startTexJp))){
				Debug.Log("start");
				system.loadLevel("main");
			}
			// Positions inside this group are relative to it; the four buttons sit at 0, 1.2, 2.4
			// and 3.6 times w, so at 0, 120, 240 and 360 before scaleRect.
			GUI.BeginGroup(system.scaleRect(190,(int)(system.or.y-110),800,100));
			int w = 100;
			int h = 100;
			if(system.iconButton(system.scaleRect(w*0,0,w,h), system.lang(storeTex,storeTexJp))){
				Debug.Log("mission");
				showStart = false;
				storeObject.displayStore();
			}
			if(system.iconButton(system.scaleRect((int)(w*1.2f),0,w,h), system.lang(optionTex,optionTexJp))){
				Debug.Log("option");
				showStart = false;
				((setting)GetComponent(typeof(setting))).displaySetting();
			}
			if(system.iconButton(system.scaleRect((int)(w*2.4f),0,w,h), system.lang(creditTexEn,creditTexJp))){
				((credit)GetComponent(typeof(credit))).displayCredit();
				showStart = false;
			}
			if(system.iconButton(system.scaleRect((int)(w*3.6f),0,w,h), system.lang(videoTex,videoTexJp))){
				// Queues this object, as an ICallable, with message; Call then runs goVideo.
				message.addMessage(this);
			}		
			GUI.EndGroup();
			if(system.iconButton(system.scaleRect(((int)(system.or.x-80)),0,80,60),JpTex)){
				system.language = "Japanese";
				GameObject.Find("store").BroadcastMessage("setDescription");
				GameObject.Find("system").SendMessage("saveSystem");
			}
			if(system.iconButton(system.scaleRect(((int)(system.or.x-160)),0,80,60),EnTex)){
				system.language = "English";
				GameObject.Find("store").BroadcastMessage("setDescription");
				GameObject.Find("system").SendMessage("saveSystem");
			}
		}
		
		if(!showStart){
			// Hides store, settings and credits together, so returning home works whichever panel
			// was open.
			if(system.iconButton(system.scaleRect(400,(int)(system.or.y-90),80,80), system.lang(homeTex,homeTexJp))){
				storeObject.showStore = false;
				((setting)GetComponent(typeof(setting))).showSetting = false;
				((credit)GetComponent(typeof(credit))).showCredit = false;
				showStart = true;
			}
		}
		system.showLevel(system.scaleRect(10,0,150,40));
		GUI.DrawTexture(system.scaleRect(100,10,94,25),system.lang(bestTex,bestTexJp));
		system.showNumberL(system.scaleRect(190,0,150,40),system.bestScore);
		if(system.bestScore >= 0) system.showReputation(system.scaleRect(280,0,200,40),system.bestScore);
	}	
	
	public virtual  void  displayStart (){
	  	showStart = true;
	  }
	
	/// <summary>
	/// ICallable entry point; the arguments are ignored and null is returned after goVideo draws
	/// its content.
	/// </summary>
	public object Call(object[] args){ goVideo(); return null; }
	public virtual  void  goVideo (){
		system.text(system.scaleRect(0,0,370,50),system.lang("The link below directs this page to a page in Youtube","下のリンクをクリックするとYoutubeのページへ移動します"));
		if(system.language == "English"){
			if(system.textButtonS(system.scaleRect(0,65,370,30),"http://video.example/english")){
				system.openURL("http://video.example/english");
			}
		}
		else if(system.language == "Japanese"){
			if(system.textButtonS(system.scaleRect(0,65,370,30),"http://video.example/japanese")){
				system.openURL("http://video.example/japanese");
			}
		}
	}
}
