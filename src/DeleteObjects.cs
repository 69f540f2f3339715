/*
 * Deletes objects under the pointer while the static deleteActive flag is set. DragLevel also
 * reads this flag, to stop selecting parts during delete mode.
 */
using UnityEngine;

public class DeleteObjects : MonoBehaviour {

    private bool forTouchScreen;
    /// <summary>
    /// Static, so every instance and other classes share one switch.
    /// </summary>
    public static bool deleteActive = false;

    public void ActiveDelete () 
	{
		deleteActive = true;
	}

	public void DisableDelete ()
	{
		deleteActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (deleteActive)
        {
            // No code in this class assigns forTouchScreen, so it stays false and the left mouse
            // button is read. Holding the button deletes every object passed over, one check per
            // frame.
            if (forTouchScreen ? Input.touchCount > 0 : Input.GetMouseButton(0))
            {
                Vector3 pos;
                if (forTouchScreen)
                {
                    pos = GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
                }
                else
                {
                    pos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                }
                // A zero direction turns the raycast into a point test at the pointer position.
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

                if (hit.collider && hit.transform.tag != "Cenario")
                {
                    // Removes the hit collider's parent, so the whole assembled part goes, not
                    // just the one collider. Objects tagged "Cenario" are skipped.
                    Destroy(hit.transform.parent.gameObject);
                }
            }
        }
    }	
}
