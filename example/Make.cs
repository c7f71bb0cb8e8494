// Small helpers for the scene builders: objects, prefabs (assets), components and blank art.
using UnityEngine;

static class Make
{
	/// <summary>A scene object, under the parent when one is given.</summary>
	public static GameObject Obj(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			if (Engine.IsAsset(parent)) Engine.MakeAsset(go);
		}
		return go;
	}

	/// <summary>A prefab: an asset object that Instantiate copies.</summary>
	public static GameObject Prefab(string name) { return Engine.MakeAsset(new GameObject(name)); }

	public static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	/// <summary>Blank art: a named texture of the given size.</summary>
	public static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }

	public static Texture[] Texs(string name, int count, int width = 64, int height = 64)
	{
		var t = new Texture[count];
		for (int i = 0; i < count; i++) t[i] = Tex(name + i, width, height);
		return t;
	}

	public static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

	public static Material Mat(string name) { return new Material(name); }
}
