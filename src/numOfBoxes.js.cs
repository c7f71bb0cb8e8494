/*
 * Box-destruction mission: every death message counts one box whatever its colour, and reaching
 * max sends complete once.
 */
using UnityEngine;
[System.Serializable]
public class numOfBoxes : MonoBehaviour {
public int num;
public int max;
public bool completed;//otherwise stuff gets screwed up
	
public void Start () {
}
		
public void death(string c){
if(completed)
return;

num++;
setDesc();

if(num>=max){
SendMessage("complete");
// completed stops later deaths from counting or sending complete again until reset.
completed=true;
}

}
		
public void setCount(float c){
// Example: c=4.1 gives floor(4.92)=4, so max is 40.
max=Mathf.FloorToInt(c*1.2f)*10;

setDesc();
}
		
public void setDesc(){
	string desc=null;
	if(system.language=="English"){
	if(max==1)
	desc="Destroy "+max+" box in one game.";
	else
desc="Destroy "+max+" boxes in one game.";

// The remaining count shows only while the mission is partly done.
if(num>0&&num<max)
desc+=" "+(max-num)+" left.";

}else if(system.language=="Japanese"){
desc="１ゲーム中に"+max+"箱破壊せよ。";

if(num>0&&num<max)
desc+=" "+"あと"+(max-num)+"個";

}

	
SendMessage("setDescription",desc);
}
		
public void reset(){
	num=0;
	completed=false;
}
	
public void save(){
	system.save(num,"num"+(this.GetComponent(typeof(mission)) as mission).id);
		system.save(max,"max"+(this.GetComponent(typeof(mission)) as mission).id);
		
}

public void load(){//do this after the first time
// Values are restored only when a saved num exists for this mission id; otherwise the current
// field values stay.
if(system.check("num"+(this.GetComponent(typeof(mission)) as mission).id)){
num=System.Convert.ToInt32(system.read("num"+(this.GetComponent(typeof(mission)) as mission).id));


max=System.Convert.ToInt32(system.read("max"+(this.GetComponent(typeof(mission)) as mission).id));

}

}
		
}
