/*
 * Waits initial_wait seconds, then moves the text up by text_speed per frame, not scaled by time.
 * It destroys the object text_lifetime seconds after movement starts, so the total life is
 * initial_wait plus text_lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_text_movement : MonoBehaviour
{
    public float initial_wait;
    public float text_speed;
    public float text_lifetime;
    bool can_move;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(InitialWait());
    }

    // Update is called once per frame
    void Update()
    {
        if (can_move)
        {
            transform.position += (Vector3.up * text_speed);
        }
    }

    IEnumerator InitialWait()
    {
        yield return new WaitForSeconds(initial_wait);
        can_move = true;
        StartCoroutine(SelfDestruct());
    }
    IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(text_lifetime);
        Destroy(this.gameObject);
    }
}
