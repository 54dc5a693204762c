/*
 * Inert fixture: always shows "Disconnected" and does nothing when used.
 */
using Assets;
using UnityEngine;

public class Sink : InteractableObject {
    
    public override string HoverText() {
        return "Disconnected";
    }

    public override void Use() { }
}
