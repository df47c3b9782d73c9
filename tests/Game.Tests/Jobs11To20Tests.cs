// Jobs 11-20 of JOBS.md, through scenes laid out in code.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;
using SM = UnityEngine.SceneManagement.SceneManager;

/// <summary>
/// Each test builds a scene in code with Scene.Load, steps frames and asserts on what the game
/// components did. The static fields carry objects from the scene builders to the tests that check
/// them.
/// </summary>
public class Jobs11To20Tests
{
	/// <summary>
	/// Levels sets done, fail and lm, and Menu sets main and shop; each call overwrites them, so
	/// they only point into the scene built last.
	/// </summary>
	static GameObject done, fail, main, shop;
	static LevelManager lm;
	/// <summary>
	/// Adds a CrossAxis carrying the axis name and value, steps one frame so it is live, then
	/// presses it down for the rest of the test.
	/// </summary>
	static void Press(string axis, float v) { var a = Add<CrossAxis>(axis); a.axis = axis; a.val = v; Frames(1); Down(a.gameObject); }
	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	static GameObject F(string n) => GameObject.Find(n);
	/// <summary>
	/// Vector3 == in Unity is an approximate comparison, so small float drift still passes; the
	/// message prints both vectors on failure.
	/// </summary>
	static void Near(Vector3 e, Vector3 a) => Assert.True(e == a, e + " != " + a);
	/// <summary>
	/// Objects parented to this inactive holder stay inactive, so they serve as templates handed to
	/// components such as Weapon.projectile or Explode.BlastPiece.
	/// </summary>
	static GameObject Hold() { var h = Make("Hold"); h.SetActive(false); return h; }
	/// <summary>
	/// An empty disableOnPause array gives GameManager a non-null list to walk when pausing.
	/// </summary>
	static void GM(Component p) { var m = Add<GameManager>("GM"); m.player = p.gameObject; m.disableOnPause = new GameObject[0]; }
	/// <summary>
	/// The camera gets a child named Off before NewCamera is added; Job18 reads that child's local
	/// position through cam.offset.
	/// </summary>
	static NewCamera Cam() { var c = Make("Cam", null, typeof(Camera)); Make("Off", c); return c.AddComponent<NewCamera>(); }
	/// <summary>
	/// The default type 0 is the first CameraType value, used for the free-following setting in
	/// Job18.
	/// </summary>
	static NewCameraSettings.CameraSetting Set(Transform t, CameraType k = 0) => new NewCameraSettings.CameraSetting { container = t, type = k };
	/// <summary>
	/// Builds a trigger sphere under parent, moves it to p, and adds T to the same object, so the
	/// task component receives the trigger's contacts.
	/// </summary>
	static T Trig<T>(string n, Vector3 p, GameObject parent) where T : Component
	{ var c = Add<SphereCollider>(n, parent); c.isTrigger = true; c.transform.position = p; return c.gameObject.AddComponent<T>(); }
	/// <summary>
	/// The radius 2 sphere collider gives blasts and bullets something to hit; the Job19 tests
	/// expect HP to start at 100.
	/// </summary>
	static Health Target(Vector3 p) { var h = Add<Health>("Bot"); h.gameObject.AddComponent<SphereCollider>().radius = 2; h.transform.position = p; return h; }

	[Fact]
	public void Job11_AnimWing_SwitchesAircraftFlight_AndPlaysClip()
	{
		AnimWing w = null;
		var clip = AudioClip.Create("11open", 44100, 1, 44100, false);
		// The wing is created as a child of the car, which is why w.transform.parent gives the car
		// back.
		Load(() => Car<Aircraft>(600, c => { w = Add<AnimWing>("Wing", c); w.clips = new[] { new AnimWing.clip { name = "open", c = clip } }; }));
		var car = w.transform.parent;
		Frames(1); w.SetWings(1); // wings open at a standstill, then throttle
		// With wings open, 120 frames of throttle must lift the car above y 2; after closing them,
		// 200 frames must bring it back to y 0 to three decimals.
		Press("Vertical", 1); Frames(120);
		Assert.True(car.position.y > 2);
		w.SetWings(0); Frames(200);
		Assert.Equal(0, car.position.y, 3);
		w.PlayAudio("open");
		// PlayAudio("open") is expected to leave an object named One Shoot whose AudioSource plays
		// the clip registered under that name.
		var s = F("One Shoot").GetComponent<AudioSource>();
		Assert.True(s.clip == clip && s.isPlaying);
	}

