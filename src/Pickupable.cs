/*
 * Grabbable object whose "Grab" prompt disappears once pickedUp is set; Use and FixedUpdate do
 * nothing here.
 */
using Assets;
using UnityEngine;

public class Pickupable : InteractableObject {
    public bool pickedUp = false;

    public bool freezeRotation = true;

    public override string HoverText() {
        return pickedUp ? string.Empty : "Grab";
    }

    public override void Use() { }

    private void FixedUpdate() { }
}
