/*
 * Gives the oxygen-box item its English or Japanese title and description on the product of the
 * same object, and keeps a static on flag shared by all instances, which activate and deactivate
 * set and clear.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class getOxygenBox : MonoBehaviour {
	[System.NonSerialized ]
	static public bool on;
	
	public virtual  void  setDescription (){
		if(system.language == "English"){
			((product)GetComponent(typeof(product))).title = "Oxygen Box";
			((product)GetComponent(typeof(product))).description = "Box that emits oxygen comes out in the game once in a while.";
		}
		if(system.language == "Japanese"){
			((product)GetComponent(typeof(product))).title = "酸素箱";
			((product)GetComponent(typeof(product))).description = "たまに酸素を出す箱が出現するようになります。";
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
