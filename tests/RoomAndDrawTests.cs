/*
 * Plays two scenes through text commands given to Run, such as pointer moves, clicks, hovers,
 * holds, waits, wheel scrolls and key names. After the commands the tests check what the scripts
 * left behind: sprites, lights and renderers, the cursor texture, spawned clones, the panel
 * position, the requested scene, line points and GL vertices. Each test builds a fresh scene, but
 * the cursor, GL state and scene request are read from statics.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomAndDrawTests
{
    static string Sprite(GameObject g) => g.GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>The cursor textures shown frame by frame, each once.</summary>
    static List<string> Cursors(Scene scene, float seconds)
    {
        List<string> shown = new List<string>();
        for (int i = 0; i < seconds * 60; i++)
        {
            scene.Run("wait 0.0167");
            if (shown.LastOrDefault() != Cursor.current.name)
            {
                shown.Add(Cursor.current.name);
            }
        }
        return shown;
    }

    [Fact]
    public void TheLampSwitchesDayAndNightAndTheSpotLightFollowsTheMouse()
    {
        RoomScene room = new RoomScene();
        room.Run("mouse 960 540");
        room.Run("click Lamp");
        Assert.Equal("Lamp_Off", Sprite(room.lamp));
        Assert.False(room.night.directionalLight.enabled);
        Assert.True(room.night.spotLight.enabled);
        Assert.False(room.night.day.GetComponent<Renderer>().enabled);
        Assert.True(room.night.night.GetComponent<Renderer>().enabled);
        Assert.Equal(new Vector3(0, 0, -1), room.night.spotLight.transform.position);
        room.Run("click Lamp");
        Assert.Equal("Lamp_On", Sprite(room.lamp));
        Assert.True(room.night.day.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void NightWithTheCurtainBringsOutTheSpawnerThatSpawnsAndRemovesDonaldo()
    {
        RoomScene room = new RoomScene();
        room.Run("click Lamp");
        Assert.False(room.trumpSpawner.activeSelf);
        // Kept so the test can check that drawing the curtain hands this same following Light over
        // as spotLight2.
        Light following = room.night.spotLight;
        room.Run("click Curtain");
        Assert.Equal("Lamp_Violet_Off", Sprite(room.lamp));
        Assert.Same(following, room.night.spotLight2);
        Assert.True(room.trumpSpawner.activeSelf);
        // The spawner toggles: the first click makes the clone and the second takes it away.
        room.Run("click Trump_Spawner");
        Assert.NotNull(GameObject.Find("Donaldo(Clone)"));
        room.Run("click Trump_Spawner");
        Assert.Null(GameObject.Find("Donaldo(Clone)"));
        room.Run("click Lamp");
        Assert.Equal("Lamp_Violet_On", Sprite(room.lamp));
        Assert.False(room.trumpSpawner.activeSelf);
    }

    [Fact]
    public void HoverShowsTheHandAndTheButtonShowsWhenItIsPressed()
    {
        RoomScene room = new RoomScene();
        // Lets the cursor's start animation run out, which takes under a second, so hover and
        // leave are read against the resting cursor.
        room.Run("wait 1");
        foreach (string name in new[] { "Lamp", "Button" })
        {
            room.Run("hover " + name);
            Assert.Equal("Cursor_Hand", Cursor.current.name);
            room.Run("leave " + name);
            Assert.Equal("Cursor", Cursor.current.name);
        }
        string click = room.Run("click Button");
        // Run returns the click's log, and only the text before released: is searched, so the
        // pressed sprite must be set while the button is held.
        Assert.Contains("button sprite Button_Pressed", click.Split("released:")[0]);
        Assert.Equal("Button_Up", Sprite(room.button));
    }

    [Fact]
    public void TheCursorPlaysItsStartThenSwapsOnClicksAndSpawnPlaysItAgain()
    {
        RoomScene room = new RoomScene();
        string[] start = { "Cursor_Start_0", "Cursor_Start_1", "Cursor_Start_2", "Cursor_Start_3", "Cursor" };
        Assert.Equal(start, Cursors(room, 1));
        room.Run("hold");
        Assert.Equal("Cursor_Click", Cursor.current.name);
        room.Run("release");
        Assert.Equal("Cursor", Cursor.current.name);
        room.mouseIcon.spawn();
        Assert.Equal(start, Cursors(room, 1));
    }

    [Fact]
    public void LoadingPlaysTheLoadingCursorThenClicksSwapAgain()
    {
        RoomScene room = new RoomScene();
        room.Run("wait 1");
        room.mouseIcon.Load_();
        Assert.Equal(new[] { "Cursor_Loading_0", "Cursor_Loading_1", "Cursor_Loading_2", "Cursor_Loading_3", "Cursor" }, Cursors(room, 1));
        room.Run("hold");
        Assert.Equal("Cursor_Click", Cursor.current.name);
    }

    [Fact]
    public void TheWheelScrollsThePanelBetweenItsStops()
    {
        RoomScene room = new RoomScene();
        // The panel moves opposite to the wheel and is held between its stops: scroll -5 takes it
        // from 0 to 5, a further -20 would reach 25 but stops at 12.8, and scroll 30 stops at 0.
        room.Run("scroll -5");
        Assert.Equal(5, room.panel.transform.position.y, 0.01f);
        room.Run("scroll -20");
        Assert.Equal(12.8f, room.panel.transform.position.y, 0.01f);
        room.Run("scroll 30");
        Assert.Equal(0, room.panel.transform.position.y, 0.01f);
    }

    [Fact]
    public void TheExitAsksForTheVictoryScene()
    {
        RoomScene room = new RoomScene();
        room.Run("click Exit");
        Assert.Equal("Victory", SceneManager.requested);
    }

    [Fact]
    public void AClickSpawnsALineThatRecordsTheStrokeSimplified()
    {
        DrawScene draw = new DrawScene();
        draw.Run("mouse 960 540");
        draw.Run("hold");
        foreach (string x in new[] { "1060", "1160", "1260" })
        {
            draw.Run($"mouse {x} 540");
        }
        draw.Run("mouse 1260 740");
        GameObject line = GameObject.Find("Line(Clone)");
        Assert.Equal(4, line.GetComponent<LineRenderer>().positionCount);
        // Release cuts the recorded points from four to three and switches the LineDrawer off,
        // while the line object stays at the origin.
        draw.Run("release");
        Assert.Equal(3, line.GetComponent<LineRenderer>().positionCount);
        Assert.False(line.GetComponent<LineDrawer>().enabled);
        Assert.Equal(new Vector3(0, 0, 0), line.transform.position);
    }

    [Fact]
    public void SpaceMarksTheStartOfTheRedLineAndNoMaterialLogsAnError()
    {
        DrawScene draw = new DrawScene();
        draw.Run("mouse 960 540");
        draw.Run("Space");
        draw.Run("mouse 1920 0");
        // Pixels map to 0 to 1 by screen size: (960, 540) gives (0.5, 0.5) and (1920, 0) gives (1,
        // 0). Space fixed the first point where the pointer was.
        Assert.Equal(new[] { new Vector3(0.5f, 0.5f, 0), new Vector3(1, 0, 0) }, GL.vertices);
        Assert.Equal(Color.red, GL.color);
        // Clears the private mat field of the Line script by reflection to reach the path with no
        // material.
        typeof(Line).GetField("mat", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(draw.glLine, null);
        StringWriter console = new StringWriter();
        System.Console.SetOut(console);
        draw.Run("mouse 0 0");
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Please Assign a material on the inspector", console.ToString());
        // With no material the move to (0, 0) is not taken up, so the second vertex keeps its last
        // value.
        Assert.Equal(new Vector3(1, 0, 0), GL.vertices[1]);
    }
}
