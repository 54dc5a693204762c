/*
 * Wardrobe that stays locked until RoomOne's lockpick is held, then opens once.
 */
using Assets;
using UnityEngine;

public class RoomOneWardrobe : InteractableObject {

    public override string HoverText() {
        return RoomOne.Instance.hasLockpick ? "Pick lock" : "Locked...";
    }

    public override void Use() {
        if(RoomOne.Instance.hasLockpick) {
            // The collider is turned off so the wardrobe cannot be picked again.
            this.GetComponent<BoxCollider>().enabled = false;
            GetComponentInChildren<Animator>().SetTrigger("Open");
        }
    }
}
