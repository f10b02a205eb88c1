using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A scene laid out in code as the editor would, switched on once it is wired, and the input that the
/// engine feeds it: every command runs one frame of 1/60 s, wait runs frames for a time.
/// </summary>
public abstract class Scene
{
    const float FrameTime = 1f / 60;
    readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>UI buttons: a click calls the method each is wired to, as the engine's UI would.</summary>
    protected readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    protected Scene()
    {
        Engine.Reset();
    }

    public static Scene Load(string name) => name switch
    {
        "web" => new WebScene(),
        "room" => new RoomScene(),
        "draw" => new DrawScene(),
        _ => null,
    };

    public abstract string Describe();

    /// <summary>Runs one command and returns what a player sees after it, or a line saying it can't be read.</summary>
    public string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                for (int i = 0; i < Math.Round(numbers[0] / FrameTime); i++)
                {
                    Engine.Frame(FrameTime);
                }
                return Describe();
            case "mouse" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                break;
            case "hold" when words.Length == 1:
            case "release" when words.Length == 1:
                Input.SetMouseButton(words[0] == "hold");
                break;
            case "scroll" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                Input.Scroll(numbers[0]);
                break;
            case "click" when target != null && buttons.ContainsKey(target.name):
                buttons[target.name]();
                break;
            case "click" when target != null:
                Input.SetMouseButton(true);
                target.SendMessage("OnMouseDown");
                Engine.Frame(FrameTime);
                string pressed = Describe();
                Input.SetMouseButton(false);
                target.SendMessage("OnMouseUpAsButton");
                Engine.Frame(FrameTime);
                return $"pressed:\n{pressed}\nreleased:\n{Describe()}";
            case "hover" when target != null:
                target.SendMessage("OnMouseEnter");
                break;
            case "leave" when target != null:
                target.SendMessage("OnMouseExit");
                break;
            case "click":
            case "hover":
            case "leave":
                return $"no active object named {string.Join(" ", words.Skip(1))}";
            default:
                if (words.Length != 1 || !Enum.TryParse(words[0], out KeyCode key) || key == KeyCode.None)
                {
                    return $"can't read \"{command}\": a key ({string.Join(", ", Enum.GetNames<KeyCode>().Skip(1))}), wait S, mouse X Y, hold, release, click/hover/leave NAME or scroll AMOUNT";
                }
                Input.PressKey(key);
                break;
        }
        Engine.Frame(FrameTime);
        return Describe();
    }

    /// <summary>A new object under parent, or else a root kept off until the scene is switched on.</summary>
    protected GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = Prefab(name);
        g.tag = tag;
        if (parent == null)
        {
            roots.Add(g);
        }
        else
        {
            g.SetActive(true);
            g.transform.parent = parent.transform;
        }
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>An object outside the scene that the scripts copy.</summary>
    protected static GameObject Prefab(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    protected static T Add<T>(GameObject g, Action<T> settings = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        settings?.Invoke(c);
        return c;
    }

    /// <summary>The inspector's part for a private serialized field.</summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Switches the scene on and runs its first frame, so every script has started before any input.</summary>
    protected void SwitchOn()
    {
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        Engine.Frame(FrameTime);
    }

    protected static string Shown(GameObject g) => g.activeInHierarchy ? "shown" : "hidden";
    protected static string Xy(Vector3 v) => $"({v.x:0.00}, {v.y:0.00})";
    protected static IEnumerable<GameObject> Named(string name) => Engine.Active().Where(g => g.name == name);
}
