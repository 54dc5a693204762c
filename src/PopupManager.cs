/*
 * Shows timed text or image messages through one shared popup canvas loaded from Resources. Each
 * show call stores its content and duration in fields, turns the popup on and starts a coroutine
 * on the popup's Popup component. The coroutine fills in the content, waits, then clears and hides
 * the popup. The manager is a ScriptableObject, so it cannot run coroutines itself and borrows the
 * Popup MonoBehaviour.
 */
using Assets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : ScriptableObject {
    private GameObject popup;

    private string currentText;
    private Sprite currentSprite;

    private float duration;

    // Singleton instance
    private static PopupManager _instance;
    public static PopupManager Instance {
        get {
            // When the popup object is gone, the manager is rebuilt so that Awake spawns a fresh
            // popup.
            if (_instance == null || !_instance.popup) { // a scene load destroys the popup
                _instance = ScriptableObject.CreateInstance<PopupManager>();
            }
            return _instance;
        }
    }

    void Awake() {
        // Load prefab, spawn, and disable
        {
            GameObject popupPrefab = Resources.Load("Prefabs/Popup") as GameObject;
            // The prefab must have a Popup component on its root, since show and the coroutines
            // call GetComponent<Popup>() on it.
            popup = Object.Instantiate(popupPrefab);
            popup.SetActive(false);
        }
    }

    void Update() { }

    // Takes in the text and how long to display
    public void show(string text, float duration) {
        this.duration = duration;

        currentText = text;
        Popup popupScript = popup.GetComponent<Popup>();
        // The object is activated first because Unity will not start a coroutine on an inactive
        // GameObject.
        popup.SetActive(true);
        // Stopping earlier coroutines keeps an older timer from hiding a newer message: with
        // show("A", 5) and then show("B", 2) one second later, B hides at three seconds.
        popupScript.StopAllCoroutines();
        popupScript.StartCoroutine(showText());
    }

    // Takes in the sprite and how long to display
    public void show(Sprite sprite, float duration) {
        this.duration = duration;

        currentSprite = sprite;
        Popup popupScript = popup.GetComponent<Popup>();
        popup.SetActive(true);
        popupScript.StopAllCoroutines();
        popupScript.StartCoroutine(showImage());
    }

    private IEnumerator showText() {
        Popup popupScript = popup.GetComponent<Popup>();
        popupScript.UpdateContent(currentText);
        yield return new WaitForSeconds(duration);
        popupScript.ResetContent();
        popup.SetActive(false);
    }

    private IEnumerator showImage() {
        Popup popupScript = popup.GetComponent<Popup>();
        popupScript.UpdateContent(currentSprite);
        yield return new WaitForSeconds(duration);
        popupScript.ResetContent();
        popup.SetActive(false);
    }
}
