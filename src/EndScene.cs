/*
 * Waits 55 seconds after the scene starts, then loads the Menu scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EndScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(waiting());
    }

    IEnumerator waiting() {
        yield return new WaitForSeconds(55f);
        SceneManager.LoadSceneAsync("Menu");
    }
	
}
