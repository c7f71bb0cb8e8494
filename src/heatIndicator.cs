/*
 * A short-lived heat marker. It is tinted by colour name and scaled evenly, then fades out over
 * half a second and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class heatIndicator : MonoBehaviour {
	public Material mat;
	public Material matB;
	public bool black;
	public float life;
	public float size;
	public GameObject model;
	
	public void setColor(string s)
	{
		var c = new Color();
		c = system.stringToColor(s);
		if(s=="black")
		{
			model.renderer.material = matB;
			black = true;
		}else
		model.renderer.material.SetColor("_TintColor", c);
		life = 0.5f;
	}
	
	public void setSize(float newSize)
	{
		size = newSize;
		transform.localScale = Vector3.one * newSize; 
	}
	
	/// <summary>
	/// Alpha follows life, so it starts at 0.5 and falls to 0 over 0.5 s. Black markers skip the
	/// fade but are still destroyed.
	/// </summary>
	public IEnumerator go()
	{
		while(life>0)
		{
			life -= Time.deltaTime;
			if(!black)
			{
				var mc = model.renderer.material.GetColor("_TintColor");
				mc.a = Mathf.Clamp01(life);
				model.renderer.material.SetColor("_TintColor", mc);
			}
			yield return null;
		}
		Destroy(gameObject);
	}
}
