using UnityEngine;

public class MouseIcon : MonoBehaviour {
    public Texture2D cursorTexture;
    // Start is called before the first frame update
    void Start()
    {
        // The hotspot sits at the texture's top-left corner.
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
    }
}
