/*
 * A short-lived heat carrier: it destroys itself after one second unless it first touches a
 * burnable that is not burning, which it heats before vanishing.
 */
using UnityEngine;

[System.Serializable]
public class heatParticle : MonoBehaviour {

	public float temperature;
	
	public Collider ignoreCollider;


	// Use this for initialization
	public virtual void Start () {
		
		Destroy(this.gameObject,1);
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.GetComponent("burnable")){
			burnable target = (burnable)other.GetComponent("burnable");
			// Burning targets are skipped, so the particle passes through them and keeps its heat
			// for another target.
			if(!target.burning){
				other.gameObject.SendMessage("addHeat",temperature);	
				Destroy(this.gameObject);
			}
		}
		
	}
	
	public virtual void setTemperature(int t){
		temperature = t;
	}

}
