/*
 * Sets up one explosion effect from a color name. When fireWork.on is set it tints the firework
 * emitter; otherwise it picks one of eight fire materials. If system.flareOn is set, a flickering
 * flare also runs. The object removes itself 3 seconds after Start either way.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class explosion : MonoBehaviour
{
	public Material[] fires,fireWorks;
	public Material m;
	public ParticleEmitter fireP,fireworkP;
	public GameObject superFlare;
	public GameObject crateParticle;

	public virtual System.Collections.IEnumerator goSuperFlare()
	{
		superFlare.renderer.enabled = true;
        Vector3 flarePosition;
        flarePosition = superFlare.transform.position;
        flarePosition.z = -4;
        superFlare.transform.position = flarePosition;
	    var brightness = 1f;
	    for(; ((brightness>0));) {
			brightness -= (Time.deltaTime * 1.2f);
			// brightness falls from 1 to 0 in about 0.83 s. Subtracting up to 0.2 at random each frame
			// makes it flicker as it fades.
			superFlare.renderer.material.SetColor("_TintColor",Color.white * ((brightness - Random.Range(0f, 0.2f))));
			yield return null;
        }
	}
	
	public virtual void setColor(string s)
	{
		if(fireWork.on)setFirework(s);
		else setFire(s);
	}

	public virtual void setFirework(string s)
	{
		var col = new Color();
		var p = (ParticleRenderer)fireworkP.GetComponent(typeof(ParticleRenderer));
		// Each call first resets to the first firework material, and only black swaps in the
		// second one. The tint is then set on whichever material ends up assigned.
		p.renderer.material = fireWorks[0];
		if(s == "red") col = Color.red;
		if(s == "green") col = Color.green;
		if(s == "blue") col = Color.blue;
		if(s == "black") {
			p.renderer.material = fireWorks[1];
			col = Color.black;
		}
		if(s == "yellow") col = Color.yellow;
		if(s == "white") col = Color.white;
		if(s == "purple") col = Color.magenta;
		if(s == "cyan") col = Color.cyan;
		fireworkP.emit = true;
		// Adding 0.2 lifts every RGB channel, so black gives a dark gray tint rather than none.
		col += new Color(0.2f,0.2f,0.2f);
		p.renderer.material.SetColor("_TintColor",col);
	}

	public virtual void setFire(string s)
	{
		Debug.Log(s);
		// The fires array slots follow this color order. An unknown name leaves the previous
		// material in m.
		if(s == "red") m = fires[0];
		if(s == "green") m = fires[1];
		if(s == "blue") m = fires[2];
		if(s == "black") m = fires[3];
		if(s == "yellow") m = fires[4];
		if(s == "white") m = fires[5];
		if(s == "purple") m = fires[6];
		if(s == "cyan") m = fires[7];
		var p = (ParticleRenderer)fireP.GetComponent(typeof(ParticleRenderer));
		p.renderer.material = m;
		fireP.emit = true;
	}
	
	public virtual void Start()
	{
        superFlare.renderer.enabled = false;
		if(system.flareOn) StartCoroutine_Auto(goSuperFlare());
		Destroy(gameObject,3);
	}

	public virtual void explode()
	{
	}
}
