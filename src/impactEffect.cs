/*
 * Plays a collision sound whose volume grows with impact speed above a threshold, and ignores
 * further collisions for 0.2 seconds after each one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class impactEffect : MonoBehaviour {

	public string soundEffect;
	
	public float impact;
	
	public float volume = 1;
	
	public bool soundLock=false;


	public virtual void Start () {
	}

	public virtual void OnCollisionEnter (Collision col) {
		StartCoroutine(makeSound(col.relativeVelocity.magnitude));
	}
	
	public virtual IEnumerator makeSound(float speed){
		if(soundLock)yield break;
		soundLock=true;
		if(speed>impact && soundEffect!=null){
			// Example: impact 5, speed 15 and volume 1 give (15-5)/20 = 0.5.
			SE.play(soundEffect,transform.position,true,(speed-impact)/20 * volume);
		}
		yield return new WaitForSeconds(0.2f);
		soundLock=false;
	}

}
