using Assets;
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        GetComponent<Canvas>().sortingOrder = 1;
    }

    // Update is called once per frame
    void Update() { }

    public void ResetContent() {
        GetComponentInChildren<Text>(true).gameObject.SetActive(false);
    }

    public void UpdateContent(string text) {
        Text textComponent = GetComponentInChildren<Text>(true);
        textComponent.gameObject.SetActive(true);
        textComponent.text = text;
    }

    public void UpdateContent(Sprite sprite) {
        GetComponentInChildren<Text>(true).gameObject.SetActive(false);
    }
}
