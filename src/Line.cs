/*
 * Draws a red line after the camera renders, from an anchor point to the mouse, in
 * screen-normalized coordinates; pressing Space moves the anchor to the mouse. Dividing by the
 * screen size fits GL.LoadOrtho's 0–1 space, so a mouse at (960, 540) on a 1920x1080 screen gives
 * (0.5, 0.5). The component must be on a camera for OnPostRender to run.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    [SerializeField]
    private Material mat;
    private Vector3 startVertex;
    private Vector3 mousePos;
    void Start()
    {
        startVertex = Vector3.zero;
    }
    void Update()
    {
        mousePos = Input.mousePosition;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            startVertex = new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0);
        }
    }
    void OnPostRender()
    {
        if (!mat)
        {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();
        GL.Begin(GL.LINES);
        GL.Color(Color.red);
        GL.Vertex(startVertex);
        GL.Vertex(new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0));
        GL.End();
        GL.PopMatrix();
    }
}
