/*
 * Builds the room by making each object, adding its components and filling their fields in the
 * settings callback that Add runs right after AddComponent, then switches the scene on. Objects
 * made with a parent, such as the lights and backdrops under LightHandler, are switched on at once
 * but stay out of the hierarchy until their root is switched on. Roots stay off until SwitchOn, so
 * every reference below is in place before the first frame runs Start. Describe reads the public
 * fields back as text after each command.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The room: a Lamp that switches day and night, a Curtain that turns it violet, a Trump_Spawner
/// that night brings out, a Button, a scrolling Panel, and an Exit to END's victory scene.
/// </summary>
public class RoomScene : Scene
{
    /// <summary>
    /// Kept public so Describe can read the lights, sprites and panel that the scripts change.
    /// </summary>
    public readonly NightMode night;
    public readonly GameObject lamp, button, panel, trumpSpawner;
    public readonly MoreAdvancedMouseIcon mouseIcon;

    public RoomScene()
    {
        GameObject camera = Make("Main Camera", 0, 0, -10, null, "MainCamera");
        Add<Camera>(camera);
        GameObject handler = Make("LightHandler", 0, 0);
        // Made with Prefab, so it stays inactive and is never added to roots; only its copies,
        // named Donaldo(Clone), can show up in Describe's list.
        GameObject donaldo = Prefab("Donaldo");
        Add<SpriteRenderer>(donaldo);
        // Made before NightMode is added, because NightMode's settings callback stores this object
        // in trump_spawner.
        trumpSpawner = Make("Trump_Spawner", 3, -2);
        Add<BoxCollider>(trumpSpawner);
        Add<gesto>(trumpSpawner, g => { g.Donaldo = donaldo; g.IsTendina = true; });
        // The callback runs before Add returns, so all of NightMode's fields are filled well
        // before SwitchOn runs the first frame.
        night = Add<NightMode>(handler, n =>
        {
            // Make sets the position after parenting, so these children sit at the world
            // coordinates given here.
            n.directionalLight = Add<Light>(Make("Directional_Light", 0, 5, 0, handler));
            // Both spot lights start disabled, so the first Describe reports them off.
            n.spotLight = Add<Light>(Make("Spot_Light_1", 0, 0, -1, handler), l => l.enabled = false);
            n.spotLight2 = Add<Light>(Make("Spot_Light_2", 0, 0, -1, handler), l => l.enabled = false);
            n.day = Make("Day", 0, 0, 1, handler);
            Add<SpriteRenderer>(n.day);
            n.night = Make("Night", 0, 0, 1, handler);
            // Only the night renderer starts disabled, so the first Describe reports day shown and
            // night hidden.
            Add<SpriteRenderer>(n.night, r => r.enabled = false);
            n.trump_spawner = trumpSpawner;
            n.Donaldo = donaldo;
        });

        lamp = Make("Lamp", -3, 1);
        Add<BoxCollider>(lamp);
        // The same Sprite serves as the starting sprite and as Acceso, so Describe names Lamp_On
        // before any click.
        Sprite lampOn = new Sprite("Lamp_On");
        Add<SpriteRenderer>(lamp, r => r.sprite = lampOn);
        Add<SuperScripted>(lamp, s =>
        {
            (s.Acceso, s.Spento) = (lampOn, new Sprite("Lamp_Off"));
            (s.AccesoViola, s.SpentoViola) = (new Sprite("Lamp_Violet_On"), new Sprite("Lamp_Violet_Off"));
            s.LightHandler = handler;
        });
        GameObject curtain = Make("Curtain", 5, 2);
        Add<BoxCollider>(curtain);
        Add<Tendina>(curtain, t => { t.Lampadina = lamp; t.LightHandler = handler; });

        button = Make("Button", -5, -3);
        Add<BoxCollider>(button);
        // Shared as the starting sprite and as Spento, so the button reads Button_Up until OnClick
        // changes it.
        Sprite buttonUp = new Sprite("Button_Up");
        Add<SpriteRenderer>(button, r => r.sprite = buttonUp);
        Add<OnClick>(button, o => (o.Acceso, o.Spento) = (new Sprite("Button_Pressed"), buttonUp));

        mouseIcon = Add<MoreAdvancedMouseIcon>(Make("MouseIconController", 0, 0), m =>
        {
            (m.cursorTexture, m.cursorTextureClick, m.cursorTextureHand) = (new Texture2D("Cursor"), new Texture2D("Cursor_Click"), new Texture2D("Cursor_Hand"));
            (m.anim0, m.anim1, m.anim2, m.anim3) = (new Texture2D("Cursor_Start_0"), new Texture2D("Cursor_Start_1"), new Texture2D("Cursor_Start_2"), new Texture2D("Cursor_Start_3"));
            (m.Loadinganim0, m.Loadinganim1, m.Loadinganim2, m.Loadinganim3) = (new Texture2D("Cursor_Loading_0"), new Texture2D("Cursor_Loading_1"), new Texture2D("Cursor_Loading_2"), new Texture2D("Cursor_Loading_3"));
        });

        panel = Make("Panel", 0, 0, 0);
        // Describe prints this panel's y with two decimals, so a scroll shows as a change in that
        // value.
        Add<Scrollweels>(panel, s => s.scrollSpeed = 60);
        GameObject exit = Make("Exit", 7, -3);
        Add<BoxCollider>(exit);
        Add<script>(exit);
        // Describe shows SceneManager.requested, which reads none until a LoadScene call records a
        // name.
        Add<Victory>(Make("END", 0, 0), v => v.scene = "Victory");
        // Switches the roots on in the order they were made and runs one frame.
        SwitchOn();
    }

    /// <summary>
    /// For example, a disabled first spot light gives "Spot_Light_1 off".
    /// </summary>
    static string On(Light light) => $"{light.gameObject.name} {(light.enabled ? "on" : "off")}";

    public override string Describe()
    {
        // Joins to an empty string when there are no copies, which Describe then prints as none.
        string donaldos = string.Join(", ", Named("Donaldo(Clone)").Select(d => Xy(d.transform.position)));
        return string.Join("\n",
            $"lamp sprite {lamp.GetComponent<SpriteRenderer>().sprite.name}; directional light {On(night.directionalLight)}; " +
            $"spot lights {On(night.spotLight)} and {On(night.spotLight2)}; {night.spotLight.gameObject.name} follows the mouse at {Xy(night.spotLight.transform.position)}",
            $"day {(night.day.GetComponent<Renderer>().enabled ? "shown" : "hidden")}, night {(night.night.GetComponent<Renderer>().enabled ? "shown" : "hidden")}; " +
            $"Trump_Spawner {Shown(trumpSpawner)}; Donaldo: {(donaldos == "" ? "none" : donaldos)}",
            $"button sprite {button.GetComponent<SpriteRenderer>().sprite.name}; cursor {Cursor.current?.name ?? "default"}; panel y {panel.transform.position.y:0.00}",
            $"scene asked for: {SceneManager.requested ?? "none"}");
    }
}
