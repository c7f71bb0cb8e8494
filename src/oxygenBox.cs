/*
 * Unity component whose Start method is empty and performs no work.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class oxygenBox : MonoBehaviour {
	
	public virtual  void  Start (){
	}
}
