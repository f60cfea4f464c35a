// A stand-in for the Unity engine, not the engine: the immediate-mode GUI does not render,
// it records what each frame drew (StandIn.LastFrame); text is measured in fixed-size cells.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; } = new GUISkin();

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				StandIn.Draw(null, image.name, position);
		}

		public static void Label(Rect position, string text) { StandIn.Draw(text, null, position); }
		/// <summary>
		/// The style is ignored here; Unity's GUI.Label lays out the text with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { StandIn.Draw(text, null, position); }

		public static string TextArea(Rect position, string text)
		{
			StandIn.Draw(text, null, position);
			return text;
		}
	}

	public sealed class GUISkin
	{
		public GUIStyle label { get; } = new GUIStyle(null);
		public GUIStyle textArea { get; } = new GUIStyle(null);
	}

	public enum TextAnchor
	{
		MiddleCenter = 4
	}

	public sealed class GUIStyle
	{
		/// <summary>
		/// Every character counts as one 7 by 16 cell here; Unity measures text with the style's
		/// font.
		/// </summary>
		const float CellWidth = 7f, CellHeight = 16f;

		public TextAnchor alignment { get; set; }

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
				alignment = other.alignment;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = content.text.Split('\n');
			int widest = 0;
			foreach (string line in lines)
				widest = Math.Max(widest, line.Length);
			return new Vector2(widest * CellWidth, lines.Length * CellHeight);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			int perRow = Math.Max(1, (int)(width / CellWidth));
			int rows = 0;
			foreach (string line in content.text.Split('\n'))
				rows += Math.Max(1, (line.Length + perRow - 1) / perRow);
			return rows * CellHeight;
		}
	}

	public sealed class GUIContent
	{
		internal readonly string text;
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	// Editor-only in Unity: nothing to do here.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
