/*
 * Tints the model's material with the named colour, or swaps in matB for black.
 */
using UnityEngine;

[System.Serializable]
public class burning : MonoBehaviour {
	
	public Material mat;
	public Material matB;
	public GameObject model;

	public void setColor(string s){
		Color c;
		c = new Color();
		c =system.stringToColor(s);
		if(s == "black") model.renderer.material = matB;
		else model.renderer.material.SetColor("_TintColor",c);
	}
}
