// Stand-in for the Unity engine's player loop, used by the host program (example/) and the tests:
// the object list, one frame at a time (Step), Awake/Start/FixedUpdate/Update/LateUpdate/OnGUI,
// coroutines, Invoke timers, SendMessage/BroadcastMessage, Instantiate's deep copy, deferred
// Destroy, scenes built by builders the host registers, and contact messages of the plain physics.
// Left out: a physics solver, gravity, rendering, multiple OnGUI events per frame, script order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One thing that OnGUI drew in the last frame, with its screen rect.</summary>
	public class Drawn
	{
		public string kind, text;
		public Rect rect;
		public Vector2 origin;
		public float alpha;
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> receiverCache = new Dictionary<(Type, string), MethodInfo[]>();
		static bool building;
		static string pendingScene;
		static float fixedTime;
		internal static int frame;

		/// <summary>Where the engine prints each URL opened and each clip started.</summary>
		public static Action<string> output = Console.WriteLine;

		/// <summary>What OnGUI drew in the last frame, in drawing order.</summary>
		public static List<Drawn> drawn = new List<Drawn>();

		/// <summary>Errors logged by the engine (a script's exception, a missing receiver).</summary>
		public static int errors;

		/// <summary>The scene that the last load built.</summary>
		public static string scene;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Marks an object and its children as an asset (a prefab): never updated, never found, kept over loads.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
			return go;
		}

		public static bool IsAsset(GameObject go) { return go.asset; }

		/// <summary>Empties the world (assets too) and forgets pending work; scenes stay registered.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) Kill(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); contacts.Clear();
			pendingScene = null; drawn.Clear(); Time.timeScale = 1; building = false;
		}

		/// <summary>Loads a scene now, as the end of a frame does with a pending Application.LoadLevel.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("LoadScene: no scene named " + name); return; }
			foreach (var go in objects.ToList())
				if (go.transform.parent == null && !go.keep && !go.asset && !go.destroyed) Kill(go);
			Compact();
			contacts.Clear();
			scene = name;
			var first = objects.Count;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var go in objects.Skip(first).ToList())
				foreach (var c in go.components.ToList()) Awaken(c);
		}

		internal static void RequestLoad(string name) { pendingScene = name; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Camera cam) Camera.all.Add(cam);
		}

		/// <summary>Calls Awake once the component is on an active scene object and no scene is being built.</summary>
		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken || building || mb.destroyed || mb.owner.asset || !mb.owner.activeInHierarchy) return;
			mb.awoken = true;
			// Only Awake runs here; this stub never calls OnEnable, which Unity calls right after
			// Awake on an enabled script.
			Call(mb, "Awake");
		}

		internal static Type FindType(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in types) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static GameObject Find(string name)
		{
			foreach (var go in objects)
				if (go.name == name && !go.asset && go.activeInHierarchy) return go;
			return null;
		}

		static bool Live(MonoBehaviour mb) { return mb && !mb.owner.asset && mb.owner.activeInHierarchy; }

		// ---------- the frame ----------

		/// <summary>Runs one frame of FrameTime seconds, scaled by Time.timeScale.</summary>
		public static void Step()
		{
			frame++;
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var mb in behaviours.ToList()) Awaken(mb);
			for (int round = 0; round < 5; round++)
			{
				var toStart = behaviours.Where(mb => Live(mb) && mb.awoken && !mb.started).ToList();
				if (toStart.Count == 0) break;
				foreach (var mb in toStart)
				{
					if (!Live(mb) || mb.started) continue;
					mb.started = true;
					Call(mb, "Start");
				}
			}
			fixedTime += Time.deltaTime;
			var dt = Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Contacts(contacts);
				Time.deltaTime = dt;
			}
			CallAll("Update");
			RunCoroutines();
			RunInvokes();
			CallAll("LateUpdate");
			drawn = new List<Drawn>();
			// Each script's OnGUI runs once a frame, unlike Unity, which calls it for every GUI
			// event, at least a layout and a repaint pass.
			foreach (var mb in behaviours.Where(b => b.started).OrderByDescending(b => b.guiDepth).ToList())
			{
				if (!Live(mb) || Method(mb.GetType(), "OnGUI") == null) continue;
				GUI.BeginFrame();
				Call(mb, "OnGUI");
				mb.guiDepth = GUI.depth;
			}
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				Kill(d.target);
			}
			Compact();
			if (pendingScene != null)
			{
				var s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		static void CallAll(string method)
		{
			foreach (var mb in behaviours.ToList())
				if (mb.started && Live(mb)) Call(mb, method);
		}

		internal static MethodInfo Method(Type t, string name)
		{
			if (!methodCache.TryGetValue((t, name), out var m))
				methodCache[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			var m = Method(mb.GetType(), name);
			if (m == null) return;
			var r = Invoke(mb, m, null);
			if (r is IEnumerator e) StartCoroutine(mb, e);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogError(e.InnerException); return null; }
		}

		internal static void LogError(object e)
		{
			errors++;
			Debug.LogError(e);
		}

		// ---------- destroy ----------

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!obj) return;
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && go.asset) { LogError("Destroy: " + obj.name + " is an asset"); return; }
			destroys.Add((obj, t <= 0 ? float.NegativeInfinity : Time.time + t));
		}

		static void Kill(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) Kill(child.gameObject);
				go.transform.SetParentLocal(null);
				// Marks the components dead without calling OnDisable or OnDestroy, which Unity
				// calls on the destroyed scripts.
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Camera.all.RemoveAll(c => c.destroyed);
		}

		// ---------- coroutines and timers ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogError(e); more = false; }
			if (!more) { co.done = true; return; }
			co.frame = frame;
			co.waitUntil = float.NegativeInfinity;
			co.waitFor = null;
			var y = co.routine.Current;
			if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
			else if (y is Coroutine c) co.waitFor = c;
			else if (y is IEnumerator e) co.waitFor = StartCoroutine(co.owner, e);
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done) continue;
				if (!Live(co.owner)) { co.done = true; continue; }
				if (co.waitFor != null ? !co.waitFor.done : (co.frame == frame || Time.time < co.waitUntil)) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay) { invokes.Add((mb, method, Time.time + delay)); }

		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.target == (Object)mb && i.method == method); }

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Remove(i) || !Live(i.target)) continue;
				var m = Method(i.target.GetType(), i.method);
				if (m == null) { LogError("Invoke: no method " + i.target.GetType().Name + "." + i.method); continue; }
				var r = Invoke(i.target, m, null);
				if (r is IEnumerator e) StartCoroutine(i.target, e);
			}
		}

		// ---------- messages ----------

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			if (!go || !go.activeInHierarchy) return;
			var targets = new List<GameObject> { go };
			if (broadcast) Collect(go, targets);
			bool received = false;
			foreach (var target in targets)
				foreach (var c in target.components.ToList())
					if (c is MonoBehaviour mb && mb && Deliver(mb, name, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError("SendMessage: nothing on " + go.name + " takes " + name);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) { into.Add(child.gameObject); Collect(child.gameObject, into); }
		}

		static bool Deliver(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo none = null, one = null;
			object arg = null;
			if (!receiverCache.TryGetValue((mb.GetType(), name), out var receivers))
				receiverCache[(mb.GetType(), name)] = receivers = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToArray();
			foreach (var m in receivers)
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) none = none ?? m;
				else if (ps.Length == 1 && hasValue && one == null && TryConvert(value, ps[0].ParameterType, out var a)) { one = m; arg = a; }
			}
			var chosen = one ?? none;
			if (chosen == null) return false;
			var r = Invoke(mb, chosen, chosen == one ? new[] { arg } : null);
			if (r is IEnumerator e) StartCoroutine(mb, e);
			return true;
		}

		static bool TryConvert(object value, Type type, out object result)
		{
			result = value;
			if (value == null) return !type.IsValueType;
			if (type.IsInstanceOfType(value)) return true;
			if (value is IConvertible && !(value is string) && type.IsPrimitive && type != typeof(char))
			{
				try { result = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); return true; }
				catch (Exception) { return false; }
			}
			return false;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) { LogError("Instantiate: the original is null"); return null; }
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			var copy = CloneTree(go, map, pairs);
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			foreach (var (from, to) in pairs) to.OnCloned();
			copy.name = go.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var (from, to) in pairs) Awaken(to);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name) { activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRot = src.transform.localRot;
			go.transform.localScl = src.transform.localScl;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				Attach(go, n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform)
				CloneTree(child.gameObject, map, pairs).transform.SetParentLocal(go.transform);
			return go;
		}

		// The engine's own components copy every field; scripts copy what Unity serializes: public,
		// not [NonSerialized], of a plain, Unity object or array type.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			var engine = typeof(Component).Assembly;
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField, List<T> fields and fields of
					// serializable classes are skipped for scripts here, though Unity's
					// Instantiate copies them; value-type fields of any kind are copied.
					if (t.Assembly != engine && (!f.IsPublic || f.IsNotSerialized || f.IsInitOnly)) continue;
					var ft = f.FieldType;
					bool plain = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray;
					if (t.Assembly != engine && !plain) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is System.Array a)
			{
				var copy = (System.Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		// ---------- physics ----------

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (var go in objects)
				if (!go.destroyed && !go.asset && go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider col && !col.destroyed) yield return col;
		}
	}
}
