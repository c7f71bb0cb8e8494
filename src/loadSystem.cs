/*
 * Loads the system scene when no object named system exists yet.
 */
using UnityEngine;

[System.Serializable]
public class loadSystem : MonoBehaviour {

	public virtual void Start () {
		if(!GameObject.Find("system"))Application.LoadLevel("system");
	}

}
