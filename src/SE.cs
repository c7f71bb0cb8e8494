/*
 * Plays named sound effects through static methods that can be called from anywhere. Start copies
 * the clips, names and source prefab set on the component into static fields, so a play call made
 * before any SE has started finds names null. Each play overload looks up the clip and clones the
 * source prefab. It then sends optional setup messages and then go to the clone, records the clone
 * in SEs and calls checkSE to keep that list bounded.
 */
using System;

[Serializable]
public class SE : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Parallel to names: the clip at index i plays for the name at index i.
	/// </summary>
	[NonSerialized]
	public static UnityEngine.AudioClip[] audioClips;

	[NonSerialized]
	public static string[] names;

	[NonSerialized]
	public static UnityEngine.AudioSource source;

	public UnityEngine.AudioClip[] audioClipsS;

	public string[] namesS;

	public UnityEngine.AudioSource sourceS;

	/// <summary>
	/// Every spawned source in spawn order, with the oldest at index 0; checkSE prunes it.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array SEs = new UnityScript.Lang.Array();

	public virtual void Start()
	{
		SE.audioClips = audioClipsS;
		SE.names = namesS;
		SE.source = sourceS;
	}

	/// <summary>
	/// The first name equal to s picks the clip; with no match the clip stays null, and the clone
	/// is still spawned and sent go.
	/// </summary>
	public static void play(string s)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		// Instantiate on a component clones its whole GameObject and returns the matching
		// component on the clone, placed here at the world origin.
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, string d)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		// Only the exact string dont sends dont; any other d plays like the one-argument overload.
		if (d == "dont")
		{
			audioSource.gameObject.SendMessage("dont");
		}
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, bool ran)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		if (ran)
		{
			audioSource.gameObject.SendMessage("randomise");
		}
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, UnityEngine.Vector3 p)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, p, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, UnityEngine.Vector3 p, bool ran)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, p, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		// randomise is sent before go because go records the current pitch as the pitch to ease
		// back to, so the random pitch is kept.
		if (ran)
		{
			audioSource.gameObject.SendMessage("randomise");
		}
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, UnityEngine.Vector3 p, float v)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, p, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		audioSource.gameObject.SendMessage("setVolume", v);
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	public static void play(string s, UnityEngine.Vector3 p, bool ran, float v)
	{
		UnityEngine.AudioClip audioClip = null;
		int i = 0;
		while (i < SE.names.Length)
		{
			if (SE.names[i] == s)
			{
				audioClip = SE.audioClips[i];
				break;
			}
			i++;
		}
		UnityEngine.AudioSource audioSource = ((UnityEngine.AudioSource)UnityEngine.Object.Instantiate(SE.source, p, UnityEngine.Quaternion.identity)).GetComponent<UnityEngine.AudioSource>();
		audioSource.clip = audioClip;
		if (ran)
		{
			audioSource.gameObject.SendMessage("randomise");
		}
		// Sent after randomise, so setVolume replaces the random volume with v times the effects
		// volume, while the random pitch stays.
		audioSource.gameObject.SendMessage("setVolume", v);
		audioSource.gameObject.SendMessage("go");
		SE.SEs.Add(audioSource);
		SE.checkSE();
	}

	/// <summary>
	/// Does nothing until SEs holds more than 30 entries. It then drops entries that no longer
	/// convert to true, such as destroyed sources, and if more than 30 remain it destroys the 10
	/// oldest.
	/// </summary>
	public static void checkSE()
	{
		if (SE.SEs.length > 30)
		{
			int i = 0;
			while (i < SE.SEs.length)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(SE.SEs[i]))
				{
					((System.Collections.CollectionBase)SE.SEs).RemoveAt(i);
					// Step back so the entry shifted into slot i is checked too.
					i--;
				}
				i++;
			}
			if (SE.SEs.length > 30)
			{
				for (i = 0; i < 10; i++)
				{
					// Destroys only the AudioSource component, not its GameObject; for example, 31
					// live entries leave 21.
					UnityEngine.Object.Destroy(SE.SEs[0] as UnityEngine.Object);
					((System.Collections.CollectionBase)SE.SEs).RemoveAt(0);
				}
			}
		}
	}
}
