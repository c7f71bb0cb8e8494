using UnityEngine;

[System.Serializable]
public class parts : MonoBehaviour {
	public GameObject[] otherParts;
	public bool connected;
	public registration registration;
	public Transform destination;
	public bool moveChecked;
	public bool movable;
	
	public void Start () {
		registration = GameObject.Find("registration").GetComponent("registration") as registration;
	}
	
	public void release () {
		fall();
	}
	
	public void fall () {
		// Cancels any pending call so repeated release() calls keep a single 0.5 s fall loop.
		CancelInvoke("fall");
		move(Vector3.down);
		Invoke("fall",0.5f);
	}
	
	public void move (Vector3 dir) {
		CancelInvoke("move");
		
		// Checks its own cell at each move; moveChecked marks that check until move() ends.
		if(!moveChecked) {
			if(moveCheck(dir))
				movable = true;
			else
				movable = false;
			
			moveChecked = true;
		}
		
		if(movable) {
			if(connected) {
				var blocked = false;
				
				// Stays false when every linked part has been destroyed, so the part then moves on
				// its own.
				connected = false;
				parts p;
				
				for(int cnt=0;cnt<otherParts.Length;cnt++) {
					if(otherParts[cnt]) {
						connected = true;
						
						p = null;
						p = otherParts[cnt].GetComponent("parts") as parts;
						
						if(p.moveChecked) {
							if(!p.movable) {
								blocked = true;
							}
						}
						else {
							if(!p.moveCheck(dir)) {
								blocked = true;
							}
						}
					}
				}
				
				// The group moves only when no linked part is blocked; otherwise this part stays
				// put.
				if(!blocked) {
					destination.position = transform.position + dir;
					// The destination is registered at the target cell before the part moves
					// there.
					registration.register(destination.gameObject);
					go();
				}
			}
			else {
				destination.position = transform.position + dir;
				registration.register(destination.gameObject);
				go();
			}
		}
		
		moveChecked = false;
	}
	
	public bool moveCheck (Vector3 dir) {
		// Keeps the result in movable but leaves moveChecked alone, so a check made by a linked part
		// is never reused by a later move of this part.
		return movable = registration.checkPlace(transform.position + dir.normalized)?true:false;
	}
	
	public bool checkHit (Vector3 dir) {
		RaycastHit hit;
		return Physics.Raycast(transform.position,dir,out hit,0.8f) && (hit.collider.gameObject.GetComponent("parts")||hit.collider.gameObject.GetComponent("base"))?true:false;
	}
	
	public void go () {
		transform.position = destination.position;
	}
	
	//vector roundup
	public Vector3 roundVector (Vector3 v) {
		// Snaps each axis to the nearest whole number, e.g. (1.6, -0.4, 2.5) gives (2, 0, 2).
		return new Vector3(Mathf.Round(v.x),Mathf.Round(v.y),Mathf.Round(v.z));
	}
}
