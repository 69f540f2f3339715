/*
 * Main registers two scene builders by build index and a car prefab, queues scene 0, then runs
 * frames, a spawn, a pointer press and two DragLevel calls, printing the state after each step. A
 * scene load waits for the end of a frame, so every step is followed by Play before its output is
 * read. Level stores the DragLevel and CreateObject it builds in the static fields, and the later
 * steps use them.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part on the stand-in in stubs/: lists the scenes, loads the level and plays
/// it as a player would, printing what the scripts did after each step.
/// </summary>
static class Program
{
    /// <summary>
    /// Null until the Level builder runs at the end of the first frame after LoadScene(0).
    /// </summary>
    static DragLevel drag;
    static CreateObject creator;

    static void Main()
    {
        // The order of Add sets the build index: Level is 0 and the loading scene is 1.
        Engine.scenes.Add(Level);
        Engine.scenes.Add(() => new GameObject("Loading").AddComponent<LoadingLevel>());
        // Engine.Load destroys every live root that is not kept, so the car is taken out of the
        // live list here; otherwise loading scene 0 would destroy it before it could be spawned.
        GameObject car = Engine.Prefab(Car());

        // This only queues the load. Play(2) runs one frame whose end builds the level, then a
        // second frame in which the new behaviours get Awake, Start, FixedUpdate and Update.
        SceneManager.LoadScene(0);
        Play(2);
        Console.WriteLine($"level {SceneManager.GetActiveScene().buildIndex} loaded: camera size {Camera.main.orthographicSize} at {Camera.main.transform.position}, gravity {Physics2D.gravity.y}");

        creator.CreateObj(car);
        Play(1);
        // Instantiate appends "(Clone)" to the name, and Last picks the newest such copy if there
        // are several.
        GameObject spawned = Engine.live.Last(g => g.name == "Car(Clone)");
        Console.WriteLine($"spawned {spawned.name} at {spawned.transform.position}");

        // Child 0 is the Body, whose 4 by 2 box is centred on its position, so a press at that
        // point makes the raycast point test hit it.
        Press(spawned.transform.GetChild(0).position);
        Console.WriteLine($"pressed: selected {drag.objeto.name} ({drag.objeto.tag}); open: {OpenPanels()}");

        drag.ButtonFunctionality();
        Console.WriteLine($"function button: open: {OpenPanels()}");

        drag.Acelerar(true);
        WheelJoint2D wheel = drag.objeto.GetComponent<WheelJoint2D>();
        Console.WriteLine($"accelerate: motor on {wheel.useMotor}, speed {wheel.motor.motorSpeed}");
    }

    // Build index 0: what a level scene holds for the scripts.
    static void Level()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        CameraZoom zoom = camera.AddComponent<CameraZoom>();
        zoom.teto = new GameObject("Teto").transform;
        zoom.buttons = Enumerable.Range(0, 5).Select(i => new GameObject("Zoom " + i).AddComponent<Toggle>()).ToArray();
        zoom.menu = Panel("zoom menu", true);
        zoom.yesNo = Panel("yes/no", false);
        drag = camera.AddComponent<DragLevel>();
        drag.dragger = new GameObject("Dragger");
        drag.dragger.AddComponent<SpringJoint2D>();
        drag.buttonFunc = Panel("buttonFunc", false).gameObject;
        drag.buttonFunc2 = Panel("buttonFunc2", false).gameObject;
        drag.showMenu = Panel("showMenu", false).gameObject;
        // Each public EMOpenCloseMotion field of DragLevel, whatever its name, gets a closed panel
        // named after the field, so OpenPanels reports menus by field name.
        foreach (FieldInfo menu in typeof(DragLevel).GetFields().Where(f => f.FieldType == typeof(EMOpenCloseMotion)))
        {
            menu.SetValue(drag, Panel(menu.Name, false));
        }
        camera.AddComponent<DeleteObjects>();

        new GameObject("Level").AddComponent<BasicCodes>().gravity = -9.81f;
        GameObject ground = new GameObject("Ground") { tag = "Cenario" };
        // Centred at (0, -39), the 140 by 2 box spans x -70 to 70 and y -40 to -38.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(140, 2);
        ground.transform.position = new Vector3(0, -39, 0);
        creator = new GameObject("Spawner").AddComponent<CreateObject>();
        creator.bttSides = new GameObject("Sides").AddComponent<Toggle>();
    }

    // The spawnable object: a root with functions whose first child is the motor.
    static GameObject Car()
    {
        GameObject car = new GameObject("Car") { tag = "ButtonFuncionalidade" };
        GameObject body = new GameObject("Body") { tag = "motor" };
        body.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<WheelJoint2D>();
        body.transform.SetParent(car.transform);
        return car;
    }

    /// <summary>
    /// The open flag becomes the CanvasGroup's interactable value, which the EMOpenCloseMotion stub
    /// flips and OpenPanels reads.
    /// </summary>
    static EMOpenCloseMotion Panel(string name, bool open)
    {
        GameObject panel = new GameObject(name);
        panel.AddComponent<CanvasGroup>().interactable = open;
        return panel.AddComponent<EMOpenCloseMotion>();
    }

    static string OpenPanels()
    {
        // An object without a CanvasGroup gives null, which is not equal to true, so it is left
        // out.
        return string.Join(", ", Engine.live.Where(g => g.GetComponent<CanvasGroup>()?.interactable == true).Select(g => g.name));
    }

    // The pointer goes down on a world point and up again.
    static void Press(Vector3 point)
    {
        Camera camera = Camera.main;
        // Pixels per world unit, the inverse of ScreenToWorldPoint's scale. At height 1080 and
        // orthographicSize 5 this is 108, so a point 1 unit right of the camera maps to x 960 +
        // 108 = 1068.
        float pixels = Screen.height / (2 * camera.orthographicSize);
        Input.mousePosition = new Vector3(Screen.width / 2f + (point.x - camera.transform.position.x) * pixels, Screen.height / 2f + (point.y - camera.transform.position.y) * pixels, 0);
        // The button is down through one frame and up through the next, so the scripts see a press
        // and then a release.
        Input.mouseButtons[0] = true;
        Play(1);
        Input.mouseButtons[0] = false;
        Play(1);
    }

    static void Play(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }
}
