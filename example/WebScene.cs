/*
 * Lays out the web as five node objects under the root Web and links them by setting each Node's
 * four neighbours, then adds the firewall, the scanner, the guard chat, the HUD, the code text
 * prefabs, the camera and the player File. Web_manager and File_movement receive all of these in
 * their settings callbacks before SwitchOn runs the first frame. The chat's button objects are
 * also entered in the inherited buttons table, so a click on one calls the chat method named there
 * and then runs one frame. Describe turns the public fields back into lines of text after each
 * command.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The web: the file starts on Node_Start; Page_1 to its right holds the guard chat and a door whose
/// firewall blocks the way up to Node_Up and the Backdoor; a scanner patrols across the link from
/// Page_1 to Node_Scan.
/// </summary>
public class WebScene : Scene
{
    /// <summary>
    /// Public so Describe can read the camera, file, door, firewall, scanner, grids, HUD and chat
    /// after each command.
    /// </summary>
    public readonly Web_manager manager;
    public readonly File_movement file;
    public readonly FireWall_door door;
    public readonly Page_Chat chat;
    public readonly GameObject camera, body, firewall, scanner, horizontalGrid, verticalGrid;
    public readonly GameObject[] hud;

    public WebScene()
    {
        GameObject web = Make("Web", 0, 0);
        GameObject start = Make("Node_Start", 0, 0, 0, web);
        GameObject page = Make("Page_1", 4, 0, 0, web, "Web_Page");
        GameObject up = Make("Node_Up", 4, 4, 0, web);
        GameObject backdoor = Make("Backdoor", 8, 4, 0, web, "Backdoor");
        GameObject scan = Make("Node_Scan", 8, 0, 0, web);
        // Arguments go up, down, right, left; Page_1 at (4, 0) has Node_Up above, Node_Scan to its
        // right and Node_Start to its left. Each link is entered at both ends by hand, and nothing
        // here checks that the two ends agree.
        Link(start, null, null, page, null);
        Link(page, up, null, scan, start);
        Link(up, null, page, backdoor, null);
        Link(backdoor, null, null, null, up);
        Link(scan, null, null, null, page);

        // Halfway between Page_1 (4, 0) and Node_Up (4, 4), and at the file's z of -0.5. With the
        // file's 0.5 by 0.5 box, the two overlap when the file is less than 1.25 from x 4 and less
        // than 0.5 from y 2, for example at (4, 1.6).
        firewall = Make("FireWall_1", 4, 2, -0.5f, web, "FireWall");
        Add<BoxCollider>(firewall, c => { c.isTrigger = true; c.size = new Vector3(2, 0.5f, 1); });
        door = Add<FireWall_door>(page, d => d.firewalls = new[] { firewall });
        Add<Animator>(Make("Door_Animation", 4, 0, 0, page));

        GameObject area = Make("Area_1", 0, 0, 0, web);
        Add<Area_Anti_Malware>(area);
        // Scanner and Scanner_Turn share x 6, so a path between (6, -2) and (6, 2) crosses the
        // link from Page_1 to Node_Scan at (6, 0).
        scanner = Make("Scanner", 6, -2, -0.5f, area, "Anti_Malware");
        Add<BoxCollider>(scanner);
        Add<Anti_malware_movement>(scanner, s => { s.patrol_point = Make("Scanner_Turn", 6, 2, -0.5f, area); s.speed = 2; });

        GameObject chatBox = Make("Chat", 4, -3, 0, page);
        chat = Add<Page_Chat>(chatBox, c =>
        {
            c.QUESTION = Add<TextMesh>(Make("Question", 4, -3, 0, chatBox), q => q.text = "G- HALT! Who goes there? \n     Do you know why you are here?");
            // The object names match the keys entered in buttons below, because Run looks a
            // clicked object up in that table by its name.
            c.Buttons = new[] { "YES", "NO", "DUNNO", "FUCKYOU" }.Select(n => Make(n, 4, -4, 0, chatBox)).ToArray();
            c.RetryButton = Make("RETRY", 4, -4, 0, chatBox);
            // Make switched this child on, so it is switched off here; Describe lists it only once
            // something sets it active.
            c.RetryButton.SetActive(false);
        });
        // Run calls the mapped method for "click YES" instead of sending mouse messages, then runs
        // one frame as for any other command.
        buttons["YES"] = chat.Say_YES;
        buttons["NO"] = chat.Say_NO;
        buttons["DUNNO"] = chat.Say_DUNNO;
        buttons["FUCKYOU"] = chat.Say_FUCKYOU;
        buttons["RETRY"] = chat.RETRY;

        GameObject canvas = Make("Canvas", 0, 0);
        // The order matters: indices 0 to 3 go to the four arrows and 4 to 8 go to ENTER, BACK,
        // MOVE, HACK and HOME further down.
        hud = new[] { "Arrow_UP", "Arrow_DOWN", "Arrow_RIGHT", "Arrow_LEFT", "ENTER", "BACK", "MOVE", "HACK", "HOME" }
            .Select(n => Make(n, 0, 0, 0, canvas)).ToArray();
        // Both stay inactive and outside the roots, so only their copies appear among the active
        // Text objects that Describe reports.
        GameObject codeText = CodePrefab("Code_Text"), codeError = CodePrefab("Code_Error");
        // Its z of -7 matches Camera_Z_Offset and the z of Camera_Spawn.
        camera = Make("Main Camera", 0, 0, -7, null, "MainCamera");
        Add<Camera>(camera);
        horizontalGrid = Make("Grid_Horizontal", 0, 0, 1);
        verticalGrid = Make("Grid_Vertical", 0, 0, 1);

        // Its z of -0.5 matches Player_Z_Offset, FireWall_1 and the scanner, which the box overlap
        // test needs.
        GameObject player = Make("File", 0, 0, -0.5f);
        Add<BoxCollider>(player, c => c.size = new Vector3(0.5f, 0.5f, 1));
        body = Make("File_Body", 0, 0, -0.5f, player);
        Add<SpriteRenderer>(body);
        GameObject deadLight = Make("Dead_Light", 0, 0, -1, player);
        Add<Light>(deadLight);
        // Make switched it on, so it is switched off here; the light is on only while something
        // reactivates it.
        deadLight.SetActive(false);
        GameObject floppy = Prefab("Floppy");
        // Made directly and parented under the inactive Floppy, so it is no root and stays out of
        // the hierarchy until Floppy is copied.
        GameObject floppyAnimation = new GameObject("Floppy_Animation");
        floppyAnimation.transform.parent = floppy.transform;
        // Each active copy's Animator counts its own state time, so OnStateExit runs about 1.5 s
        // after the copy starts, which is 90 frames of 1/60 s.
        Add<Animator>(floppyAnimation, a => { a.stateLength = 1.5f; a.behaviours.Add(new Floppy_disk()); });

        manager = Add<Web_manager>(web, m =>
        {
            m.PLAYER_ONE = player;
            m.P1_spawnpoint = start;
            m.CODE_text_prefab = codeText;
            m.CODE_error_prefab = codeError;
            // Describe measures each code text's height from this point.
            m.CODE_text_spawnpoint = Make("Code_Spawn", -12, -6, 0, canvas);
            // Reads the component added to Area_1 above.
            m.anti_malware_areas = new[] { area.GetComponent<Area_Anti_Malware>() };
            m.camera_wait = 1;
            m.GameCamera = camera.GetComponent<Camera>();
            m.CAMERA_spawnpoint = Make("Camera_Spawn", -6, 6, -7, web);
            m.Camera_Z_Offset = -7;
            m.target_small_distance = 1;
            m.target_micro_distance = 0.05f;
            m.camera_standard_speed = 8;
            m.camera_approach_speed = 0.2f;
        });
        // Added after the manager, so web_manager receives the finished component.
        file = Add<File_movement>(player, f =>
        {
            f.web_manager = manager;
            f.movement_speed = 0.1f;
            f.floppy_prefab = floppy;
            f.Player_Z_Offset = -0.5f;
            f.body = body;
            f.dead_light = deadLight;
            f.Hor_GRID = horizontalGrid;
            f.Ver_GRID = verticalGrid;
            f.grid_angle_scale = 2;
            (f.HUD_Arrow_UP, f.HUD_Arrow_DOWN, f.HUD_Arrow_RIGHT, f.HUD_Arrow_LEFT) = (hud[0], hud[1], hud[2], hud[3]);
            (f.HUD_ENTER, f.HUD_BACK_text, f.HUD_MOVE_text, f.HUD_HACK_text, f.HUD_HOME_text) = (hud[4], hud[5], hud[6], hud[7], hud[8]);
        });
        SwitchOn();
    }

    /// <summary>
    /// A null argument leaves that direction with no neighbour.
    /// </summary>
    static void Link(GameObject node, GameObject up, GameObject down, GameObject right, GameObject left) =>
        Add<Node>(node, n => (n.Node_UP, n.Node_DOWN, n.Node_RIGHT, n.Node_LEFT) = (up, down, right, left));

    /// <summary>
    /// Builds an inactive prefab with a Text and UI_text_movement; Describe finds its active copies
    /// by their Text component.
    /// </summary>
    static GameObject CodePrefab(string name)
    {
        GameObject prefab = Prefab(name);
        Add<Text>(prefab);
        Add<UI_text_movement>(prefab, t => { t.initial_wait = 1; t.text_speed = 0.05f; t.text_lifetime = 2; });
        return prefab;
    }

    public override string Describe()
    {
        List<string> lines = new List<string>
        {
            $"camera at {Xy(camera.transform.position)}" + (camera.transform.parent == file.transform ? ", following the file" : ""),
            file.gameObject.activeSelf
                ? $"file at {Xy(file.transform.position)}, node {file.current_node.name}" + (body.activeSelf ? "" : ", body hidden, dead light on")
                : "file: not shown",
            "HUD: " + string.Join(" ", hud.Where(h => h.activeSelf).Select(h => h.name)),
            $"grids tilted: horizontal {horizontalGrid.transform.eulerAngles.x:0.0}, vertical {verticalGrid.transform.eulerAngles.x:0.0}",
            $"Page_1 door {(door.online ? "online" : "offline")}, FireWall_1 {(firewall.activeSelf ? "on" : "off")}; scanner at {Xy(scanner.transform.position)}",
        };
        // Heights print with a sign: a text at y -4.5 over a spawn at y -6 reads +1.50.
        Vector3 codeSpawn = manager.CODE_text_spawnpoint.transform.position;
        lines.AddRange(Engine.Active().Where(g => g.GetComponent<Text>() != null).Select(g =>
            $"code text \"{g.GetComponent<Text>().text.Split('\n')[0].Trim()}\" {g.transform.position.y - codeSpawn.y:+0.00} above its spawn"));
        lines.AddRange(Named("Floppy(Clone)").Select(g => $"floppy at {Xy(g.transform.position)}"));
        // Splitting on spaces and newlines and rejoining with single spaces turns the starting
        // question into "G- HALT! Who goes there? Do you know why you are here?".
        lines.Add($"chat: {string.Join(" ", chat.QUESTION.text.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))}");
        // RETRY is appended so it shows in the list only while it is active.
        lines.Add("chat buttons: " + string.Join(" ", chat.Buttons.Append(chat.RetryButton).Where(b => b.activeSelf).Select(b => b.name)));
        return string.Join("\n", lines);
    }
}
