/*
 * Keeps a pool of mission objects under one persistent parent and fills three active slots from
 * it. setUp clones each template, lets each clone load its own saved progress and parks it
 * inactive. It then fills the slots from saved ids, and getMission fills any slot still empty by
 * picking the least-played eligible mission that is not already in a slot. Missions are driven
 * only through SendMessage calls (load, setCount, activate, deactivate, reset, save), and
 * swtichMission changes a slot. complete queues notices so that only one notifier prefab is on
 * screen at a time.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class missions : MonoBehaviour{

[System.NonSerialized]
static public GameObject[] currentMissions;

[System.NonSerialized]
static public Array allMissions=new Array();
	
public GameObject notifier;
public bool notifying;

public Array finished=new Array();
public Array activeMission=new Array();

public int lastIndex;

public int cycle;

public GameObject[] missionObjects;

[System.NonSerialized]
static public Transform missionParent;

public void Start () {
setUp();
DontDestroyOnLoad(this.gameObject);
}
		
public void deleteAll(){
	allMissions.Clear();
	currentMissions=null;
	missionParent=null;
}
		
public void complete(Array ar){
StartCoroutine(notify(ar));

}

/// <summary>
/// Waits until no other notice is showing, spawns the notifier, then waits until it destroys
/// itself; a destroyed object tests false, which ends the second loop.
/// </summary>
public IEnumerator notify(Array ar){

while(notifying){
yield return null;
}
		notifying=true;

GameObject notice;

notice=Instantiate(notifier) as GameObject;
notice.SendMessage("setUp",ar);

while(notice){
yield return null;
}

notifying=false;
	
}

public void setUp(){
currentMissions=new GameObject[3];
missionParent=this.transform;

foreach(GameObject template in missionObjects){
if(template!=null){
GameObject missionCopy=Instantiate(template) as GameObject;
// load is sent while the clone is still active, because SendMessage does not reach inactive
// objects.
missionCopy.SendMessage("load");
missionCopy.transform.parent=this.transform;
missionCopy.active=false;
}
}

//loading from saved scenes
if(system.check("onGoing"+0)){
for(int i=0;i<3;i++){
string savedId=system.read("onGoing"+i) as string;
Debug.Log("loading onGoing="+savedId);
foreach(Transform child in missionParent){
if((child.GetComponent(typeof(mission)) as mission).id==savedId){//大元のリストと照合

currentMissions[i]=child.gameObject;
child.gameObject.active=true;
child.gameObject.SendMessage("setCount",(child.GetComponent(typeof(mission)) as mission).count);
child.gameObject.SendMessage("activate",SendMessageOptions.DontRequireReceiver);
}
}
}
}

//if no current missions detected, make new mission
for(int j=0;j<3;j++){
// Slots left empty, because nothing was saved or a saved id matched no child, are filled in order;
// earlier picks are already in currentMissions, so getMission cannot hand out the same mission
// twice.
if(!currentMissions[j])
	currentMissions[j]=getMission();
}

}

static public GameObject swtichMission(int i){ //returns new mission
	currentMissions[i].SendMessage("deactivate",SendMessageOptions.DontRequireReceiver);
	currentMissions[i].active=false;
	// The outgoing mission is still in slot i while getMission runs, so its id match excludes it
	// and the replacement cannot be the same mission.
	currentMissions[i]=getMission();
		 return currentMissions[i];
}

public void save(){
	//seeing which ones are current
for(int p=0;p<3;p++){
string id=null;
id=(currentMissions[p].GetComponent(typeof(mission)) as mission).id;
// Slot ids go under onGoing0 to onGoing2, the keys setUp reads back.
system.save(id,"onGoing"+p);
Debug.Log("save onGoing="+id);
}

//save each mission in data
foreach(Transform child in missionParent){
if(child.gameObject.active){
child.gameObject.SendMessage("save");
}
else{
// Inactive missions are switched on just for the call, since SendMessage skips inactive objects,
// then switched off again.
child.gameObject.active=true;
child.gameObject.SendMessage("save");
child.gameObject.active=false;
}
}
}

public void reset(){
foreach(Transform child in missionParent){
if(child.gameObject.active){
child.gameObject.SendMessage("reset");
}
else{
child.gameObject.active=true;
child.gameObject.SendMessage("reset");
child.gameObject.active=false;
}
}
}

static public GameObject getMission(){
//lowest in current missions
float countOfLowestCurrent=1000;

GameObject lowestCurrentMission=null;

foreach(Transform child in missionParent){
// The effective count is count plus countShift. A mission passes if it is repeatable or its
// effective count is below 1, and only if that count is not above the lowest seen so far; with <=,
// ties go to the later child. Example: three children that are not repeatable, with counts 0, 2
// and 0, pick the third.
float count=(child.GetComponent(typeof(mission)) as mission).count;
count+=(child.GetComponent(typeof(mission)) as mission).countShift;

bool pass=false;

if(((child.GetComponent(typeof(mission)) as mission).repeatable||count<1)&&count<=countOfLowestCurrent){
pass=true;
}

for(int i=0;i<currentMissions.Length;i++){

// Null slots are skipped, which matters while setUp is still filling them.
if(currentMissions[i])
if((currentMissions[i].GetComponent(typeof(mission)) as mission).id==(child.GetComponent(typeof(mission)) as mission).id){
	
	pass=false;
	Debug.Log("match");
	}
}

//if not currently listed as current mission
if(pass){
countOfLowestCurrent=count;
lowestCurrentMission=child.gameObject;
}
}

Array info=new Array();

info=(lowestCurrentMission.GetComponent(typeof(mission)) as mission).getInfo();
//get mission according to info from mission list

(lowestCurrentMission.GetComponent(typeof(mission)) as mission).completed=false;
// completed is cleared and reset is sent before activation, so a reused mission starts from zero
// progress.
lowestCurrentMission.SendMessage("reset",SendMessageOptions.DontRequireReceiver);
//reset numbers for new missions

info[5]=System.Convert.ToSingle(info[5])+Random.Range(1f,1.2f);
//add random number to make the goals more different

lowestCurrentMission.active=true;
lowestCurrentMission.SendMessage("activate",SendMessageOptions.DontRequireReceiver);
// info[5] is getInfo's value plus Random.Range(1,1.2). For example, 3 becomes 4.0 to 4.2, which
// numOfBoxes turns into floor(4.8)*10 = 40 up to floor(5.04)*10 = 50.
lowestCurrentMission.SendMessage("setCount",info[5]);

return lowestCurrentMission;
}

}
