using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and clears the
    /// static engine state and the static delete flag left by the previous test.
    /// </summary>
    public LevelTests()
    {
        Host.NewGame();
    }

    [Fact]
    public void GravityIsSetAtLevelStart()
    {
        Host.Add<BasicCodes>().gravity = -20;
        // A single frame is enough for the component to push its gravity into Physics2D.
        Engine.Frame();
        Assert.Equal(0, Physics2D.gravity.x);
        Assert.Equal(-20, Physics2D.gravity.y);
    }

    [Fact]
    public void RestartBuildsTheActiveSceneAnew()
    {
        BasicCodes level = null;
        Engine.scenes.Add(() => { });
        Engine.scenes.Add(() => level = Host.Add<BasicCodes>());
        // Index 1 is the builder that creates BasicCodes, so level is set by the load rather than
        // by the test.
        SceneManager.LoadScene(1);
        Engine.Frame();
        BasicCodes first = level;
        first.LoadThisLevel();
        Engine.Frame();
        // A destroyed engine object compares as false, so this proves the old instance went away
        // while the reload's builder assigned a new, live one to level.
        Assert.False(first);
        Assert.True(level);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ChangingLevelGoesThroughTheLoadingScene()
    {
        GameObject level = null;
        Engine.scenes.Add(() => level = Host.Add<BasicCodes>().gameObject);
        Engine.scenes.Add(() => Host.Add<LoadingLevel>());
        Engine.scenes.Add(() => level = new GameObject("Level 2"));
        SceneManager.LoadScene(0);
        Engine.Frame();
        // Scene 1 holds LoadingLevel, so asking for level 2 first lands on index 1 and only
        // reaches index 2 after two more frames.
        level.GetComponent<BasicCodes>().LoadThatLevel(2);
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Host.Frames(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(level);
    }

    [Fact]
    public void LinksOpenTheStudiosPages()
    {
        // OpenURL is only visible as console text here, so standard output is swapped for a
        // StringWriter and restored before the assertion, keeping a failure from leaving the
        // console redirected.
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        BasicCodes codes = Host.Add<BasicCodes>();
        codes.FacebookLink();
        codes.InstagramLink();
        codes.RateUsLink();
        System.Console.SetOut(console);
        Assert.Equal(new[] {
            "OpenURL https://www.facebook.com/ExampleStudio/",
            "OpenURL https://www.instagram.com/examplegame/",
            "OpenURL https://play.google.com/store/apps/details?id=com.example.game" },
            output.ToString().Split(System.Environment.NewLine, System.StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Five toggles, one per zoom level 0 to 4; the menu starts open and the yes/no panel closed,
    /// and the caller must step a frame before reading results.
    /// </summary>
    static CameraZoom ZoomCamera()
    {
        CameraZoom zoom = Host.MainCamera().gameObject.AddComponent<CameraZoom>();
        zoom.teto = new GameObject("Teto").transform;
        zoom.buttons = Enumerable.Range(0, 5).Select(i => Host.Add<Toggle>()).ToArray();
        zoom.menu = Host.Panel(true);
        zoom.yesNo = Host.Panel(false);
        return zoom;
    }

    [Fact]
    public void SavedZoomPlacesCameraAndCeiling()
    {
        PlayerPrefs.SetInt("ZoomCam", 3);
        CameraZoom zoom = ZoomCamera();
        Engine.Frame();
        // The expectations step by 10 per level: level 3 gives camera y 30 and size 70 against 0
        // and 40 at level 0, with teto 0.63 above camera y plus size.
        Assert.Equal(30, zoom.transform.position.y);
        Assert.Equal(70, Camera.main.orthographicSize);
        Assert.Equal(100.63f, zoom.teto.position.y);
        Assert.Equal(new[] { false, false, false, true, false }, zoom.buttons.Select(b => b.isOn));
    }

    [Fact]
    public void ZoomOutOfRangeFallsBackToLevelZero()
    {
        // 7 is past the last toggle index 4, so the script falls back to level 0.
        PlayerPrefs.SetInt("ZoomCam", 7);
        CameraZoom zoom = ZoomCamera();
        Engine.Frame();
        Assert.Equal(0, zoom.transform.position.y);
        Assert.Equal(40, Camera.main.orthographicSize);
        Assert.Equal(40.63f, zoom.teto.position.y);
        Assert.True(zoom.buttons[0].isOn);
    }

    [Fact]
    public void ConfirmedZoomReloadsTheScene()
    {
        CameraZoom zoom = null;
        Engine.scenes.Add(() => zoom = ZoomCamera());
        SceneManager.LoadScene(0);
        Host.Frames(2);
        // AuxChange only swaps the menu for the confirmation panel; nothing is saved until
        // ChangeZoomAndRestart.
        zoom.AuxChange(2);
        Assert.False(Host.IsOpen(zoom.menu.gameObject));
        Assert.True(Host.IsOpen(zoom.yesNo.gameObject));
        zoom.ChangeZoomAndRestart();
        // The reload rebuilds the camera through the builder, so zoom now refers to the new
        // component reading the saved level 2, size 40 + 2 x 10 = 60.
        Host.Frames(2);
        Assert.Equal(2, PlayerPrefs.GetInt("ZoomCam"));
        Assert.Equal(60, Camera.main.orthographicSize);
        Assert.True(zoom.buttons[2].isOn);
    }

    [Fact]
    public void RefusedZoomBringsTheMenuBack()
    {
        PlayerPrefs.SetInt("ZoomCam", 1);
        CameraZoom zoom = ZoomCamera();
        Engine.Frame();
        zoom.AuxChange(4);
        // Clearing the saved level's toggle checks that ButtonNo turns it back on from the stored
        // value rather than leaving the picked toggle 4.
        zoom.buttons[1].isOn = false;
        zoom.ButtonNo();
        Assert.True(Host.IsOpen(zoom.menu.gameObject));
        Assert.False(Host.IsOpen(zoom.yesNo.gameObject));
        Assert.True(zoom.buttons[1].isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("ZoomCam"));
    }

    [Fact]
    public void ObjectsArePlacedAgainstTheScreen()
    {
        Host.MainCamera();
        GameObject right = Host.Box(0, 5), left = Host.Box(0, 6), div = Host.Box(0, 7);
        Host.Add<AllObjPosition>().obj = right;
        BeginPosition begin = Host.Add<BeginPosition>();
        begin.obj = left;
        begin.x = 4;
        DivPosition divider = Host.Add<DivPosition>();
        divider.div = div;
        divider.x = 4;
        Engine.Frame();
        // At 13.5 pixels a unit the right screen edge is at x 960 / 13.5; the box is 2 wide, so
        // its centre sits 1 inside that.
        Assert.Equal(960 / 13.5f - 1, right.transform.position.x, 3);
        Assert.Equal(5, right.transform.position.y);
        // With x = 4 both placements expect the box's left side at screen x 480, which is 1920 /
        // 4, so the centre is half a width further right.
        Assert.Equal(-480 / 13.5f + 1, left.transform.position.x, 3);
        Assert.Equal(-480 / 13.5f + 1, div.transform.position.x, 3);
    }

    [Fact]
    public void BackAndForthSwings()
    {
        BackAndForth swing = Host.Add<BackAndForth>();
        swing.x = swing.y = true;
        swing.obj = new GameObject().transform;
        swing.obj.position = new Vector3(11, 0);
        Host.Frames(40);
        // The last FixedUpdate ran at 0.78 s: PingPong(15.6, 10) = 4.4 and PingPong(3.9, 5) = 3.9.
        Assert.Equal(-0.6f, swing.transform.position.y, 3);
        Assert.Equal(13.9f, swing.transform.position.x, 3);
    }

    [Fact]
    public void BulletBleedsOnlyHumans()
    {
        // The bullet overlaps both the tagged human and the untagged box at (-1, 0), so only one
        // blood copy proves untagged hits are ignored.
        GameObject bullet = Host.Box(0, 0);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BloodBullet>().blood = Engine.Prefab(new GameObject("Blood"));
        GameObject human = Host.Box(1, 2);
        human.transform.position = new Vector3(1, 2, 5);
        human.tag = "Humano";
        Host.Box(-1, 0);
        Host.Frames(2);
        // The human sits at z 5, yet the blood is expected at z 0: only x and y of the hit object
        // are kept.
        Assert.Equal("(1, 2, 0)", Host.Named("Blood(Clone)").Single().transform.position.ToString());
    }

    [Fact]
    public void ButtonLocksForeverOrFor1point8Seconds()
    {
        ButtonClickTimer timer = Host.Add<ButtonClickTimer>();
        Button never = Host.Add<Button>(), timed = Host.Add<Button>();
        Engine.Frame();
        timer.ClickButtonNever(never);
        timer.ClickButtonTimer(timed);
        // Going by 0.02 s a frame, 89 frames is about 1.78 s, still under the 1.8 s lock, and 92
        // frames is about 1.84 s, past it.
        Host.Frames(89);
        Assert.False(timed.interactable);
        Host.Frames(3);
        Assert.True(timed.interactable);
        Assert.False(never.interactable);
    }

    [Fact]
    public void SpawnsCopiesFacingTheToggledSide()
    {
        CreateObject creator = Host.Add<CreateObject>();
        creator.bttSides = Host.Add<Toggle>();
        GameObject car = Engine.Prefab(new GameObject("Car"));
        creator.CreateObj(car);
        Vector3 spawned = Host.Named("Car(Clone)").Single().transform.position;
        Assert.InRange(spawned.x, -0.9f, 1.0f);
        Assert.Equal(0, spawned.y);
        creator.bttSides.isOn = true;
        creator.CreateObjSides(car);
        // With the toggle on the copy is mirrored by a negative x scale; off, it keeps scale 1.
        Assert.Equal(-1, Host.Named("Car(Clone)").Last().transform.localScale.x);
        creator.bttSides.isOn = false;
        creator.CreateObjSides(car);
        Assert.Equal(1, Host.Named("Car(Clone)").Last().transform.localScale.x);
    }

    [Fact]
    public void LeftAndRightSpawnOnlyOnTheirSide()
    {
        CreateObject creator = Host.Add<CreateObject>();
        creator.bttSides = Host.Add<Toggle>();
        GameObject left = Engine.Prefab(new GameObject("Left")), right = Engine.Prefab(new GameObject("Right"));
        creator.bttSides.isOn = true;
        creator.CreateObjLeft(left);
        creator.CreateObjRight(right);
        creator.bttSides.isOn = false;
        creator.CreateObjLeft(left);
        creator.CreateObjRight(right);
        // Each side spawns under only one of the two toggle states, so the four calls leave
        // exactly one copy of each.
        Assert.Single(Host.Named("Left(Clone)"));
        Assert.Single(Host.Named("Right(Clone)"));
    }

    [Fact]
    public void DeleteModeDestroysTheRootUnderThePointer()
    {
        DeleteObjects delete = Host.MainCamera().gameObject.AddComponent<DeleteObjects>();
        GameObject car = Host.Part(10, 0), ground = Host.Part(-10, 0, tag: "Cenario"), kept = Host.Part(20, 0);
        // Delete mode is still off here, so touching the car leaves it in place.
        Host.Hold(10, 0);
        Assert.True(car);
        delete.ActiveDelete();
        // The ground part is tagged Cenario, which delete mode skips.
        Host.Hold(-10, 0);
        Host.Hold(10, 0);
        Assert.True(ground);
        Assert.False(car);
        // After the mode is switched off again a touch on the third part must not destroy it.
        delete.DisableDelete();
        Host.Hold(20, 0);
        Assert.True(kept);
    }

    [Fact]
    public void OnlyTheFirstPersistentObjectSurvivesReloads()
    {
        Engine.scenes.Add(() => Host.Add<DontDestroyObj>("Music"));
        SceneManager.LoadScene(0);
        Host.Frames(2);
        // The second load runs the builder again, so a new DontDestroyObj is made; the check that
        // the same single object remains shows the copy was destroyed and the first kept.
        Object first = Object.FindObjectsOfType(typeof(DontDestroyObj)).Single();
        SceneManager.LoadScene(0);
        Host.Frames(2);
        Assert.Same(first, Object.FindObjectsOfType(typeof(DontDestroyObj)).Single());
    }

    [Fact]
    public void EachFingerDragsLeftOfTheLine()
    {
        Drag drag = Host.MainCamera().gameObject.AddComponent<Drag>();
        drag.x = 2;
        drag.springJointTouch = Enumerable.Range(0, 5).Select(i => Host.Add<SpringJoint2D>("Finger")).ToArray();
        GameObject part = Host.Part(-20, 0);
        Rigidbody2D body = part.AddComponent<Rigidbody2D>();
        // Touches use fingerId 3, which picks the fourth joint.
        SpringJoint2D joint = drag.springJointTouch[3];
        Engine.Frame();
        Touch(-19, 1, TouchPhase.Began);
        Assert.Same(body, joint.connectedBody);
        // The connected anchor is the touch point relative to the body: (-19, 1) minus the part at
        // (-20, 0) gives (1, 1).
        Assert.Equal(0, joint.anchor.x, 3);
        Assert.Equal(1, joint.connectedAnchor.x, 3);
        Assert.Equal(1, joint.connectedAnchor.y, 3);
        // Moving to x 5 crosses the line set by drag.x, so the finger lets go while still
        // touching.
        Touch(5, 1, TouchPhase.Moved);
        Assert.Null(joint.connectedBody);
        Touch(5, 1, TouchPhase.Ended);
        Touch(-19, 1, TouchPhase.Began);
        Assert.Same(body, joint.connectedBody);
        Touch(-19, 1, TouchPhase.Ended);
        Assert.Null(joint.connectedBody);
        // A cancelled touch must release the body just as an ended one does.
        Touch(-19, 1, TouchPhase.Began);
        Touch(-19, 1, TouchPhase.Canceled);
        Assert.Null(joint.connectedBody);
    }

    static void Touch(float x, float y, TouchPhase phase)
    {
        // Only one touch is present per frame, replacing whatever the previous call set.
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 3, position = Host.ScreenOf(x, y), phase = phase } };
        Engine.Frame();
    }
}
