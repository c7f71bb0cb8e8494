using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
[System.Serializable]
public class fire : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
