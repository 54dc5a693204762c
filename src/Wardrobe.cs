/*
 * Door that toggles between open and closed on each use, firing the matching animator trigger.
 */
using Assets;
using UnityEngine;

public class Wardrobe : InteractableObject {

    /// <summary>
    /// Starts closed, so the first use sends "Open".
    /// </summary>
    private bool open = false;

    public override string HoverText() {
        return open ? "Close Door" : "Open Door";
    }

    public override void Use() {
        if (open) {
            open = false;
            GetComponentInChildren<Animator>().SetTrigger("Close");
        } else {
            open = true;
            GetComponentInChildren<Animator>().SetTrigger("Open");
        }
    }
}
