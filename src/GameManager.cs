/*
 * Locks and hides the mouse cursor when its scene starts, for mouse-look.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
	}
}
