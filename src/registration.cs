/*
 * Keeps a list of occupied grid cells, each an Array of rounded x, rounded y and the GameObject
 * there; register adds an entry only when checkPlace finds that cell free.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class registration : MonoBehaviour {
	public Array registerds = new Array();
	
	public void Start () {
		
	}
	
	public void register (GameObject part) {
		Vector3 p = part.transform.position;
		if(checkPlace(p))
			registerds.Add(new Array(new object[]{Mathf.RoundToInt(p.x),Mathf.RoundToInt(p.y),part}));
	}
	
	public bool checkPlace (Vector3 v) {
		Debug.Log("checkingPlace:"+v);
		
		//set return value
		var placeFree = true;
		
		//detect massively over the edge
		if(v.x > 4 || !(v.x >= -4)) {
			// Outside the x range of -4 to 4; the negated test also rejects NaN.
			return false;
		}
		else if(v.y > 6 || !(v.y >= -6)) {
			return false;
		}
		
		//check this place
		for(int cnt=0;cnt<registerds.length;cnt++) {
			Array entry = new Array();
			entry = (Array)registerds[cnt];
			
			// Cells compare after rounding, so v=(1.4,2.6) matches an entry at (1,3).
			if((int)entry[0] == Mathf.RoundToInt(v.x) && (int)entry[1] == Mathf.RoundToInt(v.y)) {
				if(entry[2] as GameObject) {
					Transform t;
					t = ((GameObject)entry[2]).transform;
					
					if(Mathf.RoundToInt(t.position.x) == (int)entry[0] && Mathf.RoundToInt(t.position.y) == (int)entry[1]) {
						placeFree = false;
					}
					else {
						// The object has left this cell, so its stale entry is dropped; cnt--
						// keeps the next entry from being skipped.
						registerds.RemoveAt(cnt);
						cnt--;
					}
				}
				else {
					// The object was destroyed, so its entry is removed the same way.
					registerds.RemoveAt(cnt);
					cnt--;
				}
			}
		}
		
		Debug.Log("place is:"+placeFree);
		return placeFree;
	}
}
