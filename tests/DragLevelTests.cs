/*
 * xUnit builds a new DragLevelTests for each Fact, so every test starts with Host.NewGame and a
 * fresh DragLevel from Host.Level. The tests place tagged parts at world points, press or click
 * there, call DragLevel's public handlers directly, and then check joints, panels, spawned copies
 * and component values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DragLevelTests
{
    readonly DragLevel level;

    public DragLevelTests()
    {
        Host.NewGame();
        level = Host.Level();
    }

    [Fact]
    public void PressHooksAndSelectsAFunctionObject()
    {
        GameObject car = Host.Part(10, 0, "ButtonFuncionalidade", "motor");
        Rigidbody2D body = car.AddComponent<Rigidbody2D>();
        SpringJoint2D joint = level.dragger.GetComponent<SpringJoint2D>();
        // The press lands at x 11, one unit right of the part at x 10, so the offset 1 is expected
        // as connectedAnchor x while anchor x stays 0. The last argument, 3, is the number of
        // decimal places compared.
        Host.Hold(11, 0.5f);
        Assert.Same(body, joint.connectedBody);
        Assert.Equal(0, joint.anchor.x, 3);
        Assert.Equal(1, joint.connectedAnchor.x, 3);
        Assert.Same(car, level.objeto);
        Assert.True(Host.IsOpen(level.buttonFunc));
        Assert.False(Host.IsOpen(level.buttonFunc2));
        // Releasing the button and playing one frame is expected to unhook the body.
        Input.mouseButtons[0] = false;
        Engine.Frame();
        Assert.Null(joint.connectedBody);
        // The show menu is opened by hand first; with it open, the click is expected to move the
        // function button to its second place.
        level.showMenu.GetComponent<CanvasGroup>().interactable = true;
        Host.Click(11, 0.5f);
        Assert.False(Host.IsOpen(level.buttonFunc));
        Assert.True(Host.IsOpen(level.buttonFunc2));
    }

    [Fact]
    public void OtherPressesCloseTheFunctionButton()
    {
        GameObject ground = Host.Part(-10, 0, tag: "Cenario"), plain = Host.Part(0, 10);
        GameObject car = Host.Part(10, 0, "ButtonFuncionalidade"), truck = Host.Part(20, 0, "ButtonFuncionalidade");
        // The ground is tagged Cenario and has a body, yet holding it must hook nothing, and the
        // button opened by the earlier click stays open.
        ground.AddComponent<Rigidbody2D>();
        Host.Click(10, 0);
        Host.Hold(-10, 0);
        Assert.Null(level.dragger.GetComponent<SpringJoint2D>().connectedBody);
        Assert.True(Host.IsOpen(level.buttonFunc));
        // A press on an untagged part closes the button but keeps the car selected.
        Host.Click(0, 10);
        Assert.False(Host.IsOpen(level.buttonFunc));
        Assert.Same(car, level.objeto);
        Host.Click(10, 0);
        // With deleteActive set, a click on another function part neither opens the button nor
        // changes the selection.
        DeleteObjects.deleteActive = true;
        Host.Click(20, 0);
        Assert.False(Host.IsOpen(level.buttonFunc));
        Assert.Same(car, level.objeto);
    }

    [Fact]
    public void FunctionButtonMovesBetweenItsTwoPlaces()
    {
        Host.Part(10, 0, "ButtonFuncionalidade");
        Host.Click(10, 0);
        level.ButtonFunctionalityPosition1();
        Assert.False(Host.IsOpen(level.buttonFunc));
        Assert.True(Host.IsOpen(level.buttonFunc2));
        level.ButtonFunctionalityPosition2();
        Assert.True(Host.IsOpen(level.buttonFunc));
        Assert.False(Host.IsOpen(level.buttonFunc2));
        // A second call is expected to close buttonFunc again.
        level.ButtonFunctionalityPosition2();
        Assert.False(Host.IsOpen(level.buttonFunc));
    }

    [Fact]
    public void FunctionMenuMatchesTheTag()
    {
        GameObject drone = Host.Part(10, 0, "ButtonFuncionalidade", "drone");
        Host.Part(20, 0, "ButtonFuncionalidade", "wheel");
        Host.Click(20, 0);
        level.ButtonFunctionality();
        // A part tagged wheel matches no menu, so nothing opens.
        Assert.DoesNotContain(Menus(), Host.IsOpen);
        Host.Click(10, 0);
        level.ButtonFunctionality();
        // Single with the predicate fails unless exactly one of the eleven menus is open.
        Assert.Same(level.droneMenu.gameObject, Menus().Single(Host.IsOpen));
    }

    GameObject[] Menus()
    {
        return new[] { level.motorMenu, level.explodeMenu, level.shotMenu, level.pregoMenu, level.cannonMenu, level.bazzucaMenu,
            level.arpaoMenu, level.shotmetralhaMenu, level.shotdozeMenu, level.rocketMenu, level.droneMenu }
            .Select(menu => menu.gameObject).ToArray();
    }

    [Fact]
    public void MotorRunsForwardAndBack()
    {
        WheelJoint2D wheel = Host.Part(10, 0, "ButtonFuncionalidade", "motor").AddComponent<WheelJoint2D>();
        Host.Click(10, 0);
        level.Acelerar(true);
        Assert.True(wheel.useMotor);
        // Forward gives speed 5000. Reverse with false turns the motor off but still leaves speed
        // -5000.
        Assert.Equal(5000, wheel.motor.motorSpeed);
        level.AcelerarRe(false);
        Assert.False(wheel.useMotor);
        Assert.Equal(-5000, wheel.motor.motorSpeed);
    }

    [Fact]
    public void ExplodeSpawnsTheEffectAndRemovesTheObject()
    {
        GameObject bomb = Host.Part(10, 0, "ButtonFuncionalidade", "explode");
        // The parent is moved to z 3, yet the effect's copy is expected at z 0. Assert.False on
        // the part relies on a destroyed object converting to false.
        bomb.transform.parent.position = new Vector3(10, 2, 3);
        Host.Click(10, 2);
        level.Explode(Engine.Prefab(new GameObject("Boom")));
        Assert.Equal("(10, 2, 0)", Host.Named("Boom(Clone)").Single().transform.position.ToString());
        Assert.False(bomb);
    }

    [Fact]
    public void GunsFireOnlyTowardsTheirSide()
    {
        GameObject gun = Host.Part(10, 0, "ButtonFuncionalidade", "shot");
        Transform muzzle = new GameObject("Muzzle").transform;
        muzzle.position = new Vector3(12, 1);
        muzzle.SetParent(gun.transform);
        gun.transform.rotation = new Quaternion(0, 0, 0.6f, 0.8f);
        GameObject bullet = Engine.Prefab(new GameObject("Bullet"));
        Host.Click(10, 0);
        // In this first state neither ShootGun nor Bazzuca spawns anything; only ShootGun2 fires,
        // from the muzzle at (12, 1), carrying the gun's rotation z of 0.6.
        level.ShootGun(bullet);
        level.Bazzuca(bullet);
        Assert.Empty(Host.Named("Bullet(Clone)"));
        level.ShootGun2(bullet);
        GameObject shot = Host.Named("Bullet(Clone)").Single();
        Assert.Equal("(12, 1, 0)", shot.transform.position.ToString());
        Assert.Equal(0.6f, shot.transform.rotation.z);
        // After the root's x scale is flipped to -1, the two calls are expected to add one bullet
        // between them, the root is expected to be Untagged, and the muzzle to be destroyed.
        gun.transform.parent.localScale = new Vector3(-1, 1, 1);
        level.ShootGun2(bullet);
        level.Bazzuca(bullet);
        Assert.Equal(2, Host.Named("Bullet(Clone)").Length);
        Assert.Equal("Untagged", gun.transform.parent.tag);
        Assert.False(muzzle);
    }

    [Fact]
    public void RocketToggleStopsAndRestartsTheThrust()
    {
        GameObject rocket = Host.Part(10, 0, "ButtonFuncionalidade", "rocket");
        ConstantForce2D thrust = rocket.AddComponent<ConstantForce2D>();
        GameObject flame = new GameObject("Flame");
        flame.transform.SetParent(rocket.transform);
        Toggle go = Host.Add<Toggle>();
        Host.Click(10, 0);
        go.isOn = true;
        // A toggle that is on is expected to stop the thrust and hide the flame; off brings both
        // back.
        level.Rocket(go);
        Assert.False(thrust.enabled);
        Assert.False(flame.activeInHierarchy);
        go.isOn = false;
        level.Rocket(go);
        Assert.True(thrust.enabled);
        Assert.True(flame.activeInHierarchy);
    }

    [Fact]
    public void DroneSteersAndHovers()
    {
        GameObject drone = Host.Part(10, 0, "ButtonFuncionalidade", "drone");
        ConstantForce2D force = drone.AddComponent<ConstantForce2D>();
        force.force = new Vector2(1, 2);
        Rigidbody2D body = drone.AddComponent<Rigidbody2D>();
        drone.transform.rotation = new Quaternion(0, 0, 0.6f, 0.8f);
        Host.Click(10, 0);
        level.Dronex(5);
        level.Droney(7);
        Assert.Equal(5, force.force.x);
        Assert.Equal(7, force.force.y);
        // Touch is expected to freeze the rotation, set gravityScale to 2 and reset the rotation
        // to the identity. Releasing unfreezes it and sets gravityScale to 9.81.
        level.DroneTouch();
        Assert.True(body.freezeRotation);
        Assert.Equal(2, body.gravityScale);
        Assert.Equal(0, drone.transform.rotation.z);
        Assert.Equal(1, drone.transform.rotation.w);
        level.DroneNoTouch();
        Assert.False(body.freezeRotation);
        Assert.Equal(9.81f, body.gravityScale);
    }
}