	[Fact]
	public void Job12_Ufo_Lifts_Bot_HoversAndRestoresDragBelowParachuteHeight()
	{
		Rigidbody u = null, b = null;
		Load(() => {
			u = Add<Rigidbody>("Ufo"); u.mass = 1000; u.gameObject.AddComponent<Ufo>();
			// The bot starts at y 15, above parachuteHeight 10, with drag 2, so the later checks
			// can see the drag change and come back.
			b = Add<Rigidbody>("Bot"); b.position = V(20, 15, 0); b.drag = 2;
			var t = b.gameObject.AddComponent<Bot>(); t.thrusterStrength = 2000; t.thrusterDistance = 4; t.parachuteHeight = 10;
			t.thrusters = new[] { Make("T", b.gameObject).transform };
		});
		// Within 20 frames of the ufo lifting, the bot's drag must drop to 0.
		Press("Throttle", 1); Press("Pitch", 1); Frames(20);
		Assert.Equal(0, b.drag);
		// After 300 more frames the ufo has climbed and moved forward, while the bot hovers
		// between 2.5 and 3.5, below parachuteHeight, with its drag back at 2.
		Frames(300);
		Assert.True(u.position.y > 5 && u.position.z > 5);
		Assert.InRange(b.position.y, 2.5f, 3.5f);
		Assert.Equal(2, b.drag);
	}

	[Fact]
	public void Job13_PaintButton_PaintsSavesAndRestoresCarColour()
	{
		Renderer body = null; GameObject btn = null; var c = new Color(1, 0.5f, 0.25f);
		Load(() => {
			body = Car<FlyingCar>(600, g => g.GetComponent<FlyingCar>().savecolor = true).GetComponentInChildren<Renderer>();
			btn = Make("Paint", null, typeof(Image)); btn.GetComponent<Image>().color = c;
			btn.AddComponent<PaintButton>().TargetKey = "carcolor";
		});
		CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma
		// The finally block restores the invariant culture even if a step throws, so later tests
		// do not parse numbers with a comma; reloading scene 0 checks that the saved colour is
		// read back.
		try { Frames(1); Click(btn); SM.LoadScene(0); Frames(1); } finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
		Assert.True(body.material.color == c);
		// A second colour derived from the saved one must also be restored, on the material's
		// _ReflectColor property.
		Assert.True(body.material.GetColor("_ReflectColor") == new Color(0.8f, 0.3f, 0.05f));
	}

	// L1: 2 waypoints, a drop, a trigger under a Health; L2: a 1 s timer, a drop. Quest item "drop".
	static Text Levels()
	{
		var root = Make("Levels");
		// Both levels start inactive; LevelManager must switch on the one being played, and Go
		// relies on GameObject.Find only finding active objects.
		var l1 = Make("L1", root); var l2 = Make("L2", root); l1.SetActive(false); l2.SetActive(false);
		var way = Add<Waypoints>("Way", l1); way.waypoints = new[] { V(0, 0, 10), V(0, 0, 20) };
		Trig<WaypointTask>("WT", default, l1).waypoint = way;
		Trig<DropTask>("Drop", V(10, 0, 0), l1);
		// The trigger sits under a Health named Crate; Job14 expects the crate to be gone once the
		// level completes.
		Trig<TriggerTask>("TT", V(-10, 0, 0), Add<Health>("Crate", l1).gameObject);
		l2.AddComponent<TimerTask>().time = 1;
		Trig<DropTask>("Drop", V(10, 0, 0), l2);
		var item = Make("drop", null, typeof(Text));
		var q = Hold().AddComponent<QuestUI>();
		q.items = new[] { new QuestUI.uiitem { key = "drop", obj = item, text = item.GetComponent<Text>() } };
		q.gameObject.SetActive(true);
		lm = root.AddComponent<LevelManager>(); lm.ui = q;
		// The complete and failed panels start hidden so the tests can see them switch on.
		lm.Complete = done = Make("Complete"); lm.Failed = fail = Make("Failed"); done.SetActive(false); fail.SetActive(false);
		var quest = new LevelManager.LQuest { tasks = new[] { new LevelManager.TQuest { key = "drop", format = "Find {0}x", count = 1 } } };
		// Both levels share one quest object: find "drop" once, shown as "Find 1x".
		lm.LevelQuests = new[] { quest, quest };
		// P is the player probe; its collider and rigidbody let the triggers see it when Go moves
		// it.
		Add<SphereCollider>("P").gameObject.AddComponent<Rigidbody>();
		return item.GetComponent<Text>();
	}
	/// <summary>
	/// Moves P onto each named object in turn and steps two frames so trigger enter fires before
	/// the next move; with two objects named Drop, only the active level's one is found.
	/// </summary>
	static void Go(params string[] names) { foreach (var n in names) { F("P").transform.position = F(n).transform.position; Frames(2); } }

