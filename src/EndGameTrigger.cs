/*
 * Runs the scripted ending once the player enters the trigger. It plays a timed series of knocks
 * at lastDoor, then moves the camera and plays a trip animation while player control is frozen,
 * and finally loads the Ending scene. The coroutine reuses the player object captured on entry, so
 * OnTriggerEnter must set it before endGame runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class EndGameTrigger : MonoBehaviour {

    public AudioClip triggerSound;
    GameObject playerObject;
    public GameObject lastDoor;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player") {
            playerObject = other.gameObject;
            StartCoroutine(endGame());
            // Disables the first SphereCollider on this object or its children; if that is the
            // trigger, re-entering cannot start a second overlapping sequence.
            GetComponentInChildren<SphereCollider>().enabled = false;
        }

        
    }

    IEnumerator endGame() {
        // The third argument is the volume; the waits between knocks set the rhythm, 12 seconds
        // before the camera moves.
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 10f);
        yield return new WaitForSeconds(2f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 1f);
        yield return new WaitForSeconds(4f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 2f);
        yield return new WaitForSeconds(2f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 1f);
        yield return new WaitForSeconds(4f);
        // Moves the main camera's parent to a fixed world point with zero rotation, so the
        // animation starts from a known pose.
        Camera.main.transform.parent.position = new Vector3(24.906f, 1.069f, 68.88f);
        Camera.main.transform.parent.rotation = Quaternion.Euler(Vector3.zero);
        // endGame makes FirstPersonController.Update return early, stopping movement and
        // interaction; root motion is turned off so the Trip animation does not move the
        // transform.
        playerObject.GetComponentInChildren<FirstPersonController>().endGame = true;
        playerObject.GetComponentInChildren<Camera>().GetComponentInChildren<Animator>().SetTrigger("Trip");
        playerObject.GetComponentInChildren<Camera>().GetComponentInChildren<Animator>().applyRootMotion = false;
        yield return new WaitForSeconds(2f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 1f);
        yield return new WaitForSeconds(4f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 2f);
        yield return new WaitForSeconds(2f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 1f);
        yield return new WaitForSeconds(4f);
        AudioSource.PlayClipAtPoint(triggerSound, lastDoor.transform.position, 2f);
        // Loads right after the last knock, 24 seconds after entry in total.
        SceneManager.LoadSceneAsync("Ending");
    }
}
