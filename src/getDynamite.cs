/*
 * Serves three colour variants from one class: the inspector string c picks which static flag,
 * red, green or blue, activate sets and deactivate clears, and which localized title
 * setDescription writes to the sibling product. The flags are static, so each colour's state is
 * shared across instances.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getDynamite : MonoBehaviour {
	[System.NonSerialized ]
	static public bool red;
	[System.NonSerialized ]
	static public bool green;
	[System.NonSerialized ]
	static public bool blue;
	public string c;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			// A c other than red, green or blue writes no title and changes no flag, but the
			// description is still set.
			if(c == "red")((product)GetComponent(typeof(product))).title = "Red Dynamite";
				else if(c == "green")((product)GetComponent(typeof(product))).title = "Green Dynamite";
				else if(c == "blue")((product)GetComponent(typeof(product))).title = "Blue Dynamite";
			((product)GetComponent(typeof(product))).description = "Explosives come out once in a while during the game.";
		}
		if(system.language == "Japanese"){
			if(c == "red")((product)GetComponent(typeof(product))).title = "赤いダイナマイト";
				else if(c == "green")((product)GetComponent(typeof(product))).title = "緑のダイナマイト";
				else if(c == "blue")((product)GetComponent(typeof(product))).title = "青いダイナマイト";
			((product)GetComponent(typeof(product))).description = "爆発物がたまに出てくるようになります。";
		}
	}
	
	public virtual  void  activate (){
		if(c == "red")red = true;
		if(c == "green")green = true;
		if(c == "blue")blue = true;
		Debug.Log("activated");
	}
	
	public virtual  void  deactivate (){
		if(c == "red")red = false;
		if(c == "green")green = false;
		if(c == "blue")blue = false;
		Debug.Log("deactivated");
	}
}
