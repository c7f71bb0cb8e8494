/*
 * Stops the particle emitter and destroys c after two seconds, then destroys its own object one
 * second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class smokeBall : MonoBehaviour {
	public ParticleEmitter p;
	public GameObject c;
	
	public void Start () {
		StartCoroutine(go());
	}
	
	public IEnumerator go () {
		yield return new WaitForSeconds(2);
		p.emit = false;
		Destroy(c);
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
		
	}
}
