/*
 * Fills the sibling product's title and description for English or Japanese and keeps a static on
 * flag, shared by all instances, that activate sets and deactivate clears when product.load or the
 * store sends those messages.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getDropWhite : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Drop White";
			((product)GetComponent(typeof(product))).description = "You can drop one burning white box in every game.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "白い炎";
			((product)GetComponent(typeof(product))).description = "毎ゲームに一度だけ、燃えている白い箱を落とすことができます。";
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
