/*
 * Drags parts with a single pointer through one SpringJoint2D. It also tracks the part last
 * touched (objeto) and drives its controls. Touching a part whose parent is tagged
 * "ButtonFuncionalidade" shows one of two control panels; ButtonFunctionality then opens the menu
 * for that part's tag. The control methods (motor, guns, rocket, drone) act on objeto and its
 * parent's first child. buttonNow holds the panel that is open now, so the next switch can close
 * it first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;

public class DragLevel : MonoBehaviour {

    public GameObject dragger;
    public bool forTouchScreen;
    /// <summary>
    /// Taken from dragger in Start; Update moves its transform to the pointer.
    /// </summary>
    private SpringJoint2D springJoint;
    private bool dragging;
    public GameObject buttonFunc;
    public GameObject buttonFunc2;
    public GameObject showMenu;
    /// <summary>
    /// Starts as buttonFunc. Every open and close goes through it, so it must always point to the
    /// panel that was opened last.
    /// </summary>
    private GameObject buttonNow;
    public GameObject objeto;
    public EMOpenCloseMotion motorMenu;
    public EMOpenCloseMotion explodeMenu;
    public EMOpenCloseMotion shotMenu;
    public EMOpenCloseMotion pregoMenu;
    public EMOpenCloseMotion cannonMenu;
    public EMOpenCloseMotion bazzucaMenu;
    public EMOpenCloseMotion arpaoMenu;
    public EMOpenCloseMotion shotmetralhaMenu;
    public EMOpenCloseMotion shotdozeMenu;
    public EMOpenCloseMotion rocketMenu;
    public EMOpenCloseMotion droneMenu;

    void Start()
    {
		springJoint = dragger.GetComponent<SpringJoint2D>();
        buttonNow = buttonFunc;
    }

    void Update()
    {
        if (forTouchScreen ? Input.touchCount > 0 : Input.GetMouseButton(0))
        {
            Vector3 pos;
            if (forTouchScreen)
            {
                // Only the first touch is used.
                pos = GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
            }
            else
            {
                pos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            }
            springJoint.transform.position = pos;
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

            // The dragging flag makes only the first frame of a press select and attach. Moving
            // over other colliders while held neither reselects nor re-anchors.
            if (hit.collider && !dragging && hit.transform.tag != "Cenario")
            {
                // Each collider hit outside the scenery needs a parent, because the parent's tag
                // decides whether the touched object counts as a controllable part.
                if (hit.transform.parent.tag == "ButtonFuncionalidade")
                {
                    if (!DeleteObjects.deleteActive)
                    {
                        objeto = hit.transform.gameObject;

                        // Which panel opens depends on whether showMenu's CanvasGroup is
                        // interactable: buttonFunc2 if it is, otherwise buttonFunc.
                        if (showMenu.GetComponent<CanvasGroup>().interactable)
                        {
                            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
                            buttonFunc2.GetComponent<EMOpenCloseMotion>().Open(false);
                            buttonNow = buttonFunc2;
                        }
                        else
                        {
                            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
                            buttonFunc.GetComponent<EMOpenCloseMotion>().Open(false);
                            buttonNow = buttonFunc;
                        }
                    }
                    else{
                        // In delete mode, touching a part only closes the open panel and leaves
                        // objeto unchanged.
                        buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
                    }
                }
                else
                {
                    buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
                }

                // Same grab as in Drag: anchors in local space keep the touched point fixed on the
                // body.
                springJoint.anchor = springJoint.transform.InverseTransformPoint(hit.point);
                springJoint.connectedAnchor = hit.transform.InverseTransformPoint(hit.point);
                springJoint.connectedBody = hit.collider.GetComponent<Rigidbody2D>();
                dragging = true;
            }
        }
        else
        {
            if (springJoint)
            {
                // Releasing the press detaches the body and allows the next press to grab.
                springJoint.connectedBody = null;
            }
            dragging = false;
        }
    }

    public void ButtonFunctionalityPosition1()
    {
        // When buttonFunc's CanvasGroup is interactable, the panel moves to buttonFunc2; otherwise
        // the open panel just closes. ButtonFunctionalityPosition2 is the mirror of this.
        if (buttonFunc.GetComponent<CanvasGroup>().interactable)
        {
            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
            buttonFunc2.GetComponent<EMOpenCloseMotion>().Open(false);
            buttonNow = buttonFunc2;
        }
        else
        {
            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
        }
    }

    public void ButtonFunctionalityPosition2()
    {
        if (buttonFunc2.GetComponent<CanvasGroup>().interactable)
        {
            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
            buttonFunc.GetComponent<EMOpenCloseMotion>().Open(false);
            buttonNow = buttonFunc;
        }
        else
        {
            buttonNow.GetComponent<EMOpenCloseMotion>().Close(false);
        }
    }

    public void PutButtonNow(GameObject bttNow)
    {
        buttonNow = bttNow;
    }

    public void ButtonFunctionality()
    {
        // A tag with no case opens nothing and leaves buttonNow unchanged.
        switch(objeto.tag)
        {
            case "motor":
                motorMenu.Open(false);
                PutButtonNow(motorMenu.gameObject);
                break;
            case "explode":
                explodeMenu.Open(false);
                PutButtonNow(explodeMenu.gameObject);
                break;
            case "shot":
                shotMenu.Open(false);
                PutButtonNow(shotMenu.gameObject);
                break;
            case "prego":
                pregoMenu.Open(false);
                PutButtonNow(pregoMenu.gameObject);
                break;
            case "cannon":
                cannonMenu.Open(false);
                PutButtonNow(cannonMenu.gameObject);
                break;
            case "bazzuca":
                bazzucaMenu.Open(false);
                PutButtonNow(bazzucaMenu.gameObject);
                break;
            case "arpao":
                arpaoMenu.Open(false);
                PutButtonNow(arpaoMenu.gameObject);
                break;
            case "shotmetralha":
                shotmetralhaMenu.Open(false);
                PutButtonNow(shotmetralhaMenu.gameObject);
                break;
            case "shotdoze":
                shotdozeMenu.Open(false);
                PutButtonNow(shotdozeMenu.gameObject);
                break;
            case "rocket":
                rocketMenu.Open(false);
                PutButtonNow(rocketMenu.gameObject);
                break;
            case "drone":
                droneMenu.Open(false);
                PutButtonNow(droneMenu.gameObject);
                break;
        }
    }

    public void Acelerar(bool vorf)
    {
        objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>().useMotor = vorf;
        WheelJoint2D wheel = objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>();
        // JointMotor2D is a struct, so the motor is copied, changed, and assigned back; changing
        // the copy alone would have no effect. The speed is 5000 here and -5000 in AcelerarRe,
        // which drives the wheel in reverse.
        JointMotor2D motor = wheel.motor;
        motor.motorSpeed = 5000;
        wheel.motor = motor;

        objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>().useMotor = vorf;
    }

    public void AcelerarRe(bool vorf)
    {
        objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>().useMotor = vorf;
        WheelJoint2D wheel = objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>();
        JointMotor2D motor = wheel.motor;
        motor.motorSpeed = -5000;
        wheel.motor = motor;

        objeto.transform.parent.GetChild(0).GetComponent<WheelJoint2D>().useMotor = vorf;
    }

    public void Explode(GameObject explodir)
    {
        // The effect spawns at objeto's position with z set to 0. Then the whole part is
        // destroyed, so objeto no longer refers to a live object.
        Instantiate (explodir, new Vector3 (objeto.transform.position.x, objeto.transform.position.y, 0), Quaternion.identity);
        Destroy(objeto.transform.parent.gameObject);
    }

    public void ShootGun(GameObject bullet)
    {
		// Fires only when the part is mirrored to exactly -1, the value CreateObjSides sets.
		// ShootGun2 handles scale 1, so each button fires for one facing. The bullet starts at
		// objeto's first child, using objeto's rotation.
		if (objeto.transform.parent.localScale.x == -1)
        {
            Instantiate(bullet, new Vector3(objeto.transform.GetChild(0).position.x, objeto.transform.GetChild(0).position.y, 0), objeto.transform.rotation);
        }
    }

	public void ShootGun2(GameObject bullet)
    {
		if (objeto.transform.parent.localScale.x == 1)
        {
			Instantiate(bullet, new Vector3(objeto.transform.GetChild(0).position.x, objeto.transform.GetChild(0).position.y, 0), objeto.transform.rotation);
        }
    }

    public void Bazzuca(GameObject bullet)
    {
		if (objeto.transform.parent.localScale.x == -1)
        {
            // Removing the tag means a later touch no longer counts this as a part, so it closes
            // the panel instead of selecting the part. The first child is destroyed after the shot
            // is spawned from its position.
            objeto.transform.parent.tag = "Untagged";
            Instantiate(bullet, new Vector3(objeto.transform.GetChild(0).position.x, objeto.transform.GetChild(0).position.y, 0), objeto.transform.rotation);
            Destroy(objeto.transform.GetChild(0).gameObject);
        }
    }

	public void Bazzuca2(GameObject bullet)
    {
		if (objeto.transform.parent.localScale.x == 1)
        {
            objeto.transform.parent.tag = "Untagged";
            Instantiate(bullet, new Vector3(objeto.transform.GetChild(0).position.x, objeto.transform.GetChild(0).position.y, 0), objeto.transform.rotation);
            Destroy(objeto.transform.GetChild(0).gameObject);
        }
    }

    public void Rocket(Toggle Go)
    {
        // When the toggle is on, the ConstantForce2D and the first child are turned off; when it
        // is off, both are turned back on.
        if (Go.isOn)
        {
            objeto.GetComponent<ConstantForce2D>().enabled = false;
            objeto.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            objeto.GetComponent<ConstantForce2D>().enabled = true;
            objeto.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

	public void Dronex(float veloX)
	{
		// Replaces only the x part of the force and keeps y; Droney does the reverse.
		objeto.transform.parent.GetChild(0).GetComponent<ConstantForce2D>().force = new Vector2(veloX, objeto.transform.parent.GetChild(0).GetComponent<ConstantForce2D>().force.y);
	}

	public void Droney(float veloY)
	{
		objeto.transform.parent.GetChild(0).GetComponent<ConstantForce2D>().force = new Vector2(objeto.transform.parent.GetChild(0).GetComponent<ConstantForce2D>().force.x, veloY);
	}

	public void DroneTouch()
	{
		// While touched, the drone's body stays upright with rotation frozen and gravity at 2.
		// DroneNoTouch frees rotation and sets gravity to 9.81.
		objeto.transform.parent.GetChild(0).GetComponent<Rigidbody2D>().freezeRotation = true;
		objeto.transform.parent.GetChild(0).GetComponent<Rigidbody2D>().gravityScale = 2.0f;
		objeto.transform.parent.GetChild(0).rotation = Quaternion.identity;
	}

	public void DroneNoTouch()
	{
		objeto.transform.parent.GetChild(0).GetComponent<Rigidbody2D>().freezeRotation = false;
		objeto.transform.parent.GetChild(0).GetComponent<Rigidbody2D>().gravityScale = 9.81f;
	}
}
