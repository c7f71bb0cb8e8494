/*
 * Gives a burning parent body a downward relative force, a random torque that keeps changing, and
 * a flickering flame. While burning, it heats other bodies in contact that are not yet burning,
 * with a cooldown between heatings.
 */
using UnityEngine;

[System.Serializable]
public class gasFire : MonoBehaviour {

	public GameObject par;
	public burnable b;
	public GameObject model;
	public Vector3 iniScale;
	public float wait;
	public bool emitted;
	public Material[] fireMat;
	public Material fm;
	public float to;
	public float tot; //torque target
	
	// Use this for initialization
	public void Start () {
		b = (burnable) par.GetComponent(typeof(burnable));
		model.renderer.enabled = false;
		iniScale = model.transform.localScale;
		// Only red, green and blue choose a material from fireMat.
		if(b.color == "red") fm = fireMat[0];
		else if(b.color == "green") fm = fireMat[1];
		else if(b.color == "blue") fm = fireMat[2];
		model.renderer.material = fm;
		Invoke("changeT", 1);
	}
	
	// Update is called once per frame
	public void Update () {
		if(b.burning)
		{
			par.rigidbody.AddRelativeForce(Vector3.up * -2000 * Time.deltaTime);
			// The torque moves toward the target at 100 per second, so a target change ramps in
			// smoothly instead of jumping.
			to = Mathf.MoveTowards(to, tot, Time.deltaTime * 100);
			par.rigidbody.AddRelativeTorque(Vector3.forward * to);
			if(!model.renderer.enabled)  model.renderer.enabled = true;
			model.transform.localScale = new Vector3(iniScale.x * Random.Range(0.8f, 1.0f), iniScale.y * Random.Range(0.8f, 1.0f), 1);
			if(wait > 0)  wait -= Time.deltaTime;			
		}
	}
	
	public void changeT()
	{
		CancelInvoke("changeT");
		// Integer Random.Range picks a target from -300 to 299. It is re-picked every second.
		tot = Random.Range(-300, 300);
		Invoke("changeT", 1);
	}
	
	public void OnTriggerStay(Collider c)
	{
		// Heats only while the bottle burns, only bodies not yet burning, and only when the cooldown
		// has run out.
		if(b.burning && wait <= 0 && c.gameObject.GetComponent(typeof(burnable)) && !((burnable) c.gameObject.GetComponent(typeof(burnable))).burning)
		{
			((burnable) c.gameObject.GetComponent(typeof(burnable))).addHeat(50, b.fireColor);
			emitted = true;
		}
	}
	
	/// <summary>
	/// The cooldown is started here, after the frame's trigger callbacks, so every contact in the
	/// same frame still gets heat before wait becomes 0.5.
	/// </summary>
	public void LateUpdate()
	{
		if(emitted)
		{
			wait = 0.5f;
			emitted = false;
		}
	}
}
