/*
 * Waiting mission: completes once the reported pause reaches max seconds. The statics waitForOn,
 * dropWait and dropWaitMax are shared by all instances. activate and deactivate toggle the flag,
 * while reset and load copy num and max into the drop values, so the last instance to do so sets
 * them.
 */
using UnityEngine;
[System.Serializable]
public class waitFor : MonoBehaviour{

[System.NonSerialized]
static public bool waitForOn;
[System.NonSerialized]
static public float dropWait;
[System.NonSerialized]
static public float dropWaitMax;

public int num;
public int max;
public bool completed;//otherwise stuff gets screwed up
	
/// <summary>
/// seconds is the time waited; truncating it means 4.9 still counts as 4.
/// </summary>
public void wait(float seconds){

if(completed)
return;

// num is overwritten rather than added to, so the caller passes the whole pause each time.
num=(int)seconds;

if(num>=max){
SendMessage("complete");
completed=true;

waitForOn=false;
}

}
		
public void setCount(float c){
// Example: c=2.1 gives floor(4.2)+5 = 9 seconds.
max=Mathf.FloorToInt(c*2)+5;

setDesc();
}
		
public void setDesc(){
	
	string desc=null;
	if(system.language=="English"){
desc="Pause dropping boxes for "+max+" seconds.";
}else if(system.language=="Japanese"){
desc=""+max+"秒間箱を落とすな。";
}

SendMessage("setDescription",desc);
}
		
public void activate(){
waitForOn=true;
}
		
public void deactivate(){
waitForOn=false;
}
		
public void reset(){

	num=0;
	completed=false;

// num was just zeroed, so dropWait starts at 0.
dropWait=num;
dropWaitMax=max;

}
		
public void save(){

system.save(num,"num"+(this.GetComponent(typeof(mission)) as mission).id);
	system.save(max,"max"+(this.GetComponent(typeof(mission)) as mission).id);
	system.save(waitForOn,"waitForOn"+(this.GetComponent(typeof(mission)) as mission).id);
}
		
public void load(){//do this after the first time
// All three values are restored only if a saved num exists for this mission id.
if(system.check("num"+(this.GetComponent(typeof(mission)) as mission).id)){
num=System.Convert.ToInt32(system.read("num"+(this.GetComponent(typeof(mission)) as mission).id));

max=System.Convert.ToInt32(system.read("max"+(this.GetComponent(typeof(mission)) as mission).id));

waitForOn=System.Convert.ToBoolean(system.read("waitForOn"+(this.GetComponent(typeof(mission)) as mission).id));

dropWait=num;
dropWaitMax=max;

}

}

}