	[Fact]
	public void Job14_LevelMissions_CompleteUnlocksNextLevel()
	{
		LevelSelector.lvltag = "";
		Text quest = null;
		Load(() => quest = Levels(), 1);
		Frames(1);
		Assert.True(quest.gameObject.activeSelf && quest.text == "Find 1x");
		// One pass over TT, Drop and WT must not finish level 1; a second visit to WT must
		// complete it, remove the crate and store lvl2 = 1.
		Go("TT", "Drop", "WT");
		Assert.False(done.activeSelf);
		Go("WT");
		Assert.True(done.activeSelf && !F("Crate"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl2"));
		lm.LoadNextLevel(); Frames(1);
		Assert.True(F("L2") && !F("L1"));
	}

	[Fact]
	public void Job14_TimerRunsOut_LevelFails_RestartLevel_ClearPrefs()
	{
		// Sixty frames are expected to outlast level 2's 1 s TimerTask, so the level fails and a
		// later drop neither completes it nor unlocks lvl3.
		Load(() => Levels(), 2);
		Frames(60);
		Assert.True(fail.activeSelf);
		Go("Drop");
		Assert.False(done.activeSelf || PlayerPrefs.HasKey("lvl3"));
		lm.RestartLevel(); Frames(1);
		Assert.True(F("L2") && !fail.activeSelf);
		lm.ClearPrefs();
		Assert.False(PlayerPrefs.HasKey("lvl1"));
	}

	static LevelSelectorHelper[] Select()
	{
		var sel = Add<LevelSelector>("Sel", Make("Scroll", null, typeof(ScrollRect)));
		var h = new LevelSelectorHelper[3];
		// The three helper buttons sit under the selector and are numbered as levels 1 to 3.
		for (int i = 0; i < 3; i++) { h[i] = Add<LevelSelectorHelper>("L", sel.gameObject); h[i].gameObject.AddComponent<Button>(); h[i].selector = sel; h[i].level = i + 1; }
		return h;
	}
	static bool[] Unlocked(LevelSelectorHelper[] h) => System.Array.ConvertAll(h, x => x.GetComponent<Button>().interactable);

	[Fact]
	public void Job15_LevelSelect_UnlocksFromProgress_LoadsLevel()
	{
		// These statics are shared across tests, so they are reset before the scene reads them.
		LevelSelector.lvltag = ""; LevelSelector.lvlindex = 1;
		LevelSelectorHelper[] h = null; bool loaded = false;
		Load(() => h = Select());
		SM.AddScene("Level", () => loaded = true);
		// With lvl2 saved, levels 1 and 2 are expected to be clickable and level 3 locked;
		// clicking the locked one loads nothing, and clicking level 2 loads the Level scene and
		// sets GameManager.level to 2.
		PlayerPrefs.SetInt("lvl2", 1);
		Frames(1);
		Assert.Equal(new[] { true, true, false }, Unlocked(h));
		Click(h[2].gameObject); Frames(1);
		Assert.False(loaded);
		Click(h[1].gameObject); Frames(1);
		Assert.True(loaded);
		Assert.Equal(2, GameManager.level);
	}

	[Fact]
	public void Job15_LevelTag_SwitchesSavedGroupAndSceneOffset()
	{
		LevelSelectorHelper[] h = null; int scene = 0;
		Load(() => { h = Select(); var t = Add<LevelTag>("Tag"); t.lvltag = "B"; t.levelindex = 2; });
		SM.AddScene("A", () => scene = 1); SM.AddScene("B", () => scene = 2);
		// Blvl2 belongs to the tag B group and lvl3 to the untagged one, so after the tag switch
		// only levels 1 and 2 may unlock.
		PlayerPrefs.SetInt("Blvl2", 1); PlayerPrefs.SetInt("lvl3", 1);
		Click(F("Tag")); Frames(1);
		// The statics the tag changed are put back once the click has applied them, so later tests
		// start from defaults.
		LevelSelector.lvltag = "";
		Assert.Equal(new[] { true, true, false }, Unlocked(h));
		Click(h[1].gameObject); Frames(1);
		LevelSelector.lvlindex = 1;
		// Clicking level 2 in group B is expected to load the second registered scene, B.
		Assert.Equal(2, scene);
	}

	[Fact]
	public void Job16_Taxi_PickUpDropOff_PaysFareAndPauses()
	{
		Rigidbody car = null; Transform wp = null; GameObject panel = null; TaxiUI ui = null;
		Load(() => {
			car = Car<SimpleLand>(600, c => c.AddComponent<NewCameraSettings>().settings = new[] { Set(c.transform) }).GetComponent<Rigidbody>();
			GM(car); Cam(); Add<NavigationManager>("Nav");
			panel = Make("Done"); panel.SetActive(false); panel.AddComponent<NavigationObject>().key = "taxicomplete";
			var t = Add<TaxiTask>("Taxi");
			t.taxiposes = Make("Poses").transform;
			// Two taxi poses are placed at z 20 and z 40.
			for (int i = 1; i < 3; i++) Make("P", t.taxiposes.gameObject).transform.position = V(0, 0, 20 * i);
			wp = t.waypoint = Make("Wp").transform;
			Trig<TaxiTaskHelper>("T", default, wp.gameObject).GetComponent<SphereCollider>().radius = 3;
			t.characters = new[] { Make("Man", Hold(), typeof(Animator)) };
			t.arrow = Make("Arrow").transform;
			ui = t.ui = Add<TaxiUI>("UI"); ui.stex = Add<Text>("s"); ui.etex = Add<Text>("e"); ui.money = Add<Text>("m");
		});
		PlayerPrefs.SetInt("money", 1); Frames(1);
		// Parking the car on the waypoint twice, 150 frames each, covers pickup and drop-off; the
		// waypoint is read again each time because the task moves it.
		for (int i = 0; i < 2; i++) { car.position = wp.position; Frames(150); }
		Assert.True(panel.activeSelf && Time.timeScale == 0);
		// The fare takes money from the starting 1 to 100, the drop-off pauses the game with the
		// taxicomplete panel open, and the elapsed time reads 00:02.
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal("00:02", ui.stex.text);
	}

	static GameObject Panel(string key, float to)
	{
		// Each panel starts inactive and carries a width tween toward `to` and a NavigationObject
		// keyed by its own name.
		var p = Make(key, null, typeof(RectTransform)); p.SetActive(false);
		p.AddComponent<XTweenWidth>().to = to; p.AddComponent<NavigationObject>().key = key;
		return p;
	}
	static GameObject Menu()
	{
		Add<NavigationManager>("Nav");
		main = Panel("Main", 200); main.SetActive(true); shop = Panel("Shop", 300);
		// Empty togo and todisable make this child of the shop a back button.
		var b = Add<NGotoObject>("Back", shop); b.togo = b.todisable = "";
		var g = Add<NGotoObject>("Go", main); g.togo = "Shop"; g.todisable = "current";
		return g.gameObject;
	}

	[Fact]
	public void Job17_NGotoObject_OpensPanel_EvenWhilePaused()
	{
		GameObject btn = null; Transform cam = null;
		Load(() => {
			btn = Menu();
			var sc = Add<StarterCam>("Cam"); cam = sc.transform; sc.poses = Make("Poses").transform;
			Make("Shop", sc.poses.gameObject).transform.position = V(5, 0, 9);
		});
		// Opening the shop with timeScale 0 checks that the tweens and the camera move still run
		// while paused.
		Frames(30);
		Time.timeScale = 0;
		Click(btn); Frames(30);
		// The shop widens to 300 and main narrows to 100, and StarterCam moves to the pose named
		// Shop at z 9.
		Assert.Equal(300, shop.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(100, main.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Same(shop.GetComponent<NavigationObject>(), NavigationManager.current);
		Assert.Equal(9, cam.position.z);
		Time.timeScale = 1;
		// After resuming, main stays active through 99 frames and must be off two frames later.
		Frames(99);
		Assert.True(main.activeSelf);
		Frames(2);
		Assert.False(main.activeSelf);
	}

	[Fact]
	public void Job17_BackWithinFade_KeepsPreviousPanel()
	{
		GameObject btn = null;
		Load(() => btn = Menu());
		Frames(1); Click(btn); Frames(50);
		// The back click comes 50 frames after opening, while the fade is still running, yet main
		// must come back as the current panel.
		Click(shop.transform.GetChild(0).gameObject); Frames(150);
		Assert.True(main.activeSelf && !shop.activeSelf);
		Assert.Same(main.GetComponent<NavigationObject>(), NavigationManager.current);
	}

	[Fact]
	public void Job17_BackWithNoPreviousPanel_LeavesNoneCurrent()
	{
		NGotoObject back = null;
		Load(() => { Menu(); back = shop.GetComponentInChildren<NGotoObject>(true); });
		// Two back clicks with nothing to return to must leave no current panel; null pointer data
		// is enough for these calls.
		Frames(1); back.OnPointerClick(null); back.OnPointerClick(null);
		Assert.Null(NavigationManager.current);
	}

	[Fact]
	public void Job18_NewCamera_FollowsPlayer_CameraswitchCycles()
	{
		NewCamera cam = null; Transform car = null, a = null, b = null; GameObject sw = null;
		Load(() => {
			car = Car<SimpleLand>(600, c => {
				a = Make("A", c).transform; a.localPosition = V(0, 3, -8); b = Make("B", c).transform;
				// A is a free setting offset (0, 3, -8) behind the car, and B is a Fixed setting
				// at the car's origin.
				c.AddComponent<NewCameraSettings>().settings = new[] { Set(a), Set(b, CameraType.Fixed) };
			}).transform;
			GM(car); cam = Cam();
			sw = Add<GGUI_Button>("Switch").gameObject; sw.GetComponent<GGUI_Button>().key = "cameraswitch";
		});
		// Throttle and steering for 50 frames turn the car, so the follow camera's rotation can be
		// seen to differ from it.
		Press("Vertical", 1); Press("Horizontal", 1); Frames(50);
		Near(car.position, cam.transform.position);
		Near(a.localPosition, cam.offset.localPosition);
		Assert.False(car.rotation == cam.transform.rotation);
		// The switch moves to the Fixed setting B, which matches the car's rotation; a second
		// click with no frame in between goes back to A at once.
		Click(sw); Frames(1);
		Near(b.localPosition, cam.offset.localPosition);
		Assert.True(car.rotation == cam.transform.rotation);
		Near(car.position, cam.transform.position);
		Click(sw);
		Near(a.localPosition, cam.offset.localPosition);
		var shake = Add<CameraShake>("Shake"); Frames(20); CameraShake.Shake(0.5f); Frames(20); // a second shake ends at rest too
		Near(Vector3.zero, shake.transform.position);
	}

	[Fact]
	public void Job19_Firefuze_FiresWeaponsInTurn_AtLockedBot_ShakesNearCamera()
	{
		Health h = null; CameraShake near = null, far = null;
		Load(() => {
			// The missile template has no gravity and explodes on collision for 30 damage within
			// radius 5.
			var m = Add<Rigidbody>("Missile", Hold()); m.useGravity = false; m.gameObject.AddComponent<SphereCollider>();
			var e = m.gameObject.AddComponent<Explosive>(); e.detonation = Explosive.Detonation.CollisionBased; e.enableTimer = false; e.damage = 30; e.blastRadius = 5;
			var f = Make("Fuze"); f.transform.position = V(0, 5, 0);
			// The two weapons sit at x -5 and 5 under the fuze at y 5.
			for (int i = 0; i < 2; i++) { var w = Add<Weapon>("W", f); w.projectile = m.gameObject; w.transform.localPosition = V(i * 10 - 5, 0, 0); }
			f.AddComponent<FuzeController>();
			// The target is 50 ahead on the Bot layer, so FuzeController can lock on during the
			// first 30 frames.
			h = Target(V(0, 5, 50)); h.gameObject.layer = LayerMask.NameToLayer("Bot");
			// The near camera is 20 from the blast line and the far one 200; only the near one may
			// shake.
			near = Make("Near", null, typeof(Camera)).AddComponent<CameraShake>(); near.transform.position = V(0, 5, 20);
			far = Make("Far", null, typeof(Camera)).AddComponent<CameraShake>(); far.transform.position = V(0, 5, 200);
		});
		Frames(30);
		for (int i = 0; i < 2; i++)
		{
			GameGUI.Call("firefuze");
			// For i = 0 the shot leaves from x -5 and for i = 1 from x 5; each is expected gone
			// within 55 frames, so only one Explosive exists at a time.
			Assert.Equal(i * 10 - 5, Object.FindObjectOfType<Explosive>().transform.position.x);
			Frames(55);
		}
		// Two hits of 30 take the bot from 100 to 40.
		Assert.Equal(40, h.HP);
		Assert.True(near.shake > 0 && far.shake <= 0);
	}

	[Fact]
	public void Job19_TimedExplosive_HurtsAndPushesWithinRadius_ExplodeScatters()
	{
		Health n = null, f = null;
		Load(() => {
			var hold = Hold();
			var fx = Add<Explode>("Fx", hold); fx.BlastPiece = Add<DieTimer>("Piece", hold).gameObject; fx.amount = 3;
			// lifeTime 1 sets off the bomb after about a second; n at x 3 lies inside the radius
			// of 5 and f at x 10 outside it.
			var e = Add<Explosive>("Bomb"); e.gameObject.AddComponent<Rigidbody>(); e.lifeTime = 1; e.damage = 30; e.force = 100; e.blastRadius = 5; e.Effect = fx.gameObject;
			n = Target(V(3, 0, 0)); n.gameObject.AddComponent<Rigidbody>(); f = Target(V(10, 0, 0));
		});
		// At 45 frames nothing has happened; by 55 frames n has lost 30 HP and is pushed along +x,
		// and Explode has left 3 pieces.
		Frames(45);
		Assert.Equal(100, n.HP);
		Frames(10);
		Assert.Equal(70, n.HP); Assert.Equal(100, f.HP);
		Assert.True(n.GetComponent<Rigidbody>().velocity.x > 1);
		Assert.Equal(3, Object.FindObjectsOfType<DieTimer>().Length);
	}

	[Fact]
	public void Job20_BulletDecal_BreakableCrash()
	{
		Weapon w = null; Transform wall = null; Breakable br = null; int breaks = 0;
		Load(() => {
			var hold = Hold();
			var b = Add<GenericBullet>("Bullet", hold); b.bulletHoleDecal = Make("Hole", hold);
			w = Add<Weapon>("Gun"); w.projectile = b.gameObject; w.transform.position = Vector3.up;
			// The sphere's default radius of 0.5 puts its near surface at z 9.5; the hole is
			// expected at 9.4, 0.1 in front of it toward the gun.
			wall = Add<SphereCollider>("Wall").transform; wall.position = V(0, 1, 10);
			Add<WaterLevel>("Water").level = 5;
			// The piece starts at y 1 under Boat, with buoyancy and water at level 5.
			br = Add<Breakable>("Piece", Make("Boat")); br.mass = 10; br.transform.position = Vector3.up; br.gameObject.AddComponent<Buoyancy>();
			br.gameObject.AddComponent<BreakListener>().onBreak.AddListener(() => breaks++);
		});
		Frames(1); w.Fire(); Frames(1);
		Near(V(0, 1, 9.4f), wall.GetChild(0).position);
		// Crash is non-public, so it is called through reflection.
		typeof(Breakable).GetMethod("Crash", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(br, null);
		Frames(100);
		Assert.Equal(1, breaks);
		// After one break the piece is detached from Boat and floats above y 3; the bullet is gone
		// after its hit.
		Assert.True(!br.transform.parent && br.transform.position.y > 3);
		Assert.Null(Object.FindObjectOfType<GenericBullet>());
	}

	[Fact]
	public void Job20_Destroyable_WreckOrLooseBody_DestroyTimer()
	{
		Destroyable a = null, b = null;
		Load(() => {
			a = Add<Destroyable>("A", Make("Street")); a.destroyed = Make("Wreck", Hold());
			b = Add<Destroyable>("B");
			var t = Add<DestroyTimer>("T"); t.time = 1; t.todestroy = t.gameObject;
		});
		Frames(1);
		// A takes 101 damage and swaps to its Wreck template, cloned under Street; B takes 100 and
		// is expected to gain a Rigidbody of mass 50.
		a.Hit(101); b.Hit(100); Frames(1);
		Assert.False(a);
		Assert.Equal("Street", F("Wreck(Clone)").transform.parent.name);
		Assert.Equal(50, F("B").GetComponent<Rigidbody>().mass);
		// The 300 frames outlast the 1 s DestroyTimer and B's removal.
		Frames(300);
		Assert.True(!F("B") && !F("T"));
	}
}
