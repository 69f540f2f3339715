/*
 * Moves this object back and forth each physics step along y, x or both, as the two flags choose.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
	public bool y;
	public bool x;
	public Transform obj;
	// Use this for initialization
	void Start()
	{

	}

	void FixedUpdate()
	{
		if (y == true)
		{
			// Y sweeps between -5 and 5.
			transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time * 20, 10) - 5, transform.position.z);
		}
		if (x == true)
		{
			// X sweeps up to 5 units beyond obj's x divided by 1.1.
			transform.position = new Vector3(Mathf.PingPong(Time.time * 5, 5) + obj.position.x / 1.1f, transform.position.y, transform.position.z);
		}
	}
}
