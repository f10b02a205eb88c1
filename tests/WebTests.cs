/*
 * Plays the grid level through Run commands: a file is steered between nodes by arrow or WASD keys
 * while a camera follows it. The tests check node names, positions, the heads-up labels shown,
 * clone counts, the door's state and the guard chat's texts. Opened waits out the opening camera
 * pan, and AtPage then goes one step right to Page_1, where most tests start. The helpers compare
 * positions only in x and y.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WebTests
{
    /// <summary>
    /// The layout is set before any time passes; 3.2 seconds covers the opening, which hands over
    /// the controls after 1.5 seconds.
    /// </summary>
    static WebScene Opened(bool wasd = false)
    {
        WebScene web = new WebScene();
        web.manager.P1_has_WASD = wasd;
        web.Run("wait 3.2");
        return web;
    }

    static WebScene AtPage()
    {
        WebScene web = Opened();
        web.Run("RightArrow");
        web.Run("wait 1");
        return web;
    }

    static string Node(WebScene web) => web.file.current_node.name;
    /// <summary>
    /// Active HUD names in list order, e.g. Arrow_RIGHT MOVE.
    /// </summary>
    static string Hud(WebScene web) => string.Join(" ", web.hud.Where(h => h.activeSelf).Select(h => h.name));
    static int Count(string name) => Engine.Active().Count(g => g.name == name);
    /// <summary>
    /// Takes z from the actual position, so only x and y are compared, within a distance of 0.01.
    /// </summary>
    static void Near(float x, float y, Vector3 position) => Assert.True(Vector3.Distance(new Vector3(x, y, position.z), position) < 0.01f, $"{position} is not ({x}, {y})");

    [Fact]
    public void OpeningPansTheCameraToTheFileThenHandsOverTheControls()
    {
        WebScene web = new WebScene();
        Near(-6, 6, web.camera.transform.position);
        web.Run("wait 1.5");
        Assert.False(web.file.gameObject.activeSelf);
        Assert.Equal(1, Count("Code_Text(Clone)"));
        web.Run("wait 1.7");
        Assert.True(web.file.gameObject.activeSelf);
        Assert.Same(web.file.transform, web.camera.transform.parent);
        Near(0, 0, web.camera.transform.position);
        Assert.Equal("Arrow_RIGHT MOVE", Hud(web));
        Assert.Equal(0, Count("Code_Text(Clone)"));
        web.Run("RightArrow");
        web.Run("wait 0.2");
        Assert.True(web.file.transform.position.x > 1);
    }

    [Fact]
    public void WasdLayoutIgnoresTheArrows()
    {
        WebScene web = Opened(wasd: true);
        web.Run("RightArrow");
        web.Run("wait 1");
        Assert.Equal("Node_Start", Node(web));
        web.Run("D");
        web.Run("wait 1");
        Assert.Equal("Page_1", Node(web));
    }

    [Fact]
    public void MovingShowsOnlyTheWayBackThenTheArrowsOfTheNewNode()
    {
        WebScene web = Opened();
        web.Run("UpArrow");
        // Node_Start shows only the right arrow, and UpArrow leaves the file at x 0, y 0.
        Assert.Equal(new Vector3(0, 0, -0.5f), web.file.transform.position);
        web.Run("RightArrow");
        Assert.Equal("Arrow_LEFT BACK", Hud(web));
        Assert.Equal(1, Count("Code_Text(Clone)"));
        web.Run("wait 0.3");
        // While the file moves, the grid's tilt about x follows twice the file's x within 0.3: at
        // x 1.5 it is about 3.
        Assert.Equal(2 * web.file.transform.position.x, web.horizontalGrid.transform.eulerAngles.x, 0.3f);
        web.Run("wait 1");
        Assert.Equal("Page_1", Node(web));
        Assert.Equal("Arrow_UP Arrow_RIGHT Arrow_LEFT ENTER MOVE HACK", Hud(web));
    }

    [Fact]
    public void TheOppositeKeyTurnsAMoveBack()
    {
        WebScene web = Opened();
        web.Run("RightArrow");
        web.Run("wait 0.2");
        // With UpArrow pressed in between, LeftArrow still turns the move back, spawning one
        // Code_Error clone, and the file ends at (0, 0).
        web.Run("UpArrow");
        web.Run("LeftArrow");
        Assert.Equal(1, Count("Code_Error(Clone)"));
        web.Run("wait 1");
        Assert.Equal("Node_Start", Node(web));
        Near(0, 0, web.file.transform.position);
    }

    [Fact]
    public void APageDropsAFloppyThatGoesWhenItsAnimationEnds()
    {
        WebScene web = AtPage();
        Near(4, 0, Engine.Active().Single(g => g.name == "Floppy(Clone)").transform.position);
        Assert.False(web.file.GetComponent<BoxCollider>().enabled);
        web.Run("wait 1.5");
        Assert.Equal(0, Count("Floppy(Clone)"));
    }

    [Fact]
    public void HackingSwitchesTheFirewallsOffAndGivesTheControlsBack()
    {
        WebScene web = AtPage();
        web.Run("Return");
        Assert.Equal("Arrow_UP Arrow_RIGHT Arrow_LEFT MOVE", Hud(web));
        // While the hack runs, the camera pans up to (4, 2) and UpArrow is ignored. After two
        // seconds the firewall is down and the camera rides the file again at (4, 0).
        web.Run("wait 0.5");
        Near(4, 2, web.camera.transform.position);
        web.Run("UpArrow");
        Assert.Equal("Page_1", Node(web));
        web.Run("wait 2");
        Assert.False(web.door.online);
        Assert.False(web.firewall.activeSelf);
        Assert.Same(web.file.transform, web.camera.transform.parent);
        Near(4, 0, web.camera.transform.position);
        Assert.Equal(new[] { "Unlock" }, web.door.GetComponentInChildren<Animator>().triggers);
        web.Run("UpArrow");
        web.Run("wait 1");
        Assert.Equal("Node_Up", Node(web));
        Near(4, 4, web.camera.transform.position);
    }

    [Fact]
    public void AnActiveFirewallBouncesTheFileBackWithoutASecondFloppy()
    {
        WebScene web = AtPage();
        // Waiting two seconds without hacking lets the floppy go. UpArrow then meets the live
        // firewall, rises past y 1 and returns to Page_1 at (4, 0) with no new floppy.
        web.Run("wait 2");
        web.Run("UpArrow");
        web.Run("wait 0.2");
        Assert.True(web.file.transform.position.y > 1);
        web.Run("wait 1");
        Assert.Equal("Page_1", Node(web));
        Near(4, 0, web.file.transform.position);
        Assert.Equal(1, Count("Code_Error(Clone)"));
        Assert.Equal(0, Count("Floppy(Clone)"));
    }

    [Fact]
    public void AScannerHitSendsTheFileBackToTheLastPage()
    {
        WebScene web = AtPage();
        // Steps frame by frame until the scanner crosses y 0, so its sweep meets the file on its
        // next move right; the loop runs until that happens.
        while (System.Math.Abs(web.scanner.transform.position.y) > 0.05f)
        {
            web.Run("wait 0.0167");
        }
        web.Run("RightArrow");
        // Stops as soon as the body is hidden by the hit or the file passes x 6.5.
        while (web.body.activeSelf && web.file.transform.position.x < 6.5f)
        {
            web.Run("wait 0.0167");
        }
        Assert.False(web.body.activeSelf);
        Assert.Equal(new Vector3(6, -2, -0.5f), web.scanner.transform.position);
        Assert.False(web.file.GetComponent<BoxCollider>().enabled);
        web.Run("RightArrow");
        web.Run("wait 1");
        Assert.Equal("Page_1", Node(web));
        Assert.True(web.body.activeSelf);
    }

    [Fact]
    public void TheBackdoorShowsEnterAndHomeAndCannotBeHit()
    {
        WebScene web = AtPage();
        web.Run("Return");
        // After the hack finishes, Node_Up and Backdoor are reached, with the collider on
        // mid-move.
        web.Run("wait 3");
        foreach (string key in new[] { "UpArrow", "RightArrow" })
        {
            web.Run(key);
            web.Run("wait 0.1");
            Assert.True(web.file.GetComponent<BoxCollider>().enabled);
            web.Run("wait 1");
        }
        Assert.Equal("Backdoor", Node(web));
        Assert.Equal("Arrow_LEFT ENTER MOVE HOME", Hud(web));
        Assert.False(web.file.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void WinningTheGuardChatUnlocksTheFirewall()
    {
        WebScene web = AtPage();
        // Three NO answers reach the last question and YES wins; three seconds later the firewall
        // is down, as after a hack.
        foreach (string answer in new[] { "NO", "NO", "NO" })
        {
            web.Run("click " + answer);
        }
        Assert.Contains("I like you, U like me?", web.chat.QUESTION.text);
        web.Run("click YES");
        Assert.Contains("I LOVE YOU TOO!", web.chat.QUESTION.text);
        web.Run("wait 3");
        Assert.False(web.door.online);
        Assert.False(web.firewall.activeSelf);
        Assert.Same(web.file.transform, web.camera.transform.parent);
    }

    [Fact]
    public void AWrongAnswerFailsAndRetryStartsOver()
    {
        WebScene web = AtPage();
        web.Run("click YES");
        web.Run("click YES");
        Assert.Contains("You are a LIAR!", web.chat.QUESTION.text);
        Assert.Equal(new[] { false, false, false, false }, web.chat.Buttons.Select(b => b.activeSelf));
        // A hidden button cannot be clicked; Run returns this message for it.
        Assert.Equal("no active object named NO", web.Run("click NO"));
        web.Run("click RETRY");
        Assert.Contains("YOU AGAIN?", web.chat.QUESTION.text);
        Assert.False(web.chat.RetryButton.activeSelf);
        web.Run("click NO");
        Assert.Contains("R U a noob?", web.chat.QUESTION.text);
    }

    [Fact]
    public void TheInsultAtStepThreeEndsTheChatWithTheButtonsLeftOn()
    {
        WebScene web = AtPage();
        // One NO, two insults and YES end the chat with the farewell. Unlike the liar ending, all
        // four buttons stay on and the door stays online.
        web.Run("click NO");
        web.Run("click FUCKYOU");
        web.Run("click FUCKYOU");
        web.Run("click YES");
        Assert.Contains("See you in COD3 then.", web.chat.QUESTION.text);
        Assert.True(web.chat.Buttons.All(b => b.activeSelf));
        Assert.False(web.chat.RetryButton.activeSelf);
        Assert.True(web.door.online);
    }
}
