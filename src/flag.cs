/*
 * Keeps a static list of named counters as [name, count] Arrays, and saves and loads it through
 * system under indexed keys.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class flag : MonoBehaviour {
	/* flagはArray型。ArrayのArray
	 * 使い方：
	 * flag.addFlag("goShop");で、addedIntにgoShop + 1される。
	 * 一度も追加されていなかったら、nameにgoShopを、intに1を入れたflagを新しく作る。
	 * 
	 * flag.checkFlag("goShop")
	 * goShopが登録されているならその値を返す。登録されていなかったら0。
	 */
	[System.NonSerialized]
	public static Array flags = new Array();
	
	public static void save()
	{
		// Writes the count first, then the entries under flagName0/flagInt0 and so on, which load
		// reads back in the same order.
		system.save(flags.length, "flagLength");
		for(int k=0; k < flags.length; k++)
		{
			Array entry = new Array();
			var y = flags[k]; if(!(y is Array)) y = Boo.Lang.Runtime.RuntimeServices.Coerce(y, typeof(Array)); entry = (Array) y;
			
			system.save(entry[0], "flagName" + k);
			system.save(entry[1], "flagInt" + k);
			Debug.Log(entry[0] + ", " + entry[1] + " saved");
		}
	}
	
	/// <summary>
	/// Does nothing when no flagLength key exists. Otherwise it appends to flags without clearing
	/// them first.
	/// </summary>
	public static void load()
	{
		if(system.check("flagLength"))
		{
			var flagL = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(system.read("flagLength"));
			for(int i=0; i<flagL; i++)
			{
				var z = system.read("flagName" + i); if(!(z is string)) z = Boo.Lang.Runtime.RuntimeServices.Coerce(z, typeof(string)); var flagN = (string) z;
				var flagI = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(system.read("flagInt" + i));
				flags.Add(new Array(flagN, flagI));
				Debug.Log(flagI + ", " + flagN + " loaded");
			}
		}
	}
	
	/// <summary>
	/// Increments the first entry whose name matches. If no entry matches, it appends a new entry
	/// with count 1, so names stay unique when only this method adds entries.
	/// </summary>
	public static void addFlag(string s)
	{
		var found = false;
		foreach (Array f in flags)
		{
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(f[0], s))
			{
				f[1] = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(f[1]) + 1;
				found = true;
				Debug.Log("flag, " + s + " +1");
				break;
			}
		}
		if(!found)
		{
			Debug.Log("new flag, " + s + " is created");
			flags.Add(new Array(s, 1));
		}
	}
	
	/// <summary>
	/// Returns the count of the first matching entry, or 0 when the name was never added.
	/// </summary>
	public static int checkFlag(string s)
	{
		foreach (Array f in flags)
		{			
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(f[0], s))
			{
				var n = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(f[1]);
				Debug.Log("flag, " + s + " exists");
				return n;
			}			
		}
		Debug.Log("flag, " + s + " does not exist");
		return 0;
	}
}
