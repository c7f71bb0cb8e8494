// Stand-in for the Unity engine's built-in components and assets, time, application, camera and
// plain physics, as the game's scripts use them. Values are kept; nothing is drawn or heard.
// Left out: rendering, a sound device, a physics solver and gravity (velocities are kept, not
// integrated), rotated colliders (a collider is an axis-aligned box), layers and masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float waitUntil;
		internal Coroutine waitFor;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Read-only here and always one engine frame (1/30 s); in Unity fixedDeltaTime can be set
		/// and defaults to 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// Always true whatever the name, unlike Unity, which gives false for a level that is not
		/// in the build.
		/// </summary>
		public static bool CanStreamedLevelBeLoaded(string name) { return true; }
		public static float GetStreamProgressForLevel(string name) { return 1; }
		public static void DontDestroyOnLoad(Object target) { Object.DontDestroyOnLoad(target); }
		public static bool isWebPlayer { get { return false; } }
		public static void ExternalEval(string script) { Engine.output("eval: " + script); }
		/// <summary>
		/// Only prints the URL through Engine.output, where Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.output("open URL: " + url); }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(string name) { this.name = name; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : new Color(0, 0, 0, 0); }
		internal override Object CloneAsset()
		{
			var m = (Material)base.CloneAsset();
			m.colors = new Dictionary<string, Color>(colors);
			return m;
		}
	}

	public class PhysicMaterial : Object { public PhysicMaterial(string name) { this.name = name; } }

	public class Flare : Object { }

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class ScriptableObject : Object { }

	public class GUIStyle
	{
		public string name;
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle FindStyle(string styleName)
		{
			// An unknown name gets a new, empty style in this stub, unlike Unity, whose FindStyle
			// returns null.
			if (!styles.TryGetValue(styleName, out var s)) styles[styleName] = s = new GUIStyle(styleName);
			return s;
		}
	}

	/// <summary>A renderer's material is its own copy from the first time it is read.</summary>
	public class Renderer : Component
	{
		Material mat;
		bool own;
		public bool enabled = true;
		public Material material
		{
			get
			{
				if (!own && mat) { mat = (Material)mat.CloneAsset(); own = true; }
				return mat;
			}
			set { mat = value; own = false; }
		}
		internal override void OnCloned() { own = false; }
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission, maxEmission, minSize, maxSize;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Flare flare;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool playing;
		float played, lastTime;

		/// <summary>A clip plays for its length, faster or slower by |pitch|, on unscaled time.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				played += (Time.realtimeSinceStartup - lastTime) * Mathf.Abs(pitch);
				lastTime = Time.realtimeSinceStartup;
				if (clip == null || played >= clip.length) playing = false;
				return playing;
			}
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			played = 0;
			lastTime = Time.realtimeSinceStartup;
			Engine.output("play: " + clip.name);
		}

		public void Stop() { playing = false; }

		internal override void OnCloned() { playing = false; }
	}

	/// <summary>The collider is an axis-aligned box of `size` (scaled by the object's scale) at the object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material;
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position - Half(); } }
		internal Vector3 max { get { return transform.position + Half(); } }

		Vector3 Half()
		{
			var s = transform.lossyScale;
			return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
		}

		internal Rigidbody body
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var r = t.gameObject.rigidbody;
					if (r) return r;
				}
				return null;
			}
		}
	}

	/// <summary>Keeps velocity, constraints and kinematic state; a force changes the velocity only (mass 1).</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Changes the velocity at once as if the mass were 1; Unity divides by the body's mass and
		/// applies the force at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		/// <summary>
		/// Empty body: the torque is ignored, unlike Unity, which changes the body's angular
		/// velocity.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque) { }
	}

	/// <summary>One fixed orthographic view: world (0, 0) at the screen centre, 40 pixels a unit.</summary>
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public const float PixelsPerUnit = 40;

		public static Camera main
		{
			get { return all.FirstOrDefault(c => c && !c.gameObject.asset && c.gameObject.activeInHierarchy); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// Ignores the camera's position, rotation and projection and passes z through; Unity
			// maps through the camera's transform and gives z as the distance from the camera.
			return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, p.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct ContactPoint
	{
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		const float Touch = 0.02f;

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Engine.Colliders().Where(c => Distance(position, c.min, c.max) <= radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			var d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (var c in Engine.Colliders())
			{
				var lo = c.min; var hi = c.max;
				if (Distance(origin, lo, hi) == 0) continue;
				float enter = 0, exit = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
					float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
					float b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
					if (Mathf.Abs(v) < 1e-6f) { if (o < a || o > b) miss = true; continue; }
					float t1 = (a - o) / v, t2 = (b - o) / v;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					if (enter > exit) miss = true;
				}
				if (!miss && enter <= distance && enter < best)
				{
					best = enter;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return best < float.PositiveInfinity;
		}

		static float Distance(Vector3 p, Vector3 lo, Vector3 hi)
		{
			var q = new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
			return (p - q).magnitude;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 al = a.min, ah = a.max, bl = b.min, bh = b.max;
			return al.x <= bh.x + Touch && bl.x <= ah.x + Touch && al.y <= bh.y + Touch && bl.y <= ah.y + Touch
				&& al.z <= bh.z + Touch && bl.z <= ah.z + Touch;
		}

		/// <summary>Sends Enter, then Stay while they overlap, for each pair of boxes of which one has a rigidbody.</summary>
		internal static void Contacts(HashSet<(Collider, Collider)> touching)
		{
			var all = Engine.Colliders().ToList();
			var bodies = all.Select(c => c.body).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var messages = new List<(Collider a, Collider b, bool enter)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var a = all[i]; var b = all[j];
					var ra = bodies[i]; var rb = bodies[j];
					if ((!ra && !rb) || ra == rb || !Overlap(a, b)) continue;
					now.Add((a, b));
					messages.Add((a, b, !touching.Contains((a, b))));
				}
			touching.Clear();
			touching.UnionWith(now);
			// Only Enter and Stay are sent; a pair that stops touching just leaves the set, unlike
			// Unity, which sends OnTriggerExit or OnCollisionExit.
			foreach (var (a, b, enter) in messages)
			{
				if (!a || !b) continue;
				if (a.isTrigger || b.isTrigger)
				{
					var m = enter ? "OnTriggerEnter" : "OnTriggerStay";
					a.gameObject.SendMessage(m, b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage(m, a, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					var m = enter ? "OnCollisionEnter" : "OnCollisionStay";
					var va = a.body ? a.body.velocity : Vector3.zero;
					var vb = b.body ? b.body.velocity : Vector3.zero;
					a.gameObject.SendMessage(m, new Collision { relativeVelocity = vb - va, contacts = new[] { new ContactPoint { otherCollider = b } } }, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage(m, new Collision { relativeVelocity = va - vb, contacts = new[] { new ContactPoint { otherCollider = a } } }, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
