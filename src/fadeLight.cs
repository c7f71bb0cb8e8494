/*
 * Dims this light linearly from its starting intensity over time seconds, and drops its flare when
 * system.flareOn is off; with time 2, intensity halves after 1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fadeLight : MonoBehaviour
{
	public float time = 2;
	public float initialTime;
	public float initialIntensity;
	
	public virtual void Start()
	{
		if(!system.flareOn)light.flare = null;
		initialTime = time;
		initialIntensity = light.intensity;
		StartCoroutine_Auto(go());
	}
	
	public virtual IEnumerator go()
	{
		for(; ((time>0));) {
			light.intensity = ((time/initialTime)) * initialIntensity;
			time -= Time.deltaTime;
			yield return null;
        }
	}
}
