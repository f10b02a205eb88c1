/*
 * On click, switches the linked lamp to its violet sprites and sets IsTendina on the light
 * handler's NightMode.
 */
using UnityEngine;

public class Tendina : MonoBehaviour
{
    public GameObject Lampadina; 

    public GameObject LightHandler;

    public float SONO_QUI;

    void OnMouseDown()
    {
        Debug.Log("Cambia colore lampadina");

        Lampadina.GetComponent<SuperScripted>().UltraViola();
        LightHandler.GetComponent<NightMode>().IsTendina = true;
    }

}
