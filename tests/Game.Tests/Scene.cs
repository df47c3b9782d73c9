// Test helper: lays out in code the few objects a scene would hold and drives the engine stand-in
// as the engine and a player would.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>An empty world and game registries; the scene built by build is loaded at the end of one frame
    /// (its objects awake; their Start comes with the next frame).</summary>
    public static void Load(Action build, int level = -1)
    {
        Engine.Reset();
        GameGUI.values.Clear();
        CrossInput.axis.Clear();
        CrossInput.button.Clear();
        GameManager.level = level;
        SceneManager.AddScene("Game", build);
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static void Frames(int count) { Engine.Run(count); }

    public static void Click(GameObject g) { ExecuteEvents.Execute(g, new PointerEventData(), ExecuteEvents.pointerClickHandler); }
    public static void Down(GameObject g) { ExecuteEvents.Execute(g, new PointerEventData(), ExecuteEvents.pointerDownHandler); }
    public static void Up(GameObject g) { ExecuteEvents.Execute(g, new PointerEventData(), ExecuteEvents.pointerUpHandler); }

    /// <summary>A drag through the given screen positions: begin at the first, drag through the rest, end at the last.</summary>
    public static void Drag(GameObject g, params Vector2[] positions)
    {
        ExecuteEvents.Execute(g, new PointerEventData { position = positions[0] }, ExecuteEvents.beginDragHandler);
        for (int i = 1; i < positions.Length; i++)
            ExecuteEvents.Execute(g, new PointerEventData { position = positions[i], delta = positions[i] - positions[i - 1] }, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(g, new PointerEventData { position = positions[positions.Length - 1] }, ExecuteEvents.endDragHandler);
    }

    /// <summary>A Player-tagged car of type T at the origin: a 1000 kg body, a body collider, a painted body
    /// and four wheels; fit adds more parts before the car wakes, as a scene's objects wake together.</summary>
    public static T Car<T>(float torque = 600, Action<GameObject> fit = null) where T : SimpleLand
    {
        var car = Make("Car");
        car.SetActive(false);
        car.tag = "Player";
        car.AddComponent<Rigidbody>().mass = 1000;
        car.AddComponent<SphereCollider>().radius = 1;
        var paint = Make("Body", car, typeof(MeshRenderer));
        paint.GetComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Standard")) { name = "body" } };
        paint.AddComponent<CarPaint>();
        var wheels = new Wheel[4];
        for (int i = 0; i < 4; i++)
        {
            var local = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
            var col = Add<WheelCollider>("WheelCollider" + i, car);
            col.transform.localPosition = local;
            col.radius = 0.4f;
            var visual = Make("Wheel" + i, car);
            visual.transform.localPosition = local;
            wheels[i] = new Wheel { transform = visual.transform, collider = col, Steer = i < 2, force = 1 };
        }
        var land = car.AddComponent<T>();
        land.wheels = wheels;
        land.Torque = torque;
        if (fit != null) fit(car);
        car.SetActive(true);
        return land;
    }
}
