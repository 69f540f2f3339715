/*
 * Spawns prefabs near the origin at a random x between -0.9 and 1.0, with y 0 and no rotation. The
 * bttSides toggle either mirrors the spawned object or picks which of two prefabs gets spawned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateObject : MonoBehaviour {

	public Toggle bttSides;

	void Start ()
	{

	}

	void Update ()
	{

	}		
	
	public void CreateObj (GameObject newObj) 
	{
			Instantiate (newObj, new Vector3 (Random.Range(-0.9f, 1.0f), 0f, 0f), Quaternion.identity);
	}

	public void CreateObjSides (GameObject newObj)
	{
		if (bttSides.isOn) {
			// This sets the scale on the passed object itself, before cloning. A prefab keeps it,
			// so its clones come out mirrored (x = -1) while the toggle is on.
			newObj.transform.localScale = new Vector3 (-1, 1, 1);
		}
		else {
			newObj.transform.localScale = new Vector3 (1, 1, 1);
		}
		Instantiate (newObj, new Vector3 (Random.Range(-0.9f, 1.0f), 0f, 0f), Quaternion.identity);
	}

	public void CreateObjLeft (GameObject newObj1)
	{
		// CreateObjLeft spawns only while the toggle is on and CreateObjRight only while it is
		// off, so one button can offer two variants.
		if (bttSides.isOn) {
			Instantiate (newObj1, new Vector3 (Random.Range(-0.9f, 1.0f), 0f, 0f), Quaternion.identity);
		}
	}

	public void CreateObjRight (GameObject newObj2)
	{
		if (!bttSides.isOn) {
			Instantiate (newObj2, new Vector3 (Random.Range(-0.9f, 1.0f), 0f, 0f), Quaternion.identity);
		}
	}
}
