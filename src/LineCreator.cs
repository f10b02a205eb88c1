/*
 * On each left click, instantiates the line prefab at the mouse's world point under the main
 * camera, with z set to 0 by the Vector2 conversion.
 */
using UnityEngine;

public class LineCreator : MonoBehaviour
{
    [SerializeField]
    private GameObject line;
    private Vector2 mousePosition;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Instantiate(line, mousePosition, Quaternion.identity);
        }
    }
}
