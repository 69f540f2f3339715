using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part for the tests: builds objects as a scene holds them and moves the pointer.
/// The main camera sits at (0, 0, -10) with size 40 on a 1920 x 1080 screen: 13.5 pixels a unit.
/// </summary>
static class Host
{
    public static void NewGame()
    {
        Engine.Reset();
        DeleteObjects.deleteActive = false;
    }

    public static T Add<T>(string name = "GameObject") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.orthographicSize = 40;
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// A 2 x 2 box at x, y.
    /// </summary>
    public static GameObject Box(float x, float y)
    {
        BoxCollider2D box = Add<BoxCollider2D>("Box");
        box.size = new Vector2(2, 2);
        box.transform.position = new Vector3(x, y, 0);
        return box.gameObject;
    }

    /// <summary>
    /// A box one level below its root, as the scripts expect colliders to sit.
    /// </summary>
    public static GameObject Part(float x, float y, string rootTag = "Untagged", string tag = "Untagged")
    {
        GameObject root = new GameObject("Root") { tag = rootTag };
        root.transform.position = new Vector3(x, y, 0);
        GameObject part = Box(x, y);
        part.tag = tag;
        part.transform.SetParent(root.transform);
        return part;
    }

    public static EMOpenCloseMotion Panel(bool open)
    {
        GameObject panel = new GameObject("Panel");
        panel.AddComponent<CanvasGroup>().interactable = open;
        return panel.AddComponent<EMOpenCloseMotion>();
    }

    public static bool IsOpen(GameObject panel)
    {
        return panel.GetComponent<CanvasGroup>().interactable;
    }

    /// <summary>
    /// The main camera with DragLevel, its dragger, function buttons, showMenu and menus, all closed.
    /// </summary>
    public static DragLevel Level()
    {
        DragLevel level = MainCamera().gameObject.AddComponent<DragLevel>();
        level.dragger = Add<SpringJoint2D>("Dragger").gameObject;
        level.buttonFunc = Panel(false).gameObject;
        level.buttonFunc2 = Panel(false).gameObject;
        level.showMenu = Panel(false).gameObject;
        foreach (FieldInfo menu in typeof(DragLevel).GetFields().Where(f => f.FieldType == typeof(EMOpenCloseMotion)))
        {
            menu.SetValue(level, Panel(false));
        }
        Engine.Frame();
        return level;
    }

    public static Vector2 ScreenOf(float x, float y)
    {
        return new Vector2(960 + x * 13.5f, 540 + y * 13.5f);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static void Hold(float x, float y)
    {
        Input.mousePosition = ScreenOf(x, y);
        Input.mouseButtons[0] = true;
        Engine.Frame();
    }

    public static void Click(float x, float y)
    {
        Hold(x, y);
        Input.mouseButtons[0] = false;
        Engine.Frame();
    }

    public static GameObject[] Named(string name)
    {
        return Engine.live.Where(g => g.name == name).ToArray();
    }
}
