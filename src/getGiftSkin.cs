/*
 * Supplies the gift-skin item's localized title and description to the product component beside
 * it, and mirrors its activated state in a static on flag common to all instances; activate sets
 * it and deactivate clears it.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getGiftSkin : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Birthday in the hell";
			((product)GetComponent(typeof(product))).description = "Boxes are replaced with gift boxes.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "地獄の誕生日";
			((product)GetComponent(typeof(product))).description = "箱がプレゼントになります。";
		}
	}
	
	public virtual  void  activate (){
		on = true;
		Debug.Log("activated");
	}
	
	public virtual  void  deactivate (){
		on = false;
		Debug.Log("deactivated");
	}
}
