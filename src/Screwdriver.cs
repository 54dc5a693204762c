/*
 * Pickup that sets RoomThree.hasScrewdriver and removes the screwdriver from the scene.
 */
using Assets;
using UnityEngine;

public class Screwdriver : InteractableObject {
    
    public override string HoverText() {
        return "Pick up screwdriver";
    }

    public override void Use() {
      RoomThree.Instance.hasScrewdriver = true;
      Destroy(this.gameObject);
    }
}
