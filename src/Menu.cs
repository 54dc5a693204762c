/*
 * Main-menu button handlers. StartGame loads initialSceneName in the background, ShowOptions
 * activates the options panel and hides this canvas, and ExitGame quits; Options.closeOptions
 * reverses ShowOptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

    public string initialSceneName;
    public Transform optionsMenu;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartGame()
    {
        SceneManager.LoadSceneAsync(initialSceneName);
    }
    public void ShowOptions()
    {
        optionsMenu.gameObject.SetActive(true);
        GetComponent<Canvas>().enabled = false;
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
