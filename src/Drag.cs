/*
 * Drags physics bodies with several fingers at once, giving each finger id its own SpringJoint2D.
 * A finger grabs a body only in the screen area left of the line at Screen.width / x. Moving into
 * the area to the right, or lifting the finger, releases the body.
 */
using UnityEngine;

public class Drag : MonoBehaviour
{
    public SpringJoint2D[] springJointTouch;
	/// <summary>
	/// Indexed by fingerId and sized 5, so finger ids 0–4 are handled. Each entry holds its
	/// finger's grab until that finger ends.
	/// </summary>
	private bool[] dragging;
	public bool forTouchScreen;
	public float x;
	Vector3 screenPos;

    void Start()
    {
        // World x of the dividing line. For example, x = 2 puts the line at mid-screen.
        screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / x, 0.0f, 0.0f));
		dragging = new bool[5];
        dragging[0] = false;
        dragging[1] = false;
        dragging[2] = false;
        dragging[3] = false;
        dragging[4] = false;
    }

    void Update()
    {
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				Vector3 pos = this.GetComponent<Camera>().ScreenToWorldPoint (touch.position);
				if (pos.x < screenPos.x) {
					// The joint's object follows the finger every frame, which pulls the attached
					// body along.
					springJointTouch [touch.fingerId].transform.position = pos;
					RaycastHit2D hit = Physics2D.Raycast (pos, Vector2.zero);

					// The grab happens only on the first hit. Anchors are stored in each object's
					// local space, so the body keeps the point where it was touched.
					if (hit.collider && !dragging [touch.fingerId]) {
						springJointTouch [touch.fingerId].anchor = springJointTouch [touch.fingerId].transform.InverseTransformPoint (hit.point);
						springJointTouch [touch.fingerId].connectedAnchor = hit.transform.InverseTransformPoint (hit.point);
						springJointTouch [touch.fingerId].connectedBody = hit.collider.GetComponent<Rigidbody2D> ();
						dragging [touch.fingerId] = true;
					}
				} else {
					if (springJointTouch [touch.fingerId]) {
						// The finger's dragging flag stays true here, so it cannot grab again
						// until it is lifted.
						springJointTouch [touch.fingerId].connectedBody = null;
					}
				}
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if (springJointTouch [touch.fingerId]) {
					springJointTouch [touch.fingerId].connectedBody = null;
				}
				dragging [touch.fingerId] = false;
			}

		}
    }		
}
