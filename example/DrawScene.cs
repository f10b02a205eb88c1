using System.Linq;
using UnityEngine;

/// <summary>
/// Drawing: a click spawns a Line(Clone) at the pointer that records the stroke while the button is
/// held; Space marks where the camera's red GL line starts, drawn to the pointer every frame.
/// </summary>
public class DrawScene : Scene
{
    public readonly Line glLine;

    public DrawScene()
    {
        GameObject camera = Make("Main Camera", 0, 0, -10, null, "MainCamera");
        Add<Camera>(camera);
        glLine = Add<Line>(camera, l => Set(l, "mat", new Material("Line_Material")));
        Add<MouseIcon>(camera, m => m.cursorTexture = new Texture2D("Pencil"));
        GameObject line = Prefab("Line");
        Add<LineRenderer>(line);
        Add<LineDrawer>(line, d => Set(d, "simplifyLine", true));
        Add<LineCreator>(Make("LineCreator", 0, 0), c => Set(c, "line", line));
        SwitchOn();
    }

    public override string Describe()
    {
        string lines = string.Join("; ", Named("Line(Clone)").Select(l =>
            $"at {Xy(l.transform.position)} {l.GetComponent<LineRenderer>().positionCount} points" + (l.GetComponent<LineDrawer>().enabled ? ", drawing" : "")));
        string gl = GL.vertices.Length == 2 ? $"{Xy(GL.vertices[0])} to {Xy(GL.vertices[1])}, red {GL.color.r:0.0}" : "none";
        return $"cursor {Cursor.current?.name ?? "default"}\nlines: {(lines == "" ? "none" : lines)}\nGL line: {gl}";
    }
}
