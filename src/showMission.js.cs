/*
 * Draws one mission row that slides in as x goes from 0 to 1, and slides out as exit takes it to 2
 * before destroying it. The 320-wide panel's left edge is at -320 when x is 0, at
 * system.or.x*0.5-160 when x is 1, and at system.or.x when x is 2.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class showMission : MonoBehaviour{

public Texture icon;
public string description;
public float exp;

public float x;
public int y;
public bool completed;

public Texture missionTex;
public Texture completedTex;

public Vector2 GUIPos;

public GameObject obj;

public void Start () {
StartCoroutine("showUp");
}
		
public IEnumerator showUp(){

	while(x<1){
	x+=system.deltaTime*2;
	if(x>1)
	x=1;
yield return null;
}
	
x=1;

}

public void immediatelyShowUp(){
x=1;
}
		
public IEnumerator exit(){
	while(x<2){
	x+=system.deltaTime*2;
	if(x>2)
	x=2;
yield return null;
}
	
x=2;

Destroy(this.gameObject);

}
		
public void OnGUI(){
float d=-0.5f;
// (int)-0.5f truncates toward zero, so the depth is 0.
GUI.depth=(int)d;
GUI.BeginGroup(system.scaleRect((int)(x*(system.or.x*0.5f+160)-320),y,320,48));

GUI.DrawTexture(system.scaleRect(0,0,320,48),missionTex);
system.text(system.scaleRect(40,5,272,38),description);
GUI.DrawTexture(system.scaleRect(12,12,24,24),icon);

// Screen position of the panel centre, refreshed on every GUI pass; emitParticle uses the latest
// value.
GUIPos=GUIUtility.GUIToScreenPoint(system.scaleRect(0,0,320,48).center);

if(completed)
GUI.DrawTexture(system.scaleRect(0,0,48,48),completedTex);

GUI.EndGroup();
}
		
public void setUp(Array ar){
// ar[6] holds the mission object whose icon, description and exp are copied here.
obj=ar[6] as GameObject;

icon=(obj.GetComponent(typeof(mission)) as mission).icon;
description=(obj.GetComponent(typeof(mission)) as mission).description;
exp=(obj.GetComponent(typeof(mission)) as mission).exp;
}

public void emitParticle(){
system.emitGUIParticle(GUIPos);
}
		
public void complete(){
completed=true;
}
		
public void setY(int i){
// Rows are 48 high with 1 unit of spacing; i=2 places the row at system.or.y*0.05+98.
y=(int)(system.or.y*0.05f+i*49);
}
		
}
