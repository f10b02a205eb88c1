/*
 * Builds a LineRenderer stroke from the mouse: while the left button is held, it appends one point
 * per frame at the mouse's world position, with z 0 from the Vector2. On release it optionally
 * simplifies the line with simplifyTolerance and then disables itself, so each drawer records one
 * stroke.
 */
using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    private LineRenderer line;
    private Vector2 mousePosition;
    [SerializeField]
    private bool simplifyLine = false;
    [SerializeField]
    private float simplifyTolerance = 0.02f;
	// Use this for initialization
	void Start () {
        line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0))
        {
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            line.positionCount++;
            line.SetPosition(line.positionCount - 1, mousePosition);
        }

        if(Input.GetMouseButtonUp(0))
        {
            if(simplifyLine)
            {
                line.Simplify(simplifyTolerance);
            }
            this.enabled = false;
        }
	}
}
