// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, skins and styles, Event).
// A click gives a mouse-up pass before the frame's repaint pass; the repaint pass's elements are
// kept in GUI.Drawn so the host can show the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseUp, Repaint }

    public class Event
    {
        public EventType type;
        public static Event current = new Event { type = EventType.Repaint };
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
        public Font font;
        /// <summary>
        /// Each read gives a fresh style here, so changes made through it are lost; Unity keeps one
        /// shared instance.
        /// </summary>
        public static GUIStyle none => new GUIStyle();
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
        public Font font;
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin currentSkin = defaultSkin;
        static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static bool clickTaken;

        /// <summary>The point clicked in this frame (GUI pixels), the mouse, the field under the
        /// last click and the text typed into it, all set by the host.</summary>
        public static Vector2? click;
        public static Vector2 mouse = new Vector2(-1, -1);
        public static Vector2 lastClick = new Vector2(-1, -1);
        public static string typed;
        public static readonly List<string> Drawn = new List<string>();

        public static Color color = Color.white;
        public static string tooltip = "";
        public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }

        internal static void Pass(Action onGui)
        {
            if (click != null) { Event.current = new Event { type = EventType.MouseUp }; clickTaken = false; onGui(); }
            Drawn.Clear();
            Event.current = new Event { type = EventType.Repaint };
            onGui();
        }

        // Each script's OnGUI starts from the default skin and colour.
        internal static void BeginScript()
        {
            currentSkin = defaultSkin;
            color = Color.white;
            tooltip = "";
            offset = new Vector2(0, 0);
            groups.Clear();
            GUILayout.Reset();
        }

        static Rect Abs(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
        static bool Repaint => Event.current.type == EventType.Repaint;

        internal static void Record(string kind, Rect r, string what)
        {
            if (Repaint) Drawn.Add(kind + " " + Abs(r) + (string.IsNullOrEmpty(what) ? "" : " " + what) + (color.a < 1 ? $" alpha={color.a:0.##}" : ""));
        }

        public static void DrawTexture(Rect position, Texture image) { if (image != null) Record("Texture", position, image.name); }
        /// <summary>
        /// The scale mode is ignored in this stub; in Unity it decides how the image is fitted into
        /// the rect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode mode) => DrawTexture(position, image);
        public static void Label(Rect position, string text) => Record("Label", position, "\"" + text + "\"");
        public static void Box(Rect position, string text) => Record("Box", position, text);

        public static bool Button(Rect position, string text) => Button(position, new GUIContent(text, ""), skin.button);
        public static bool Button(Rect position, Texture image) => Button(position, new GUIContent(image?.name, ""), skin.button);
        public static bool Button(Rect position, GUIContent content) => Button(position, content, skin.button);

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            Rect abs = Abs(position);
            if (abs.Contains(mouse) && !string.IsNullOrEmpty(content.tooltip)) tooltip = content.tooltip;
            Record("Button", position, (string.IsNullOrEmpty(content.text) ? "" : "\"" + content.text + "\"") + (style.normal.background ? " bg=" + style.normal.background.name : ""));
            if (Event.current.type != EventType.MouseUp || clickTaken || click == null || !abs.Contains(click.Value)) return false;
            return clickTaken = true;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text ?? "";
            if (typed != null && Abs(position).Contains(lastClick))
            {
                text = typed;
                typed = null;
            }
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            Record("TextField", position, "\"" + text + "\"");
            return text;
        }

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength)
        {
            int before = Drawn.Count;
            string text = TextField(position, password, maxLength);
            if (Drawn.Count > before) Drawn[before] = "PasswordField " + Abs(position) + " \"" + new string(maskChar, text.Length) + "\"";
            return text;
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            // Groups here only shift later rects; Unity also clips what is drawn inside a group to
            // its rect.
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup() => offset = groups.Pop();
    }

    public static class GUILayout
    {
        static float x, y;
        const float Row = 24;

        public static void BeginHorizontal() => x = 0;
        public static void EndHorizontal() => y += Row;
        public static void Space(float pixels) => x += pixels;
        /// <summary>
        /// A flexible space is a fixed 10 pixels here; Unity stretches it to fill the free room.
        /// </summary>
        public static void FlexibleSpace() => x += 10;

        static Rect Next(string text)
        {
            // Widths are a fixed 8 pixels per character plus 12, and items outside BeginHorizontal
            // keep running along one row, whereas Unity measures by style and stacks them
            // vertically.
            var r = new Rect(x, y, 8 * text.Length + 12, Row - 4);
            x += r.width;
            return r;
        }

        public static void Label(string text) => GUI.Label(Next(text), text);
        public static bool Button(string text) => GUI.Button(Next(text), text);
        internal static void Reset() => x = y = 0;
    }
}
