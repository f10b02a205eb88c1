/*
 * Scrolls the object vertically with the mouse wheel and clamps its height. Start swaps the two
 * limits, so with the inspector values stopUp 0 and stopDown 12.8, y is held between 0 and 12.8. A
 * positive wheel value moves the object down.
 */
using UnityEngine;

public class Scrollweels : MonoBehaviour
{
    public float scrollSpeed = 3f;
    public float stopUp;
    public float stopDown = 12.8f;
    // Start is called before the first frame update
    void Start()
    {
        
        float temp = stopUp;
        stopUp = stopDown;
        stopDown = temp;
    }

    // Update is called once per frame
    void Update()
    {
        float y1 = Input.GetAxis("Mouse ScrollWheel") * scrollSpeed * Time.deltaTime;
        transform.Translate(0, -y1, 0);
        if(transform.position.y >= stopUp){
            transform.position = new Vector3 (transform.position.x,stopUp,transform.position.z);       
        }
        if(transform.position.y <= stopDown){
            transform.position = new Vector3 (transform.position.x,stopDown,transform.position.z);       
        }
    }
}
