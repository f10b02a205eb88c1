/*
 * Moves the player marker between linked Node objects one step per key press and keeps the HUD
 * prompts in step with the moves that are possible. While can_move is set and no move is under
 * way, Update reads a direction key. If that direction has a link, it sets target_node,
 * TargetPositionSetup turns it into target_position, and moving is set. MoveToNode then advances
 * the marker each frame and, on arrival, calls UpdateLinks to read the new node's links, tag and
 * firewall door. Collisions send the marker back: a FireWall trigger returns it to the node the
 * move started from, and an Anti_Malware hit sends it to last_visited_page in a dead state.
 * UploadControls must run before any key works, and can_move starts false and is set from outside
 * this class.
 */
using UnityEngine;


public class File_movement : MonoBehaviour
{
    public Web_manager web_manager;

    /// <summary>
    /// Distance moved per frame, not per second, because MoveToNode passes it to
    /// Vector3.MoveTowards without Time.deltaTime; it is also the distance at which the marker
    /// snaps onto the target.
    /// </summary>
    public float movement_speed;
    public GameObject floppy_prefab;
    [Tooltip ("default -0.5")]
    public float Player_Z_Offset;
    public GameObject body;
    public GameObject dead_light;

    public GameObject Hor_GRID;
    public GameObject Ver_GRID;
    /// <summary>
    /// Degrees of grid tilt per world unit of marker position; with a scale of 2 and the marker at
    /// x = 3, the horizontal grid's x angle is its starting angle plus 6.
    /// </summary>
    public float grid_angle_scale;
    /// <summary>
    /// Starting euler angles of the two grids, captured in Awake, so the tilt is an offset from the
    /// start rather than building up frame after frame.
    /// </summary>
    private Vector3 hor_angles;
    private Vector3 ver_angles;

    GameObject initial_node;
    [HideInInspector]
    public GameObject current_node;
    /// <summary>
    /// Last node tagged Web_Page that was reached; the anti-malware collision sends the marker back
    /// here, and SpawnFloppy compares against it.
    /// </summary>
    GameObject last_visited_page;
    GameObject target_node;
    Vector3 target_position;

    /// <summary>
    /// FireWall_door on current_node, or null when that node has none; refreshed by UpdateLinks and
    /// used by the action key.
    /// </summary>
    FireWall_door firewalls_to_unlock;


    //Node links
    GameObject node_UP;
    /// <summary>
    /// These stay null until UpdateLinks first runs, so no direction key moves the marker before
    /// then.
    /// </summary>
    GameObject node_DOWN;
    GameObject node_RIGHT;
    GameObject node_LEFT;

    public GameObject HUD_ENTER;

    public GameObject HUD_Arrow_UP;
    public GameObject HUD_Arrow_DOWN;
    public GameObject HUD_Arrow_RIGHT;
    public GameObject HUD_Arrow_LEFT;

    public GameObject HUD_BACK_text;
    public GameObject HUD_MOVE_text;
    public GameObject HUD_HACK_text;

    public GameObject HUD_HOME_text;
    /// <summary>
    /// Nine HUD objects gathered in Awake so the loops can hide them together; every slot must be
    /// assigned, or those SetActive loops throw.
    /// </summary>
    GameObject[] HUD_controls = new GameObject[9];

    [HideInInspector]
    public bool has_WASD;

    KeyCode UP_key;
    KeyCode DOWN_key;
    KeyCode RIGHT_key;
    KeyCode LEFT_key;
    KeyCode ACTION_key;
    /// <summary>
    /// Set to the key opposite the last move, so pressing it during a move reverses that move;
    /// before the first move it is KeyCode.None.
    /// </summary>
    KeyCode GOBACK_key;

    [HideInInspector]
    public bool can_move = false;
    /// <summary>
    /// True while MoveToNode is advancing; direction and action keys are ignored until it clears.
    /// </summary>
    bool moving = false;
    [HideInInspector]
    public bool resetting = false;
    [HideInInspector]
    public bool backdoor = false;

