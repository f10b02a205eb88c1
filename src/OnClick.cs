using UnityEngine;

public class OnClick : MonoBehaviour
{
    public Sprite Acceso;
    public Sprite Spento;

    SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown()
    {
       
        // Acceso shows on press, and Spento only on release over the same collider, so dragging
        // off leaves Acceso.
        spriteRenderer.sprite = Acceso;

    }
    void OnMouseUpAsButton() { 
    
        spriteRenderer.sprite = Spento;
    }

    void OnMouseEnter()
    {
        // Needs an object named MouseIconController carrying MoreAdvancedMouseIcon; GameObject.Find
        // returns null otherwise.
        GameObject MIC = GameObject.Find("MouseIconController");
        MIC.GetComponent<MoreAdvancedMouseIcon>().handEnter();
    }

    void OnMouseExit()
    {
        GameObject MIC = GameObject.Find("MouseIconController");
        MIC.GetComponent<MoreAdvancedMouseIcon>().handExit();
    }
}
