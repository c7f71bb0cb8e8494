// Stand-in for the Unity engine's immediate-mode GUI: groups, the mouse in group space, buttons,
// a slider, and a record of what each frame drew (Engine.drawn) for the host to print.
// Left out: layout, clipping, styles' looks, keyboard focus, more than one event per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;

		public static int depth { get; set; }
		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;

		internal static void BeginFrame()
		{
			groups.Clear();
			offset = Vector2.zero;
			depth = 0;
			color = Color.white;
		}

		internal static Vector2 Offset { get { return offset; } }

		static Rect ToScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

		static void Record(string kind, Rect r, string text)
		{
			Engine.drawn.Add(new Drawn { kind = kind, rect = ToScreen(r), origin = offset, text = text, alpha = color.a });
		}

		static bool MouseIn(Rect r) { return r.Contains(Event.current.mousePosition); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image == null) { Debug.LogError("DrawTexture: texture is null"); return; }
			Record("texture", position, image.name);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup()
		{
			if (groups.Count == 0) { Debug.LogError("EndGroup without a BeginGroup"); return; }
			offset = groups.Pop();
		}

		public static void Box(Rect position, string text) { Record("box", position, text); }

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("box", position, text.Length > 0 || style == null ? text : "[" + style.name + "]");
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }

		/// <summary>True when Fire1 is released over the button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text.Length > 0 || style == null ? text : "[" + style.name + "]");
			return Input.GetButtonUp("Fire1") && MouseIn(position);
		}

		/// <summary>Takes the value under the mouse while Fire1 goes down or is held over the slider.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if ((Input.GetButtonDown("Fire1") || Input.GetButton("Fire1")) && MouseIn(position) && position.width > 0)
				value = leftValue + Mathf.Clamp01((Event.current.mousePosition.x - position.x) / position.width) * (rightValue - leftValue);
			Record("slider", position, value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}
	}

	public static class GUIUtility
	{
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return guiPoint + GUI.Offset; }
	}

	public class Event
	{
		public static Event current { get; } = new Event();

		/// <summary>The mouse in the current group, y down.</summary>
		public Vector2 mousePosition
		{
			get { return new Vector2(Input.mousePosition.x - GUI.Offset.x, Screen.height - Input.mousePosition.y - GUI.Offset.y); }
		}
	}
}
