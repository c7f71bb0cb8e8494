/*
 * Reports whether its trigger is clear of burnables and walls while on.
 */
using UnityEngine;

[System.Serializable]
public class checker : MonoBehaviour {
	
	
	public bool okay;
	public int count;
	public string shape;
	
	public bool on = false;
	// Use this for initialization
	public void Start () {
	
	}
	public void FixedUpdate () {
		if(count > 0)count -= 1;
		else okay = true;
	}
	public void OnTriggerStay(Collider other){
		if(on){
			if(other.gameObject.GetComponent("burnable") || other.gameObject.GetComponent("wall")){
				okay = false;
				// okay comes back two physics steps after contact ends.
				count = 2;
			}
		}
	}
}
