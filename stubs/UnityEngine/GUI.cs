// Stand-in for the Unity engine, which can't run here: the immediate-mode GUI that the game's
// scripts call. Nothing is rendered; each frame's boxes, buttons and textures are kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps what each call draws in Host.drawn; a tap goes to the first button drawn whose rect
    /// holds it, in windows and scroll views in their own coordinates.
    /// </summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static GUISkin defaultSkin = new GUISkin();
        internal static Vector2? tap;
        static Vector2 origin;
        static Stack<Vector2> origins = new Stack<Vector2>();
        public static GUISkin skin = defaultSkin;

        static Rect draw(string kind, Rect r, string text, GUIStyle style)
        {
            Rect onScreen = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
            Host.drawn.Add(new Drawn { kind = kind, rect = onScreen, text = text, style = style, color = style == null ? default : style.normal.textColor });
            return onScreen;
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, skin.button);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect onScreen = draw("button", position, text, style);
            if (tap == null || !onScreen.Contains(tap.Value))
                return false;
            tap = null;
            return true;
        }

        public static void Box(Rect position, string text)
        {
            Box(position, text, skin.box);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            draw("box", position, text, style);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            draw("texture", position, image == null ? null : image.name + " " + image.width + "x" + image.height, null);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Vector2 at = origin;
            Rect onScreen = draw("window", clientRect, text, skin.window);
            origin = new Vector2(onScreen.x, onScreen.y);
            func(id);
            origin = at;
            return clientRect;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            origins.Push(origin);
            origin = new Vector2(origin.x + position.x - scrollPosition.x, origin.y + position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            origin = origins.Pop();
        }
    }

    /// <summary>The styles that GUI calls take when none is named.</summary>
    public class GUISkin
    {
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle window = new GUIStyle { name = "window" };
    }

    /// <summary>How a GUI element looks; the host names each style.</summary>
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public bool wordWrap;
        public TextAnchor alignment;
    }

    /// <summary>Background and text colour of a style.</summary>
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    /// <summary>The GUI event being handled: the host calls OnGUI once a frame, as the repaint.</summary>
    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
    }

    public enum EventType { Repaint }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Stand-in for the engine's social platform API; a script names the namespace and calls nothing in it.</summary>
    public interface ISocialPlatform
    {
    }
}
