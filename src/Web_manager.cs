using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Runs the level opening: parks the camera, pans it to PLAYER_ONE, then activates that player and
/// hands over controls.
/// </summary>
public class Web_manager : MonoBehaviour
{
    [HideInInspector]
    public bool P1_has_WASD = false;


    //These are the 2 main Characters
    public GameObject PLAYER_ONE;
    public GameObject PLAYER_TWO;


    //this two dictate the respective characters spawn points on the web
    public GameObject P1_spawnpoint;
    public GameObject P2_spawnpoint;


    //this prefab will be copied on canvas in the code text space. 
    public GameObject CODE_text_prefab;
    public GameObject CODE_error_prefab;


    //Spawnpoint for Text prefab
    public GameObject CODE_text_spawnpoint;


    //Anti_mallware_areas, needs to know Player_one to set the correct player to update when switching loc
    public Area_Anti_Malware[] anti_malware_areas;

    
    //These parameters will dictate the duration of the iniziality animation on the game camera spawning
    //at Game start
    public bool do_panoramica = false;
    public float camera_wait; //time to wait before starting panoramica
    bool initial_panoramica= false; //flag to actiavte Panoramica and end coroutine

    //The Camera of the game
    public Camera GameCamera;

    //Spawnpoint of game Camera
    public GameObject CAMERA_spawnpoint;

    //duration of Camera Sequence
    public float camera_panoramica_time;
    [Tooltip(" default -7")]
    public float Camera_Z_Offset;

    //parameters to dictate distance of camera to target spot
    public float target_small_distance;
    public float target_micro_distance;

    //this parameter dictates the movement speed of the camera
    public float camera_standard_speed;

    //this parameter dictates when the camera should actually slow down 
    //for the final approach
    public float camera_approach_speed;


    private Vector3 P1_position;

    [HideInInspector]
    public Vector3 target_position;



    /// <summary>
    /// Work happens in Awake so the areas know PLAYER_ONE and the camera is at its spawn point
    /// before any Start runs.
    /// </summary>
    private void Awake()
    {
        //each are to update Player_one, to task them to not switch callout context if switching
        foreach (Area_Anti_Malware area in anti_malware_areas)
        {
            area.PLAYER_ONE = this.PLAYER_ONE;
        }


        //initial conditions for camera at game start
        GameCamera.transform.position = CAMERA_spawnpoint.transform.position;
        // Only x and y of this position are used; Panoramica overwrites z with Camera_Z_Offset.
        target_position = PLAYER_ONE.transform.position;
    }
    //FirstSpawnSequence to Initializer
    void Start()
    {
        // The player stays hidden until InitialSpawn finishes the pan.
        PLAYER_ONE.SetActive(false);
        StartCoroutine(InitialSpawn());


        // Verbatim string with interpolation, so the braces are doubled to print as single { and
        // }.
        SpawnCode($@"//START 
 voidvoid Start () 
 {{ 
 GameCamera.transform.position = CAMERA_spawnpoint.transform.position; 

target_position = PLAYER_ONE.transform.position; 

 PLAYER_ONE.SetActive(false); 
 PLAYER_TWO.SetActive(false); 
StartCoroutine(InitialSpawn()); 
 }}", CODE_text_prefab);
        
    }


    /// SPAWNING
    
    void Update()
    {
        if (do_panoramica)
        {
            Panoramica();
        }
    }
    
    //Panoramica is a semi smooth movement between GameCamera and Target_Position, which is settable.
    //this causes the GameCamera to zoom again from game start position towards the game slowly.
    void Panoramica()
    {
        // Detached so the move is not added to a parent's motion; InitialSpawn parents the camera
        // to the player again afterwards.
        GameCamera.transform.parent = null;
        target_position.z = Camera_Z_Offset;
        if(Vector3.Distance(GameCamera.transform.position, target_position) < target_small_distance)
        {
            if(Vector3.Distance(GameCamera.transform.position, target_position) < target_micro_distance)
            {
                GameCamera.transform.position = target_position;
                if(!initial_panoramica)
                {
                    // Setting this flag releases the WaitUntil in InitialSpawn.
                    initial_panoramica = true;
                }
                do_panoramica = false;
            }
            else
            {
                GameCamera.transform.position = Vector3.Lerp(GameCamera.transform.position, target_position, camera_approach_speed);
            }
        }
        else
        {
            GameCamera.transform.position = Vector3.MoveTowards(GameCamera.transform.position, target_position, camera_standard_speed * Time.deltaTime);
        }
        
        
    }

    //This function dictates the Initializer Sequence. UnityEngine.UI.Text component is used to Spawn Code text,
    //rather than TextMesh, because CODE_text_prefab is tested for UI. The Prefabs must be instantiated as a child
    //of the Canvas and won't be visible in 2d environment.
    public void SpawnCode(string code_text, GameObject text_prefab)
    {
        GameObject Code = Instantiate(text_prefab, CODE_text_spawnpoint.transform);

        // Sets the world position after instantiating under the spawnpoint, so the prefab's own
        // offset is ignored.
        Code.transform.position = CODE_text_spawnpoint.transform.position;


        Code.GetComponent<UnityEngine.UI.Text>().text = code_text;
        
    }

    /// <summary>
    /// The camera must finish the pan before the player is enabled and its links and controls are
    /// set up. Movement is allowed only last, once the camera follows the player.
    /// </summary>
    IEnumerator InitialSpawn()
    {

        yield return new WaitForSeconds(camera_wait);
        do_panoramica = true;

        yield return new WaitUntil(() => initial_panoramica);

        PLAYER_ONE.SetActive(true);

        PLAYER_ONE.GetComponent<File_movement>().UpdateLinks();



        if (P1_has_WASD)
        {
                
            PLAYER_ONE.GetComponent<File_movement>().has_WASD = true;
            PLAYER_ONE.GetComponent<File_movement>().UploadControls();
        }
        else
        {
            PLAYER_ONE.GetComponent<File_movement>().has_WASD = false;
            PLAYER_ONE.GetComponent<File_movement>().UploadControls();
        }

        // From here on the camera moves with the player.
        GameCamera.transform.parent = PLAYER_ONE.transform;
        PLAYER_ONE.GetComponent<File_movement>().can_move = true;
    }
}
