/*
 * Provides localized text for the heat-ring item on the adjacent product component and exposes a
 * static on flag, common to every instance, which activate turns on and deactivate turns off when
 * those messages reach this object.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getHeatRing : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Heat Ring";
			((product)GetComponent(typeof(product))).description = "Displays how far the heat spreads.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "ヒート・リング";
			((product)GetComponent(typeof(product))).description = "熱がどこまで広がるのか見えるようになります。";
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
