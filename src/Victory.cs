using UnityEngine;
using UnityEngine.SceneManagement;

public class Victory : MonoBehaviour
{
    public string scene;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update() { }
    /// <summary>
    /// Replaces all loaded scenes; the name must be in the build settings.
    /// </summary>
    public void End() { 
        SceneManager.LoadScene(scene, LoadSceneMode.Single); }
}
