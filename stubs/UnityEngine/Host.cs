// Stand-in for the Unity engine, which can't run here: not the engine, only a plain frame loop
// that lets the game's scripts run under a host program (example/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One thing the host drew in the last frame: kind (box, button, texture, window), its rect on
    /// the screen, its text (a texture's name), its style and the text colour at that moment.
    /// </summary>
    public class Drawn
    {
        public string kind;
        public Rect rect;
        public string text;
        public GUIStyle style;
        public Color color;

        public override string ToString()
        {
            return kind + " " + rect + " \"" + text + "\"" + (style == null ? "" : " style " + style.name) + (color.a == 0 ? "" : " colour " + color);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's objects, what the last frame drew, and the frame
    /// loop that sends the scripts their messages by name, as the engine does.
    /// </summary>
    public static class Host
    {
        public const float frameTime = 1f / 60f;
        public static List<GameObject> scene = new List<GameObject>();
        public static List<Drawn> drawn = new List<Drawn>();
        /// <summary>A tap at a GUI point, for the next frame's buttons.</summary>
        public static Vector2? tap;
        /// <summary>Builds a level when a script calls Application.LoadLevel.</summary>
        public static Action<int> loadLevel;
        internal static int pendingLevel = -1;
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static List<KeyValuePair<Object, float>> dying = new List<KeyValuePair<Object, float>>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>An object that stays out of the scene until it is instantiated.</summary>
        public static GameObject prefab(string name)
        {
            GameObject g = new GameObject(name);
            scene.Remove(g);
            return g;
        }

        public static void clear()
        {
            scene.Clear();
            drawn.Clear();
            routines.Clear();
            dying.Clear();
            touching.Clear();
            tap = null;
            Time.timeScale = 1f;
            Time.time = 0f;
            Input.held.Clear();
            Input.released.Clear();
            Input.axes.Clear();
            Input.touchCount = 0;
            Input.acceleration = Vector3.zero;
        }

        public static void frame()
        {
            Time.deltaTime = Time.smoothDeltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in live())
                if (!c.awake) { c.awake = true; send(c, "Awake"); }
            foreach (Component c in live())
                if (!c.started) { c.started = true; send(c, "Start"); }
            collide();
            foreach (Component c in live()) send(c, "Update");
            foreach (var r in routines.ToList())
                if (!scene.Contains(r.Key.gameObject) || !r.Key.gameObject.activeSelf || !step(r.Value))
                    routines.Remove(r);
            foreach (Component c in live()) send(c, "LateUpdate");
            drawn.Clear();
            GUI.tap = tap;
            tap = null;
            foreach (Component c in live())
            {
                GUI.skin = GUI.defaultSkin;
                send(c, "OnGUI");
            }
            Input.released.Clear();
            foreach (var d in dying.ToList())
                if (d.Value <= Time.time)
                {
                    dying.Remove(d);
                    if (d.Key is GameObject g) scene.Remove(g);
                    else if (d.Key is Component k) k.gameObject.components.Remove(k);
                }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                loadLevel(level);
            }
        }

        internal static void start(MonoBehaviour owner, IEnumerator routine)
        {
            if (step(routine))
                routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        /// <summary>A coroutine's next step; a WWW it yields is already done, the download being read at once.</summary>
        static bool step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); return false; }
        }

        static List<Component> live()
        {
            return scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
        }

        /// <summary>Each active object is a box at its position, sized by its scale.</summary>
        static void collide()
        {
            List<GameObject> boxes = scene.Where(g => g.activeSelf).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    GameObject a = boxes[i], b = boxes[j];
                    if (!overlap(a.transform, b.transform)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (Component c in a.components.ToList()) send(c, "OnCollisionEnter", new Collision { gameObject = b });
                    foreach (Component c in b.components.ToList()) send(c, "OnCollisionEnter", new Collision { gameObject = a });
                }
            touching = now;
        }

        static bool overlap(Transform a, Transform b)
        {
            Vector3 d = a.position - b.position, s = (a.localScale + b.localScale) / 2f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        internal static MethodInfo method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a script's message if it has one; an error in it is logged, as the engine does.</summary>
        static void send(Component c, string name, params object[] args)
        {
            MethodInfo m = method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}
