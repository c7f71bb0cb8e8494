/*
 * Writes this item's localized title and description into the product component on the same
 * object, and flips a static on flag when activate or deactivate arrives; because the flag is
 * static, every instance shares it.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class fireWork : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Fireworks";
			((product)GetComponent(typeof(product))).description = "The boxes will explode like fireworks.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "花火";
			((product)GetComponent(typeof(product))).description = "箱が花火のように爆発します。";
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
