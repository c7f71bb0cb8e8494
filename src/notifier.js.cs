/*
 * Shows a sliding notice card with the icon and text passed from missions.notify, then removes
 * itself. go raises y from 0 to 1 over about a second, holds for 1.5 seconds, lowers it again and
 * destroys the object, which ends the wait in missions.notify.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class notifier : MonoBehaviour{

public Texture icon;
public string description;
public Texture paperTex;

public float y;

		

public void Start () {
StartCoroutine("go");
}

/// <summary>
/// ar[1] is the description text and ar[2] the icon.
/// </summary>
public void setUp(Array ar){
icon=ar[2] as Texture;
description=ar[1] as string;
}


public IEnumerator go(){

while(y<1){
y+=Time.deltaTime*1;
yield return null;
}

yield return new WaitForSeconds(1.5f);

while(y>0){
y-=Time.deltaTime*1;
yield return null;
}

Destroy(this.gameObject);

}
	
public void OnGUI(){

// go also runs on scaled time, so while time is stopped the card neither moves nor draws.
if(Time.timeScale==0)
return;

float baseScale=0.6f;

// At y=1 the card sits 48 units (80*0.6) above system.or.y and 360 units left of system.or.x.
GUI.BeginGroup(system.scaleRect((int)(system.or.x-600*baseScale),(int)(system.or.y-y*80*baseScale),(int)(400*baseScale),(int)(80*baseScale)));

GUI.DrawTexture(system.scaleRect(0,0,(int)(400*baseScale),(int)(80*baseScale)),paperTex);

system.text(system.scaleRect((int)(70*baseScale),(int)(10*baseScale),(int)(320*baseScale),(int)(70*baseScale)),description);

GUI.DrawTexture(system.scaleRect((int)(15*baseScale),(int)(15*baseScale),(int)(50*baseScale),(int)(50*baseScale)),icon);

GUI.EndGroup();

}
		
}
