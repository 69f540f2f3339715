/*
 * Sets the camera zoom level saved under the PlayerPrefs key "ZoomCam" when the scene loads, and
 * lets the player change it behind a yes/no prompt. Awake places the camera and teto, and Start
 * ticks the matching toggle. AuxChange records the chosen level; ChangeZoomAndRestart saves it and
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraZoom : MonoBehaviour {

	public Toggle[] buttons;
	public Transform teto;

	private int tempNumZoom;
	public EMOpenCloseMotion menu;
	public EMOpenCloseMotion yesNo;

	void Awake () {
		// Each level adds 10 to camera y and to orthographic size, and 20 to teto y, so teto stays
		// 0.63 above the view's top edge. For example, level 2 gives 20 + 60 = 80 and teto 80.63.
		// A missing key reads as 0.
		switch (PlayerPrefs.GetInt("ZoomCam")) {
		case 0:
			transform.position = new Vector3(0, 0, -10);
			Camera.main.orthographicSize = 40;
			teto.position = new Vector3(0, 40.63f, 0);	
			break;
		case 1:
			transform.position = new Vector3(0, 10, -10);
			Camera.main.orthographicSize = 50;
			teto.position = new Vector3(0, 60.63f, 0);
			break;
		case 2:
			transform.position = new Vector3(0, 20, -10);
			Camera.main.orthographicSize = 60;
			teto.position = new Vector3(0, 80.63f, 0);
			break;
		case 3:
			transform.position = new Vector3(0, 30, -10);
			Camera.main.orthographicSize = 70;
			teto.position = new Vector3(0, 100.63f, 0);
			break;
		case 4:
			transform.position = new Vector3(0, 40, -10);
			Camera.main.orthographicSize = 80;
			teto.position = new Vector3(0, 120.63f, 0);
			break;
		default:
			transform.position = new Vector3(0, 0, -10);
			Camera.main.orthographicSize = 40;
			teto.position = new Vector3(0, 40.63f, 0);
			break;
		}
	}

	/// <summary>
	/// Runs after Awake, so the layout is already set when the toggle is ticked.
	/// </summary>
	void Start () {
		switch (PlayerPrefs.GetInt("ZoomCam")) {
		case 0:
			buttons[0].isOn = true;
			break;
		case 1:
			buttons[1].isOn = true;
			break;
		case 2:
			buttons[2].isOn = true;
			break;
		case 3:
			buttons[3].isOn = true;
			break;
		case 4:
			buttons[4].isOn = true;
			break;
		default:
			buttons[0].isOn = true;
			break;
		}
	}

	public void AuxChange(int x){
		
		tempNumZoom = x;
		// A level that differs from the saved one swaps the menu for the confirmation panel.
		// Choosing the saved level again brings the menu back.
		if (tempNumZoom != PlayerPrefs.GetInt ("ZoomCam")) {
			menu.Close (false);
			yesNo.Open (false);
		} else {
			menu.Open (false);
			yesNo.Close (false);
		}
	}

	public void ChangeZoomAndRestart(){
		// Saves the level from the last AuxChange call; if AuxChange was never called, this is 0.
		// Reloading the scene runs Awake again, which applies the new level.
		PlayerPrefs.SetInt("ZoomCam", tempNumZoom);
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void ButtonNo(){
		// Passing the saved level makes AuxChange take its equal branch, which reopens the menu
		// and closes the prompt.
		AuxChange (PlayerPrefs.GetInt ("ZoomCam"));
		switch (PlayerPrefs.GetInt("ZoomCam")) {
		case 0:
			buttons[0].isOn = true;
			break;
		case 1:
			buttons[1].isOn = true;
			break;
		case 2:
			buttons[2].isOn = true;
			break;
		case 3:
			buttons[3].isOn = true;
			break;
		case 4:
			buttons[4].isOn = true;
			break;
		}
	}

}
