/*
 * Mission to destroy max boxes without destroying any box of the forbidden colour. A box of that
 * colour sets abandoned; after that, deaths are ignored and nothing completes until reset clears
 * the flag.
 */
using UnityEngine;
[System.Serializable]
public class withOutDestroying : MonoBehaviour{

public int num;
public int max;

public bool completed;//otherwise stuff gets screwed up
	
public string color;
public bool abandoned;//color broken without clearing the set
	
public void Start () {
}

public void death(string c){

if(completed||abandoned)
return;

// The forbidden box itself is not counted, and the progress so far is kept but frozen.
if(c==color)
abandoned=true;

if(!abandoned){
num++;
setDesc();

if(num>=max){
SendMessage("complete");
completed=true;
}
}
}
		

public void setCount(float c){
// Example: c=3.1 gives floor(3.72)*5 = 15.
max=Mathf.FloorToInt(c*1.2f)*5;//,5,10,15,20

setDesc();

}
			
public void setDesc(){
string desc=null;
if(system.language=="English"){
desc="Destroy "+max+" boxes without destroying "+color+" boxes.";
// The remaining count shows only between the first box and completion.
if(num>0&&num<max)
desc+=" "+(max-num)+" left.";

}else if(system.language=="Japanese"){
	desc=""+system.translate(color)+"箱をひとつも破壊せずに"+max+"箱破壊せよ。";
if(num>0&&num<max)
desc+=" "+"あと"+(max-num)+"個。";
}



SendMessage("setDescription",desc);
}
		
public void reset(){
	num=0;
	completed=false;
	abandoned=false;
}
		
public void save(){
	system.save(num,"num"+(this.GetComponent(typeof(mission)) as mission).id);
		system.save(max,"max"+(this.GetComponent(typeof(mission)) as mission).id);
		
}

public void load(){//do this after the first time
// Only num and max are saved, so color, abandoned and completed keep their current values on load.
if(system.check("num"+(this.GetComponent(typeof(mission)) as mission).id)){
num=System.Convert.ToInt32(system.read("num"+(this.GetComponent(typeof(mission)) as mission).id));


max=System.Convert.ToInt32(system.read("max"+(this.GetComponent(typeof(mission)) as mission).id));

}
}
		
}
