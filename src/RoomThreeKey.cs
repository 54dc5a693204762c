/*
 * Key pickup that sets RoomThree.hasKey, unlocking Room3Draw, then removes itself.
 */
using Assets;
using UnityEngine;

public class RoomThreeKey : InteractableObject {
    public AudioClip pickupSound;

    public override string HoverText() {
        return "Pickup Key";
    }

    public override void Use() {
        RoomThree.Instance.hasKey = true;
        // The clip plays from its own temporary object, so destroying this one doesn't cut it off.
        AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
        Destroy(this.gameObject);
    }
}
