/*
 * Keeps one static flag per colour, red, green and blue, shared by every instance; the inspector
 * string c selects which flag activate and deactivate touch and which localized title
 * setDescription places on the sibling product, while the description is the same for all three.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getGas : MonoBehaviour {
	[System.NonSerialized ]
	static public bool red;
	[System.NonSerialized ]
	static public bool green;
	[System.NonSerialized ]
	static public bool blue;
	public string c;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			if(c == "red")((product)GetComponent(typeof(product))).title = "Red Gas Bottle";
				else if(c == "green")((product)GetComponent(typeof(product))).title = "Green Gas Bottle";
				else if(c == "blue")((product)GetComponent(typeof(product))).title = "Blue Gas Bottle";
			((product)GetComponent(typeof(product))).description = "A bottle filled with flammable gas comes out once in a while.";
		}
		if(system.language == "Japanese"){
			if(c == "red")((product)GetComponent(typeof(product))).title = "赤ガス";
				else if(c == "green")((product)GetComponent(typeof(product))).title = "緑ガス";
				else if(c == "blue")((product)GetComponent(typeof(product))).title = "青ガス";
			((product)GetComponent(typeof(product))).description = "可燃性ガスが詰まったボンベがたまに出てくるようになります。";
		}
	}
	
	/// <summary>
	/// Each check is separate, so exactly one flag changes when c is red, green or blue, and none
	/// otherwise.
	/// </summary>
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
