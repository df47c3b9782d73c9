/*
 * Tests for jobs 21 to 28 plus a few helpers, each building a scene with Scene.Load and one extra
 * frame, stepping frames and checking what the game components produced. Prefab parks templates
 * under an inactive holder, All gathers live objects by name, Press holds a key for one frame, and
 * Out captures console text so the OpenURL lines can be matched. Tests also change shared state
 * such as Application.systemLanguage, PlayerPrefs and registered scenes, so setup order inside a
 * test matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class Jobs21To28Tests
{
    /// <summary>
    /// Console.Out is restored in finally so a throwing action does not keep redirecting later
    /// output.
    /// </summary>
    static string Out(Action a)
    {
        var w = new StringWriter(); var old = Console.Out; Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }
    // Scene.Load runs the frame that loads the scene; one more runs the scene's Starts.
    static void Load(Action build) { Scene.Load(build); Scene.Frames(1); }
    /// <summary>
    /// Each call makes a new inactive holder, so the template never runs and the live copies are
    /// told apart by their (Clone) suffix.
    /// </summary>
    static GameObject Prefab(string name) { var h = Scene.Make("Prefabs"); h.SetActive(false); return Scene.Make(name, h); }
    /// <summary>
    /// FindObjectsOfType skips inactive objects, so templates under Prefab holders are left out and
    /// only live clones count.
    /// </summary>
    static List<Transform> All(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ToList(); }
    /// <summary>
    /// The key is held for one frame and released on the next, so components that read key-down see
    /// exactly one press.
    /// </summary>
    static void Press(KeyCode k) { Input.SetKey(k, true); Scene.Frames(1); Input.SetKey(k, false); Scene.Frames(1); }

    [Fact]
    public void Job21_Enemies_PlacedAroundAndChildShownNearPlayer()
    {
        EnemyGenerator gen = null; Transform near = null, far = null;
        Load(() =>
        {
            Scene.Add<GameManager>("GM").player = Scene.Make("Player");
            gen = Scene.Add<EnemyGenerator>("Gen");
            // The generator sits at y 50 with a cap of 3, and every enemy must land 1 to 1000.01
            // from it with y between 50 and 150.
            gen.transform.position = new Vector3(0, 50, 0);
            gen.maxenemy = 3;
            gen.enemies = new[] { Prefab("E21") };
            near = Scene.Add<CheckDistance>("Near").transform;
            // Near's sign starts hidden and far's shown; after 55 frames near, at the player's
            // position, shows it and far, 200 away, hides it.
            Scene.Make("Sign", near.gameObject).SetActive(false);
            far = Scene.Add<CheckDistance>("Far").transform;
            far.position = new Vector3(200, 0, 0);
            Scene.Make("Sign", far.gameObject);
        });
        var enemies = All("E21(Clone)");
        Assert.Equal(3, enemies.Count);
        Assert.All(enemies, e => { Assert.InRange(Vector3.Distance(e.position, gen.transform.position), 1, 1000.01f); Assert.InRange(e.position.y, 50, 150); });
        Scene.Frames(45);
        Assert.False(near.GetChild(0).gameObject.activeSelf);
        Scene.Frames(10);
        Assert.True(near.GetChild(0).gameObject.activeSelf);
        Assert.False(far.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void Job22_WeaponsDemo_MenuOpensDemoWhereWeaponsAreChosenAndFired()
    {
        GUITexture[] t = null; DemoGui gui = null;
        // Engine.Reset clears earlier scenes and input before this test registers Menu and Demo.
        Engine.Reset();
        SceneManager.AddScene("Menu", () =>
        {
            t = Enumerable.Range(0, 5).Select(i => Scene.Add<GUITexture>("T" + i)).ToArray();
            // The first three textures sit at screen x 0.3 and the last two, the download pair, at
            // x 0.7.
            for (int i = 0; i < 5; i++) t[i].transform.position = new Vector3(i < 3 ? 0.3f : 0.7f, 0.5f, 0);
            var m = Scene.Add<MenuGui>("Menu");
            (m.ProWeapons, m.demoUnfocus, m.demoFocus, m.downloadUnfocus, m.downloadFocus) = (t[0], t[1], t[2], t[3], t[4]);
        });
        SceneManager.AddScene("Demo", () =>
        {
            var p = Prefab("Player"); p.tag = "Player";
            var shot = Prefab("P22");
            p.AddComponent<WeaponController>().weapons = new[] { "Missile", "Bomb" }.Select((n, i) =>
            {
                var w = Scene.Add<Weapon>(n, p); w.transform.localPosition = new Vector3(i, 1, 0); w.projectile = shot; return w;
            }).ToArray();
            Scene.Add<ProWeapons.PlayerSpawner>("Spawner").prefab = p;
            gui = Scene.Add<DemoGui>("Gui");
            (gui.weapon, gui.description, gui.animText) = (gui.gameObject.AddComponent<GUIText>(), gui.gameObject.AddComponent<GUIText>(), gui.gameObject.AddComponent<GUIText>());
        });
        SceneManager.LoadScene(0);
        // On a 1280-wide screen this x lands on the download side; after 135 frames the demo
        // texture has faded to alpha 0.5 and only the focused download texture shows.
        Input.mousePosition = new Vector3(0.7f * 1280, 360, 0);
        Scene.Frames(135);
        Assert.Equal(0.5f, t[1].color.a);
        Assert.True(t[4].enabled && !t[3].enabled && t[1].enabled);
        Input.SetMouseButton(0, true);
        // A click over the download textures writes an OpenURL line, captured here through Out.
        Assert.Contains("OpenURL https://www.assetstore.unity3d.com/en/#!/content/21871", Out(() => Scene.Frames(1)));
        Input.SetMouseButton(0, false);
        Input.mousePosition = new Vector3(0.3f * 1280, 360, 0);
        // Moving to x 0.3 and clicking opens Demo, whose first weapon is Missile; key 2 selects
        // Bomb and its description at index 1.
        Press(KeyCode.Mouse0);
        Assert.Equal("Demo", SceneManager.GetActiveScene().name);
        Assert.Equal("Missile", gui.weapon.text);
        Press(KeyCode.Alpha2);
        Assert.Equal("Bomb", gui.weapon.text);
        Assert.Equal(Strings.weaponDesc[1], gui.description.text);
        Press(KeyCode.Mouse0);
        // The Bomb weapon sits at local (1, 1, 0), where its single shot is expected.
        Assert.Equal(new Vector3(1, 1, 0), All("P22(Clone)").Single().position);
        Press(KeyCode.Escape);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    static T Loc<T>(string key, string ek = "", string text = null) where T : Component
    {
        // XLocalize is added while the object is inactive and Key and Ek are set before
        // activation, so the lookup runs with them; a preset text is placed before that too.
        var g = Scene.Make("L"); g.SetActive(false);
        var c = g.AddComponent<T>();
        if (text != null) (c as Text).text = text;
        var x = g.AddComponent<XLocalize>(); x.Key = key; x.Ek = ek;
        g.SetActive(true); return c;
    }

    [Fact]
    public void Job23_Localization_TextsAndImagesFromTheLanguagesTable()
    {
        Text de = null, ar = null; Image img = null;
        Load(() =>
        {
            // The language is set before each Loc call because the lookup happens when that object
            // is switched on.
            Application.systemLanguage = SystemLanguage.German;
            de = Loc<Text>("hello", "!"); img = Loc<Image>("flag");
            Application.systemLanguage = SystemLanguage.Arabic; // no table: the English one
            ar = Loc<Text>("FilePath", ":");
        });
        Assert.Equal("Hallo!", de.text);
        Assert.Equal("flag_de", img.sprite.name);
        Assert.Equal(":Images/", ar.text);
    }

    [Fact]
    public void Localize_EmptyKeyLooksUpTheText_MissingKeyKeepsIt_RawImageLoads()
    {
        Text byText = null, missing = null; RawImage raw = null;
        Load(() =>
        {
            Application.systemLanguage = SystemLanguage.German;
            // An empty key uses the existing text "hello" as the key, an unknown key leaves "keep"
            // unchanged, and a RawImage gets the flag as a texture.
            byText = Loc<Text>("", "", "hello"); missing = Loc<Text>("nope", "!", "keep"); raw = Loc<RawImage>("flag");
        });
        Assert.Equal("Hallo", byText.text);
        Assert.Equal("keep", missing.text);
        Assert.Equal("flag_de", raw.texture.name);
    }

    [Fact]
    public void Job24_HelpGuide_StepsShownOnceAdvancingOnClick()
    {
        UIHelpGuide guide = null; GameObject img = null, step = null;
        Load(() =>
        {
            var canvas = Scene.Make("Canvas");
            img = Scene.Make("Img", canvas, typeof(Image)); img.transform.position = new Vector3(1, 2, 0);
            Scene.Make("Other", canvas);
            step = Scene.Make("Step", canvas); step.transform.position = new Vector3(5, 0, 0); step.SetActive(false);
            guide = Scene.Add<UIHelpGuide>("Guide");
            (guide.highlight, guide.btn, guide.txt) = (Scene.Make("Hl").transform, Scene.Add<Button>("Btn"), Scene.Add<Text>("Txt"));
            // Step 1 waits for a click on the image; step 2 points at the hidden Step transform,
            // activates it and shows the button.
            guide.guide = new[] {
                new UIHelpGuide.guider { click = true, image = img.GetComponent<Image>(), text = "tap" },
                new UIHelpGuide.guider { transform = step.transform, btnenable = true, text = "done" } };
        });
        Assert.Equal("tap", guide.txt.text);
        Assert.False(guide.btn.gameObject.activeSelf);
        Assert.Equal(new Vector3(1, 2, 0), guide.highlight.position);
        // While highlighted, the image moves to the last sibling index, 2 of Img, Other and Step;
        // after the click it goes back to 0 and its OnClickEvent is removed.
        Assert.Equal(2, img.transform.GetSiblingIndex());
        Scene.Click(img); Scene.Frames(1);
        Assert.Equal("done", guide.txt.text);
        Assert.True(guide.btn.gameObject.activeSelf && step.activeSelf);
        Assert.Equal(new Vector3(5, 0, 0), guide.highlight.position);
        Assert.Equal(0, img.transform.GetSiblingIndex());
        Assert.Null(img.GetComponent<OnClickEvent>());
        // Once finished, the guide must stay hidden when scene 0 loads again.
        SceneManager.LoadScene(0); Scene.Frames(2);
        Assert.False(guide.gameObject.activeSelf);
    }

    [Fact]
    public void Job25_AppPanel_OneButtonPerAppOpensItsStorePage()
    {
        Transform apps = null; var icon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        Load(() =>
        {
            var panel = Scene.Add<apppanel>("Apps", Scene.Make("Panel"));
            // The panel is scaled 2 so the check at 546 can show that each new button keeps a
            // local scale of 1.
            apps = panel.transform; apps.localScale = Vector3.one * 2;
            Scene.Make("Label", Scene.Make("Template", panel.gameObject, typeof(Image)), typeof(Text));
            panel.apps = new[] { new apppanel.app { appname = "A", packagename = "com.a" }, new apppanel.app { appname = "B", packagename = "com.b", tex = icon } };
        });
        Assert.Equal(2, apps.childCount);
        var b = apps.GetChild(1);
        Assert.Equal("B", b.GetComponentInChildren<Text>().text);
        Assert.Same(icon, b.GetComponent<Image>().sprite);
        Assert.Equal(Vector3.one, b.localScale);
        // Clicking app B writes an OpenURL line built from its package name.
        Assert.Contains("OpenURL market://details?id=com.b&referrer=utm_source%3DcikGame%26utm_medium", Out(() => Scene.Click(b.gameObject)));
    }

    [Fact]
    public void AppPanel_NoApps_RemovesThePanel()
    {
        GameObject panel = null;
        // An empty app list must destroy the panel object.
        Load(() => Scene.Add<apppanel>("Apps", panel = Scene.Make("Panel")).apps = new apppanel.app[0]);
        Assert.False(panel);
    }

    [Fact]
    public void Job26_Gradients_ColourByHeightAndByXWithTweenValues()
    {
        XGradient v = null; XHGradient h = null; Image fade = null;
        Load(() =>
        {
            (fade = Scene.Add<Image>("Fade")).gameObject.AddComponent<XTweenAlpha>(); // an opaque graphic fades in from 0
            var g = Scene.Make("Grad"); g.SetActive(false);
            g.AddComponent<XTweenColor>().to = Color.red;
            g.AddComponent<XTweenAlpha>().to = 0.6f;
            v = g.AddComponent<XGradient>(); h = g.AddComponent<XHGradient>();
            g.SetActive(true);
        });
        // One frame in, the fade is still near alpha 0; 29 more let the colour tween reach red and
        // the alpha 0.6, which is 153 as Color32.
        Scene.Frames(1);
        Assert.True(fade.color.a < 0.1f);
        Scene.Frames(29);
        // Heights 0, 50 and 25 give black, red and about half red; the horizontal gradient gets
        // the same from x -50, 50 and 0.
        var mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 50, 0), new Vector3(0, 25, 0) }, colors = new Color[3] };
        v.ModifyMesh(mesh);
        var vh = new VertexHelper();
        foreach (var x in new[] { -50, 50, 0 }) vh.AddVert(new UIVertex { position = new Vector3(x, 0, 0) });
        vh.AddTriangle(0, 1, 2);
        h.ModifyMesh(vh);
        h.ModifyMesh(new VertexHelper()); v.ModifyMesh(new Mesh()); // an empty Text
        var s = new List<UIVertex>(); vh.GetUIVertexStream(s);
        var want = new[] { new Color32(0, 0, 0, 153), new Color32(255, 0, 0, 153), new Color32(127, 0, 0, 153) };
        Assert.Equal(want, mesh.colors.Select(c => (Color32)c));
        Assert.Equal(want, s.Select(u => u.color));
        v.enabled = false;
        // When disabled, the vertical gradient leaves the default colours untouched.
        v.ModifyMesh(mesh = new Mesh { vertices = mesh.vertices, colors = new Color[3] });
        Assert.All(mesh.colors, c => Assert.Equal(default(Color), c));
    }

    [Fact]
    public void Job27_Assets_CreateGetMaterialAndPlaySounds()
    {
        var clips = "abcd".Select(n => AudioClip.Create(n.ToString(), 44100, 1, 44100, false)).ToArray();
        var mat = new Material(Shader.Find("Standard"));
        Load(() =>
        {
            var m = Scene.Add<AssetManager>("Assets");
            m.assets = new[] { new AssetManager.Asset { name = "27box", prefab = Prefab("Box") } };
            m.materials = new[] { new AssetManager.AssetMaterial { name = "27mat", prefab = mat } };
            m.audioclips = new[] {
                new AssetManager.AssetAudio { name = "27turn", isContinious = true, prefab = clips[..2] },
                new AssetManager.AssetAudio { name = "27rnd", prefab = clips[2..] } };
        });
        Assert.Equal(new Vector3(1, 2, 3), AssetManager.createAsset("27box", new Vector3(1, 2, 3)).transform.position);
        Assert.Same(mat, AssetManager.getMaterial("27mat"));
        AudioClip Play(string n) { var a = AssetManager.playSound(n).GetComponent<AudioSource>(); Assert.True(a.isPlaying); return a.clip; }
        Assert.Equal(new[] { clips[0], clips[1], clips[0] }, new[] { Play("27turn"), Play("27turn"), Play("27turn") });
        Assert.Equal(clips[2..], Enumerable.Range(0, 40).Select(_ => Play("27rnd")).Distinct().OrderBy(c => c.name));
        var one = AssetManager.PlayClip(clips[3]);
        Assert.Same(clips[3], one.GetComponent<AudioSource>().clip);
        // After 52 frames the one-shot object for clip d is gone and no One Shoot object remains.
        Scene.Frames(52);
        Assert.False(one);
        Assert.Empty(All("One Shoot"));
    }

    [Fact]
    public void Assets_UnknownNamesGiveNull()
    {
        // Names that were never registered give null from all three lookups.
        Assert.Null(AssetManager.createAsset("27none"));
        Assert.Null(AssetManager.getMaterial("27none"));
        Assert.Null(AssetManager.playSound("27none"));
    }

    [Fact]
    public void Job28_CarryOver_PlayerKeptUntilSceneZeroLoadsAgain()
    {
        GameObject player = null, button = null;
        Load(() =>
        {
            Scene.Add<GameManager>("GM").player = player = Scene.Make("Car");
            button = Scene.Add<DontDestroyPlayer>("Go").gameObject;
        });
        var first = player;
        // The click keeps the current car alive through the move to scene 1; loading scene 0 again
        // destroys it, and the scene rebuild sets a new player.
        Scene.Click(button);
        SceneManager.AddScene("Garage", () => { });
        SceneManager.LoadScene(1); Scene.Frames(2);
        Assert.True(first);
        SceneManager.LoadScene(0); Scene.Frames(2);
        Assert.False(first);
        Assert.True(player);
    }

    [Fact]
    public void SmallParts_NoParentDetaches_FlipperWaitsThenTurnsHalfWay()
    {
        Transform np = null, flip = null;
        Load(() =>
        {
            var parent = Scene.Make("P"); parent.transform.position = new Vector3(5, 0, 0);
            // One unit right of a parent at x 5, the object must keep world x 6 after NoParent
            // detaches it.
            np = Scene.Add<NoParent>("Np", parent).transform; np.localPosition = Vector3.right;
            flip = Scene.Add<Flipper>("Flip").transform;
        });
        Assert.Null(np.parent);
        Assert.Equal(new Vector3(6, 0, 0), np.position);
        // After 70 frames the flipper still faces +z, and after 120 more it has turned half a
        // circle to -z.
        Scene.Frames(70);
        Assert.Equal(1, flip.forward.z, 4);
        Scene.Frames(120);
        Assert.Equal(-1, flip.forward.z, 4);
    }

    [Fact]
    public void Utility_DisableChild_Parsecolor_IsPrefabGhost()
    {
        GameObject root = null, child = null;
        Load(() => { root = Scene.Make("Root"); child = Scene.Make("C", root); Scene.Make("C2", root); Scene.Make("Other"); });
        // IsPrefabGhost is non-public and static, so it is bound through reflection as a delegate.
        var ghost = typeof(Utility).GetMethod("IsPrefabGhost", BindingFlags.NonPublic | BindingFlags.Static).CreateDelegate<Func<Transform, bool>>();
        Assert.False(ghost(child.transform));
        Assert.False(ghost(root.transform));
        // No New Game Object is left over from the checks.
        Assert.Equal(0, child.transform.GetSiblingIndex());
        Assert.Null(GameObject.Find("New Game Object"));
        // Parsecolor reads comma-separated components into r, g and b.
        Assert.Equal(new Color(0, 0.7f, 0.4f), default(Color).Parsecolor("0,0.7,0.4"));
        // DisableChild switches off every child but leaves the root active.
        root.transform.DisableChild();
        Assert.True(root.activeSelf);
        Assert.All(root.transform.Cast<Transform>(), c => Assert.False(c.gameObject.activeSelf));
    }
}
