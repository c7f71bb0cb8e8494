/*
 * Toggles a shared static flag through activate and deactivate, and fills the attached product's
 * title and description for the language set in system.
 */
using UnityEngine;

[System.Serializable]
public class heatVisualizer : MonoBehaviour {
	
	/// <summary>
	/// Static, so one on/off state is shared by every instance.
	/// </summary>
	[System.NonSerialized]
	public static bool on;

	public virtual void setDescription () {
		if(system.language=="English"){
			((product)GetComponent(typeof(product))).title = "Heat Visualizer";
			((product)GetComponent(typeof(product))).description = "Visualize heat of objects.";
		}
		// Any other language leaves the product text unchanged.
		if(system.language=="Japanese"){
			((product)GetComponent(typeof(product))).title = "熱量計";
			((product)GetComponent(typeof(product))).description = "モノの熱量を可視化します。";			
		}
	}

	public virtual void activate () {
		on = true;
		Debug.Log("activated");
	}

	public virtual void deactivate () {
		on = false;
		Debug.Log("deactivated");
	}
}
