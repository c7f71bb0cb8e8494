/*
 * Shows a coin, a plus sign and point as a GUI popup that rises 50 units over about one second
 * before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class showCoin : MonoBehaviour {
	public int point;
	public Texture coinTex;
	public Texture plusTex;
	
	public float y;
	
	public void Start () {
		StartCoroutine(go());
	}
	
	public IEnumerator go () {
		while(y < 1) {
			y += Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
	
	public void OnGUI () {
		GUI.depth = -2;
		
		// The group moves up by y*50 as go raises y from 0 to 1.
		GUI.BeginGroup(system.scaleRect((int)(system.or.x*0.5f-150),(int)(system.or.y*0.5f-50-y*50),500,100));
		GUI.DrawTexture(system.scaleRect(0,0,100,100),coinTex);
		GUI.DrawTexture(system.scaleRect(70,20,60,60),plusTex);
		system.showNumberL(system.scaleRect(130,10,400,80),point);
		
		GUI.EndGroup();
	}
}
