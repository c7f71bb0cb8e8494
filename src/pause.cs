/*
 * Attaches a component whose Start and Update methods both do nothing.
 */
using UnityEngine;

[System.Serializable]
public class pause : MonoBehaviour {
	public void Start () {
		
	}
	
	public void Update () {
		
	}
}
