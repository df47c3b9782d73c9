/*
 * Tests that run game components inside a scripted scene and check what they do. Each test passes
 * its setup to Scene.Load, advances time with Scene.Frames, and feeds input through Input,
 * CrossInput.SetAxis, GameGUI calls or the Scene.Click, Down, Up and Drag helpers. It then asserts
 * on transforms, rigidbody velocity, PlayerPrefs, Time and the GameGUI and CrossInput registries.
 * Those registries and GameManager.PlayerChanged are static, so some tests clear them first to
 * keep an earlier test's entries out of the results.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Jobs01To10Tests
{
    /// <summary>
    /// Holds Escape for one frame and then releases it for another, so each call is one complete
    /// press and the next call starts from a released key.
    /// </summary>
    static void Esc() { Input.SetKey(KeyCode.Escape, true); Scene.Frames(1); Input.SetKey(KeyCode.Escape, false); Scene.Frames(1); }
    /// <summary>
    /// Gives the widget a key equal to its object's name, so it binds to the GameGUI entry of that
    /// name (for example, W&lt;GGUI_Slider&gt;("f") follows the getter registered as "f").
    /// </summary>
    static T W<T>(string key) where T : GGUI { var w = Scene.Add<T>(key); w.key = key; return w; }
    static float Y(Component c) { return c.transform.position.y; }
    /// <summary>
    /// Shorthand for the horizontal axis that steering wheels, yokes and tilt input write into.
    /// </summary>
    static float H { get { return CrossInput.horizontal; } }

    // On the ground: the pedal drives it forward, letting go brakes it, steering turns it.
    static void Drives(SimpleLand car, string pedal)
    {
        var t = car.transform;
        CrossInput.SetAxis(pedal, 1); Scene.Frames(100);
        Assert.True(t.position.z > 2, "drives");
        CrossInput.SetAxis(pedal, 0); Scene.Frames(50);
        Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude < 0.1f, "brakes");
        CrossInput.SetAxis(pedal, 1); CrossInput.SetAxis("Horizontal", 1); Scene.Frames(100);
        Assert.True(t.eulerAngles.y > 20 && t.position.x > 1, "steers");
        CrossInput.SetAxis(pedal, 0); CrossInput.SetAxis("Horizontal", 0); Scene.Frames(50);
    }

    [Fact]
    public void Job01_SceneStart_AppliesSettingsAndSpawnsPlayer()
    {
        Terrain ter = null; GameObject car = null;
        Scene.Load(() =>
        {
            // Stored before GameManager exists so its start reads them; the test expects quality
            // 1, no trees, and a stored terrain error of 50 showing up as heightmapPixelError 150.
            PlayerPrefs.SetInt("quality", 1); PlayerPrefs.SetInt("drawtree", 0); PlayerPrefs.SetFloat("terrainerror", 50);
            // Leftovers from a paused game, the "x" entry and a held Vertical axis are expected to
            // be reset by scene start: timeScale 1, audio unpaused, Get("x") null, vertical 0.
            Time.timeScale = 0; AudioListener.pause = true;
            GameGUI.Register("x", () => 1); CrossInput.SetAxis("Vertical", 1);
            ter = Scene.Add<Terrain>("Terrain");
            car = Scene.Make("Car"); car.tag = "Player";
            // The object tagged Player is expected to be moved onto this spawn point, (3, 1, 2).
            Scene.Make("baspos").transform.position = new Vector3(3, 1, 2);
            Scene.Add<GameManager>("GM");
        });
        Scene.Frames(1);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.False(ter.drawTreesAndFoliage); Assert.Equal(150, ter.heightmapPixelError);
        Assert.Equal(1, Time.timeScale); Assert.False(AudioListener.pause);
        Assert.Null(GameGUI.Get("x")); Assert.Equal(0, CrossInput.vertical);
        Assert.True(car.transform.position == new Vector3(3, 1, 2));
        // Cleared so SetPlayer does not call a handler left over from another test.
        GameManager.PlayerChanged = null;
        var other = Scene.Make("Other"); GameManager.SetPlayer(other);
        Assert.Same(other, GameManager.GetPlayer());
    }

    [Fact]
    public void GameManager_AssignedPlayer_TaggedNotMoved_SetPlayerDestroysOld()
    {
        GameObject car = null, seen = null;
        Scene.Load(() =>
        {
            Scene.Make("baspos").transform.position = new Vector3(3, 1, 2);
            car = Scene.Make("Car");
            // The object stays inactive while GameManager is added so its player field is set
            // before the component becomes active.
            var gm = Scene.Make("GM"); gm.SetActive(false);
            gm.AddComponent<GameManager>().player = car; gm.SetActive(true);
        });
        Scene.Frames(1);
        Assert.Equal("Player", car.tag);
        // A player assigned in the field is tagged but not moved; it stays at the origin even
        // though baspos sits at (3, 1, 2).
        Assert.True(car.transform.position == Vector3.zero);
        GameManager.PlayerChanged = g => seen = g;
        // Passing true is expected to raise PlayerChanged with the new object and to destroy the
        // old car, which compares equal to null after the next frame.
        GameManager.SetPlayer(Scene.Make("Other"), true);
        GameManager.PlayerChanged = null; Scene.Frames(1);
        Assert.Equal("Other", seen.name);
        Assert.True(car == null);
    }

    [Fact]
    public void Job02_Pause_KeyTogglesPause()
    {
        GameObject hud = null, btn = null;
        Scene.Load(() =>
        {
            hud = Scene.Make("Hud");
            Scene.Add<GameManager>("GM").disableOnPause = new[] { hud };
            btn = W<GGUI_Button>("pause").gameObject;
        });
        // The first click pauses (HUD hidden, timeScale 0, audio paused) and the second click
        // undoes all three.
        Scene.Frames(1); Scene.Click(btn);
        Assert.False(hud.activeSelf); Assert.Equal(0, Time.timeScale); Assert.True(AudioListener.pause);
        Scene.Click(btn);
        Assert.True(hud.activeSelf); Assert.Equal(1, Time.timeScale); Assert.False(AudioListener.pause);
    }

    [Fact]
    public void Job03_BackKey_ShowsExitOrLoadsStarter_ExitQuits()
    {
        GameObject game = null, exit = null;
        Scene.Load(() =>
        {
            // Scene.Load builds scene 0; the scene added at 725 is the one the back key is
            // expected to load once the Game panel is shown.
            Scene.Add<GameManager>("GM").starter = 1;
            Scene.Add<NavigationManager>("NM");
            game = Scene.Make("Game"); game.AddComponent<NavigationObject>().key = "Game"; game.SetActive(false);
            exit = Scene.Make("Exit"); exit.AddComponent<NavigationObject>().key = "exit"; exit.SetActive(false);
        });
        SceneManager.AddScene("Starter", () => { });
        // With the Game panel inactive, the back key shows the exit panel; with it active, the
        // back key loads the Starter scene.
        Scene.Frames(1); Esc();
        Assert.True(exit.activeSelf);
        game.SetActive(true); Esc();
        Assert.Equal("Starter", SceneManager.GetActiveScene().name);
        // Standard output is captured only around the click so the test can look for "Quit" in
        // what the quit button writes, then it is restored.
        var o = Console.Out; var w = new StringWriter(); Console.SetOut(w);
        Scene.Click(Scene.Add<ExitAppOnClick>("Quit").gameObject); Console.SetOut(o);
        Assert.Contains("Quit", w.ToString());
    }

    [Fact]
    public void Job04_HudBindings_WidgetsCallAndShowKeys()
    {
        object got = null; bool clicked = false; float f = 0.25f;
        GGUI_Switch sw = null; GameObject btn = null; Transform rot = null;
        Scene.Load(() =>
        {
            // RegisterP binds actions that widgets call with arguments; Register binds getters
            // that widgets read every frame.
            GameGUI.RegisterP("b", v => clicked = true);
            GameGUI.RegisterP("s", v => got = v[0]);
            GameGUI.Register("f", () => f);
            btn = W<GGUI_Button>("b").gameObject;
            sw = W<GGUI_Switch>("s"); sw.gameObject.AddComponent<Image>();
            rot = Scene.Make("R", sw.gameObject, typeof(RectTransform)).transform;
            sw.useColors = sw.animate = true; sw.cenabled = Color.green; sw.cdisabled = Color.red;
            sw.torotate = 90; sw.toanimate = (RectTransform)rot;
            W<GGUI_Slider>("f"); W<GGUI_Text>("f");
        });
        // Two frames let the switch draw its initial off state, so the image starts red.
        Scene.Frames(2);
        var im = sw.GetComponent<Image>();
        Assert.Equal(Color.red, im.color);
        Scene.Click(btn); Assert.True(clicked);
        Scene.Click(sw.gameObject);
        // Each click flips the switch: the action receives the new bool, the image takes the
        // matching colour, and the child turns to torotate (90°) or back to 0.
        Assert.Equal(true, got); Assert.Equal(Color.green, im.color); Assert.Equal(90, rot.localEulerAngles.z, 2);
        Scene.Click(sw.gameObject);
        Assert.Equal(false, got); Assert.Equal(Color.red, im.color); Assert.Equal(0, rot.localEulerAngles.z, 2);
        // The slider and the text show the getter's new value after a single frame.
        f = 0.75f; Scene.Frames(1);
        Assert.Equal(0.75f, GameObject.FindObjectOfType<Slider>().value);
        Assert.Equal(0.75f.ToString(), GameObject.FindObjectOfType<Text>().text);
    }

    [Fact]
    public void GameGUI_Registry_KeepsReplacesChainsAndIgnoresUnknown()
    {
        // Cleared first because the registry is static and earlier tests leave keys in it.
        GameGUI.values.Clear(); var log = "";
        GameGUI.RegisterP("k", v => log += "a");
        GameGUI.Register("k", () => 1); // a getter for a key with an action keeps the action
        GameGUI.Call("k"); Assert.Equal("a", log); Assert.Equal(1, GameGUI.Get("k"));
        GameGUI.RegisterPAdd("k", v => log += "b" + v[0]);
        // Both actions run in the order they were added: log goes from "a" to "aa" (first action)
        // and then to "aab2" (chained action with argument 2).
        GameGUI.Call("k", 2); Assert.Equal("aab2", log);
        // RegisterP replaces the whole chain, so only "c" is written afterwards.
        GameGUI.RegisterP("k", v => log = "c");
        // Calling an unknown key does nothing and does not throw; Get on it gives null.
        GameGUI.Call("k"); GameGUI.Call("none");
        Assert.Equal("c", log); Assert.Null(GameGUI.Get("none"));
    }

    [Fact]
    public void Job05_TouchButtons_FeedCrossInput()
    {
        GameObject a = null, b = null, s = null;
        Scene.Load(() =>
        {
            Scene.Add<CrossInput>("CrossInput");
            // The axis reads val (1) while pressed and defaulval (-0.5) otherwise, including
            // before any touch.
            var ax = Scene.Add<CrossAxis>("Pedal"); ax.axis = "Vertical"; ax.val = 1; ax.defaulval = -0.5f; a = ax.gameObject;
            var bt = Scene.Add<CrossButton>("Fire"); bt.button = "fire"; b = bt.gameObject;
            var sw = Scene.Add<CrossSwitch>("Lights"); sw.button = "lights"; s = sw.gameObject;
        });
        Scene.Frames(1);
        Assert.Equal(-0.5f, CrossInput.vertical);
        Scene.Down(a); Assert.Equal(1, CrossInput.vertical);
        Scene.Up(a); Assert.Equal(-0.5f, CrossInput.vertical);
        for (int i = 0; i < 2; i++) // the first press and a later one
        {
            Scene.Down(b);
            // GetButton turns true at once, but GetButtonDown only after the next frame and only
            // for that one frame; the loop checks that a second press behaves like the first.
            Assert.True(CrossInput.GetButton("fire")); Assert.False(CrossInput.GetButtonDown("fire"));
            Scene.Frames(1); Assert.True(CrossInput.GetButtonDown("fire"));
            Scene.Frames(1); Assert.False(CrossInput.GetButtonDown("fire"));
            Scene.Up(b); Assert.False(CrossInput.GetButton("fire"));
        }
        Scene.Click(s); Assert.True(CrossInput.GetButton("lights"));
        Scene.Click(s); Assert.False(CrossInput.GetButton("lights"));
        // The pedal is still held when the next scene loads; the test expects the vertical axis
        // back at 0 there.
        Scene.Down(a);
        SceneManager.AddScene("Next", () => { });
        SceneManager.LoadScene(1); Scene.Frames(1);
        Assert.Equal(0, CrossInput.vertical);
    }

    [Fact]
    public void Job06_DragControls_WheelYokeOrbit()
    {
        GameObject w = null, y = null, o = null;
        Scene.Load(() =>
        {
            w = Scene.Make("Wheel", Scene.Make("Steering"), typeof(RectTransform)); w.AddComponent<Direksiyon>();
            y = Scene.Make("Yoke", null, typeof(RectTransform));
            var yoke = y.AddComponent<YokePad>(); yoke.max = 100; yoke.deadzone = 0.2f; yoke.resetpitch = true;
            o = Scene.Add<EdyOrbitHelper>("Orbit").gameObject;
        });
        Scene.Frames(3);
        // Dragging from (100, 0) to (0, 100) turns the wheel 90° counter-clockwise; with the 400°
        // limit that is 90 / 400 = 0.225, negative for this direction.
        Scene.Drag(w, new Vector2(100, 0), new Vector2(0, 100)); Assert.Equal(-0.225f, H, 3);
        // Once released, the wheel returns to centre over 50 frames and the axis falls to 0.
        Scene.Frames(50); Assert.Equal(0, H, 2);
        // × 1920 / 1280: (30, 60) of 100; 0.3 is 0.1 of the 0.8 past the 0.2 deadzone
        ExecuteEvents.Execute(y, new PointerEventData { delta = new Vector2(20, 40) }, ExecuteEvents.dragHandler);
        Assert.Equal(0.125f, H, 3); Assert.Equal(0.6f, CrossInput.GetAxis("Pitch"), 3);
        ExecuteEvents.Execute(y, new PointerEventData(), ExecuteEvents.endDragHandler);
        Assert.Equal(0, H); Assert.Equal(0, CrossInput.GetAxis("Pitch"));
        // Ending the drag zeroes both axes and puts the yoke knob back at its local origin.
        Assert.True(y.transform.localPosition == Vector3.zero);
        // A drag delta of (10, 20) on the orbit helper is expected to give 0.3 and 0.6 on Mouse X
        // and Mouse Y, which then decay toward 0.
        Scene.Drag(o, Vector2.zero, new Vector2(10, 20)); Scene.Frames(1);
        Assert.Equal(0.3f, CrossInput.GetAxis("Mouse X"), 3); Assert.Equal(0.6f, CrossInput.GetAxis("Mouse Y"), 3);
        Scene.Frames(50); Assert.Equal(0, CrossInput.GetAxis("Mouse X"), 2);
    }

    [Fact]
    public void Direksiyon_ClampsAtMaxRotAndSkipsAtan2Wrap()
    {
        Direksiyon d = null;
        Scene.Load(() => d = Scene.Make("Wheel", Scene.Make("Hud"), typeof(RectTransform)).AddComponent<Direksiyon>());
        Scene.Frames(1);
        var path = new Vector2[9];
        // Nine points 60° apart on a circle of radius 100 trace 0° to 480° counter-clockwise,
        // which is more than the wheel's 400° limit.
        for (int i = 0; i < 9; i++) path[i] = new Vector2(Mathf.Cos(i * Mathf.PI / 3), Mathf.Sin(i * Mathf.PI / 3)) * 100;
        Scene.Drag(d.gameObject, path); // 480° with one wrap: 420° counted, clamped at 400
        Assert.Equal(-1, H, 3);
    }

    [Fact]
    public void Job07_TiltSteering_ChoiceStoredAndDrivesAxes()
    {
        GameObject sw = null, steer = null;
        Scene.Load(() =>
        {
            // Flat acceleration while the scene starts; the tilt at 860 is applied later and is
            // ignored until the switch turns tilt steering on.
            Input.acceleration = new Vector3(0, 0, -1);
            Scene.Add<AcceleroInput>("Accelero");
            sw = W<GGUI_Switch>("setaccelo").gameObject;
            steer = Scene.Make("Steering");
            Scene.Make("Wheel", steer, typeof(RectTransform)).AddComponent<Direksiyon>();
        });
        Scene.Frames(1);
        Input.acceleration = new Vector3(0.3f, 0.2f, -0.93f);
        Scene.Frames(1); Assert.Equal(0, H);
        Scene.Click(sw); Scene.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("accelerometer"));
        // With tilt on, an acceleration of (0.3, 0.2) is expected to give horizontal 0.6 and
        // vertical 0.4, each twice the tilt.
        Assert.Equal(0.6f, H, 2); Assert.Equal(0.4f, CrossInput.vertical, 2);
        // Calibrating takes the current tilt as neutral, so the same tilt then steers 0.
        GameGUI.Call("calibrateac"); Scene.Frames(1);
        Assert.Equal(0, H, 2);
        // After reloading with tilt saved as on, the on-screen steering object is expected to be
        // hidden.
        SceneManager.LoadScene(0); Scene.Frames(2); Assert.False(steer.activeSelf);
        Scene.Click(sw); Scene.Click(sw); // the new switch starts off: on, then off
        Assert.Equal(0, PlayerPrefs.GetInt("accelerometer"));
    }

    [Fact]
    public void Accelerometer_DeadzoneThenDoubleTilt()
    {
        Scene.Load(() => Scene.Add<Accelerometer>("Tilt"));
        // -0.3 doubles to -0.6; 0.02 at 878 lies inside the deadzone and gives 0.
        Input.acceleration = new Vector3(-0.3f, 0, 0); Scene.Frames(1);
        Assert.Equal(-0.6f, H, 3);
        Input.acceleration = new Vector3(0.02f, 0, 0); Scene.Frames(1);
        Assert.Equal(0, H);
    }

    [Fact]
    public void Job08_FlyingCar_DrivesFliesOnWheelThrustAndLands()
    {
        FlyingCar car = null;
        Scene.Load(() => car = Scene.Car<FlyingCar>());
        // The car must first drive like a land vehicle; then the wings go out for the flight
        // phase.
        Drives(car, "Vertical"); GameGUI.Call("setwings", true);
        CrossInput.SetAxis("Vertical", 1); Scene.Frames(150);
        CrossInput.SetAxis("Vertical", 0); Scene.Frames(300); // hovers once the wings are out
        Assert.True(Y(car) > 3);
        // With the wings in again, the car must come down to under 0.1 height within 200 frames.
        GameGUI.Call("setwings", false); Scene.Frames(200);
        Assert.True(Y(car) < 0.1f);
    }

    static SubCar Sub(float water)
    {
        // Water surface height for the helper's car; 0 keeps it on dry ground, 5 makes it float.
        Scene.Add<WaterLevel>("Water").level = water;
        return Scene.Car<SubCar>(fit: c =>
        {
            // Buoyancy sits on a child of the car, and the splash system is assigned so particle
            // emission can be counted.
            Scene.Make("Float", c).AddComponent<Buoyancy>();
            c.GetComponent<SubCar>().splash = Scene.Add<ParticleSystem>("Splash", c);
        });
    }

    [Fact]
    public void Job09_SubCar_DrivesFloatsDivesAndSurfaces()
    {
        SubCar car = null;
        Scene.Load(() => car = Sub(0));
        Drives(car, "Vertical");
        // A fresh scene with water at 5 and a CameraShake, so diving, surfacing and the nitro
        // shake can be checked.
        Scene.Load(() => { Scene.Add<CameraShake>("Cam"); car = Sub(5); });
        Scene.Frames(200); Assert.True(Y(car) > 3);
        CrossInput.SetAxis("Water", 1); Scene.Frames(400);
        Assert.True(Y(car) < 1 && car.splash.particleCount > 0);
        // The depth readout is expected to be a signed three-digit string, here "-005", and
        // density to be above 0.5 while submerged.
        Assert.Equal("-005", GameGUI.Get("depth")); Assert.True((float)GameGUI.Get("density") > 0.5f);
        CrossInput.SetAxis("Water", -1); Scene.Frames(400);
        // Surfacing is expected to bring the car above 3 and to leave the air readout below 1.
        Assert.True(Y(car) > 3 && (float)GameGUI.Get("air") < 1);
        GameGUI.Call("nitro", true); Scene.Frames(50);
        Assert.True(CameraShake.instance.shake > 0.2f);
    }

    [Fact]
    public void ReverseGear_PedalDrivesBackward()
    {
        // Each maker builds a car on dry ground; with reverse gear on, the forward pedal must move
        // it more than 2 units toward negative z.
        foreach (var make in new Func<SimpleLand>[] { () => Sub(0), () => Scene.Car<FlyingCar>() })
        {
            SimpleLand car = null;
            Scene.Load(() => car = make());
            GameGUI.Call("reversegear", true);
            CrossInput.SetAxis("Vertical", 1); Scene.Frames(100);
            Assert.True(car.transform.position.z < -2);
        }
    }

    [Fact]
    public void Job10_HeliCar_DrivesThenRotorEventLiftsAndLands()
    {
        HeliCar car = null;
        Scene.Load(() => car = Scene.Car<HeliCar>(fit: c =>
        {
            var h = c.GetComponent<HeliCar>();
            h.propeller = Scene.Make("Propeller", c).transform;
            h.probback = Scene.Make("Back", c).transform;
            h.probvisual = Scene.Make("Blades", h.propeller.gameObject).transform;
            // The rotor animation turns the blades object, whose local y angle must change once
            // the rotor runs.
            Scene.Add<AnimWing>("Rotor", c).trans = h.probvisual;
        }));
        Drives(car, "Throttle");
        var rotor = car.GetComponentInChildren<AnimWing>();
        // resetkanat(1) with full throttle must lift the car above 3 within 150 frames;
        // resetkanat(0) at 953 must let it land below 0.1.
        rotor.resetkanat(1); CrossInput.SetAxis("Throttle", 1); Scene.Frames(150);
        Assert.True(Y(car) > 3); Assert.NotEqual(0, car.probvisual.localEulerAngles.y);
        CrossInput.SetAxis("Pitch", 1); Scene.Frames(20);
        // Full pitch for 20 frames must tilt the car between 10° and 90° about x.
        Assert.InRange(car.transform.eulerAngles.x, 10, 90);
        CrossInput.SetAxis("Pitch", 0); rotor.resetkanat(0); Scene.Frames(400);
        Assert.True(Y(car) < 0.1f);
    }
}
