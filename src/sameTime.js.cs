/*
 * Colour-combination mission that completes when a single match call reports every colour in
 * matches. setCount turns a level into a fixed colour list, and setDesc builds the text in the
 * current language. The static sameTimeOn flag is shared by all instances: activate raises it, and
 * deactivate or completion lowers it. save and load keep the list and the flag under keys that end
 * with the mission id.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class sameTime : MonoBehaviour{

[System.NonSerialized]
static public bool sameTimeOn;

public Array matches=new Array();

public int num;
public int max;
public bool completed;//otherwise stuff gets screwed up

public bool[] cols;
	
public void match(Array colors){

// cols[i] marks whether matches[i] is among the reported colours. Example: matches red and green,
// with colors red, blue and green, sets both and completes.
cols=new bool[matches.length];

if(completed)
return;

bool allMatched=false;
// With an empty list allMatched stays false, so match cannot complete.
if(matches.length>0)
allMatched=true;

for(int i=0;i<matches.length;i++){
foreach(string color in colors){
if(color==(matches[i] as string))
cols[i]=true;
}
}

foreach(bool found in cols){

if(!found)
allMatched=false;
}

if(allMatched){
SendMessage("complete");
completed=true;
sameTimeOn=false;
}
}
		
public void setCount(float c){
matches.Clear();
// The level is floor(c); levels 0 to 13 each pick two or three colours, and any other level leaves
// matches empty.
int level=Mathf.FloorToInt(c);
if(level==0){
matches.Add("red");
matches.Add("green");
}else if(level==1){
matches.Add("yellow");
matches.Add("green");
}else if(level==2){
matches.Add("cyan");
matches.Add("red");
}else if(level==3){
matches.Add("purple");
matches.Add("yellow");
}else if(level==4){
matches.Add("green");
matches.Add("yellow");
matches.Add("red");
}else if(level==5){
matches.Add("blue");
matches.Add("cyan");
matches.Add("green");
}else if(level==6){
matches.Add("cyan");
matches.Add("purple");
matches.Add("yellow");
}else if(level==7){
matches.Add("black");
matches.Add("red");
matches.Add("green");
}else if(level==8){
matches.Add("black");
matches.Add("blue");
matches.Add("cyan");
}else if(level==9){
matches.Add("black");
matches.Add("purple");
matches.Add("yellow");
}else if(level==10){
matches.Add("black");
matches.Add("white");
}else if(level==11){
matches.Add("black");
matches.Add("white");
matches.Add("red");
}else if(level==12){
matches.Add("black");
matches.Add("white");
matches.Add("purple");
}else if(level==13){
matches.Add("black");
matches.Add("white");
matches.Add("cyan");
}

setDesc();
}
		
public void setDesc(){
string desc="";

if(system.language=="English"){
desc=descEn(desc);
}else if(system.language=="Japanese"){
desc=descJp(desc);
}

SendMessage("setDescription",desc);
}
		
public string descEn(string d){
// Incoming text is replaced. For example, red and green give "Burn red & green boxes at the same
// time."
d="Burn";

for(int i=0;i<matches.length;i++){
d+=" "+matches[i];

if(i<matches.length-1)
d+=" &";
}
d+=" boxes at the same time.";

return(d);
}
		
public string descJp(string d){

// Unlike descEn, this appends to d, and colour names pass through system.translate.
for(int i=0;i<matches.length;i++){
d+=system.translate(matches[i] as string);

if(i<matches.length-1)
d+="箱と";
}
d+="箱を同時に燃やせ";

return(d);
}

public void activate(){
sameTimeOn=true;
}

public void deactivate(){
sameTimeOn=false;
}
public void reset(){
	num=0;
	completed=false;
}
		
public void save(){
system.save(matches.length,"length"+(this.GetComponent(typeof(mission)) as mission).id);

for(int i=0;i<matches.length;i++){

system.save(matches[i] as string,"match"+i+(this.GetComponent(typeof(mission)) as mission).id);
}

system.save(sameTimeOn,"sameTime.sameTimeOn"+(this.GetComponent(typeof(mission)) as mission).id);
}
		
public void load(){//do this after the first time
// The flag key decides whether anything was saved; the length key then gives how many match
// entries to read.
if(system.check("sameTime.sameTimeOn"+(this.GetComponent(typeof(mission)) as mission).id)){
matches.Clear();

int count=System.Convert.ToInt32(system.read("length"+(this.GetComponent(typeof(mission)) as mission).id));

for(int i=0;i<count;i++){
matches.Add(system.read("match"+i+(this.GetComponent(typeof(mission)) as mission).id));
}

sameTimeOn=System.Convert.ToBoolean(system.read("sameTime.sameTimeOn"+(this.GetComponent(typeof(mission)) as mission).id));

Debug.Log("sameTimeLoaded");
}

}

}
