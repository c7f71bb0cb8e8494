/*
 * A block of ice with a temperature expected below zero that warms each frame, fades as it warms
 * and is destroyed with an ash burst once above zero. Incoming addHeat calls warm it faster.
 * Burnable objects it touches receive heat scaled by its temperature, so cold ice sends them
 * negative heat. Start records the starting temperature, which Update uses as the scale for
 * fading.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ice : MonoBehaviour {

	public GameObject spawner;
	
	public bool burning;
	public float temperature;
	public float conductivity = 0.2f;
	public bool reported;
	public bool burner;
	
	public Array burningPoints = new Array();
	
	public bool ready;
	
	public Collider thisCollider;
	
	public GameObject model;
	
	public ParticleEmitter ash;
	
	public float initialTemperature;


	public virtual void Start () {
		spawner = GameObject.Find("spawner");
		// Ice inside a breakable parent starts out marked as reported.
		if(transform.parent && transform.parent.GetComponent("breakable")){
			reported = true;
		}
		

		// Collects child transforms named burningPoint; emitHeat picks one at random as the centre
		// of its heat sphere.
		foreach(Transform c in transform){
			if(c.gameObject.name=="burningPoint"){			
				burningPoints.Add(c);
				
				Debug.Log("abp");
			
			}
		}
		
		model.renderer.material.SetColor("_TintColor",Color.white * 0.5f);
		
		thisCollider = gameObject.collider;
		
	  // Parented to the ice so the ash emitter follows the block and is destroyed with it.
	  ash =  (ParticleEmitter)Instantiate(system.ash,transform.position,Quaternion.identity);
		ash.transform.parent = transform;
		
		// Saved before any warming so Update can scale emission and tint by temperature /
		// initialTemperature.
		initialTemperature = temperature;
		
	}
	
	public virtual void OnCollisionStay (Collision col) {
		foreach(ContactPoint contact in col.contacts){
			if(contact.otherCollider.gameObject.GetComponent("burnable")){
				// Heat per contact per physics step: temperature -10, conductivity 0.2 and
				// fixedDeltaTime 0.02 send -0.4.
				contact.otherCollider.gameObject.SendMessage("addHeat",(temperature*conductivity*Time.fixedDeltaTime*10));
        Debug.Log("ice" + temperature);
			}
		}
	}

	public virtual void addHeat (object ar) {
		Array a= new Array();
		a = (Array)ar;
		// Only the first element is used, read as an integer.
		int heat = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(a[0]);
		
		temperature += heat * conductivity;
		
		if(temperature>0){
			die();
		}
	}
	public virtual void Update () {
		temperature += Time.deltaTime * 1;
		// Melts at zero, as addHeat does, before the ratio below turns negative.
		if(temperature>0){
			die();
			return;
		}
		
		float r;
		// Example: initial -20 and current -5 give r 0.25, so emission 5 and tint alpha 0.25.
		r = temperature / initialTemperature;
		
		ash.minEmission = r * 20;
		ash.maxEmission = r * 20;
		model.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,1 * r));
	}
	
	public virtual void emitHeat () {
		// Clears any pending call so only one emitHeat chain repeats, once per second through the
		// Invoke at the end.
		CancelInvoke("emitHeat");
		Collider[] targets = new Collider[0];
		
		Transform burningPoint;
		burningPoint = (Transform)burningPoints[Random.Range(0,burningPoints.length)];
		
		targets = Physics.OverlapSphere(burningPoint.position,3);
		
		foreach(Collider target in targets){
			if(target.gameObject.GetComponent("burnable")){
				var distance= (burningPoint.position-target.transform.position).magnitude;
				// Heat falls off linearly over the 3-unit radius: a target at distance 1.5 gets
				// half the temperature.
				target.gameObject.SendMessage("addHeat",new Array(temperature * (1-distance/3),"black"));
				
				
			}
		}
		
		Invoke("emitHeat",1);
	}
	
	public virtual void die () {
		Instantiate(system.ashExplosion,transform.position,Quaternion.identity);
		Destroy(this.gameObject);
	}

}
