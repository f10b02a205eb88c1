/*
 * Plays a camera sequence that switches off a door's firewall objects one at a time, then hands
 * control back to the player. UnlockFirewalls starts it. While unlock_firewalls is set, Update
 * asks web_manager to pan to the firewall at firewall_index and starts WaitPanoramica, whose
 * inquadratura flag stops Update from starting another step until that one ends. Each step waits
 * for do_panoramica to clear, waits camera_wait/2, deactivates that firewall, waits again and
 * advances the index. Past the last one, index -1 pans back to PLAYER_ONE, then online is cleared,
 * the camera is parented to the player, movement is re-enabled and the Unlock trigger fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireWall_door : MonoBehaviour
{
    public GameObject[] firewalls;
    /// <summary>
    /// -1 marks the final pan back to the player.
    /// </summary>
    int firewall_index = 0;
    Animator anim;

    [HideInInspector]
    public bool online = true;
    [HideInInspector]
    public bool unlock_firewalls = false;
    /// <summary>
    /// True while a WaitPanoramica coroutine is running.
    /// </summary>
    bool inquadratura;
    float wait_time;
    Vector3 target_position;
    [HideInInspector]
    public Web_manager web_manager;
    void Start()
    {
        // Web_manager must sit on a parent, and an Animator must sit on a child for the final
        // Unlock trigger.
        web_manager = transform.GetComponentInParent<Web_manager>();
        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (unlock_firewalls)
        {
            if(firewall_index > -1 && firewall_index < firewalls.Length)
            {
                if (!web_manager.do_panoramica && !inquadratura)
                {
                    web_manager.target_position = firewalls[firewall_index].transform.position;
                    web_manager.do_panoramica = true;
                    StartCoroutine(WaitPanoramica());
                }
            }
            else if (!inquadratura)
            {
                // Reached past the last firewall, or at once when the array is empty. inquadratura
                // starts the pan back only once.
                firewall_index = -1;
                web_manager.target_position = web_manager.PLAYER_ONE.transform.position;
                web_manager.do_panoramica = true;
                StartCoroutine(WaitPanoramica());
            }
        }
    }

    public void UnlockFirewalls()
    {
        firewall_index = 0;
        unlock_firewalls = true;
    }
    IEnumerator WaitPanoramica()
    {
        inquadratura = true;
        yield return new WaitUntil(() => !web_manager.do_panoramica);
        if(firewall_index > -1)
        {
            // With camera_wait 2, each firewall waits 1 s after the pan, is switched off, and
            // waits 1 s more; the return pan waits 0 s at both points.
            wait_time = web_manager.camera_wait/2;
        }
        else
        {
            wait_time = 0;
        }
        yield return new WaitForSeconds(wait_time);
        if (firewall_index > -1)
        {
            wait_time = web_manager.camera_wait / 2;
            if (unlock_firewalls)//if on, then switch off the fires
            {
                firewalls[firewall_index].SetActive(false);
                web_manager.SpawnCode("if(firewall_index > -1) \n" +
            " { \n" +
                 " wait_time = (web_manager.camera_wait / 2); \n" +
                    "if (unlock_firewalls) // if on, then switch off the fires \n" +
                        " { \n" +
                            " firewalls[firewall_index].SetActive(false); \n" +
                           "} \n" +
                        " } \n" +
                       " }", web_manager.CODE_text_prefab);
            }
        }
        else
        {
            wait_time = 0;
        }
        yield return new WaitForSeconds(wait_time);

        if (firewall_index > -1)
        {
            firewall_index++;
            inquadratura = false;
        }
        else
        {
            unlock_firewalls = false;
            online = false;
            web_manager.GameCamera.transform.parent = web_manager.PLAYER_ONE.transform;
            web_manager.PLAYER_ONE.GetComponent<File_movement>().can_move = true;
            anim.SetTrigger("Unlock");
            inquadratura = false;

        }

    }
}
