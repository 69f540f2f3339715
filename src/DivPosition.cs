using UnityEngine;

public class DivPosition : MonoBehaviour {
	public GameObject div;
	public float x;

	// Use this for initialization
	void Start () {
		// Moves div so its edge, not its centre, lands on the world line at Screen.width / x. For
		// example, x = 4 gives a quarter of the screen width. x must not be 0.
		Vector2 longura = div.GetComponent<Collider2D>().bounds.size;
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/x, 0.0f, 0.0f));
		div.transform.position = new Vector3(pos.x + longura.x/2, div.transform.position.y, div.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
