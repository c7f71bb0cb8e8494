/*
 * Holds a shared static switch for the beam that shows where the box lands, and sets its shop
 * title and text for the current language.
 */
using UnityEngine;

[System.Serializable]
public class getPositioner : MonoBehaviour {
	[System.NonSerialized]
	public static bool on;
	
	public void setDescription()
	{
		// Only English and Japanese are handled. For any other language the product text is left
		// unchanged.
		if(system.language == "English")
		{
			((product) GetComponent(typeof(product))).title = "Beam";
			((product) GetComponent(typeof(product))).description = "Helps you see where the box is falling to.";
		}
		if(system.language == "Japanese")
		{
			((product) GetComponent(typeof(product))).title = "ビーム";
			((product) GetComponent(typeof(product))).description = "箱がどこへ落ちるのか見えやすくします。";
		}
	}
	/// <summary>
	/// Sets the static on, which every instance shares.
	/// </summary>
	public void activate()
	{
		on = true;
		Debug.Log("activated");
	}
	public void deactivate()
	{
		on = false;
		Debug.Log("deactivated");		
	}
}
