/*
 * Wardrobe that opens only once all three dial locks show their correct codes.
 */
using Assets;
using UnityEngine;

public class RoomThreeWardrobe : InteractableObject {
    
    public override string HoverText() {
        return "Open";
    }

    public override void Use() {
        if (RoomThree.Instance.correctCodes()) {
            GetComponentInChildren<Animator>().SetTrigger("Open");
            // The lookup checks this object first, so this handler is removed and the wardrobe
            // stops responding.
            Destroy(this.gameObject.GetComponentInChildren<RoomThreeWardrobe>());
        }
    }
}
