/*
 * Start darkens the lamp, and the go coroutine flashes it to intensity 5 and spins it about z at
 * 300 degrees per second for 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class redLamp : MonoBehaviour {
	public Light lamp;
	
	public void Start () {
		lamp.intensity = 0;
	}
	
	public IEnumerator go () {
		float t;
		t = 0.8f;
		lamp.intensity = 5;
		while(t > 0) {
			t -= Time.deltaTime;
			Vector3 angles = lamp.transform.rotation.eulerAngles;
			angles.z += Time.deltaTime*300;
			lamp.transform.rotation = Quaternion.Euler(angles);
			yield return null;
		}
		
		// Then it fades at 4 per second while still spinning, so from 5 it is dark after about
		// 1.25 seconds.
		while(lamp.intensity > 0) {
			lamp.intensity = lamp.intensity-Time.deltaTime*4;
			Vector3 angles = lamp.transform.rotation.eulerAngles;
			angles.z += Time.deltaTime*300;
			lamp.transform.rotation = Quaternion.Euler(angles);
			yield return null;
		}
	}
}
