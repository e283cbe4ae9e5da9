// Stand-in for part of the Unity engine, not Unity's code: the immediate-mode GUI that this project's
// scripts call. Nothing is rendered: each frame's drawing is recorded for the host to show.
using System.Collections.Generic;

namespace UnityEngine {

	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState ();
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin : Object {
		public Font font;
	}

	public static class GUI {

		// One thing drawn: a label, a text field, a box (text: its texture's name) or a group; rect is within the groups around it.
		public class Drawn {
			public string kind, text;
			public Rect rect;
			public GUIStyle style;
			public int depth;

			public override string ToString () {
				return new string (' ', 2 * depth) + kind + " " + rect + " \"" + text + "\"" + (style == null ? "" : " " + style.normal.textColor);
			}
		}

		public static readonly List<Drawn> drawn = new List<Drawn> ();
		public static GUISkin skin = new GUISkin ();
		internal static string typed;
		internal static int typeInto;
		static int fields, depth;

		internal static void NewFrame () {
			drawn.Clear ();
			fields = depth = 0;
		}

		static void Draw (string kind, Rect position, string text, GUIStyle style) {
			drawn.Add (new Drawn { kind = kind, rect = position, text = text, style = style, depth = depth });
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			Draw ("label", position, text, style);
		}

		// Returns the text with what was typed into this field (the typeInto-th of the frame) added, cut to maxLength.
		public static string TextField (Rect position, string text, int maxLength, GUIStyle style) {
			// Unity edits only the field with keyboard focus; this stub has no focus and picks the
			// field by its order in the frame.
			if (++fields == typeInto && typed != null) {
				text += typed;
				typed = null;
				if (text.Length > maxLength) text = text.Substring (0, maxLength);
			}
			Draw ("field", position, text, style);
			return text;
		}

		public static void Box (Rect position, Texture2D image) {
			Draw ("box", position, image ? image.name : "", null);
		}

		public static void BeginGroup (Rect position) {
			Draw ("group", position, "", null);
			depth++;
		}

		public static void EndGroup () {
			depth--;
		}
	}
}
