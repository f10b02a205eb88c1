using UnityEngine;

public class gesto : MonoBehaviour
{
    public GameObject Donaldo;
    GameObject d;
    public bool IsTendina = false;
    private bool trump = false;
    // Start is called before the first frame update
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        
    }

	/// <summary>
	/// Unity calls this only if the object has a collider.
	/// </summary>
	private void OnMouseDown ()
    {
        if (IsTendina == true)
        {
            if (trump == false)
            {
                d = Instantiate(Donaldo);
                trump = true;
            }
            else
            {
                // Destroy takes effect at the end of the frame; the reference in d is not cleared,
                // but trump going false means it is overwritten on the next spawn.
                Destroy(d);
                trump = false;
            }
        }
    }
}
