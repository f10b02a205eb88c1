using UnityEngine.SceneManagement;
using UnityEngine;

public class script : MonoBehaviour
{
    // Start is called before the first frame update
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs a Collider on this object and an active object named END that has a Victory component.
    /// </summary>
    void OnMouseDown()
    {
        GameObject.Find("END").GetComponent<Victory>().End();
    }
}
