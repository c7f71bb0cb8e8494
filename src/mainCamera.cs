/*
 * Camera shake: shake knocks the camera off its starting position by a random offset, and Update
 * pulls it back with a velocity capped at 1.5 units per second. Both do nothing while
 * system.shakyOn is off.
 */
using UnityEngine;

[System.Serializable]
public class mainCamera : MonoBehaviour {

	public float shakeNum;
	
	public bool shaking;
	
	public Vector3 iniPos;
	
	public Vector3 force;


	public virtual void Start () {
		iniPos = transform.position;
	}
	
	public virtual void shake (float f) {
		if(!system.shakyOn)return;
		// The offset is 0.7 × f long.
		transform.position = transform.position + Random.rotation.eulerAngles.normalized * 0.7f * f;
	}

	public virtual void Update () {
		if(!system.shakyOn)return;
		
		if(transform.position!=iniPos){
		
			// The old force decays by 2 per second while a pull proportional to the offset from
			// iniPos is added.
			force = Vector3.MoveTowards(force,Vector3.zero,Time.deltaTime*2) + (iniPos - transform.position) * Time.deltaTime * 100;
						
			if(force.magnitude>1.5f){
				force=force.normalized * 1.5f;
			}
			
			transform.position = transform.position + force*Time.deltaTime;
			
		}
	}

}
