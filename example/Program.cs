// The start: the host's part of the engine. It adds one game scene, laid out in code as the scene
// would hold it, loads level 1, holds the throttle pedal and drives the flying car through the
// level's waypoints until the Complete panel shows.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Main uses these after the build: pedal receives the pointer press, complete is polled for
    /// the win, and car feeds the readout.
    /// </summary>
    static GameObject pedal, complete, car;

    /// <summary>
    /// Creates a named object with the given components. A null parent leaves it at the scene root.
    /// SetParent with false keeps the new object's zero local pose, so it sits at the parent's
    /// origin.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// Lays out the whole game scene; Main registers it with SceneManager.AddScene under the name
    /// Game.
    /// </summary>
    static void BuildScene()
    {
        // The GameManager wakes first: its Awake clears the registries that the others fill in theirs.
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.disableOnPause = new GameObject[0];
        // The player's car, set on the spawn point by GameManager.
        car = Make("FlyingCar");
        car.tag = "Player";
        car.transform.position = new Vector3(0, 2, -5);
        var body = car.AddComponent<Rigidbody>();
        body.mass = 1000;
        car.AddComponent<SphereCollider>().radius = 1;
        var paint = Make("Body", car.transform, typeof(MeshRenderer));
        paint.GetComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Standard")) { name = "body" } };
        paint.AddComponent<CarPaint>();
        var camPose = Make("CameraPose", car.transform);
        camPose.transform.localPosition = new Vector3(0, 3, -8);
        // Sets a single smooth-follow pose 3 m above and 8 m behind the car's origin, in the car's
        // local space.
        car.AddComponent<NewCameraSettings>().settings = new[] {
            new NewCameraSettings.CameraSetting { type = CameraType.SmoothFollow, container = camPose.transform } };
        var wheels = new Wheel[4];
        for (int i = 0; i < 4; i++)
        {
            // Wheel i goes on the left for even i and the right for odd i, and at the front for i
            // below 2. So i = 0 gives (-0.8, 0, 1.3) and i = 3 gives (0.8, 0, -1.3).
            var local = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
            var col = Make("WheelCollider" + i, car.transform).AddComponent<WheelCollider>();
            col.transform.localPosition = local;
            col.radius = 0.4f;
            var visual = Make("Wheel" + i, car.transform);
            visual.transform.localPosition = local;
            // The visual wheel shares its collider's local position, and only the two front wheels
            // steer.
            wheels[i] = new Wheel { transform = visual.transform, collider = col, Steer = i < 2, force = 1 };
        }
        var flying = car.AddComponent<FlyingCar>();
        flying.wheels = wheels;
        flying.Torque = 600;

        Make("baspos").transform.position = new Vector3(0, 0.5f, 0);
        Make("CrossInput").AddComponent<CrossInput>();
        var assets = Make("AssetManager").AddComponent<AssetManager>();
        assets.assets = new AssetManager.Asset[0];
        assets.materials = new AssetManager.AssetMaterial[0];
        assets.audioclips = new AssetManager.AssetAudio[0];

        // Level 1: a WaypointTask on a path laid straight ahead of the spawn point.
        var levels = Make("Levels");
        var level1 = Make("Level1", levels.transform);
        // Level1 is deactivated before its children are added, so the path and task do not wake
        // when they are created.
        level1.SetActive(false);
        var path = Make("Path", level1.transform).AddComponent<Waypoints>();
        // The waypoints are 25 m apart straight along +z. With the car spawned at z = -5, the
        // first one lies 30 m ahead.
        path.waypoints = new[] { new Vector3(0, 0, 25), new Vector3(0, 0, 50), new Vector3(0, 0, 75) };
        var task = Make("Waypoint", level1.transform);
        task.AddComponent<SphereCollider>().isTrigger = true;
        task.GetComponent<SphereCollider>().radius = 3;
        task.AddComponent<WaypointTask>().waypoint = path;
        var hud = Make("Canvas", null, typeof(RectTransform));
        // Both result panels start hidden, and Main treats Complete turning active as the end of
        // the level.
        complete = Make("Complete", hud.transform, typeof(RectTransform));
        complete.SetActive(false);
        var failed = Make("Failed", hud.transform, typeof(RectTransform));
        failed.SetActive(false);
        var lm = levels.AddComponent<LevelManager>();
        lm.Complete = complete;
        lm.Failed = failed;

        // The follow camera with its shake and the touch controls.
        var rig = Make("CameraRig");
        var offset = Make("Offset", rig.transform);
        // Tagged MainCamera so that Camera.main finds it for Main's readout.
        Make("Main Camera", offset.transform, typeof(Camera), typeof(CameraShake)).tag = "MainCamera";
        rig.AddComponent<NewCamera>();
        pedal = Make("Pedal", hud.transform, typeof(RectTransform));
        var axis = pedal.AddComponent<CrossAxis>();
        // The pedal feeds the axis named Vertical with a value of 1.
        axis.axis = "Vertical";
        axis.val = 1;
        Make("Wings", hud.transform, typeof(RectTransform)).AddComponent<GGUI_Switch>().key = "setwings";
    }

    /// <summary>
    /// Returns 0 once the Complete panel shows, and 1 if it has not shown after 3000 steps.
    /// </summary>
    static int Main()
    {
        SceneManager.AddScene("Game", BuildScene);
        // Set before loading, so the level number is already 1 while the scene builds.
        GameManager.level = 1;
        SceneManager.LoadScene(0);
        Engine.Step();
        Engine.Step();
        // Sends one pointer-down with no pointer-up, so the pedal stays held for the rest of the
        // run.
        ExecuteEvents.Execute(pedal, new PointerEventData(), ExecuteEvents.pointerDownHandler);
        // The final message treats 3000 steps as 60 s, which is 0.02 s per step, so the readout
        // every 50 steps comes about once per simulated second.
        for (int frame = 1; frame <= 3000; frame++)
        {
            Engine.Step();
            if (frame % 50 == 0)
                Console.WriteLine("t={0:0}s speed {1:0.0} km/h position {2} camera {3}", Time.time, car.GetComponent<FlyingCar>().speed, car.transform.position, Camera.main.transform.position);
            if (complete.activeSelf)
            {
                Console.WriteLine("Level complete after {0:0.0} s", Time.time);
                return 0;
            }
        }
        Console.WriteLine("The level was not completed in 60 s");
        return 1;
    }
}
