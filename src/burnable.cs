/*
 * Tracks a temperature for each object and turns it into burning, freezing and exploding. Heat
 * comes in through addHeat, is scaled by colour conductivity and oxygen, and is also summed per
 * colour. Update calls burn once temperature reaches lightingTemperature. burn picks a fire
 * colour, spawns the effects and starts burnToDeath, chainLight and a once-a-second emitHeat loop
 * that heats neighbours. burnToDeath runs deathTime down and calls die, which heats and pushes
 * burnables within explosionRange and destroys the object. Heat is ignored until release sets
 * released.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class burnable : MonoBehaviour {

	public GameObject spawner;
	public bool burning;
	public float temperature = 0f;
	public float lightingTemperature;
	public bool reported = false;
	public bool burner = false;
	public bool freezer = false;
	public	ParticleEmitter fire;
	public	float conductivity = 0.2f;
	public	bool ready = false;
	public	Collider thisCollider;
	public	GameObject model;
	
	public	ParticleEmitter ash;
	public UnityScript.Lang.Array fires = new UnityScript.Lang.Array();
	
	public	string color = "white";
	public	string fireColor = "";
	/// <summary>
	/// Each entry is a two-element array of colour string and summed float heat, filled by addColor
	/// and read by getBiggestColor.
	/// </summary>
	public UnityScript.Lang.Array colors = new UnityScript.Lang.Array();

	public ParticleEmitter smoke;
	public GameObject smokeBall;
	public int score;
	
	/// <summary>
	/// Set by the first die call so any later call returns at once.
	/// </summary>
	public bool deathLock = false;
	public bool released = false;
	public bool unburnable = false;
	public bool frozen;
	
	public GameObject ice;
	public GameObject iceObject;
	
	public GameObject missions;
	
	public Texture heatTex;
	public Texture heatRing;
	
	public float explosionForce = 30f;
	public float explosionHeat = 1f;
	public GameObject customExplosion;
	public float explosionRange = 4f;
	
	public GameObject coin;
	
	//fires
	public GameObject redFire;
	public GameObject greenFire;
	public GameObject blueFire;
	public GameObject cyanFire;
	public GameObject purpleFire;
	public GameObject yellowFire;
	public GameObject blackFire;
	public GameObject whiteFire;
		
	public Material redRing;
	public Material greenRing;
	public Material blueRing;
	public Material cyanRing;
	public Material purpleRing;
	public Material yellowRing;
	public Material blackRing;
	public Material whiteRing;
	
	public GameObject ring;
	public GameObject ringObject;
	public Material iceRing;
	
	/// <summary>
	/// Seconds of burning left; burnToDeath counts it down, and each explosion hit on a burning
	/// object subtracts its getCond value.
	/// </summary>
	public float deathTime = 5f;
	public GameObject deathLight;
	
	public GameObject fireFly;
	public bool gold = false;
	
	public Material giftSkin;
	
	public int heatNum;
	public Texture[] heatTextures;
	public float showHeatTex;
	public float heatSize;
	public string shapeType = "box";
	public GameObject heatIndicator;
	/// <summary>
	/// Cooldown between heat indicators: set to 0.3 after one spawns and run down in Update.
	/// </summary>
	public float heatIndicatorInterval;
	
	public GameObject burningGlow;
	public GameObject burningGlowObject;
	
	public GameObject litObject;
	
	public float collisionInterval;
	
	/// <summary>
	/// Held for 0.2 s by spawnFireFly, so at most one firefly spawns in that window.
	/// </summary>
	public bool fireFlyLock;

	public void Start () {
		if(superBouncy.on)collider.material = system.bouncyMaterial;
		if(getIcy.on)collider.material = system.icyMaterial;
		spawner = GameObject.Find("spawner");
		if(burner == true){
			// At 110% of the threshold, Update's burn check also holds each frame, and burn's
			// early return keeps it from restarting.
			temperature = lightingTemperature*1.1f;
			burn ();
		}
		if(freezer == true)freeze ();
		// Parts under a breakable parent start as reported.
		if(transform.parent && transform.parent.GetComponent("breakable")){
			reported = true;
		}
		model.renderer.material.SetColor("_TintColor",Color.white*0.5f);
		
		thisCollider = this.gameObject.collider;
		
		ash = (ParticleEmitter)Instantiate(system.ash,transform.position,Quaternion.identity);
		ash.transform.parent = transform;
		
		if(getGiftSkin.on){
			if(giftSkin) model.renderer.material = giftSkin;
		}
		model.renderer.material.SetColor("_Color",new Color(1,1,1,1));
		smoke = (Instantiate(system.smoke,transform.position + Vector3.forward*-1,Quaternion.identity) as GameObject).particleEmitter;
		smoke.transform.parent = transform;
		// Smoke starts off; addHeat scales it with temperature from then on.
		smoke.minEmission = 0;
		smoke.maxEmission = 0;
		
		GameObject shadw = (Instantiate(system.roundShadow,transform.position,Quaternion.identity) as GameObject);
		shadw.transform.parent = transform;
		
		missions = GameObject.Find("missions");
	}
	
	public void OnGUI(){
		Vector2 pos;
		pos = Camera.main.WorldToScreenPoint(transform.position);
		// Screen points have their origin at the bottom left and GUI rects at the top left, so y
		// is flipped.
		pos.y = Screen.height - pos.y;
		if(heatVisualizer.on){
			// The inner texture grows with heat inside a fixed ring: temperature 5 of a threshold
			// of 10 gives part 0.5, so it is drawn at half the ring's size, centred.
			float part = Mathf.Clamp01(temperature/lightingTemperature);
			int size = (int)(30*system.scale);
			GUI.DrawTexture(new Rect(pos.x-size*0.5f,pos.y-size*0.5f,size,size),heatRing);
			GUI.DrawTexture(new Rect(pos.x-size*0.5f*part,pos.y-size*0.5f*part,part*size,part*size),heatTex);
		}
	}
	/// <summary>
	/// Returns how strongly heat of colour c2 passes into an object of colour c1. White on either
	/// side or a matching colour gives 1.5, and ice heat gives 0.5. The two mixes listed for each
	/// colour give 0.6, e.g. red takes 0.6 from purple or yellow. Any other pair among the six
	/// colours gives 0.02, as does a black object, e.g. ("red","blue") and ("black","red") are both
	/// 0.02. An unlisted c1 gives 0.12, and an empty or null c1 gives 0 with a warning.
	/// </summary>
	public float getCond(string c1, string c2){
		float cnd;
		if(c1 == "white" || c2 == "white"){ cnd = 1.5f;}else if(c2 == "ice"){ cnd = 0.5f;}else{
			float ret = 0.02f;
			float mix = 0.6f;
			if(c2 == c1){ ret = 1.5f;}
			else if(c1 == "red") { if(c2 == "purple" || c2 == "yellow") ret = mix; }
			else if(c1 == "blue") { if(c2 == "purple" || c2 == "cyan") ret = mix; }
			else if(c1 == "green") { if(c2 == "yellow" || c2 == "cyan") ret = mix; }
			else if(c1 == "cyan") { if(c2 == "blue" || c2 == "green") ret = mix; }
			else if(c1 == "purple") { if(c2 == "blue" || c2 == "red") ret = mix; }
			else if(c1 == "yellow") { if(c2 == "green" || c2 == "red") ret = mix; }
			else if(c1 != "black"){ret = 0.12f;}
			
			if(c1 == ""||c1 == null || c1.Length < 0){
				Debug.LogWarning("UNKNOWN FIRE COLOR:" + c1);
				ret = 0;
			}
			cnd = ret;
		}
		return cnd;
	}
	/// <summary>
	/// Heat is h × getCond × conductivity. Positive heat is further scaled by 1/speedCoefficient
	/// and (steppedOxygen/100)², negative heat only by 1/speedCoefficient. Example: h 10, red into
	/// red, conductivity 0.2 gives heat 3; at oxygen 50 and speed coefficient 1, temperature rises
	/// by 0.75. Ice heat has no effect on a frozen object, and a burning object only has its smoke
	/// turned off.
	/// </summary>
	public void addHeat(float h, string col){
		if(!released) return;
		if(col == "ice" && frozen){ return;}
		if(!burning){
			float c = getCond(color,col);
			float heat = h*c * conductivity;
			// Any positive heat below 1 is raised to 1, so weak sources still warm the object.
			if(heat < 1 && heat > 0)heat = 1;
			if(heat>0)temperature += heat*(1/system.speedCoefficient) * Mathf.Pow(system.steppedOxygen*0.01f,2);
			else temperature += heat*(1/system.speedCoefficient);
			// The colour total gets the heat before the oxygen scaling.
			addColor(col,heat);
			StartCoroutine(spawnFireFly(col,heat));
			// Smoke follows the share of the threshold reached before clamping, e.g. halfway gives
			// an emission of 3.5.
			float s = (temperature+0.0001f)/lightingTemperature;
			smoke.minEmission = 7*s;
			smoke.maxEmission = 7*s;
			// The lower bound is the freeze point Update checks, and the upper bound equals the
			// threshold, so reaching it triggers burn.
			temperature = Mathf.Clamp(temperature,lightingTemperature*-0.5f, lightingTemperature);
		
		
			if(heatIndicatorInterval <= 0 && system.flareOn){
				GameObject hi = (GameObject)Instantiate(heatIndicator,transform.position,Quaternion.identity);
				hi.SendMessage("setColor",col);
				// Indicator size runs from 0.2 at zero heat to 1.0 at heat 100 and above.
				hi.SendMessage("setSize",Mathf.Clamp(heat/100*0.8f+0.2f,0.2f,1.0f));
				hi.SendMessage("go");
				heatIndicatorInterval = 0.3f;
			}
		}else{
			smoke.minEmission = 0;
			smoke.maxEmission = 0;
		}
	
	}
	/// <summary>
	/// Variant that die uses for explosions. Its minimum is 0.1 instead of 1. It has no frozen
	/// check, firefly or clamp. On a burning object it shortens deathTime instead.
	/// </summary>
	public void addHeat(float h, string col, bool b){
		if(!released) return;
		//damage
		if(!burning){
			float c = getCond(color,col);
			float heat = h*c * conductivity;
			if(heat < 0.1f && heat >0)heat = 0.1f;
			if(heat>0)temperature += heat*(1/system.speedCoefficient) * Mathf.Pow(system.steppedOxygen*0.01f,2);
			else temperature += heat*(1/system.speedCoefficient);
			addColor(col,heat);
			
			float s = (temperature+0.0001f)/lightingTemperature;
			smoke.minEmission = 7*s;
			smoke.maxEmission = 7*s;
			
			
			if(heatIndicatorInterval <= 0 && system.flareOn){
				GameObject hi = (GameObject)Instantiate(heatIndicator,transform.position,Quaternion.identity);
				hi.SendMessage("setColor",col);
				hi.SendMessage("setSize",Mathf.Clamp(heat/100*0.8f+0.2f,0.2f,1.0f));
				hi.SendMessage("go");
				heatIndicatorInterval = 0.3f;
			}
		}else{
			deathTime -= 1*getCond(color,col);
			// Delayed by 0.1 s; die cancels pending calls and its deathLock stops repeats.
			if(deathTime < 1)Invoke("die",0.1f);
			smoke.minEmission = 0;
			smoke.maxEmission = 0;
		}
	}
	/// <summary>
	/// Uncoloured heat counts as white, which conducts at 1.5 into any object.
	/// </summary>
	public void addHeat(float h){ addHeat(h,"white"); }
	/// <summary>
	/// Single-argument form taking an array of heat and colour.
	/// </summary>
	public void addHeat(UnityScript.Lang.Array a){ addHeat((float)a[0],(string)a[1]); }
	public IEnumerator spawnFireFly(string col, float t){
		if(!system.fireFlyOn) yield break;
		if(fireFlyLock) yield break;
		fireFlyLock = true;
		GameObject fly = (GameObject)Instantiate(fireFly, transform.position- Vector3.forward,Quaternion.identity);
		// Emission grows with heat: t 20 gives 4 per side.
		fly.particleEmitter.minEmission = 3*(t/20) + 1;
		fly.particleEmitter.maxEmission = 3*(t/20) + 1;
		
		fly.SendMessage("setColor",col);
		yield return new WaitForSeconds(0.2f);
		fireFlyLock = false;
	}
	/// <summary>
	/// The burn check comes first. A burning object is not cooled. Unburnt positive temperature
	/// drops 0.3 per second. At −0.5× the threshold the object freezes, and any positive
	/// temperature thaws it.
	/// </summary>
	public void Update () {
		if(temperature >= lightingTemperature){
			burn ();
		}
		
		//natural cooling
		if(temperature > 0 && !burning)temperature -= Time.deltaTime*0.3f;
		if(temperature <= lightingTemperature*-0.5f && !frozen)freeze();
		if(temperature > 0 && frozen)unfreeze();
		
		// Objects beyond 50 units on x or y are destroyed.
		if(Mathf.Abs(transform.position.x) > 50 || Mathf.Abs(transform.position.y) > 50)Destroy(gameObject);
		
		if(showHeatTex > 0)showHeatTex -= Time.deltaTime;
		if(heatIndicatorInterval > 0)heatIndicatorInterval-=Time.deltaTime;
	}
	/// <summary>
	/// Before release it retries every second. After release it cancels pending calls so only one
	/// schedule exists, heats non-burning burnables within radius 2, then schedules itself again.
	/// Falloff is 10·(1 − d/3)², e.g. 2.5 at distance 1.5, times this object's temperature. A
	/// frozen object's temperature is negative, so it cools neighbours. The loop stops when
	/// system.incinerating is false.
	/// </summary>
	public void emitHeat(){
		if(!system.incinerating)return;
		if(!released) Invoke("emitHeat",1);
		else {
			CancelInvoke ("emitHeat");
			Collider[] col;
			col = Physics.OverlapSphere(transform.position, 2);
			foreach(Collider other in col){
				if(other.gameObject.GetComponent(typeof(burnable)) && !((burnable)other.gameObject.GetComponent(typeof(burnable))).burning){
					float dist = (transform.position - other.transform.position).magnitude;
					float falloff = 1 - dist/3;
					if(falloff < 0)falloff = 0;
					falloff = Mathf.Pow(falloff*10,2)*0.1f;
					float heat;
					if(frozen)heat = (temperature)*falloff;
					else heat = (temperature)*falloff;
					((burnable)other.gameObject.GetComponent(typeof(burnable))).addHeat(heat,fireColor);
				}
			}
			Invoke("emitHeat",1);
		}
	}
	/// <summary>
	/// Called once, 0.1 s after ignition. It uses the same falloff as emitHeat, doubled and, unless
	/// frozen, scaled by steppedOxygen/100. It reaches every burnable in range, including burning
	/// ones.
	/// </summary>
	public void chainLight(){
		if(!system.incinerating)return;
		Collider[] col;
		col = null;
		col = Physics.OverlapSphere(transform.position, 2);
		foreach(Collider other in col){
			if(other.gameObject.GetComponent("burnable")){
				float dist = (transform.position - other.transform.position).magnitude;
				float falloff = 1 - dist/3;
				if(falloff < 0)falloff = 0;
				falloff = Mathf.Pow(falloff*10,2)*0.1f;
				float heat;
				if(frozen)heat = (temperature)*falloff;
				else heat = (temperature)*falloff*system.steppedOxygen*0.01f;
				((burnable)other.gameObject.GetComponent(typeof(burnable))).addHeat(heat*2,fireColor);
			}
		}
	}
	public void extinguish(){
		Destroy(fire);
		Destroy(ringObject);
		if(burningGlow) Destroy(burningGlow);
		
		burning = false;
		CancelInvoke ("emitHeat");
		// Resetting temperature keeps Update from relighting the object at once.
		temperature = 0;
	}
	public void freeze(){
		// The ring is removed even when already frozen.
		if(ringObject) Destroy(ringObject);
		if(frozen)return;
		temperature = lightingTemperature*-0.5f;
		if(!ice){
			ice = (GameObject)Instantiate(iceObject,transform.position,Quaternion.identity);
			ice.transform.parent = transform;
		}
		burning = false;
		
		frozen = true;
		// emitHeat sends its heat with this colour, which conducts at 0.5 into any object.
		fireColor = "ice";
		emitHeat();
		
		GameObject f = null;
		// An emitter still set gives way to the ice fire, as burn replaces one with its own.
		if(fire) Destroy(fire);
		f = (GameObject)Instantiate(system.iceFire,transform.position+Vector3.forward*0.5f,Quaternion.identity);
		f.transform.parent = transform;
		
		if(getHeatRing.on){
			ringObject = (GameObject)Instantiate(ring,transform.position+Vector3.forward*1.3f,Quaternion.identity);
			ringObject.renderer.material = iceRing;
			ringObject.transform.parent = transform;
		}
		fire = f.particleEmitter;
		fire.minEmission = 10;
		fire.maxEmission = 10;
		Debug.Log("freeze");
	}
	public void unfreeze(){
		if(ringObject) Destroy(ringObject);
		if(ice) Destroy(ice);
		if(fire) Destroy(fire);
		frozen = false;
		// Stops the emitHeat loop that freeze started.
		CancelInvoke("emitHeat");
		Debug.Log("unfreeze");
	}
	
	public void burn(){
		// The guard makes repeated calls from Update harmless.
		if(burning)return;
			GameObject.Find("spawner").SendMessage("lit");
		if(fire) Destroy(fire);
		if(ringObject) Destroy(ringObject);
		if(burningGlow) Destroy(burningGlow);
		
		frozen = false;
		if(ice) Destroy(ice);
		SE.play("lit");
		fires.Clear();
		burning = true;
		
		GameObject fireObject = null;
		Material ringMaterial = null;
		string cl = null;
		
		
		
		// A white object takes the colour it was heated with most, e.g. 3 red and 5 blue gives
		// blue. Other objects burn in their own colour.
		if(color == "white"){
			cl = getBiggestColor();
			ringMaterial = whiteRing;
		}else cl = color;
		
		fireColor = cl;
		if(cl == "red") {ringMaterial = redRing; fireObject = redFire;}
		else if(cl == "blue") {ringMaterial = blueRing; fireObject = blueFire;}
		else if(cl == "green") {ringMaterial = greenRing; fireObject = greenFire;}
		else if(cl == "black") {ringMaterial = blackRing; fireObject = blackFire;}
		else if(cl == "yellow") {ringMaterial = yellowRing;fireObject = yellowFire;}
		else if(cl == "purple") {ringMaterial = purpleRing;fireObject = purpleFire;}
		else if(cl == "cyan") {ringMaterial = cyanRing;fireObject = cyanFire;}
		else fireObject = whiteFire;
		
		burningGlow = (GameObject)Instantiate(burningGlowObject,transform.position,Quaternion.identity);
		burningGlow.transform.parent = transform;
		Quaternion glowRotation = burningGlow.transform.localRotation;
		// Zeroing the local rotation lines the glow up with the object.
		glowRotation.eulerAngles = Vector3.zero;
		burningGlow.transform.localRotation = glowRotation;
		burningGlow.SendMessage("setColor",fireColor);
		
		//flare
		if(system.flareOn){
			GameObject lo = (GameObject)Instantiate(litObject,transform.position,Quaternion.identity);
			lo.SendMessage("setColor",fireColor);
			lo.SendMessage("setSize",1);
			lo.SendMessage("go");
		}
		
		if(getHeatRing.on){
			ringObject = (GameObject)Instantiate(ring,transform.position+Vector3.forward*1.3f,Quaternion.identity);
			ringObject.renderer.material = ringMaterial;
			ringObject.transform.parent = transform;
		}
		GameObject f = (GameObject)Instantiate(fireObject,transform.position+Vector3.forward*0.5f,Quaternion.identity);
		
		f.transform.parent = transform;
		
		fire = f.particleEmitter;
		fire.minEmission = 3;
		fire.maxEmission = 3;
		
		// Order after lighting: burn-down now, neighbour lighting after 0.1 s, the repeating heat
		// loop after 1 s.
		StartCoroutine(burnToDeath());
		Invoke("chainLight",0.1f);
		
		Invoke("emitHeat",1);
		
	}
	
	/// <summary>
	/// Set while burnToDeath runs so a second start exits.
	/// </summary>
	public bool burningToDeath = false;
	/// <summary>
	/// Each frame deathTime drops by deltaTime/speedCoefficient while the model darkens from 1.52
	/// toward 0.02 of full colour. Fire size and emission follow oxygen. A death light appears once
	/// 3 s remain, e.g. 2 s in with deathTime 5. If extinguished, the loop ends without die.
	/// </summary>
	public IEnumerator burnToDeath(){
		if(burningToDeath)yield break;
		burningToDeath = true;
		float ini = deathTime;
		bool deathLightSpawned = false;
		while(deathTime > 0 && burning){
			float r = deathTime/ini;
			deathTime -= Time.deltaTime*  (1/system.speedCoefficient);
			model.renderer.material.SetColor("_Color",new Color(r*1.5f+0.02f,r*1.5f+0.02f,r*1.5f+0.02f,1));
			fire.minEmission = system.steppedOxygen*0.1f + 1;
			fire.maxEmission = system.steppedOxygen*0.1f + 1;
			fire.minSize = (system.steppedOxygen)*0.01f*1+0.2f;
			fire.maxSize = (system.steppedOxygen)*0.01f*1.5f+0.2f;
			system.burning = 20;
			
			if(deathTime <= 3 && !deathLightSpawned){
				deathLightSpawned = true;
				GameObject d = (GameObject)Instantiate(deathLight,transform.position+Vector3.forward*0.5f,Random.rotation);
				d.SendMessage("setColor",fireColor);
				d.transform.parent = transform;
			}
			yield return null;
		}
		if(burning)die();
		burningToDeath = false;
	}
	
		public void addColor(string c, float h){
		bool found = false;
		if(!system.certifyColor(c)){Debug.LogWarning("unknownColor");return;}
		for(int i = 0;i < colors.length;i++){
			UnityScript.Lang.Array a = new UnityScript.Lang.Array();
			a = (UnityScript.Lang.Array)colors[i];
			// Entries are array references, so adding into a[1] updates the stored total.
			if(object.Equals(a[0],c)){
				a[1] = h+(float)a[1];
				found = true;
			}
		}
		if(found) return;
		colors.Add(new UnityScript.Lang.Array(new object[]{c,h}));
	}
	public string getBiggestColor(){
		float biggest = 0;
		string col = color;
		for(int i = 0;i < colors.length;i++){
			UnityScript.Lang.Array a = new UnityScript.Lang.Array();
			a = (UnityScript.Lang.Array)colors[i];
			// Only strictly greater totals win, and biggest starts at 0. If every total is zero or
			// negative, the object's own colour is used.
			if((float)a[1] <= biggest)continue;
			biggest = (float)a[1];
			col = (string)a[0];
		}
		// An invalid winner falls back to white.
		if(col == null || col.Length < 0) col = "white";
		
		if(!system.certifyColor(col)){
			Debug.LogWarning("unknownColor");
			col = "white";
		}
		return col;
	}	
	public void die(){
		// Cancelling first stops a pending die from addHeat.
		CancelInvoke("die");
		if(deathLock)return;
		deathLock = true;
		if(transform.parent && transform.parent.GetComponent("breakable")){
			// Dying breaks a breakable parent apart.
			transform.parent.gameObject.SendMessage("breakApart");
		}
		SE.play("impact",transform.position,true);
		GameObject e = (GameObject)Instantiate(system.ashExplosion,transform.position + Vector3.forward*-1,Quaternion.identity);
		e.SendMessage("setColor",fireColor);
		if(customExplosion){
			GameObject ce = (GameObject)Instantiate(customExplosion,transform.position+Vector3.forward*-1,Quaternion.identity);
		}
		
		GameObject sc = (GameObject)Instantiate(system.showScore,transform.position,Quaternion.identity);
		sc.SendMessage("setScore",score);
		Debug.Log(gameObject.name + "is dead s:"+score);
		int a = 0;
		// Drops one coin per score point.
		for(a = 0;a < score;a++){
			 Instantiate(coin,transform.position,Quaternion.identity);
		}
		Collider[] col;
		Transform trans = null;
		trans = transform;
		col = Physics.OverlapSphere(trans.position, explosionRange);
		foreach(Collider other in col){
			if(other.gameObject.GetComponent("burnable")){
				float dist = (trans.position - other.transform.position).magnitude;
				// Falloff is 1 − d/(range+1): at range 4 and distance 2 it is 0.6, then scaled by
				// temperature, oxygen and explosionHeat.
				float heat = temperature*Mathf.Clamp01(1-dist/(explosionRange+1))*system.steppedOxygen*0.01f * explosionHeat;
				((burnable)other.gameObject.GetComponent(typeof(burnable))).addHeat(heat,fireColor,true);
				// other − self points away from the blast, so farther objects are pushed harder.
				other.rigidbody.AddForce((trans.position-other.transform.position)*-1 * explosionForce);
			}
		}
		
		GameObject.Find("spawner").SendMessage("death");
		missions.BroadcastMessage("death",color,SendMessageOptions.DontRequireReceiver);
		// Shake scales with force: 30 gives 0.1125.
		Camera.main.SendMessage("shake",explosionForce*0.00375f);
		Destroy(gameObject);
	}
	
	public void release(){
		released = true;
	}
}
