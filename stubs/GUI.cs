// Stand-in for the Unity engine's immediate-mode GUI: each drawing call records one line of the
// frame's screen (UnityHost.ScreenLines), and a click given for the frame reaches the first button
// whose rect holds it.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Record shifts each rect by the group offset and logs it; a button or slider that holds the
	/// click clears it, so one click reaches at most one control.
	/// </summary>
	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public class GUISkin : Object { }

	public static class GUIUtility
	{
		/// <summary>
		/// The pivot is ignored here and the angle is only added up, while Unity rotates GUI.matrix
		/// about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.rotation += angle; }
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		/// <summary>Tests pixelInset placed at the object's position, a fraction of the screen from the bottom-left.</summary>
		public bool HitTest(Vector2 screenPosition)
		{
			Vector3 at = transform.position;
			return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		internal static Vector2 offset;
		static Vector2 groupStart;

		static Rect Place(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

		static Rect Record(string kind, Rect rect, Texture texture, bool textureExpected, string text)
		{
			Rect placed = Place(rect);
			string line = kind + " " + placed;
			if (texture) line += " " + texture.name; else if (textureExpected) line += " <missing>";
			if (!string.IsNullOrEmpty(text)) line += " \"" + text + "\"";
			if (matrix.rotation != 0) line += " rotated " + matrix.rotation.ToString("0.#", CultureInfo.InvariantCulture);
			UnityHost.drawing.Add(line);
			return placed;
		}

		static bool TakeClick(Rect placed)
		{
			if (!UnityHost.click.HasValue || !placed.Contains(UnityHost.click.Value)) return false;
			UnityHost.click = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return TakeClick(Record("Button", position, style.normal.background, true, text));
		}

		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, style.normal.background, true, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, style.normal.background, false, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, image, true, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, image, true, null); }

		/// <summary>A click inside sets the value from its x; otherwise the value comes back clamped.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect placed = Record("HorizontalSlider", position, null, false, value.ToString("0.##", CultureInfo.InvariantCulture));
			Vector2? click = UnityHost.click;
			if (TakeClick(placed)) return leftValue + (click.Value.x - placed.x) / placed.width * (rightValue - leftValue);
			return Math.Clamp(value, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
		}

		public static void BeginGroup(Rect position)
		{
			groupStart = offset;
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = groupStart; }
	}
}
