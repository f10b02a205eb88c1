/*
 * Switches between day and night looks. On and Off toggle the directional light, the spotlight,
 * and the day and night renderers. Each frame, spotLight follows the mouse's world x and y while
 * keeping its z, and the spawner object is active only while IsTendina is set and the lights are
 * off.
 */
using UnityEngine;


public class NightMode : MonoBehaviour
{
    public Light directionalLight;
    public Light spotLight;
    public Light spotLight2;
    public GameObject day;
    public GameObject night;
    /// <summary>
    /// True after Off and false after On; it starts false.
    /// </summary>
    private bool Luce_Spenta;
    public Vector3 position;
    [HideInInspector]
    public bool IsTendina;
    public GameObject trump_spawner;
    public GameObject Donaldo;

    public void Invert(){
        Light temp = spotLight;
        spotLight = spotLight2;
        spotLight2 = temp;
        
    }

    void Start()
    {
        position = day.transform.position;
            // Places the night object one unit further along z than the day object.
            night.transform.position = new Vector3(day.transform.position.x, day.transform.position.y, day.transform.position.z + 1);
        
        // Swapped at start, so the light assigned as spotLight2 in the inspector is the one that
        // follows the mouse and is toggled; Invert swaps them back.
        Light temp = spotLight;
        spotLight = spotLight2;
        spotLight2 = temp;
        trump_spawner.SetActive(false);
    }

    void Update()
    {
        spotLight.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y,spotLight.transform.position.z);

        if (IsTendina && Luce_Spenta){
            if (trump_spawner.activeInHierarchy == false){
                
                trump_spawner.SetActive(true);
            }
        }
        else{
            if (trump_spawner.activeInHierarchy){
                trump_spawner.SetActive(false);
            }
        }
    }

    public void turnOffDirectionalLight() {

        directionalLight.enabled = false;
    }
    public void turnOnDirectionalLight() {

        directionalLight.enabled = true;
    }
    public void turnOffSpotLight() { 
    
        spotLight.enabled = false;
    }
    public void turnOnSpotlLight()
    {

        spotLight.enabled = true;
    }

    public void On()
    {
        Luce_Spenta = false;

        directionalLight.enabled = true;
        spotLight.enabled = false;
        day.GetComponent<Renderer>().enabled = true;
        night.GetComponent<Renderer>().enabled = false;
        // On also hides the spawner at once instead of waiting for Update.
        if (trump_spawner.activeInHierarchy){
                trump_spawner.SetActive(false);
        }
    }
    public void Off()
    {
        Luce_Spenta = true;

        directionalLight.enabled = false;
        spotLight.enabled = true;
        day.GetComponent<Renderer>().enabled = false;
        night.GetComponent<Renderer>().enabled = true;

    }
}