    /// <summary>
    /// web_manager, both grids and all nine HUD references must be assigned before Awake, since
    /// each one is dereferenced here.
    /// </summary>
    private void Awake()
    {
        initial_node = web_manager.P1_spawnpoint;
        transform.position = new Vector3(initial_node.transform.position.x, initial_node.transform.position.y, Player_Z_Offset);

        HUD_controls[0] = HUD_Arrow_UP;
        HUD_controls[1] = HUD_Arrow_DOWN;
        HUD_controls[2] = HUD_Arrow_RIGHT;
        HUD_controls[3] = HUD_Arrow_LEFT;
        HUD_controls[4] = HUD_ENTER;
        HUD_controls[5] = HUD_BACK_text;
        HUD_controls[6] = HUD_MOVE_text;
        HUD_controls[7] = HUD_HACK_text;
        HUD_controls[8] = HUD_HOME_text;

        hor_angles = Hor_GRID.transform.eulerAngles;
        ver_angles = Ver_GRID.transform.eulerAngles;
        foreach (GameObject x in HUD_controls)
        {
            x.SetActive(false);
        }
        // current_node is set here, but its links are not read, so the marker stays put until
        // UpdateLinks runs.
        current_node = web_manager.P1_spawnpoint;
    }

    /// <summary>
    /// The collider shutdown at the end runs every frame whether or not can_move is set.
    /// </summary>
    private void Update()
    {

        if (can_move)
        {
            if (moving)
            {
                // Go-back works mid-move because current_node changes only on arrival, so it still
                // holds the node where the move began.
                if (Input.GetKeyDown(GOBACK_key) && !resetting)
                {
                    target_node = current_node;
                    foreach (GameObject x in HUD_controls)
                    {
                        x.SetActive(false);
                    }
                    TargetPositionSetup();
                    web_manager.SpawnCode("// GO BACK \n" +


                        " if(can_move) \n" +
                        " if (Input.GetKeyDown(GOBACK_key))  \n" +
                        " } ", web_manager.CODE_error_prefab);
                }
                // Horizontal grid tilt rises with the marker's x, and vertical grid tilt falls
                // with its y, recomputed from the stored start angles each frame of a move.
                Hor_GRID.transform.eulerAngles = new Vector3(hor_angles.x + (transform.position.x * grid_angle_scale), hor_angles.y, hor_angles.z);
                Ver_GRID.transform.eulerAngles = new Vector3(ver_angles.x - (transform.position.y * grid_angle_scale), ver_angles.y, ver_angles.z);
                MoveToNode();
            }
            else
            {
                // The else-if chain handles one key per frame in the order up, down, right, left,
                // action; if up and down are pressed together, up wins.
                if (Input.GetKeyDown(UP_key))
                {
                    // A missing link makes the key do nothing: the marker stays, and the HUD and
                    // GOBACK_key are unchanged.
                    if (node_UP != null)
                    {
                        target_node = node_UP;
                        // The opposite key becomes go-back, so the player can reverse along the
                        // same link.
                        GOBACK_key = DOWN_key;
                        // Hides every HUD control except the arrow pointing back toward the start
                        // node.
                        foreach (GameObject x in HUD_controls)
                        {
                            if (x != HUD_Arrow_DOWN)
                            {
                                x.SetActive(false);
                            } 
                            else
                            {
                                x.SetActive(true);
                            }
                        }
                        // The BACK label is shown alongside that arrow; UpdateLinks hides it again
                        // on arrival.
                        HUD_BACK_text.SetActive(true);
                        TargetPositionSetup();
                        moving = true;
                        web_manager.SpawnCode("// UPDATE \n" +
                            " void Update () \n" +
                            " { \n" +
                                " if(can_move) \n" +
                                    " { \n" +
                                        " if(moving) // moving towards a node \n" +
                                        "{ \n" +
                                            " MoveToNode(); \n" +
                                        " } \n" +
                                        " else // checking for inputs \n" +
                                        " { \n" +
                                            " if (Input.GetKeyDown(UP_key)) \n" +
                                            " { \n" + 
                                                " target_node = node_UP; \n" +
                                                " TargetPositionSetup(); \n" +
                                                " moving = true; \n" +
                                            " } \n" +
                                        " } \n" +
                                    " } \n" +
                            " }", web_manager.CODE_text_prefab);
                    }
                }
                else if (Input.GetKeyDown(DOWN_key))
                {
                    // Mirrors the up branch: follows the down link, makes UP the go-back key and
                    // leaves only the up arrow visible.
                    if (node_DOWN != null)
                    {
                        target_node = node_DOWN;
                        GOBACK_key = UP_key;
                        foreach (GameObject x in HUD_controls)
                        {
                            if (x != HUD_Arrow_UP)
                            {
                                x.SetActive(false);
                            }
                            else
                            {
                                x.SetActive(true);
                            }
                        }
                        HUD_BACK_text.SetActive(true);
                        TargetPositionSetup();
                        moving = true;
                        web_manager.SpawnCode("// UPDATE \n" +
                            " void Update () \n" +
                            " { \n" +
                                " if(can_move) \n" +
                                    " { \n" +
                                        " if(moving) // moving towards a node \n" +
                                        "{ \n" +
                                            " MoveToNode(); \n" +
                                        " } \n" +
                                        " else // checking for inputs \n" +
                                        " { \n" +
                                            " if (Input.GetKeyDown(UP_key)) \n" +
                                            " { \n" +
                                                " target_node = node_DOWN; \n" +
                                                " TargetPositionSetup(); \n" +
                                                " moving = true; \n" +
                                            " } \n" +
                                        " } \n" +
                                    " } \n" +
                            " }", web_manager.CODE_text_prefab);

                    }
                }
                else if (Input.GetKeyDown(RIGHT_key))
                {
                    // Mirrors the up branch for right, with LEFT as go-back.
                    if (node_RIGHT != null)
                    {
                        target_node = node_RIGHT;
                        GOBACK_key = LEFT_key;
                        foreach (GameObject x in HUD_controls)
                        {
                            if (x != HUD_Arrow_LEFT)
                            {
                                x.SetActive(false);
                            }
                            else
                            {
                                x.SetActive(true);
                            }
                        }
                        HUD_BACK_text.SetActive(true);
                        TargetPositionSetup();
                        moving = true;
                        web_manager.SpawnCode("// UPDATE \n" +
                            " void Update () \n" +
                            " { \n" +
                                " if(can_move) \n" +
                                    " { \n" +
                                        " if(moving) // moving towards a node \n" +
                                        "{ \n" +
                                            " MoveToNode(); \n" +
                                        " } \n" +
                                        " else // checking for inputs \n" +
                                        " { \n" +
                                            " if (Input.GetKeyDown(UP_key)) \n" +
                                            " { \n" +
                                                " target_node = node_RIGHT; \n" +
                                                " TargetPositionSetup(); \n" +
                                                " moving = true; \n" +
                                            " } \n" +
                                        " } \n" +
                                    " } \n" +
                            " }", web_manager.CODE_text_prefab);

                    }
                }
                else if (Input.GetKeyDown(LEFT_key))
                {
                    // Mirrors the up branch for left, with RIGHT as go-back.
                    if (node_LEFT != null)
                    {
                        target_node = node_LEFT;
                        GOBACK_key = RIGHT_key;
                        foreach (GameObject x in HUD_controls)
                        {
                            if (x != HUD_Arrow_RIGHT)
                            {
                                x.SetActive(false);
                            }
                            else
                            {
                                x.SetActive(true);
                            }
                        }
                        HUD_BACK_text.SetActive(true);
                        TargetPositionSetup();
                        moving = true;
                        web_manager.SpawnCode("// UPDATE \n" +
                            " void Update () \n" +
                            " { \n" +
                                " if(can_move) \n" +
                                    " { \n" +
                                        " if(moving) // moving towards a node \n" +
                                        "{ \n" +
                                            " MoveToNode(); \n" +
                                        " } \n" +
                                        " else // checking for inputs \n" +
                                        " { \n" +
                                            " if (Input.GetKeyDown(UP_key)) \n" +
                                            " { \n" +
                                                " target_node = node_LEFT; \n" +
                                                " TargetPositionSetup(); \n" +
                                                " moving = true; \n" +
                                            " } \n" +
                                        " } \n" +
                                    " } \n" +
                            " }", web_manager.CODE_text_prefab);

                    }
                }
                else if (Input.GetKeyDown(ACTION_key))
                {
                    // Hacking needs a firewall door on the current node that is still online;
                    // after a door's sequence ends, online is false and the key does nothing
                    // there.
                    if (firewalls_to_unlock != null && !moving && firewalls_to_unlock.online)
                    {
                        // Input stays off until FireWall_door's sequence finishes and sets
                        // can_move back to true.
                        can_move = false;
                        firewalls_to_unlock.UnlockFirewalls();
                        HUD_ENTER.SetActive(false);
                        HUD_HACK_text.SetActive(false);
                    }
                }
            }
        }
        // Keeps child BoxColliders off on every frame backdoor is set, even while can_move is
        // false, so nothing turns them on before the next move.
        if (backdoor)
        {
            foreach (BoxCollider x in GetComponentsInChildren<BoxCollider>())
            {
                x.enabled = false;
            }
        }
    }
    /// <summary>
    /// A FireWall trigger retargets the node where the current move started; moving is left
    /// unchanged, so MoveToNode carries the marker back and UpdateLinks re-reads that node.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        string TAG = other.transform.tag;
        if (TAG == "FireWall")
        {
            target_node = current_node;
            TargetPositionSetup();
            web_manager.SpawnCode("// COLLISION WITH FIREWALL \n" +
            " private void OnTriggerEnter(Collider other) \n" +
                " { \n" +
                    " if(other.transform.tag == FireWall) \n" +
                        " { \n" +
                            " target_node = current_node; \n" +
                             "  TargetPositionSetup(); \n" +
                        " } \n" +
                    " }", web_manager.CODE_error_prefab);
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag == "Anti_Malware")
        {
            // The other object must carry Anti_malware_movement, because the result of
            // GetComponent is used directly.
            other.transform.GetComponent<Anti_malware_movement>().Resetting();
            target_node = last_visited_page;
            TargetPositionSetup();
            body.SetActive(false);
            dead_light.SetActive(true);
            // Marks the dead state that MoveToNode undoes on arrival and that blocks the go-back
            // key on the way.
            resetting = true;
            foreach (GameObject x in HUD_controls)
            {
                x.SetActive(false);
            }
            // With colliders off, the trip back raises no further triggers or collisions.
            foreach (BoxCollider x in GetComponentsInChildren<BoxCollider>())
            {
                x.enabled = false;
            }
            // Set here so the return trip starts even if the hit came while the marker was idle.
            moving = true;
            web_manager.SpawnCode("// ON COLLISION WITH ANTI MALWARE \n" +
                    "  void OnCollisionEnter(Collision other) \n" +
                    " { \n" +
                        " other.transform.GetComponent<Anti_malware_movement>().Resetting(); \n" +
                         " target_node = last_visited_page; \n" +
                         " TargetPositionSetup(); resetting = true; \n" +
                         " moving = true; \n" +
                        " }  \n" +
                    " }", web_manager.CODE_error_prefab);
        }
    }
    /// <summary>
    /// Arrows are only switched on in this method; the ones for missing links were already hidden
    /// by the loop that ran before the move.
    /// </summary>
    public void UpdateLinks()
    {
        if (current_node != null)
        {
            // current_node must carry a Node component, because its links are read without a null
            // check.
            Node Current_Node_info = current_node.GetComponent<Node>();
            HUD_BACK_text.SetActive(false);
            

            node_UP = Current_Node_info.Node_UP;
            if (node_UP != null)
            {
                HUD_Arrow_UP.SetActive(true);
            }

            node_DOWN = Current_Node_info.Node_DOWN;
            if (node_DOWN != null)
            {
                HUD_Arrow_DOWN.SetActive(true);
            }
            node_RIGHT = Current_Node_info.Node_RIGHT;
            if (node_RIGHT != null)
            {
                HUD_Arrow_RIGHT.SetActive(true);
            }
            node_LEFT = Current_Node_info.Node_LEFT;
            if (node_LEFT != null)
            {
                HUD_Arrow_LEFT.SetActive(true);
            }
            if (current_node.tag == "Web_Page") //web page
            {
                // Runs before last_visited_page is updated, so SpawnFloppy can tell whether this
                // page was the last one visited.
                SpawnFloppy();
                last_visited_page = current_node;

                // Standing on a page turns off child BoxColliders until the next move starts in
                // MoveToNode.
                backdoor = true;
                foreach (BoxCollider x in GetComponentsInChildren<BoxCollider>())
                {
                    x.enabled = false;
                }

                // A Web_Page node must carry FireWall_door; the HACK prompt appears only while
                // that door is online.
                if (current_node.GetComponent <FireWall_door>().online)
                {
                    HUD_ENTER.SetActive(true);
                    HUD_HACK_text.SetActive(true);
                }
                
            }
            // A Backdoor node shows the ENTER and HOME prompts and turns off colliders like a
            // page, but it drops no floppy and is not a return point.
            if (current_node.tag == "Backdoor")
            {
                backdoor = true;
                HUD_ENTER.SetActive(true);
                HUD_HOME_text.SetActive(true);
                foreach(BoxCollider x in GetComponentsInChildren<BoxCollider>())
                {
                    x.enabled = false;
                }
            }
            // The door is cached or cleared on each arrival, so the action key never uses a door
            // from an earlier node.
            if (current_node.GetComponent<FireWall_door>() != null)
            {
                firewalls_to_unlock = current_node.GetComponent<FireWall_door>();
            }
            else
            { 
                firewalls_to_unlock = null;
            }
            // MOVE is shown on every arrival, even at a node with no links.
            HUD_MOVE_text.SetActive(true);
        }
    }
    /// <summary>
    /// Drops floppy_prefab on the current node unless it is already last_visited_page. Leaving page
    /// A through plain nodes and coming back to A spawns none; reaching page B spawns one;
    /// returning to A after an anti-malware hit spawns none.
    /// </summary>
    void SpawnFloppy()
    {
        if (last_visited_page == null || last_visited_page != current_node)
        {
            Instantiate(floppy_prefab, current_node.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// W, S, D, A and E, or the arrows with Return. GOBACK_key is not set here, because each move
    /// sets it.
    /// </summary>
    public void UploadControls()
    {
        if (has_WASD)
        {
            UP_key = KeyCode.W;
            DOWN_key = KeyCode.S;
            RIGHT_key = KeyCode.D;
            LEFT_key = KeyCode.A;
            ACTION_key = KeyCode.E;
        }
        else
        {
            UP_key = KeyCode.UpArrow;
            DOWN_key = KeyCode.DownArrow;
            RIGHT_key = KeyCode.RightArrow;
            LEFT_key = KeyCode.LeftArrow;
            ACTION_key = KeyCode.Return;
        }
    }

    /// <summary>
    /// target_node must be non-null. The position is computed once per retarget, so if the node
    /// moves afterwards, the marker does not follow it.
    /// </summary>
    private void TargetPositionSetup()
    {
        target_position = new Vector3(target_node.transform.position.x, target_node.transform.position.y, Player_Z_Offset);
    }
    /// <summary>
    /// Moves movement_speed per frame and snaps once the remaining distance drops below that. With
    /// speed 0.2 and 0.5 to go, the frames leave 0.3 and then 0.1; 0.1 is below 0.2, so the marker
    /// snaps, current_node becomes target_node and UpdateLinks runs.
    /// </summary>
    private void MoveToNode()
    {
        // The first step off a page or backdoor turns the colliders back on, so collisions count
        // again while moving.
        if (backdoor)
        {
            backdoor = false;
            foreach (BoxCollider x in GetComponentsInChildren<BoxCollider>())
            {
                x.enabled = true;
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, target_position, movement_speed);
        if (Vector3.Distance(transform.position, target_position) < movement_speed)
        {
            transform.position = target_position;
            moving = false;
            current_node = target_node;
            // The dead state ends before UpdateLinks runs, so a return to a Web_Page re-enables
            // the colliders here and UpdateLinks turns them off again while the marker stands on
            // the page.
            if (resetting)
            {
                resetting = false;
                body.SetActive(true);
                dead_light.SetActive(false);
                foreach (BoxCollider x in GetComponentsInChildren<BoxCollider>())
                {
                    x.enabled = true;
                }
            }
            UpdateLinks();
        }
    }
}
