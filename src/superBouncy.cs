/*
 * Writes the bouncy-box item's English or Japanese title and description into the product on the
 * same object and holds a static on flag, shared by every instance, that activate raises and
 * deactivate lowers.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class superBouncy : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Bouncy Boxes";
			((product)GetComponent(typeof(product))).description = "The boxes become more bouncy.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "跳ねる箱";
			((product)GetComponent(typeof(product))).description = "箱がボンボンと跳ねやすくなります。";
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
