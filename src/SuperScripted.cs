/*
 * Toggles a lamp sprite between its on and off images on click and tells the LightHandler's
 * NightMode to switch On or Off to match, and swaps the mouse cursor on hover.
 */
using UnityEngine;

public class SuperScripted : MonoBehaviour
{
    public Sprite Acceso;
    public Sprite Spento;
    public Sprite AccesoViola;
    public Sprite SpentoViola;

    private SpriteRenderer spriteRenderer;

    public bool Manina = true;

    public GameObject LightHandler;

    public float offset=0.05f;

    public GameObject Animation;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        offset += 10f;
    }

    public void UltraViola()
    {
        // Keeps the on/off look in the violet set; any sprite other than Spento becomes
        // AccesoViola.
        if (spriteRenderer.sprite == Spento)
        {
            spriteRenderer.sprite = SpentoViola;

        }
        else 
        {
            spriteRenderer.sprite = AccesoViola;
        }

        // Overwriting the pair makes later clicks toggle the violet sprites, since OnMouseDown
        // compares against Acceso and Spento.
        Acceso = AccesoViola;
        Spento = SpentoViola;

        GameObject.Find("LightHandler").GetComponent<NightMode>().Invert();

    }

    void OnMouseDown()
    {
        if(spriteRenderer.sprite == Spento)
        {
            spriteRenderer.sprite = Acceso;
            LightHandler.GetComponent<NightMode>().On();
        }
        else if (spriteRenderer.sprite == Acceso)
        {
            spriteRenderer.sprite = Spento;
            LightHandler.GetComponent<NightMode>().Off();
        }


    }

    void OnMouseEnter()
    {
        GameObject mouseicon = GameObject.Find("MouseIconController");
        mouseicon.GetComponent<MoreAdvancedMouseIcon>().handEnter();
    }

    void OnMouseExit()
    {
        GameObject mouseicon = GameObject.Find("MouseIconController");
        mouseicon.GetComponent<MoreAdvancedMouseIcon>().handExit();
    }



}
