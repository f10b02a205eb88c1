// Stand-in for the Unity engine, which can't be had here: the built-in components the scripts use
// (camera, lights, renderers, texts, colliders, animator, line renderer), the cursor, GL drawing,
// blank art placeholders and the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera; the main one is the first active camera tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (2 * position.x / Screen.width - 1) * halfWidth, c.y + (2 * position.y / Screen.height - 1) * orthographicSize, c.z + position.z);
        }
    }

    public class Light : Behaviour { }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of this size centred on the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        readonly Collider collider;
        internal Collision(Collider collider) { this.collider = collider; }
        public Transform transform => collider.transform;
    }

    /// <summary>One state of a set length: when it ends, OnStateExit runs on its behaviours. Triggers are kept.</summary>
    public class Animator : Behaviour
    {
        public float stateLength = float.PositiveInfinity;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<string> triggers = new List<string>();
        float stateTime;

        public void SetTrigger(string name) => triggers.Add(name);

        internal override void Tick()
        {
            if (stateTime < stateLength && (stateTime += Time.deltaTime) >= stateLength)
            {
                foreach (StateMachineBehaviour b in behaviours)
                {
                    b.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public class LineRenderer : Renderer
    {
        List<Vector3> points = new List<Vector3>();

        public int positionCount
        {
            get => points.Count;
            set
            {
                points.RemoveRange(Math.Min(value, points.Count), Math.Max(points.Count - value, 0));
                points.AddRange(Enumerable.Repeat(Vector3.zero, Math.Max(value - points.Count, 0)));
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        /// <summary>Drops the points that lie within tolerance of the simplified line (Ramer-Douglas-Peucker).</summary>
        public void Simplify(float tolerance)
        {
            bool[] keep = new bool[points.Count];
            if (points.Count < 3)
            {
                return;
            }
            keep[0] = keep[points.Count - 1] = true;
            Keep(0, points.Count - 1, tolerance, keep);
            points = points.Where((p, i) => keep[i]).ToList();
        }

        void Keep(int first, int last, float tolerance, bool[] keep)
        {
            int farthest = -1;
            float most = tolerance;
            for (int i = first + 1; i < last; i++)
            {
                float d = Vector3.DistanceToSegment(points[i], points[first], points[last]);
                if (d > most)
                {
                    most = d;
                    farthest = i;
                }
            }
            if (farthest > 0)
            {
                keep[farthest] = true;
                Keep(first, farthest, tolerance, keep);
                Keep(farthest, last, tolerance, keep);
            }
        }
    }

    public enum CursorMode { Auto }

    /// <summary>Keeps the texture last set, so a run can read it.</summary>
    public static class Cursor
    {
        public static Texture2D current { get; internal set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    /// <summary>Keeps the vertices and the colour of what was last drawn.</summary>
    public static class GL
    {
        public const int LINES = 1;
        static List<Vector3> drawing = new List<Vector3>();
        public static Vector3[] vertices { get; internal set; } = new Vector3[0];
        public static Color color { get; private set; }

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) => drawing = new List<Vector3>();
        public static void Color(Color c) => color = c;
        public static void Vertex(Vector3 v) => drawing.Add(v);
        public static void End() => vertices = drawing.ToArray();
    }

    /// <summary>Blank placeholder for art: a name and nothing to show.</summary>
    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public bool SetPass(int pass) => true;
    }

    /// <summary>Blank placeholder for art: a name and nothing to show.</summary>
    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    /// <summary>Blank placeholder for art: a name and nothing to show.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
