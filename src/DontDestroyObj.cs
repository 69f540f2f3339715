using UnityEngine;

public class DontDestroyObj : MonoBehaviour {

	/// <summary>
	/// The first instance survives scene reloads. The copy created on each reload finds two of this
	/// type and destroys itself.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad (this);

		if (FindObjectsOfType (GetType ()).Length > 1) {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
