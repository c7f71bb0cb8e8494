/*
 * Passes a move or release to every child through BroadcastMessage, accepting at most one move per
 * 0.1 s and ignoring directions shorter than 0.1.
 */
using UnityEngine;

[System.Serializable]
public class pack : MonoBehaviour {

	public float moveCool;

	public void Start () {
	
	}
	
	public void moveAll(Vector3 dir){
		if( moveCool >= Time.time - 0.1f ) return;
		if( dir.magnitude < 0.1f ) return;
		
		BroadcastMessage("move",dir.normalized);
		
		moveCool = Time.time;
	}
	
	public void releaseAll(){
		BroadcastMessage("release");
	}
}
