/*
 * Sets the slippery-box item's title and description on the sibling product according to
 * system.language, and tracks whether it is active in a static on flag, shared across instances,
 * set by activate and cleared by deactivate.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getIcy : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Slippery Boxes";
			((product)GetComponent(typeof(product))).description = "The boxes become very slippery.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "滑る箱";
			((product)GetComponent(typeof(product))).description = "箱がツルツルと滑るようになります。";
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
