/*
 * Stores one store item's price, icon, texts and bought/on state, persisting on and bought through
 * system under keys formed from the object name plus "on" or "bought"; load restores them and
 * replays activate or deactivate and setDescription to every component on the object.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class product : MonoBehaviour {
	public bool bought;
	public string title;
	public string description;
	public int price;
	public Texture icon;
	public bool on;
	
	public virtual  void  activate (){
		if(on) return;
		Debug.Log("activated");
		bought = true;
		on = true;
		save();
	}
	
	public virtual  void  deactivate (){
		if(!on) return;
		Debug.Log("deactivated");
		on = false;
		save();
	}
	
	public virtual  void  save (){
		system.save(on, (string.Empty + gameObject.name + "on"));
		system.save(bought, (string.Empty + gameObject.name + "bought"));
	}
	
	public virtual  void  load (){
		if(!system.check(string.Empty + gameObject.name + "on")){
			return;
		}
		on = RuntimeServices.UnboxBoolean(system.read(string.Empty + gameObject.name + "on"));
		bought = RuntimeServices.UnboxBoolean(system.read(string.Empty + gameObject.name + "bought"));
		Debug.Log("product loaded");
		// on was set just above, so product.activate or deactivate returns early here and only the
		// sibling components respond.
		if(on) SendMessage("activate");
		else SendMessage("deactivate");
		
		SendMessage("setDescription");
	}
	
	public virtual  void  unbuy (){
		bought = false;
		SendMessage("deactivate");
		on = false;
	}
}
