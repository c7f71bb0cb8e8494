/*
 * Tints a particle effect from a colour name. It uses m1 for every colour except black, which
 * switches to m2.
 */
using UnityEngine;

[System.Serializable]
public class fireFly : MonoBehaviour {
	public Material m1;
	public Material m2;
	public void setColor(string s)
	{
		var c = new Color();
		var p = (ParticleRenderer) GetComponent(typeof(ParticleRenderer));
		p.renderer.material = m1;
		if(s=="red" )       c = Color.red;
		else if(s=="green") c = Color.green;
		else if(s=="blue")  c = Color.blue;
		else if(s=="black")
		{
			p.renderer.material = m2;
			c = Color.black;
		}
		else if(s=="yellow") c = Color.yellow;
		else if(s=="white")  c = Color.white;
		else if(s=="purple") c = Color.magenta;
		else if(s=="cyan")   c = Color.cyan;
		
		// Adding the three-argument Color raises RGB by 0.2 and also raises alpha by 1. An unknown
		// name leaves c all zero before this step.
		particleEmitter.emit = true;
		c += new Color(0.2f, 0.2f, 0.2f);
		p.renderer.material.SetColor("_TintColor", c);
	}
}
