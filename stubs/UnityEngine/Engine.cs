// Stand-in for the Unity engine, which can't be had here: the frame loop that the host calls, with
// coroutines, trigger and collision messages, copies of objects, input, time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The engine's part, called by the host: Reset before a scene is built, then Frame for each frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.deltaTime = Time.time = 0;
            Time.frameCount = 0;
            Input.Reset();
            Cursor.current = null;
            GL.vertices = new Vector3[0];
            SceneManager.requested = null;
        }

        /// <summary>Start, Update, coroutines, physics, then OnPostRender on cameras.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            List<Behaviour> live = Live<Behaviour>().ToList();
            foreach (MonoBehaviour b in live.OfType<MonoBehaviour>().Where(b => !b.started && IsLive(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in live.Where(IsLive))
            {
                b.Tick();
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner.gameObject.activeInHierarchy || c.owner.gameObject.destroyed)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < Time.frameCount && c.Ready())
                {
                    Step(c);
                }
            }
            // Physics runs once here, after Update and the coroutines, whereas Unity steps physics
            // on a fixed timestep before Update.
            Physics();
            foreach (Camera cam in Live<Camera>().ToList())
            {
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(IsLive).ToList())
                {
                    Send(b, "OnPostRender");
                }
            }
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToList();

        /// <summary>Every object active in the hierarchy, roots in the order they were made, children after their parent.</summary>
        public static IEnumerable<GameObject> Active() => Roots().SelectMany(r => Tree(r, true));

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeInHierarchy)
            {
                yield break;
            }
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
            {
                foreach (GameObject x in Tree(child.gameObject, activeOnly))
                {
                    yield return x;
                }
            }
        }

        static IEnumerable<T> Live<T>() where T : Behaviour =>
            Active().SelectMany(g => g.components.OfType<T>()).Where(IsLive);

        static bool IsLive(Behaviour b) => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        internal static void Awaken(GameObject g)
        {
            foreach (Component c in Tree(g, true).SelectMany(x => x.components).ToList().Where(c => !c.awoken))
            {
                c.awoken = true;
                if (c is MonoBehaviour b)
                {
                    Send(b, "Awake");
                }
            }
        }

        /// <summary>Unity's messages are methods found by name, private ones too; an exception is printed, as the engine's console would.</summary>
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo m))
            {
                m = messages[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{name}: {e.InnerException.Message}");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == owner);

        static void Step(Coroutine c)
        {
            if (c.routine.MoveNext())
            {
                c.frame = Time.frameCount;
                c.current = c.routine.Current;
                c.until = Time.time + (c.current is WaitForSeconds w ? w.seconds : 0);
            }
            else
            {
                coroutines.Remove(c);
            }
        }

        /// <summary>Enabled box colliders on active objects that start to overlap send OnTriggerEnter when either is a trigger, else OnCollisionEnter, to both objects.</summary>
        static void Physics()
        {
            List<BoxCollider> colliders = Live<BoxCollider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        now.Add((b, a));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                // No Rigidbody is needed here, unlike Unity, where trigger and collision messages
                // need a Rigidbody on at least one of the two objects.
                bool trigger = a.isTrigger || b.isTrigger;
                a.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision(b));
                b.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision(a));
            }
        }

        /// <summary>Copies the object with its children and components into a new active object; fields that point into the copied tree point into the copy, and lists and arrays are copied.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position, Vector3 euler)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.SetActive(false);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(c, Remap(f.GetValue(c), map));
                    }
                }
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.eulerAngles = euler;
            // The copy is always switched on here, whereas Unity's Instantiate keeps the
            // original's active state, so a clone of an inactive object is inactive.
            copy.SetActive(true);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(g.name) { tag = g.tag };
            copy.SetActive(g.activeSelf);
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.eulerAngles = g.transform.eulerAngles;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                k.awoken = k.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in g.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Remap(a.GetValue(i), map), i);
                }
                return a;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in list)
                {
                    l.Add(Remap(x, map));
                }
                return l;
            }
            return value;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object current;
        internal int frame;
        internal float until;

        /// <summary>null waits one frame, WaitForSeconds for game time, WaitUntil for its condition.</summary>
        internal bool Ready() => current is WaitUntil u ? u.predicate() : Time.time + 0.0001f >= until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Internal, so scripts can't read it, unlike Unity's public Time.time and Time.frameCount.
        /// </summary>
        internal static float time;
        internal static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here, whereas Unity reports the actual size of the game window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>
    /// Only these keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { None, Return, Space, A, D, E, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

    /// <summary>Read by the scripts; the host sets what happens in the coming frame, and it lasts that frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool held, down, up;
        static float scroll;

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Only button 0 is ever reported pressed here, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;

        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void SetMouseButton(bool hold)
        {
            down = hold && !held;
            up = !hold && held;
            held = hold;
        }
        public static void Scroll(float amount) => scroll = amount;

        internal static void EndFrame()
        {
            pressed.Clear();
            down = up = false;
            scroll = 0;
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>Records which scene was asked for, so a run can read it; there are no scene files to load.</summary>
    public static class SceneManager
    {
        public static string requested { get; internal set; }

        /// <summary>
        /// Only the name is recorded here and nothing is loaded, unlike Unity, which replaces the
        /// current scene.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => requested = sceneName;
    }
}
