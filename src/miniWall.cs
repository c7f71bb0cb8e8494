/*
 * Makes an object jitter about its start position: shake lifts it up to 0.2 units at random
 * intervals, Update eases it back at one unit per second, and larger rolls spawn fire and queue an
 * explosion sound that plays only while on is set.
 */
using UnityEngine;

[System.Serializable]
public class miniWall : MonoBehaviour {

	public Vector3 iniPos;
	public Vector3 iniSc;
	
	public GameObject fire;
	
	public bool on;

	public void Start () {
		iniPos = transform.position;
		iniSc = transform.localScale;
		
		Invoke("shake",Random.Range(0.5f,1.5f));
	}
	
	public void Update () {
		if( iniPos != transform.position ) transform.position = Vector3.MoveTowards(transform.position,iniPos,Time.deltaTime);
	}
	
	public void shake(){
		// Cancelling first keeps a single pending shake.
		CancelInvoke("shake");
		
		float roll;
		roll = Random.value;
		
		transform.position = iniPos + new Vector3(0,roll * 0.2f,0);
		// Rolls above 0.6 come up 40% of the time.
		if( roll > 0.6f ){
			Invoke("explosion",0.5f);
			Instantiate( fire, transform.position + Vector3.forward + Vector3.up * 0.3f ,Quaternion.identity);
		}
		
		Invoke("shake",Random.Range(0.2f,2f));
	}
	
	public void explosion(){
		if( !on ) return;
		SE.play("explosionRev");
		
	}
}
